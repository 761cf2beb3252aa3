/*
 * Fills a box of prefab cells over several frames and keeps them in a table so other code can
 * remove, add or reveal cells by world position. Cells are placed at world coordinates matching
 * their indices, so a cell's transform.position is its lookup key. With optimizeSpawn only the
 * outer shell starts active, and EnableNeighbors reveals the cells around a removed one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VoxelSpawner : MonoBehaviour
{
    public GameObject prefab;
    public Vector3 size;
    public bool optimizeSpawn = true;

    /// <summary>
    /// Index is coordinate + offset, so coordinates -64 to 63 fit on each axis; anything outside
    /// throws an index error.
    /// </summary>
    private GameObject[,,] grid = new GameObject[128, 128, 128];
    private int offset = 64;

    // Start is called before the first frame update
    public void Start()
    {
        StartCoroutine(spawnGridCor());
    }

    private IEnumerator spawnGridCor()
    {
        for (int x = 0; x < size.x; x++)
        {
            for (int y = 0; y < size.y; y++)
            {
                for (int z = 0; z < size.z; z++)
                {
                    MeshFilter cell = Instantiate(
                        prefab,
                        new Vector3(x, y, z),
                        Quaternion.identity,
                        transform
                    ).GetComponent<MeshFilter>();
                    CoordinateBaker.BakeCoordinates(cell);
                    // True only on the outer faces of the box.
                    bool enabled = x == 0 || x == (int)size.x - 1 || y == 0 || y == (int)size.y - 1 || z == 0 || z == (int)size.z - 1;
                    if (optimizeSpawn)
                    {
                        cell.gameObject.SetActive(enabled);
                    }
                    
                    grid[x + offset, y + offset, z + offset] = cell.gameObject;
                }
                // Yields after each row along z, so a 10x10x10 grid takes 100 frames to fill.
                yield return null;
            }
        }
    }

    public void EnableNeighbors(Vector3 coordinate)
    {
        EnableCell(coordinate + Vector3.up);
        EnableCell(coordinate + Vector3.down);
        EnableCell(coordinate + Vector3.left);
        EnableCell(coordinate + Vector3.right);
        EnableCell(coordinate + Vector3.forward);
        EnableCell(coordinate + Vector3.back);
    }

    private void EnableCell(Vector3 coordinate, bool enabled = true)
    {
        // The int cast truncates toward zero, so 2.9 maps to 2 and -0.5 to 0.
        GameObject cell = grid[(int)coordinate.x + offset, (int)coordinate.y + offset, (int)coordinate.z + offset];

        if (cell != null)
        {
            cell.SetActive(enabled);
        }
    }

    public void RemoveCell(Vector3 coordinate)
    {
        EnableCell(coordinate, false);
        // The object itself survives; only its slot is cleared.
        grid[(int)coordinate.x + offset, (int)coordinate.y + offset, (int)coordinate.z + offset] = null;
    }
    
    public bool AddCell(GameObject cell, Vector3 coordinate)
    {
        // Fails without any change when the slot is already occupied.
        if (grid[(int)coordinate.x + offset, (int)coordinate.y + offset, (int)coordinate.z + offset] == null)
        {
            grid[(int)coordinate.x + offset, (int)coordinate.y + offset, (int)coordinate.z + offset] = cell;
            cell.transform.position = coordinate;
            EnableCell(coordinate);
            return true;
        }

        return false;
    }
}
