/*
 * Writes each mesh vertex's world position plus Offset into UV channel 1, and the owner's world
 * position plus Offset into UV channel 2. Start and RandomizeOffset go through the instance
 * BakeCoordinates, which searches this object, then its children, then its parents for a
 * MeshFilter before handing off to the static overloads.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoordinateBaker : MonoBehaviour
{
    void Start()
    {
        BakeCoordinates();
    }
    
    public Vector3 Offset;

    public void RandomizeOffset()
    {
        // Picks a random point within a 1000-unit radius and rebakes at once so the new offset
        // takes effect.
        Offset = Random.insideUnitSphere * 1000;
        BakeCoordinates();
    }
    
    public void BakeCoordinates()
    {
        MeshFilter meshFilter = GetComponent<MeshFilter>();
        if (meshFilter == null)
            meshFilter = GetComponentInChildren<MeshFilter>();

        if (meshFilter == null)
            meshFilter = GetComponentInParent<MeshFilter>();

        if (meshFilter == null)
        {
            Debug.Log("Can't find a mesh filter to bake! Doesn't work on skinned mesh renderers.");
            return;
        }

        BakeCoordinates(meshFilter, Offset);
    }

    public static void BakeCoordinates(MeshFilter meshFilter)
    {
        BakeCoordinates(meshFilter, Vector3.zero);    
    }
    
    public static void BakeCoordinates(MeshFilter meshFilter, Vector3 offset)
    {   
        // Outside play mode the shared mesh asset is written. In play mode .mesh gives this object
        // its own mesh instance, so the shared asset is left untouched.
        if (Application.isEditor && Application.isPlaying == false)
        {
            BakeCoordinates(meshFilter.sharedMesh, meshFilter.transform, offset);
            return;
        }


        BakeCoordinates(meshFilter.mesh, meshFilter.transform, offset);
    }

    public static void BakeCoordinates(Mesh mesh, Transform owner, Vector3 offset)
    {
        
        List<Vector3> vertexWorldCoordinates = new List<Vector3>();
        List<Vector3> originWorldCoordinates = new List<Vector3>();

        for (int i = 0; i < mesh.vertices.Length; i++)
        {
            vertexWorldCoordinates.Add(GetVertexWorldPosition(mesh.vertices[i], owner) + offset);
            // Every vertex gets the same origin value, so channel 2 is constant across the mesh.
            originWorldCoordinates.Add(owner.position + offset);
        }

        mesh.SetUVs(1, vertexWorldCoordinates);
        mesh.SetUVs(2, originWorldCoordinates);
    }

    public static Vector3 GetVertexWorldPosition(Vector3 vertex, Transform owner)
    {
        return owner.localToWorldMatrix.MultiplyPoint3x4(vertex);
    }
}
