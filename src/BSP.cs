using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A solid for boolean operations (csg.js's algorithm): the polygons of a closed mesh in a BSP
/// tree. Union, Subtract and Intersect change this solid in place and also change other's tree,
/// so other must be built again before it is used a second time.
/// </summary>
public class BSP
{
    public Node root;

    public BSP(List<CSGPolygon> polygons)
    {
        root = new Node(polygons);
    }

    public IEnumerable<CSGPolygon> Polygons
    {
        get { return root.AllPolygons; }
    }

    /// <summary>
    /// Every submesh of mesh, its vertices taken through transform; submesh i gets the material
    /// id subMeshToMaterialId(i).
    /// </summary>
    public static BSP fromMesh(Mesh mesh, Matrix4x4 transform, int objectId, Func<int, int> subMeshToMaterialId)
    {
        List<CSGPolygon> list = new List<CSGPolygon>();
        for (int i = 0; i < mesh.subMeshCount; i++)
        {
            AddSubMesh(list, mesh, i, transform, objectId, subMeshToMaterialId(i));
        }
        return new BSP(list);
    }

    /// <summary>
    /// One submesh of mesh, its vertices taken through transform, all with materialId.
    /// </summary>
    public static BSP fromMesh(Mesh mesh, int subMeshIndex, Matrix4x4 transform, int objectId, int materialId)
    {
        List<CSGPolygon> list = new List<CSGPolygon>();
        AddSubMesh(list, mesh, subMeshIndex, transform, objectId, materialId);
        return new BSP(list);
    }

    static void AddSubMesh(List<CSGPolygon> list, Mesh mesh, int subMeshIndex, Matrix4x4 transform, int objectId, int materialId)
    {
        Vector3[] vertices = mesh.vertices;
        Vector3[] normals = mesh.normals;
        Vector2[] uv = mesh.uv;
        int[] triangles = mesh.GetTriangles(subMeshIndex);
        // A mirroring matrix turns the winding over, so the corners are then taken in reverse.
        double det = transform.m00 * ((double)transform.m11 * transform.m22 - (double)transform.m12 * transform.m21)
            - transform.m01 * ((double)transform.m10 * transform.m22 - (double)transform.m12 * transform.m20)
            + transform.m02 * ((double)transform.m10 * transform.m21 - (double)transform.m11 * transform.m20);
        bool mirrored = det < 0;

        for (int t = 0; t + 2 < triangles.Length; t += 3)
        {
            List<CSGVertex> corners = new List<CSGVertex>(3);
            for (int k = 0; k < 3; k++)
            {
                int index = triangles[t + (mirrored ? 2 - k : k)];
                Vector3 normal = normals != null && normals.Length == vertices.Length ? transform.MultiplyVector(normals[index]).normalized : Vector3.zero;
                Vector2 texture = uv != null && uv.Length == vertices.Length ? uv[index] : Vector2.zero;
                corners.Add(new CSGVertex(transform.MultiplyPoint3x4(vertices[index]), normal, texture));
            }
            CSGPolygon polygon = new CSGPolygon(corners, objectId, materialId);
            // Triangles without area have no plane and add nothing to the surface.
            if (!polygon.IsDegenerate)
            {
                list.Add(polygon);
            }
        }
    }

    public void Union(BSP other)
    {
        Node a = root;
        Node b = other.root;
        a.ClipTo(b, DiscardType.Back);
        b.ClipTo(a, DiscardType.Back);
        b.Invert();
        b.ClipTo(a, DiscardType.Back);
        b.Invert();
        a.Build(b.AllPolygons);
    }

    public void Subtract(BSP other)
    {
        Node a = root;
        Node b = other.root;
        a.Invert();
        a.ClipTo(b, DiscardType.Back);
        b.ClipTo(a, DiscardType.Back);
        b.Invert();
        b.ClipTo(a, DiscardType.Back);
        b.Invert();
        a.Build(b.AllPolygons);
        a.Invert();
    }

    public void Intersect(BSP other)
    {
        Node a = root;
        Node b = other.root;
        a.Invert();
        b.ClipTo(a, DiscardType.Back);
        b.Invert();
        a.ClipTo(b, DiscardType.Back);
        b.ClipTo(a, DiscardType.Back);
        a.Build(b.AllPolygons);
        a.Invert();
    }
}
