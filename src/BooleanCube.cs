/*
 * At start, builds a mesh holding two copies of Unity's cube primitive, one raised and one lowered
 * by 0.55 along Y, each as its own submesh with its own material: m0 on top and m1 below. A
 * temporary primitive supplies the geometry and is then destroyed. The built mesh belongs to this
 * component and is destroyed with it.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class BooleanCube : MonoBehaviour
{
    public Material m0;
    public Material m1;
    Mesh mesh;

    // Use this for initialization
    void Start()
    {
        var primitive = GameObject.CreatePrimitive(PrimitiveType.Cube);
        // This local shadows the m0 material field, which is why the renderer setup below writes
        // this.m0.
        var m0 = primitive.GetComponent<MeshFilter>().sharedMesh;
        var filter = this.gameObject.GetComponent<MeshFilter>();


        List<Vector3> vertices = new List<Vector3>();
        List<Vector3> normals = new List<Vector3>();
        List<Vector2> uvs = new List<Vector2>();

        for (int i = 0; i < m0.vertexCount; i++)
        {
            // The unit cube spans ±0.5, so the shift places the copies from 0.05 to 1.05 and from
            // -1.05 to -0.05, leaving a gap of 0.1.
            vertices.Add(m0.vertices[i] + Vector3.up * 0.55f);
            normals.Add(m0.normals[i]);
            uvs.Add(m0.uv[i]);
        }

        for (int i = 0; i < m0.vertexCount; i++)
        {
            vertices.Add(m0.vertices[i] - Vector3.up * 0.55f);
            normals.Add(m0.normals[i]);
            uvs.Add(m0.uv[i]);
        }

        mesh = new Mesh();
        mesh.SetVertices(vertices);
        mesh.SetNormals(normals);
        mesh.SetUVs(0, uvs);

        int[] triangles0 = new int[m0.triangles.Length];
        int[] triangles1 = new int[m0.triangles.Length];

        for (int i = 0; i < m0.triangles.Length; i++)
        {
            triangles0[i] = m0.triangles[i];
        }

        for (int i = 0; i < m0.triangles.Length; i++)
        {
            // The second submesh indexes the second copy, so each index is shifted by the
            // primitive's vertex count; with 24 vertices, index 3 becomes 27.
            triangles1[i] = m0.triangles[i] + m0.vertexCount;
        }

        mesh.subMeshCount = 2;
        mesh.SetTriangles(triangles0, 0);
        mesh.SetTriangles(triangles1, 1);

        filter.sharedMesh = mesh;
        this.gameObject.GetComponent<MeshRenderer>().materials = new Material[] { this.m0, m1 };
        Destroy(primitive);
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnDestroy()
    {
        // A mesh made with new Mesh() is not freed along with the GameObject, so the one built in
        // Start is destroyed here.
        if (mesh != null)
        {
            DestroyImmediate(mesh);
        }

        mesh = null;
    }
}
