/*
 * Runs scene scripts through whole frames and checks what they do: world positions baked into UV
 * channels 1 and 2, a mesh recentred on its pivot, toggles driven by keys and clicks, and steady
 * motion where 60 frames make one second.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class SceneScriptTests : Scene
{
    static List<Vector3> UVs(MeshFilter filter, int channel)
    {
        var uvs = new List<Vector3>();
        filter.sharedMesh.GetUVs(channel, uvs);
        return uvs;
    }

    [Fact]
    public void BakesWorldCoordinatesPlusOffsetAndRebakesARandomOffset()
    {
        var baked = new GameObject("Baked");
        baked.transform.position = new Vector3(10, 0, 0);
        var filter = baked.AddComponent<MeshFilter>();
        filter.sharedMesh = Box(new Vector3(-1, -1, -1), new Vector3(1, 1, 1));
        var baker = baked.AddComponent<CoordinateBaker>();
        baker.Offset = new Vector3(1, 2, 3);

        Frames(1);
        // Vertex 0 is the local corner (-1,-1,-1), at (9,-1,-1) in the world; adding the offset
        // (1,2,3) gives (10,1,2), while channel 2 holds the object's position plus the offset for
        // every vertex.
        AssertNear(new Vector3(10, 1, 2), UVs(filter, 1)[0]);
        Assert.All(UVs(filter, 2), uv => AssertNear(new Vector3(11, 2, 3), uv));

        // No frame runs after this, so the rebake happens within the call; the new offset lies
        // within 1000 units of zero.
        baker.RandomizeOffset();
        var offset = baker.Offset;
        Assert.True(offset.x * offset.x + offset.y * offset.y + offset.z * offset.z <= 1000 * 1000);
        AssertNear(new Vector3(10, 0, 0) + offset, UVs(filter, 2)[0]);
    }

    [Fact]
    public void BakesAChildsMeshAndLogsWhenThereIsNone()
    {
        var parent = new GameObject("Parent");
        var child = new GameObject("Child");
        child.transform.SetParent(parent.transform);
        child.transform.position = new Vector3(0, 5, 0);
        var filter = child.AddComponent<MeshFilter>();
        filter.sharedMesh = Box(Vector3.zero, Vector3.zero);
        var empty = new GameObject("Empty").AddComponent<CoordinateBaker>();
        // The baker sits on the parent with no mesh of its own, yet it bakes the child's mesh, and
        // channel 2 gets the child's world position.
        parent.AddComponent<CoordinateBaker>().BakeCoordinates();
        AssertNear(new Vector3(0, 5, 0), UVs(filter, 2)[0]);

        // The missing-filter message is read back from standard output, swapped for a StringWriter
        // only around the call.
        var stdout = System.Console.Out;
        var log = new StringWriter();
        System.Console.SetOut(log);
        empty.BakeCoordinates();
        System.Console.SetOut(stdout);
        Assert.Contains("Can't find a mesh filter", log.ToString());
    }

    [Fact]
    public void PivotEndsAtTheCentreOfTheMeshBox()
    {
        var pivot = new GameObject("Pivot");
        var filter = pivot.AddComponent<MeshFilter>();
        filter.sharedMesh = Box(new Vector3(-1, 0, -2), new Vector3(3, 4, 2));
        pivot.AddComponent<PivotAdjustment>();

        var vertices = filter.sharedMesh.vertices;
        // No frame has run, so the recentring happens as the component is added; the box (-1,0,-2)
        // to (3,4,2) has centre (1,2,0), and subtracting it puts the corners at (-2,-2,-2) and
        // (2,2,2).
        AssertNear(new Vector3(-2, -2, -2), vertices[0]);
        AssertNear(new Vector3(2, 2, 2), vertices[7]);

        // A mesh that lies away from its pivot gets a box of its own vertices alone.
        filter = new GameObject("Away").AddComponent<MeshFilter>();
        filter.sharedMesh = Box(new Vector3(1, 2, 3), new Vector3(3, 4, 7));
        filter.gameObject.AddComponent<PivotAdjustment>();
        // Centre (2,3,5) taken from corner (1,2,3) gives (-1,-1,-2).
        AssertNear(new Vector3(-1, -1, -2), filter.sharedMesh.vertices[0]);
    }

    [Fact]
    public void HideKeyFollowsTheKeyInHoldModeAndFlipsOnEachPressInToggleMode()
    {
        var hideKey = new GameObject("Main Camera").AddComponent<HideKey>();
        var help = new GameObject("Help");
        var crosshair = new GameObject("Crosshair");
        hideKey.ShowWhenPressed.Add(help);
        hideKey.HideWhenPressed.Add(crosshair);

        // In hold mode the objects follow the key each frame: swapped while Tab is down, back
        // again once it is up.
        Frames(1, KeyCode.Tab);
        Assert.True(help.activeSelf);
        Assert.False(crosshair.activeSelf);
        Frames(1);
        Assert.False(help.activeSelf);
        Assert.True(crosshair.activeSelf);

        hideKey.ToggleMode = true;
        // Holding Tab over two frames counts as a single press, so help ends shown; releasing
        // keeps it, and only the next press flips both back.
        Frames(2, KeyCode.Tab);
        Assert.True(help.activeSelf);
        Assert.False(crosshair.activeSelf);
        Frames(1);
        Assert.True(help.activeSelf);
        Frames(1, KeyCode.Tab);
        Assert.False(help.activeSelf);
        Assert.True(crosshair.activeSelf);
    }

    [Fact]
    public void MiddleClickLocksTheCursorAndHandsControlToTheFlycam()
    {
        var camera = new GameObject("Main Camera");
        camera.AddComponent<LockCursor>();
        var flycam = camera.AddComponent<ExtendedFlycam>();
        flycam.enabled = false;
        var body = camera.AddComponent<Rigidbody>();
        body.isKinematic = true;

        Frames(1, KeyCode.Mouse2);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.True(flycam.enabled);
        Assert.False(body.isKinematic);

        // A frame with the button up comes between the clicks so the second click is a new press
        // that undoes the first.
        Frames(1);
        Frames(1, KeyCode.Mouse2);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.False(flycam.enabled);
        Assert.True(body.isKinematic);
    }

    [Fact]
    public void CameraDriftMovesInItsOwnSpace()
    {
        var drone = new GameObject("Drone");
        drone.transform.Rotate(0, 90, 0);
        drone.AddComponent<ModularTerrainCameraControl>().cameraMoveSpeed_z = 2;
        // Half a second at 2 units a second moves 1 unit along the drone's own forward, which the
        // 90 degree turn about y points at world +x.
        Frames(30);
        AssertNear(new Vector3(1, 0, 0), drone.transform.position);
    }

    [Fact]
    public void CloudsSlideOnXAndZ()
    {
        var clouds = new GameObject("Clouds").AddComponent<ModularTerrainCloudsControl>();
        clouds.cloudsMoveSpeed_x = 2;
        clouds.cloudsMoveSpeed_z = -4;
        // Half a second moves x by 2 * 0.5 = 1 and z by -4 * 0.5 = -2.
        Frames(30);
        AssertNear(new Vector3(1, 0, -2), clouds.transform.position);
    }

    [Fact]
    public void SunTurnsAboutXAndY()
    {
        var sun = new GameObject("Sun").AddComponent<ModularTerrainSunControl>();
        sun.sunRotationSpeed_x = 10;
        Frames(60);
        // One second at 10 degrees a second pitches forward down by 10 degrees, or PI / 18
        // radians.
        AssertNear(new Vector3(0, -System.MathF.Sin(System.MathF.PI / 18), System.MathF.Cos(System.MathF.PI / 18)), sun.transform.forward);
        sun.sunRotationSpeed_x = 0;
        sun.sunRotationSpeed_y = 10;
        // Pitching back by 10 degrees levels forward to +z, so nine seconds at 10 degrees a second
        // about y turn it 90 degrees to +x.
        sun.transform.Rotate(-10, 0, 0);
        Frames(540);
        AssertNear(Vector3.right, sun.transform.forward);
    }

    [Fact]
    public void SpinnerTurnsBySpinDegreesASecond()
    {
        var spinner = new GameObject("Spinner").AddComponent<Spinner>();
        spinner.Spin = new Vector3(0, 90, 0);
        Frames(60);
        AssertNear(Vector3.right, spinner.transform.forward);
    }
}
