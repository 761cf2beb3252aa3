/*
 * Builds a box-shaped boulder out of prefab blocks parented to this object, with random holes
 * carved into it. On Start, Spawn first clears old children and collects the cells on the box's
 * six faces. It then runs a random number of carving steps, each opening a new crater on a face
 * cell or growing an existing one by one cell. Every cell not marked as a crater gets a block.
 */
using System.Collections.Generic;
using UnityEngine;

public class VoxelBoulder : MonoBehaviour
{
    public GameObject prefab;
    public Vector3Int Size;
    [Range(0.0f, 1.0f)]
    public float Damage;
    [Range(0.0f, 1.0f)]
    public float Cracking;
    public Flat3DArray<BlockData> Blocks;

    List<Vector3Int> UnitVectors;

    /// <summary>
    /// Six unit steps, one per face direction; the cracking step picks one of them at random.
    /// </summary>
    public VoxelBoulder()
    {
        UnitVectors = new List<Vector3Int>();
        UnitVectors.Add(new Vector3Int(1, 0, 0));
        UnitVectors.Add(new Vector3Int(0, 1, 0));
        UnitVectors.Add(new Vector3Int(0, 0, 1));

        UnitVectors.Add(new Vector3Int(-1, 0, 0));
        UnitVectors.Add(new Vector3Int(0, -1, 0));
        UnitVectors.Add(new Vector3Int(0, 0, -1));
    }

    void Start()
    {
        Spawn();
    }

    private void Spawn()
    {
        var Random = new System.Random();

        {
            // Deletes children left from an earlier spawn; the counter stops the loop after at
            // most 10000 removals.
            int i = 0;
            while(transform.childCount > 0 && i < 10000)
            {
                DestroyImmediate(transform.GetChild(0).gameObject);
                i++;
            }
        }

        // Product of all three sizes, e.g. 4x4x4 gives 64; it caps the number of carving steps.
        float SurfaceArea = Size.x * Size.y * Size.z;

        var Surface = new List<Vector3Int>();
        // Edge cells are added by two of these loop pairs and corners by three, so they appear
        // several times in the list and are more likely to be drawn.
        for (int x = 0; x < Size.x; x++)
        {
            for (int y = 0; y < Size.y; y++)
            {
                Surface.Add(new Vector3Int(x, y, 0));
                Surface.Add(new Vector3Int(x, y, Size.z - 1));
            }
        }
        for (int x = 0; x < Size.x; x++)
        {
            for (int z = 0; z < Size.z; z++)
            {
                Surface.Add(new Vector3Int(x, 0, z));
                Surface.Add(new Vector3Int(x, Size.y - 1, z));
            }
        }
        for (int y = 0; y < Size.y; y++)
        {
            for (int z = 0; z < Size.z; z++)
            {
                Surface.Add(new Vector3Int(0, y, z));
                Surface.Add(new Vector3Int(Size.x - 1, y, z));
            }
        }

        List<Vector3Int> Craters = new List<Vector3Int>();
        // Random.Next(n) returns 0 to n-1, so with Damage 0.5 on a 64-cell box there are 0 to 31
        // steps; Damage 0 gives none.
        int Damagecount = Random.Next((int)(Damage * SurfaceArea));

        for (int i = 0; i < Damagecount; i++)
        {
            // The first two steps always make a new crater, so Craters is never empty when the
            // else branch indexes it; once no surface cell is left, steps only grow craters.
            if ((Random.NextDouble() > Cracking || (i < 2)) && Surface.Count > 0)
            {
                var Crater = Surface[Random.Next(Surface.Count)];
                Craters.Add(Crater);
                Surface.Remove(Crater);
            }
            else
            {
                // Taken with probability about Cracking after the first two steps; with Cracking 1
                // every later step grows a crater, since NextDouble stays below 1.
                var Chosen = Craters[Random.Next(Craters.Count)];
                var NewUnitCrater = Chosen + UnitVectors[Random.Next(UnitVectors.Count)];

                // Keeps a step only if it stays within 0..Size-1 on every axis; a step leaving the
                // box carves nothing.
                if (NewUnitCrater.x < Size.x && NewUnitCrater.y < Size.y && NewUnitCrater.z < Size.z && NewUnitCrater.x >= 0 && NewUnitCrater.y >= 0 && NewUnitCrater.z >= 0)
                {
                    Craters.Add(NewUnitCrater);
                    Surface.Remove(NewUnitCrater);
                }
            }
        }


        Blocks = new Flat3DArray<BlockData>(Size.x, Size.y, Size.z);

        var Origin = transform.position;

        for (int x = 0; x < Size.x; x++)
        {
            for (int y = 0; y < Size.y; y++)
            {
                for (int z = 0; z < Size.z; z++)
                {
                    var BlockCoords = new Vector3Int(x, y, z);
                    var BlockWorldCoords = Origin + BlockCoords;

                    var Data = new BlockData(this, BlockCoords, BlockWorldCoords);
                    // Crater cells get no block; everything else is filled.
                    if (!Craters.Contains(BlockCoords))
                    {
                        // Blocks sit one unit apart from the boulder's position, so cell (2,0,1)
                        // lands at position + (2,0,1).
                        Data.Block = Instantiate(prefab, transform.position + BlockCoords, Quaternion.identity, transform).transform;
                    }
                }
            }
        }
    }

    public void SnapToGrid()
    {
        // Mathf.Round sends halves to the even integer, so (1.6, -0.4, 2.5) becomes (2, 0, 2).
        transform.position = new Vector3(Mathf.Round(transform.position.x), Mathf.Round(transform.position.y), Mathf.Round(transform.position.z));
    }
}
