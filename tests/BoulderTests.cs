/*
 * Checks VoxelBoulder's grid of blocks and VoxelCarrier's picking up, pushing, dropping and
 * throwing: each test builds its objects, runs frames through the Scene base class and asserts on
 * Blocks, positions and HeldObject.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BoulderTests : Scene
{
    static VoxelBoulder Boulder(Vector3 position, float damage)
    {
        var boulder = new GameObject("Boulder");
        boulder.transform.position = position;
        boulder.AddComponent<Rigidbody>().isKinematic = true;
        var voxelBoulder = boulder.AddComponent<VoxelBoulder>();
        voxelBoulder.prefab = CubePrefab();
        voxelBoulder.Size = new Vector3Int(3, 2, 4);
        voxelBoulder.Damage = damage;
        voxelBoulder.Cracking = 0.5f;
        return voxelBoulder;
    }

    [Fact]
    public void BuildsItsBlocksWhenItStartsLeavingCratersEmpty()
    {
        var boulder = Boulder(new Vector3(5, 0, 1), 1);
        var old = new GameObject("Old");
        old.transform.SetParent(boulder.transform);

        Frames(1);

        // The child added before the first frame has left the scene once the boulder has started.
        Assert.DoesNotContain(old, Engine.Scene);
        Assert.Equal(24, boulder.Blocks.Count);
        for (int i = 0; i < 24; i++)
        {
            var data = boulder.Blocks[i];
            Assert.Same(boulder, data.VoxelObject);
            // Cells run x fastest, then y, then z: with size (3, 2, 4), cell (2, 1, 3) is at 3 * 6
            // + 1 * 3 + 2 = 23, the last of the 24.
            Assert.Equal(i, data.LocalOffset.z * 6 + data.LocalOffset.y * 3 + data.LocalOffset.x);
            // Offset (2, 1, 3) on the boulder at (5, 0, 1) gives the origin (7, 1, 4).
            AssertNear(new Vector3(5, 0, 1) + data.LocalOffset, data.WorldOrigin);
            if (data.Block != null)
                AssertNear(data.WorldOrigin, data.Block.position);
        }
        // With damage, a cell can hold no block, so only the cells that hold one match the
        // boulder's children, one child each.
        Assert.Equal(boulder.transform.childCount, boulder.Blocks.Flat.Count(b => b.Block != null));
        Assert.All(Enumerable.Range(0, boulder.transform.childCount), i => Assert.Contains(boulder.Blocks.Flat, b => b.Block == boulder.transform.GetChild(i)));

        // A big boulder can draw more crater steps than it has surface cells.
        var big = Enumerable.Range(0, 6).Select(_ => Boulder(Vector3.zero, 1)).ToList();
        // Size is changed before their first frame, so each grid is built at 18 cubed, 5832 cells,
        // whether or not a cell holds a block.
        big.ForEach(b => { b.Size = new Vector3Int(18, 18, 18); b.Cracking = 0; });
        Frames(1);
        Assert.All(big, b => Assert.Equal(18 * 18 * 18, b.Blocks.Count));
    }

    [Fact]
    public void WithNoDamageEveryCellIsABlock()
    {
        var boulder = Boulder(Vector3.zero, 0);
        Frames(1);
        Assert.All(boulder.Blocks.Flat, b => Assert.NotNull(b.Block));
    }

    [Fact]
    public void SnapToGridRoundsThePosition()
    {
        var boulder = Boulder(new Vector3(1.4f, 2.6f, -3.7f), 0);
        boulder.SnapToGrid();
        // Each axis rounds to the nearest whole number: 1.4 to 1, 2.6 to 3, -3.7 to -4.
        AssertNear(new Vector3(1, 3, -4), boulder.transform.position);
    }

    static (VoxelCarrier carrier, VoxelBoulder boulder) CarrierAndBoulder()
    {
        var camera = new GameObject("Main Camera");
        // With the mouse at the screen centre, the ray runs straight along +z from this point into
        // the boulder at the origin.
        camera.transform.position = new Vector3(1.2f, 1.3f, -10);
        camera.AddComponent<Camera>();
        var carrier = camera.AddComponent<VoxelCarrier>();
        var boulder = Boulder(Vector3.zero, 0);
        Frames(1);
        return (carrier, boulder);
    }

    [Fact]
    public void PicksUpPushesAndThrowsTheBoulderUnderTheMouse()
    {
        var (carrier, boulder) = CarrierAndBoulder();

        Press("pickup");
        Assert.Same(boulder, carrier.HeldObject);
        Frames(1);
        AssertNear(new Vector3(0, 0, -9), boulder.transform.position);

        Input.axes["pushpull"] = 2;
        Frames(1);
        AssertNear(new Vector3(0, 0, -7), boulder.transform.position);
        Input.axes["pushpull"] = -10;
        Frames(1);
        Assert.Equal(3, carrier.Distance);

        Input.axes.Clear();
        Press("throw");
        Assert.Null(carrier.HeldObject);
        Assert.False(boulder.GetComponent<Rigidbody>().isKinematic);
        Frames(6);
        AssertNear(new Vector3(0, 0, -8), boulder.transform.position);
    }

    [Fact]
    public void DropAndThrowInOneFrameDrops()
    {
        var (carrier, boulder) = CarrierAndBoulder();
        Press("pickup");

        Press("drop", "throw");
        Frames(3);

        Assert.Null(carrier.HeldObject);
        // Drop wins when both come in one frame: the boulder stays kinematic and stays where it
        // was held.
        Assert.True(boulder.GetComponent<Rigidbody>().isKinematic);
        AssertNear(new Vector3(0, 0, -9), boulder.transform.position);
    }

    [Fact]
    public void APickupThatHitsNothingHoldsNothing()
    {
        var (carrier, _) = CarrierAndBoulder();
        // From (1.2, 1.3, -10), the ray through pixel (0, 0) heads along about (-0.77, -0.58, 1),
        // so by z = 0 it is near (-6.5, -4.5), far from the boulder.
        Input.mousePosition = new Vector3(0, 0, 0);
        Press("pickup");
        Assert.Null(carrier.HeldObject);
    }
}
