/*
 * Checks how the spawner fills a cube world over frames, which cells it shows, what it bakes into
 * UVs, and how left and right clicks break and place cubes.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class VoxelWorldTests : Scene
{
    static VoxelSpawner World(bool optimizeSpawn)
    {
        var world = new GameObject("World").AddComponent<VoxelSpawner>();
        world.prefab = CubePrefab();
        world.size = new Vector3(3, 3, 3);
        world.optimizeSpawn = optimizeSpawn;
        return world;
    }

    /// <summary>
    /// Finds the child at exactly that position; Single throws when none or several match.
    /// </summary>
    static GameObject Cell(VoxelSpawner world, float x, float y, float z) =>
        Enumerable.Range(0, world.transform.childCount).Select(i => world.transform.GetChild(i).gameObject)
            .Single(c => c.transform.position.x == x && c.transform.position.y == y && c.transform.position.z == z);

    static Camera CameraAt(Vector3 position)
    {
        var camera = new GameObject("Main Camera");
        camera.transform.position = position;
        camera.AddComponent<VoxelInteraction>();
        return camera.AddComponent<Camera>();
    }

    [Fact]
    public void SpawnsOneColumnAFrameBakesAndShowsOnlyTheBoundary()
    {
        var world = World(true);

        Frames(1);
        // One frame spawns a column of 3 cubes, so nine frames fill all 27.
        Assert.Equal(3, world.transform.childCount);
        Frames(8);
        Assert.Equal(27, world.transform.childCount);
        // With optimizeSpawn only the centre cell, enclosed on all sides, is hidden.
        Assert.False(Cell(world, 1, 1, 1).activeSelf);
        Assert.Equal(26, Enumerable.Range(0, 27).Count(i => world.transform.GetChild(i).gameObject.activeSelf));

        var uvs = new List<Vector3>();
        var mesh = Cell(world, 2, 1, 0).GetComponent<MeshFilter>().sharedMesh;
        mesh.GetUVs(1, uvs);
        // Cube vertex 0 is (-0.5,-0.5,-0.5) from the cell at (2,1,0), giving (1.5,0.5,-0.5);
        // channel 2 holds the cell position itself.
        AssertNear(new Vector3(1.5f, 0.5f, -0.5f), uvs[0]);
        mesh.GetUVs(2, uvs);
        Assert.All(uvs, uv => AssertNear(new Vector3(2, 1, 0), uv));
    }

    [Fact]
    public void WithoutOptimizeSpawnEveryCellShows()
    {
        var world = World(false);
        Frames(9);
        Assert.True(Cell(world, 1, 1, 1).activeSelf);
    }

    [Fact]
    public void BreaksTheCubeUnderTheMouseAndPlacesItBackOnTheFaceHit()
    {
        var world = World(true);
        CameraAt(new Vector3(1.2f, 1.3f, -5));
        Frames(9);

        // With nothing broken yet, a right click leaves the front cube where it is.
        Frames(1, KeyCode.Mouse1);
        Assert.True(Cell(world, 1, 1, 0).activeSelf);

        var broken = Cell(world, 1, 1, 0);
        Frames(1, KeyCode.Mouse0);
        Assert.False(broken.activeSelf);
        // Breaking the front cube uncovers the centre cell, which is then shown.
        Assert.True(Cell(world, 1, 1, 1).activeSelf);

        Frames(1);
        // The ray now hits the centre cube's front face, so the broken object returns one cell
        // out, at (1,1,0).
        Frames(1, KeyCode.Mouse1);
        Assert.True(broken.activeSelf);
        AssertNear(new Vector3(1, 1, 0), broken.transform.position);
    }

    [Fact]
    public void PlacingOntoATakenCellKeepsTheCubeInTheInventory()
    {
        var world = World(true);
        world.size = new Vector3(3, 3, 4);
        var camera = CameraAt(new Vector3(1.1f, 1.2f, 1));
        // A 3 by 3 by 4 world needs 12 frames; the first cube the ray meets is the back one at
        // (1,1,3).
        Frames(12);

        var broken = Cell(world, 1, 1, 3);
        Frames(1, KeyCode.Mouse0);
        Assert.False(broken.activeSelf);

        // The ray now hits (1,1,2); one cell out is the hidden interior cube at (1,1,1).
        Frames(1);
        Frames(1, KeyCode.Mouse1);
        Assert.False(broken.activeSelf);
        AssertNear(new Vector3(1, 1, 3), broken.transform.position);

        camera.transform.position = new Vector3(1.1f, 1.2f, -3);
        Frames(1);
        // From z = -3 the ray hits the front cube (1,1,0), and the free cell one out at (1,1,-1)
        // takes the cube.
        Frames(1, KeyCode.Mouse1);
        Assert.True(broken.activeSelf);
        AssertNear(new Vector3(1, 1, -1), broken.transform.position);
    }
}
