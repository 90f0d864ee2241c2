/*
 * Replaces the object's mesh at start with the convex hull of its vertex positions, computed by
 * MIConvexHull. Convex(Mesh) reads only the vertex array, so the source triangles play no part.
 * The private overload wraps each point in a Vertex, builds the hull, and emits one unshared
 * triangle for each hull face.
 */
using System.IO;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

using Resources = UnityEngine.Resources;
using MIConvexHull;

public class BooleanConvex : MonoBehaviour
{
    /// <summary>
    /// Adapter that gives MIConvexHull the double-precision Position array it works on; ToVec
    /// narrows the values back to float for Unity.
    /// </summary>
    public class Vertex : IVertex
    {
        public double[] Position { get; set; }

        public Vertex(double x, double y, double z)
        {
            Position = new[] { x, y, z };
        }

        public Vertex(Vector3 ver)
        {
            Position = new double[] { ver.x, ver.y, ver.z };
        }

        public Vector3 ToVec()
        {
            return new Vector3((float)this.Position[0], (float)this.Position[1], (float)this.Position[2]);
        }
    }

    void Start()
    {
        MeshFilter meshFilter = this.gameObject.GetComponent<MeshFilter>();
        if (meshFilter != null)
        {
            meshFilter.sharedMesh = BooleanConvex.Convex(meshFilter.sharedMesh);
        }
    }

    void Update()
    {
    }

    public static Mesh Convex(Mesh m)
    {
        return Convex(m.vertices);
    }

    static Mesh Convex(Vector3[] stars)
    {
        Mesh m = new Mesh();
        m.name = "ScriptedMesh";
        // 1e-10 is the tolerance argument handed to the hull builder.
        var result = MIConvexHull.ConvexHull.Create<Vertex, DefaultConvexFace<Vertex>>(stars.Select(x => new Vertex(x)).ToList(), 1e-10);

        List<int> triangleList = new List<int>();
        List<Vector3> posList = new List<Vector3>();

        foreach (var item in result.Result.Faces)
        {
            // Each face gets three fresh vertices instead of shared ones, so a hull with F faces
            // yields 3F vertices and RecalculateNormals gives flat per-face normals; a tetrahedron
            // hull, for example, gives 12 vertices.
            var id = posList.Count;
            triangleList.Add(id);
            triangleList.Add(id + 1);
            triangleList.Add(id + 2);

            posList.Add(item.Vertices[0].ToVec());
            posList.Add(item.Vertices[1].ToVec());
            posList.Add(item.Vertices[2].ToVec());
        }

        m.SetVertices(posList);
        m.SetTriangles(triangleList.ToArray(), 0);
        m.RecalculateNormals();
        return m;
    }
}
