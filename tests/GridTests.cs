/*
 * Checks that the flat grids number cells x first, then y, then z, and that ToList returns a copy.
 */
using UnityEngine;
using Xunit;

public class GridTests
{
    [Fact]
    public void Flat2DArrayIndexesRowByRowAndCopiesToList()
    {
        var grid = new Flat2DArray<int>(4, 3);
        // With a width of 4, cell (1,2) sits at 1 + 2 * 4 = 9.
        grid[1, 2] = 7;
        Assert.Equal(7, grid.Flat[9]);
        Assert.Equal(7, grid[9]);

        grid.Flat[3] = 5;
        Assert.Equal(5, grid[3, 0]);

        var list = grid.ToList();
        list[9] = 0;
        Assert.Equal(12, list.Count);
        Assert.Equal(7, grid[1, 2]);
    }

    [Fact]
    public void Flat3DArrayIndexesLayerByLayer()
    {
        var grid = new Flat3DArray<int>(4, 3, 2);
        // Each layer holds 4 * 3 = 12 cells, so (1,2,1) maps to 1 + 8 + 12 = 21 and (3,0,1) to 3 +
        // 12 = 15.
        grid[1, 2, 1] = 7;
        grid[new Vector3Int(3, 0, 1)] = 8;
        Assert.Equal(24, grid.Count);
        Assert.Equal(7, grid.Flat[21]);
        Assert.Equal(8, grid[15]);
        Assert.Equal(7, grid[new Vector3Int(1, 2, 1)]);
    }
}
