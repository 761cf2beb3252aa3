/*
 * Recenters a mesh on its own vertex bounding box. On Awake it computes the box from the instance
 * mesh, stores its center as Drift, and subtracts Drift from every vertex so the box ends up
 * centered on the local origin.
 */
using UnityEngine;

public class PivotAdjustment : MonoBehaviour
{
    public Vector3 Drift;
    public Vector3 BoundingBoxMin;
    public Vector3 BoundingBoxMax;
    public Vector3 BoundingBoxCenter;
    public Vector3 Pivot;
    Mesh mesh;

    /// <summary>
    /// Min and Max start at the first vertex and move outward, so the box holds the mesh's
    /// vertices alone.
    /// </summary>
    public void CalcBoundingBox(Mesh mesh)
    {
        // With no vertices the loop is skipped and Min and Max keep their previous values, so the
        // center comes from whatever they held.
        if (mesh.vertexCount > 0)
            BoundingBoxMin = BoundingBoxMax = mesh.vertices[0];
        for (int vertIndex = 0; vertIndex < mesh.vertexCount; vertIndex++)
        {
            Vector3 v = mesh.vertices[vertIndex];
            if (v.x < BoundingBoxMin.x)
            {
                BoundingBoxMin = new Vector3(v.x, BoundingBoxMin.y, BoundingBoxMin.z);
            }
            if (v.y < BoundingBoxMin.y)
            {
                BoundingBoxMin = new Vector3(BoundingBoxMin.x, v.y, BoundingBoxMin.z);
            }
            if (v.z < BoundingBoxMin.z)
            {
                BoundingBoxMin = new Vector3(BoundingBoxMin.x, BoundingBoxMin.y, v.z);
            }
            if (v.x > BoundingBoxMax.x)
            {
                BoundingBoxMax = new Vector3(v.x, BoundingBoxMax.y, BoundingBoxMax.z);
            }
            if (v.y > BoundingBoxMax.y)
            {
                BoundingBoxMax = new Vector3(BoundingBoxMax.x, v.y, BoundingBoxMax.z);
            }
            if (v.z > BoundingBoxMax.z)
            {
                BoundingBoxMax = new Vector3(BoundingBoxMax.x, BoundingBoxMax.y, v.z);
            }
        }

        BoundingBoxCenter = (BoundingBoxMax + BoundingBoxMin) * 0.5f;
        // Example: Min (0, 0, 0) and Max (2, 4, 6) give center and Drift (1, 2, 3).
        Drift = BoundingBoxCenter;
    }

    public void Awake()
    {
        // .mesh gives this object its own mesh instance, so shifting its vertices leaves the
        // shared asset untouched.
        mesh = GetComponent<MeshFilter>().mesh;
        CalcBoundingBox(mesh);
        MoveVerts(mesh, Drift);
    }

    private void DriftPivot()
    {
        MoveVerts(mesh, Drift);
    }

    private void CalculateBoundingBox()
    {
        mesh = GetComponent<MeshFilter>().mesh;
        CalcBoundingBox(mesh);
    }

    void MoveVerts(Mesh mesh, Vector3 drift)
    {
        Vector3[] vertices = mesh.vertices;

        for (int vertIndex = 0; vertIndex < mesh.vertexCount; vertIndex++)
        {
            // With Drift (1, 2, 3), a vertex at (2, 4, 6) becomes (1, 2, 3). The transform is not
            // moved, so the geometry shifts in local space. Bounds are recalculated after writing
            // back so they match the moved vertices.
            vertices[vertIndex] -= drift;
        }

        mesh.vertices = vertices;
        mesh.RecalculateBounds();
    }
}
