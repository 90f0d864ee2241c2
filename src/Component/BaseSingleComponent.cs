/*
 * Base for components that build a single mesh in code. Generate runs Init, then has the subclass
 * fill the shared vertices and triangles lists through CreateVertices and CreateTriangles.
 * CreateRepeat unrolls those lists so each triangle owns its three vertices, and the result goes
 * to the mesh filter and collider at the given position. Subclass triangle indices refer to the
 * order in which points were added with SetVertice.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Bim.Component
{
    public abstract class BaseSingleComponent : BaseObject
    {
        protected List<Vector3> vertices = new List<Vector3>();
        protected List<int> triangles = new List<int>();

        public Material material;

        /// <summary>
        /// Turns on the black sphere that OnDrawGizmos draws for each stored vertex.
        /// </summary>
        public bool isDrawGizmos;

        protected Mesh mesh;

        protected abstract void CreateVertices();
        protected abstract void CreateTriangles();

        private void Init()
        {
            if (meshCollider == null)
                meshCollider = GetComponent<MeshCollider>();
            if (meshFilter == null)
                meshFilter = GetComponent<MeshFilter>();
            if (meshRenderer == null)
                meshRenderer = GetComponent<MeshRenderer>();
            if (highlightableObject == null)
                highlightableObject = gameObject.AddComponent<HighlightableObject>();

            //碰撞组件
            if (meshCollider == null)
                meshCollider = GetComponent<MeshCollider>();
            //网格组件
            if (meshFilter == null)
                meshFilter = GetComponent<MeshFilter>();
            //网格渲染器
            if (meshRenderer == null)
                meshRenderer = GetComponent<MeshRenderer>();
            //设置材质
            meshRenderer.material = material;
        }

        protected void SetVertice(float x, float y, float z)
        {
            vertices.Add(new Vector3(x, y, z));
        }

        protected void SetVertice1(float x, float y, float z, Vector3 point)
        {
            point = new Vector3(x, y, z);
            vertices.Add(point);
        }

        protected void SetTriangle(int v0, int v1, int v2)
        {
            triangles.Add(v0);
            triangles.Add(v1);
            triangles.Add(v2);
        }

        /// <summary>
        /// Appends the quad as (v00, v01, v10) and (v10, v01, v11); reverse flips both triangles.
        /// Passing v11 equal to v00 emits the triangle v00, v10, v01 in both windings, which
        /// subclasses use for faces seen from either side.
        /// </summary>
        protected void SetTriangle(int v00, int v10, int v01, int v11, bool reverse = false)
        {
            if (reverse)
            {
                triangles.Add(v10);
                triangles.Add(v01);
                triangles.Add(v00);
                triangles.Add(v11);
                triangles.Add(v01);
                triangles.Add(v10);
            }
            else
            {
                triangles.Add(v00);
                triangles.Add(v01);
                triangles.Add(v10);
                triangles.Add(v10);
                triangles.Add(v01);
                triangles.Add(v11);
            }
        }

        /// <summary>
        /// Replaces the indexed lists with unrolled ones: each triangle index becomes its own
        /// vertex copy, and the triangles become 0, 1, 2 and so on. Example: vertices p0 to p3 with
        /// triangles 0,2,1,1,2,3 give six vertices p0,p2,p1,p1,p2,p3 and triangles 0 to 5. Because
        /// no vertex is shared, RecalculateNormals gives each triangle its own flat normal.
        /// </summary>
        private void CreateRepeat()
        {
            List<Vector3> newVertices = new List<Vector3>();

            // With no triangles, the vertex list is kept exactly as CreateVertices left it.
            if (triangles.Count == 0)
                return;

            for (int i = 0; i < triangles.Count; i++)
            {
                // A negative index falls back to the first vertex instead of throwing.
                if (triangles[i] < 0)
                {
                    newVertices.Add(vertices[0]);
                }
                else
                {
                    newVertices.Add(vertices[triangles[i]]);
                }
            }
            vertices = newVertices;
            triangles.Clear();
            for (int i = 0; i < vertices.Count - 2; i += 3)
            {
                for (int j = 0; j < 3; j++)
                {
                    triangles.Add(i + j);
                }
            }
        }

        public override void Generate(Vector3 position)
        {
            Init();

            meshRenderer.material = material;
            CreateVertices();
            CreateTriangles();
            CreateRepeat();
            // Once triangles exist, this count equals the number of triangle indices, so at least
            // two triangles are needed. Below that, nothing is assigned and the previous mesh,
            // position and collider stay as they were.
            if (vertices.Count > 3)
            {
                // A new Mesh is created on every call that passes the check above.
                meshFilter.sharedMesh = mesh = new Mesh();
                mesh.name = "single";
                mesh.vertices = vertices.ToArray();
                mesh.triangles = triangles.ToArray();
                mesh.RecalculateNormals();
                transform.localPosition = position;
                meshCollider.sharedMesh = mesh;
                meshCollider.convex = false;
            }
        }

        private void OnDrawGizmos()
        {
            if (!isDrawGizmos)
                return;
            if (vertices.Count == 0)
                return;

            Gizmos.color = Color.black;
            for (int i = 0; i < vertices.Count; i++)
            {
                Gizmos.DrawSphere(vertices[i], 0.05f);
            }
        }
    }
}
