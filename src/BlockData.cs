/*
 * Holds one block's solidity, transform and placement within a VoxelBoulder.
 */
using UnityEngine;

public class BlockData
{
    public bool     Solid;
    public Transform Block;
    public Vector3  WorldOrigin;
    public VoxelBoulder VoxelObject;
    public Vector3Int LocalOffset;
    public BlockData(VoxelBoulder voxelObject, Vector3Int localOffset, Vector3 worldOrigin)
    {
        VoxelObject = voxelObject;
        LocalOffset = localOffset;
        WorldOrigin = worldOrigin;

        // The constructor itself stores this object in the owner's Blocks at LocalOffset, so
        // voxelObject must not be null.
        VoxelObject.Blocks[LocalOffset] = this;
    }
}
