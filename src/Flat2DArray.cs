/*
 * A serializable 2D grid stored row by row in one flat array, so Unity can save it and callers can
 * index by (x, y) or by flat position.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Flat2DArray<T>
{
    [SerializeField]
    private T[] data;
    
    [SerializeField]
    private int _SizeX;

    [SerializeField]
    private int _SizeY;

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

    public T this[int x, int y]
    {
        get 
        {
            // Row-major: in a 4-wide grid, (1, 2) maps to 2 * 4 + 1 = 9; x is not checked against
            // SizeX, so it wraps into the next row.
            return data[y * _SizeX + x];
        }

        set
        {
            data[y * _SizeX + x] = value;
        }
    }

    public Flat2DArray(int sizeX, int sizeY)
    {
        _SizeX = sizeX;
        _SizeY = sizeY;

        int count = sizeX * sizeY;
        data = new T[count];

        for (int n = 0; n < count; n++)
            data[n] = default(T);
    }

    public T[] Flat
    {
        get
        {
            return data;
        }
    }

    public List<T> ToList()
    {
        var result = new List<T>();
        // Returns a copy, whereas Flat hands out the live backing array.
        result.AddRange(data);
        return result;
    }

}
