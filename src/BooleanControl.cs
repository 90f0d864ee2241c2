using System.Collections;
using System.Collections.Generic;
using Bim.Model;
using UnityEngine;

namespace Bim
{
    /// <summary>
    /// 管线组合: in a SHAPE project, cuts each route (pipeline, channel) away where it passes
    /// through a structure, so the route does not show inside the structures. The solid cut away
    /// is the convex hull of the structure, which also closes its open inside (a well's shaft).
    /// It waits until every registered assistant has generated its model, and cuts again whenever
    /// one of them is rebuilt, always starting from the routes' meshes as generated.
    /// </summary>
    public class BooleanControl : ProjectModels
    {
        // Each route mesh as its model generated it, before any cut.
        Dictionary<MeshFilter, Mesh> originals = new Dictionary<MeshFilter, Mesh>();
        bool started;

        public static BooleanControl GetInstance()
        {
            var obj = new GameObject();
            obj.name = "BooleanControl";
            return obj.AddComponent<BooleanControl>();
        }

        public void AddBuildAssistant(BuildAssistant b)
        {
            Watch(b);
        }

        public void StartCombine()
        {
            if (!started)
            {
                started = true;
                StartCoroutine(Combine());
            }
        }

        IEnumerator Combine()
        {
            while (true)
            {
                if (TakeChange())
                {
                    CombineAll();
                }
                yield return null;
            }
        }

        void CombineAll()
        {
            // Filters of destroyed models are dropped.
            List<MeshFilter> gone = new List<MeshFilter>();
            foreach (MeshFilter f in originals.Keys)
            {
                if (f == null)
                    gone.Add(f);
            }
            foreach (MeshFilter f in gone)
            {
                originals.Remove(f);
            }

            List<Mesh> hulls = new List<Mesh>();
            foreach (BuildAssistant b in buildAssistants)
            {
                Mesh hull = StructureHull(models[b]);
                if (hull != null)
                    hulls.Add(hull);
            }

            foreach (LineAssistant l in lineAssistants)
            {
                foreach (MeshFilter filter in models[l].GetComponentsInChildren<MeshFilter>())
                {
                    if (!originals.ContainsKey(filter))
                    {
                        if (filter.sharedMesh == null)
                            continue;
                        originals[filter] = filter.sharedMesh;
                    }
                    Mesh original = originals[filter];
                    Matrix4x4 toWorld = filter.transform.localToWorldMatrix;
                    Bounds routeBounds = WorldBounds(original.vertices, toWorld);

                    BSP route = null;
                    foreach (Mesh hull in hulls)
                    {
                        if (!routeBounds.Intersects(WorldBounds(hull.vertices, Matrix4x4.identity)))
                            continue;
                        if (route == null)
                            route = BSP.fromMesh(original, Matrix4x4.identity, 0, (i) => { return i; });
                        // The cut faces take the route's first material.
                        route.Subtract(BSP.fromMesh(hull, filter.transform.worldToLocalMatrix, 1, (i) => { return 0; }));
                    }

                    filter.sharedMesh = route == null ? original : ToMesh(route, original);
                    MeshCollider collider = filter.GetComponent<MeshCollider>();
                    if (collider != null)
                        collider.sharedMesh = filter.sharedMesh;
                }
            }
        }

        /// <summary>
        /// The convex hull, in world space, of every mesh of the structure.
        /// </summary>
        static Mesh StructureHull(BaseModel model)
        {
            List<Vector3> points = new List<Vector3>();
            foreach (MeshFilter filter in model.GetComponentsInChildren<MeshFilter>())
            {
                if (filter.sharedMesh == null)
                    continue;
                Matrix4x4 toWorld = filter.transform.localToWorldMatrix;
                foreach (Vector3 v in filter.sharedMesh.vertices)
                {
                    points.Add(toWorld.MultiplyPoint3x4(v));
                }
            }
            if (points.Count < 4)
                return null;
            Mesh cloud = new Mesh();
            cloud.vertices = points.ToArray();
            return BooleanConvex.Convex(cloud);
        }

        static Bounds WorldBounds(Vector3[] vertices, Matrix4x4 toWorld)
        {
            Bounds bounds = new Bounds(toWorld.MultiplyPoint3x4(vertices.Length > 0 ? vertices[0] : Vector3.zero), Vector3.zero);
            foreach (Vector3 v in vertices)
            {
                bounds.Encapsulate(toWorld.MultiplyPoint3x4(v));
            }
            return bounds;
        }

        /// <summary>
        /// A new mesh of the solid with the submeshes of original; each polygon is fanned into
        /// triangles in the submesh of its material id.
        /// </summary>
        static Mesh ToMesh(BSP solid, Mesh original)
        {
            List<Vector3> vertices = new List<Vector3>();
            List<Vector3> normals = new List<Vector3>();
            List<Vector2> uvs = new List<Vector2>();
            List<int>[] submeshes = new List<int>[original.subMeshCount];
            for (int i = 0; i < submeshes.Length; i++)
            {
                submeshes[i] = new List<int>();
            }
            foreach (CSGPolygon p in solid.Polygons)
            {
                int first = vertices.Count;
                foreach (CSGVertex v in p.Vertices)
                {
                    vertices.Add(v.Position);
                    normals.Add(v.Normal);
                    uvs.Add(v.UV);
                }
                for (int i = first + 2; i < vertices.Count; i++)
                {
                    submeshes[p.materialID].Add(first);
                    submeshes[p.materialID].Add(i - 1);
                    submeshes[p.materialID].Add(i);
                }
            }

            Mesh m = new Mesh();
            m.name = original.name;
            if (vertices.Count > 65535)
                m.indexFormat = UnityEngine.Rendering.IndexFormat.UInt32;
            m.SetVertices(vertices);
            m.SetNormals(normals);
            m.SetUVs(0, uvs);
            m.subMeshCount = submeshes.Length;
            for (int i = 0; i < submeshes.Length; i++)
            {
                m.SetTriangles(submeshes[i], i);
            }
            if (original.normals.Length != original.vertexCount)
                m.RecalculateNormals();
            m.RecalculateBounds();
            return m;
        }
    }
}
