/*
 * A serializable 3D grid kept in one flat array with x varying fastest, then y, then z. Elements
 * are reached by flat index, by (x, y, z) or by Vector3Int, and Flat exposes the backing array
 * itself.
 */
using UnityEngine;

[System.Serializable]
public class Flat3DArray<T>
{
    [SerializeField]
    private T[] data;
    
    [SerializeField]
    private int _SizeX;

    [SerializeField]
    private int _SizeY;

    [SerializeField]
    private int _SizeZ;

    public int SizeX
    {
        get
        {
            return _SizeX;
        }
    }

    public int SizeY
    {
        get
        {
            return _SizeY;
        }
    }
    
    public int SizeZ
    {
        get
        {
            return _SizeZ;
        }
    }

    public int Count
    {
        get
        {
            return data.Length;
        }
    }

    public T this[int i]
    {
        get 
        {
            return data[i];
        }

        set
        {
            data[i] = value;
        }
    }

    public T this[int x, int y, int z]
    {
        get 
        {
            // Each z layer spans SizeX * SizeY entries: in a 4 x 3 x 2 grid, (1, 2, 1) maps to 1 *
            // 12 + 2 * 4 + 1 = 21.
            return data[z * (_SizeX * _SizeY) + y * _SizeX + x];
        }

        set
        {
            data[z * (_SizeX * _SizeY) + y * _SizeX + x] = value;
        }
    }

    public T this[Vector3Int index]
    {
        get
        {
            return this[index.x, index.y, index.z];
        }
        
        set
        {
            this[index.x, index.y, index.z] = value;
        }
    }
  
    public Flat3DArray(int sizeX, int sizeY, int sizeZ)
    {
        _SizeX = sizeX;
        _SizeY = sizeY;
        _SizeZ = sizeZ;

        // Count equals this product, so a zero in any dimension gives an empty grid.
        int count = sizeX * sizeY * sizeZ;
        data = new T[count];

        for (int n = 0; n < count; n++)
            data[n] = default(T);
    }

    public T[]  Flat
    {
        get
        {
            return data;
        }
    }
}
