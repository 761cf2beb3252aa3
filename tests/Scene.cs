/*
 * Base for the scene tests: each test object resets the static Engine first, and since Engine and
 * Input are shared, tests run one at a time. Frames and Press step the engine in fixed 1/60 second
 * frames.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene; frames run at 60 a second.</summary>
public abstract class Scene
{
    protected Scene() => Engine.Reset();

    protected static Mesh Box(Vector3 min, Vector3 max)
    {
        var vertices = new Vector3[8];
        for (int i = 0; i < 8; i++)
            vertices[i] = new Vector3((i & 1) == 0 ? min.x : max.x, (i & 2) == 0 ? min.y : max.y, (i & 4) == 0 ? min.z : max.z);
        return new Mesh { vertices = vertices };
    }

    protected static GameObject CubePrefab()
    {
        var cube = Engine.Prefab("Cube");
        cube.AddComponent<MeshFilter>().sharedMesh = Box(new Vector3(-0.5f, -0.5f, -0.5f), new Vector3(0.5f, 0.5f, 0.5f));
        return cube;
    }

    protected static void Frames(int count, params KeyCode[] held)
    {
        // Replacing the held keys means a call with no keys releases them all.
        Input.keys.Clear();
        Input.keys.UnionWith(held);
        for (int i = 0; i < count; i++)
            Engine.Step(1 / 60f);
    }

    protected static void Press(params string[] buttons)
    {
        Input.buttons.UnionWith(buttons);
        Frames(1);
        // Buttons last one frame, and any held keys are released as well.
        Input.buttons.Clear();
    }

    protected static void AssertNear(Vector3 expected, Vector3 actual)
    {
        Assert.Equal(expected.x, actual.x, 3);
        Assert.Equal(expected.y, actual.y, 3);
        Assert.Equal(expected.z, actual.z, 3);
    }
}
