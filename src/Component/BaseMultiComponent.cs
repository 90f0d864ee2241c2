/*
 * Builds a component's final mesh from its child meshes and gives subclasses helpers for triangle
 * indices and for reading vertex positions. DoCombine takes every MeshFilter under the object and
 * bakes the children into this object's own filter and collider. It then frees each child mesh
 * that is not listed in CommonUtils.buildMesh. With isCombineMaterial set, the result is one
 * submesh drawn with material; otherwise CombineMeshes makes one submesh per child name and leaves
 * the matching materials in mats. Init must run first so the cached mesh components exist.
 */
using System.Collections.Generic;
using netDxf;
using UnityEngine;
using Bim.Model;

namespace Bim.Component
{
    public abstract class BaseMultiComponent : BaseObject
    {
        /// <summary>
        /// Filled by GetBaseModel with the nearest BaseModel found walking up from this object;
        /// stays null until that runs, or when none is found.
        /// </summary>
        public BaseModel model;
        [System.NonSerialized]
        public ComponentType ComponentType;
        public Material material;
        public Material mat_cache;
        public string materialCode;
        public MaterialsObj materialsObj = new MaterialsObj();
        public string lineNames = "";
        /// <summary>
        /// Picks the DoCombine path: true merges all children into one submesh drawn with material,
        /// false keeps one submesh per distinct child name, each with that child's material.
        /// </summary>
        public bool isCombineMaterial = true;
        /// <summary>
        /// Rebuilt on every DoCombine call, with one entry per child whose
        /// ComponentCombineInfo.FromMesh result is non-null; empty after a call that finds nothing
        /// to combine.
        /// </summary>
        public List<ComponentCombineInfo> combineInfo = new List<ComponentCombineInfo>();

        /// <summary>
        /// Written by CombineMeshes and read just after by the false branch of DoCombine, so the
        /// combine has to happen before the renderer's materials are assigned.
        /// </summary>
        private Material[] mats;

        /// <summary>
        /// Each cached component is looked up only when its field is null; HighlightableObject is
        /// added rather than fetched, so each call with that field null adds one more.
        /// </summary>
        protected void Init()
        {
            if (meshCollider == null)
                meshCollider = GetComponent<MeshCollider>();
            if (meshFilter == null)
                meshFilter = GetComponent<MeshFilter>();
            if (meshRenderer == null)
                meshRenderer = GetComponent<MeshRenderer>();
            if (highlightableObject == null)
                highlightableObject = gameObject.AddComponent<HighlightableObject>();
        }

        protected void DoCombine()
        {
            // Cleared first so that the early return below leaves no stale entries from an earlier
            // combine.
            combineInfo.Clear();
            // The result includes this object's own MeshFilter; both combine loops start at index
            // 1, expecting index 0 to be that target filter rather than a source.
            MeshFilter[] filters = GetComponentsInChildren<MeshFilter>();
            // With one filter or none there is no child to merge, and the current mesh is left as
            // it is.
            if (filters.Length <= 1)
                return;

            if (isCombineMaterial)
            {
                CombineInstance[] combine = new CombineInstance[filters.Length - 1];

                for (int i = 1; i < filters.Length; i++)
                {
                    combine[i - 1].mesh = filters[i].sharedMesh;
                    // Child-to-world followed by world-to-this-local puts every child vertex in
                    // this object's local space, so the merged mesh lines up when drawn through
                    // this transform.
                    combine[i - 1].transform = transform.worldToLocalMatrix * filters[i].transform.localToWorldMatrix;

                    ComponentCombineInfo item = ComponentCombineInfo.FromMesh(filters[i]);
                    if (item != null)
                    {
                        combineInfo.Add(item);
                    }
                }

                Mesh mesh = new Mesh();
                mesh.name = "component";
                // Default arguments merge every instance into a single submesh and apply the
                // matrices set above.
                mesh.CombineMeshes(combine);
                meshFilter.sharedMesh = mesh;
                meshRenderer.material = material;
                meshCollider.sharedMesh = mesh;
                // A non-convex MeshCollider keeps the exact merged shape for raycasts and
                // collisions.
                meshCollider.convex = false;

            }
            else
            {
                Mesh mesh = new Mesh();
                mesh.name = "result";
                mesh = CombineMeshes(filters);

                meshFilter.sharedMesh = mesh;
                meshCollider.sharedMesh = mesh;
                meshCollider.convex = false;
                meshRenderer.materials = mats;
            }

            // Frees the source meshes now that their data lives in the merged mesh; this object's
            // own filter is skipped, and any mesh listed in CommonUtils.buildMesh is left
            // untouched.
            for (int i = 0; i < filters.Length; i++)
            {
                MeshFilter item = filters[i];

                if (item != meshFilter)
                {
                    if (item.sharedMesh != null)
                    {
                        if (!CommonUtils.buildMesh.Contains(item.sharedMesh))
                        {
                            item.sharedMesh.Clear();
                            // allowDestroyingAssets set to true lets this destroy a mesh even when
                            // it is a project asset; the reference is then nulled so the child no
                            // longer points at a destroyed object.
                            DestroyImmediate(item.sharedMesh, true);
                            item.sharedMesh = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Merges in two stages: children that share a GameObject name are combined into one
        /// intermediate mesh, then each intermediate becomes a separate submesh of the result.
        /// Example: children named A, B, A give two groups and two submeshes, and mats holds the
        /// material of the first A child followed by that of the B child.
        /// </summary>
        private Mesh CombineMeshes(MeshFilter[] meshes)
        {
            Dictionary<string, List<CombineInstance>> instancedict = new Dictionary<string, List<CombineInstance>>();

            List<Material> matlist = new List<Material>();
            for (int i = 1; i < meshes.Length; i++)
            {
                MeshFilter item = meshes[i];

                List<CombineInstance> list;
                if (!instancedict.TryGetValue(item.name, out list))
                {
                    list = new List<CombineInstance>();
                    instancedict.Add(item.name, list);

                    // Only the first child of each name supplies a material; Renderer.material
                    // returns that renderer's own instance of it.
                    matlist.Add(item.GetComponent<Renderer>().material);
                }

                CombineInstance c1 = new CombineInstance();
                c1.mesh = item.sharedMesh;
                // Moves each child into this object's local space, matching the path that uses
                // isCombineMaterial.
                c1.transform = transform.worldToLocalMatrix * item.transform.localToWorldMatrix;
                list.Add(c1);
            }

            List<CombineInstance> temp = new List<CombineInstance>();
            foreach (var item in instancedict)
            {
                Mesh mesh = new Mesh();
                mesh.name = item.ToString();
                mesh.CombineMeshes(item.Value.ToArray());

                CombineInstance c1 = new CombineInstance();
                c1.mesh = mesh;
                temp.Add(c1);
            }

            Mesh mesh1 = new Mesh();
            mesh1.name = "result";
            // mergeSubMeshes false keeps each name group as its own submesh, and useMatrices false
            // because the child transforms were already applied in the first stage.
            mesh1.CombineMeshes(temp.ToArray(), false, false);


            mats = new Material[matlist.Count];
            mats = matlist.ToArray();

            //clear temp mesh
            for (int i = 0; i < temp.Count; i++)
            {
                // The intermediate meshes are destroyed once their data has been copied into
                // mesh1.
                var item = temp[i].mesh;
                item.Clear();
                DestroyImmediate(item, true);
            }

            return mesh1;
        }

        /// <summary>
        /// Checks this object and then up to six ancestors, seven transforms at most, for a
        /// BaseModel. Caches the first hit in model and returns it, or returns null when none is
        /// found within that depth.
        /// </summary>
        public BaseModel GetBaseModel()
        {
            Transform transform = this.transform;
            BaseModel component = null;
            int count = 0;

            while (transform != null)
            {
                component = transform.gameObject.GetComponent<BaseModel>();

                if (component != null)
                    break;

                transform = transform.parent;
                if (count++ > 5)
                    break;
            }

            model = component;
            return component;
        }

        /// <summary>
        /// Appends the quad with grid corners v00, v10, v01, v11 as two triangles split along the
        /// v10–v01 diagonal: (v00, v01, v10) and (v10, v01, v11). Setting reverse emits the same
        /// pair with opposite winding, so the face points the other way.
        /// </summary>
        protected void SetTriangle(List<int> triangles, int v00, int v10, int v01, int v11, bool reverse = false)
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
        /// Adds the triangle v0, v1, v2 once for each requested side: the front copy indexed with
        /// offsetFront, and the back copy with offsetBack in reversed order, so two vertex sets can
        /// carry opposite faces.
        /// </summary>
        protected void SetTriangleDouble(List<int> triangles, int v0, int v1, int v2, int offsetFront = 0, int offsetBack = 0, bool drawFront = true, bool drawBack = true)
        {
            if (drawFront)
            {
                triangles.Add(v0 + offsetFront);
                triangles.Add(v1 + offsetFront);
                triangles.Add(v2 + offsetFront);
            }
            if (drawBack)
            {
                triangles.Add(v2 + offsetBack);
                triangles.Add(v1 + offsetBack);
                triangles.Add(v0 + offsetBack);
            }
        }

        protected void SetTriangleDouble(List<int> triangles, int v00, int v10, int v01, int v11, int offsetFront = 0, int offsetBack = 0, bool drawFront = true, bool drawBack = true)
        {
            if (drawFront)
                SetTriangle(triangles, v00 + offsetFront, v10 + offsetFront, v01 + offsetFront, v11 + offsetFront);
            if (drawBack)
                SetTriangle(triangles, v00 + offsetBack, v10 + offsetBack, v01 + offsetBack, v11 + offsetBack, true);
        }

        /// <summary>
        /// Maps a shared-mesh vertex from local to world space through this transform; index has to
        /// lie inside the mesh's vertex array.
        /// </summary>
        public Vector3 GetWorldPos(int index)
        {
            return transform.TransformPoint(meshFilter.sharedMesh.vertices[index]);
        }

        public Vec2 GetWorldPos(int index, DxfModel.DxfViewType type)
        {
            return GetDxfPosition(transform.TransformPoint(meshFilter.sharedMesh.vertices[index]), type);
        }

        /// <summary>
        /// trs is applied after the local-to-world step, so it acts on world coordinates.
        /// </summary>
        public Vector3 GetWorldPos(int index, Matrix4x4 trs)
        {
            return trs.MultiplyPoint(transform.TransformPoint(meshFilter.sharedMesh.vertices[index]));
        }

        public Vec2 GetWorldPos(int index, Matrix4x4 trs, DxfModel.DxfViewType type)
        {
            return GetDxfPosition(trs.MultiplyPoint(transform.TransformPoint(meshFilter.sharedMesh.vertices[index])), type);
        }

        /// <summary>
        /// Converts every vertex of the shared mesh in mesh order, so result index i matches vertex
        /// i.
        /// </summary>
        public Vector3[] GetWorldVertices(Matrix4x4 trs)
        {
            Vector3[] points = new Vector3[meshFilter.sharedMesh.vertices.Length];
            for (int i = 0; i < points.Length; i++)
            {
                points[i] = trs.MultiplyPoint(transform.TransformPoint(meshFilter.sharedMesh.vertices[i]));
            }
            return points;
        }

        public Vec2[] GetWorldVertices(Matrix4x4 trs, DxfModel.DxfViewType type)
        {
            Vec2[] points = new Vec2[meshFilter.sharedMesh.vertices.Length];
            for (int i = 0; i < points.Length; i++)
            {
                points[i] = GetDxfPosition(trs.MultiplyPoint(transform.TransformPoint(meshFilter.sharedMesh.vertices[i])), type);
            }
            return points;
        }

        /// <summary>
        /// Converts only the listed vertex indices, in the order given; an empty list gives an
        /// empty array.
        /// </summary>
        public Vector3[] GetWorldVertices(Matrix4x4 trs, params int[] indexList)
        {
            var vertices = meshFilter.sharedMesh.vertices;
            Vector3[] points = new Vector3[indexList.Length];
            for (int j = 0; j < indexList.Length; j++)
            {
                points[j] = trs.MultiplyPoint(transform.TransformPoint(vertices[indexList[j]]));
            }
            return points;
        }

        public Vec2[] GetWorldVertices(Matrix4x4 trs, DxfModel.DxfViewType type, params int[] indexList)
        {
            var vertices = meshFilter.sharedMesh.vertices;
            Vec2[] points = new Vec2[indexList.Length];
            for (int j = 0; j < indexList.Length; j++)
            {
                points[j] = GetDxfPosition(trs.MultiplyPoint(transform.TransformPoint(vertices[indexList[j]])), type);
            }
            return points;
        }

        /// <summary>
        /// Drops one axis for each drawing view: Top keeps x and z, Front keeps x and y, Side uses
        /// -z and y. Example: (1, 2, 3) gives (1, 3) on Top, (1, 2) on Front and (-3, 2) on Side;
        /// any other view type gives the origin.
        /// </summary>
        public Vec2 GetDxfPosition(Vector3 v, DxfModel.DxfViewType type)
        {
            switch (type)
            {
                case DxfModel.DxfViewType.Top: return new Vec2(v.x, v.z);
                case DxfModel.DxfViewType.Front: return new Vec2(v.x, v.y);
                case DxfModel.DxfViewType.Side: return new Vec2(-v.z, v.y);
                default: return new Vec2(0, 0);
            }
        }

        public void OnDrawGizmos()
        {
        }
    }
}
