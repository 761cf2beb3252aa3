// Does the engine's part: builds one scene from the project's scripts, runs one frame a line of
// standard input at 60 frames a second, then prints the scene and the cursor's lock state.
using System;
using System.Globalization;
using UnityEngine;

// One cube mesh, the eight corners from Box, goes to a prefab kept outside the scene and to the
// Baked object, and the spawner and boulder both clone that prefab. Every other object made here
// joins Engine.Scene at once and has Awake run as its components are added, while Start and Update
// wait for the first Engine.Step. Each input line then replaces the held input and runs its
// frames, and the closing listing shows every object then in the scene with its world position and
// rotation.
var cubeMesh = Box(new Vector3(-0.5f, -0.5f, -0.5f), new Vector3(0.5f, 0.5f, 0.5f));
var cube = Engine.Prefab("Cube");
cube.AddComponent<MeshFilter>().sharedMesh = cubeMesh;

var world = new GameObject("World").AddComponent<VoxelSpawner>();
world.prefab = cube;
world.size = new Vector3(4, 4, 4);
world.optimizeSpawn = true;

var camera = new GameObject("Main Camera");
camera.transform.position = new Vector3(1.3f, 1.7f, -8);
camera.AddComponent<Camera>();
camera.AddComponent<VoxelInteraction>();
camera.AddComponent<VoxelCarrier>();
camera.AddComponent<LockCursor>();
camera.AddComponent<ExtendedFlycam>().enabled = false;
camera.AddComponent<Rigidbody>().isKinematic = true;
var hideKey = camera.AddComponent<HideKey>();
hideKey.ShowWhenPressed.Add(new GameObject("Help"));
hideKey.HideWhenPressed.Add(new GameObject("Crosshair"));

var boulder = new GameObject("Boulder");
boulder.transform.position = new Vector3(-4, 0, 0);
var voxelBoulder = boulder.AddComponent<VoxelBoulder>();
voxelBoulder.prefab = cube;
voxelBoulder.Size = new Vector3Int(3, 3, 3);
voxelBoulder.Damage = 0.5f;
voxelBoulder.Cracking = 0.5f;
boulder.AddComponent<Rigidbody>().isKinematic = true;

var sun = new GameObject("Sun").AddComponent<ModularTerrainSunControl>();
sun.sunRotationSpeed_x = 5;
sun.sunRotationSpeed_y = 3;
var clouds = new GameObject("Clouds").AddComponent<ModularTerrainCloudsControl>();
clouds.cloudsMoveSpeed_x = 2;
clouds.cloudsMoveSpeed_z = 1;
var drone = new GameObject("Drone").AddComponent<ModularTerrainCameraControl>();
drone.cameraMoveSpeed_x = 1;
drone.cameraMoveSpeed_z = 2;
new GameObject("Spinner").AddComponent<Spinner>().Spin = new Vector3(0, 90, 0);

var pivot = new GameObject("Pivot");
pivot.transform.position = new Vector3(-10, 0, 10);
pivot.AddComponent<MeshFilter>().sharedMesh = Box(new Vector3(-1, 0, -2), new Vector3(3, 4, 2));
pivot.AddComponent<PivotAdjustment>();

var baked = new GameObject("Baked");
baked.transform.position = new Vector3(10, 0, 0);
baked.AddComponent<MeshFilter>().sharedMesh = cubeMesh;
baked.AddComponent<CoordinateBaker>();

string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // A leading integer is the frame count, else one frame: "30 Tab jump Horizontal=1 @400,300"
    // runs 30 frames with Tab held, button jump, axis Horizontal at 1 and the mouse at (400, 300).
    int frames = words.Length > 0 && int.TryParse(words[0], out var count) ? count : 1;
    // Keys, buttons and axes last only for their line, but the mouse stays put until another @
    // word; a key given on two lines in a row reads as pressed down only on the first frame of the
    // first, because Step keeps the last frame's keys.
    Input.keys.Clear();
    Input.buttons.Clear();
    Input.axes.Clear();
    foreach (var word in words)
    {
        // A word is taken, in this order, as @x,y for the mouse, name=value for an axis, a KeyCode
        // name starting with a letter, or else, unless it is an integer, a button; so "tab", in
        // the wrong case, becomes a button, and the frame count does not.
        var pair = word.Split('=');
        if (word.StartsWith('@'))
        {
            var xy = word.Substring(1).Split(',');
            Input.mousePosition = new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture), 0);
        }
        else if (pair.Length == 2)
            Input.axes[pair[0]] = float.Parse(pair[1], CultureInfo.InvariantCulture);
        else if (char.IsLetter(word[0]) && Enum.TryParse<KeyCode>(word, out var key))
            Input.keys.Add(key);
        else if (!int.TryParse(word, out _))
            Input.buttons.Add(word);
    }
    for (int i = 0; i < frames; i++)
        Engine.Step(1 / 60f);
}

foreach (var gameObject in Engine.Scene)
    Console.WriteLine($"{gameObject.name} {(gameObject.activeInHierarchy ? "active" : "inactive")} {gameObject.transform.position} {gameObject.transform.rotation}");
Console.WriteLine($"Cursor {Cursor.lockState}");

// Bit 0 of i picks x, bit 1 y and bit 2 z from max over min: i = 5 gives (max.x, min.y, max.z). No
// triangles are set.
static Mesh Box(Vector3 min, Vector3 max)
{
    var vertices = new Vector3[8];
    for (int i = 0; i < 8; i++)
        vertices[i] = new Vector3((i & 1) == 0 ? min.x : max.x, (i & 2) == 0 ? min.y : max.y, (i & 4) == 0 ? min.z : max.z);
    return new Mesh { vertices = vertices };
}
