// Stand-in for UnityEngine.Mesh, CombineInstance, MeshTopology and UnityEngine.Rendering.IndexFormat:
// vertex channels and submeshes kept in memory, with Unity's normals, bounds and combine maths.
using System;
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine.Rendering
{
    public enum IndexFormat
    {
        UInt16 = 0,
        UInt32 = 1
    }
}

namespace UnityEngine
{
    public enum MeshTopology
    {
        /// <summary>
        /// Triangles is the only topology in this stub; Unity's MeshTopology also has Quads, Lines,
        /// LineStrip and Points.
        /// </summary>
        Triangles = 0,
    }

    /// <summary>
    /// Unity's CombineInstance also carries lightmapScaleOffset and realtimeLightmapScaleOffset,
    /// which this stub lacks.
    /// </summary>
    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public int subMeshIndex { get; set; }
        public Matrix4x4 transform { get; set; }
    }

    public sealed class Mesh : Object
    {
        private class SubMesh
        {
            public int[] indices = new int[0];
            public MeshTopology topology = MeshTopology.Triangles;
        }

        private Vector3[] m_Vertices = new Vector3[0];
        private Vector3[] m_Normals = new Vector3[0];
        private Vector4[] m_Tangents = new Vector4[0];
        private readonly Vector2[][] m_UV = { new Vector2[0], new Vector2[0], new Vector2[0], new Vector2[0], new Vector2[0], new Vector2[0], new Vector2[0], new Vector2[0] };
        private Color[] m_Colors = new Color[0];
        private List<SubMesh> m_SubMeshes = new List<SubMesh> { new SubMesh() };
        private Bounds m_Bounds;
        private IndexFormat m_IndexFormat = IndexFormat.UInt16;

        public Mesh()
        {
            RawName = "";
        }

        // ---------------- channels ----------------

        public int vertexCount
        {
            get { CheckAlive(); return m_Vertices.Length; }
        }

        public IndexFormat indexFormat
        {
            get { CheckAlive(); return m_IndexFormat; }
            set { CheckAlive(); m_IndexFormat = value; }
        }

        public Vector3[] vertices
        {
            get { CheckAlive(); return (Vector3[])m_Vertices.Clone(); }
            set { CheckAlive(); AssignVertices(value == null ? new Vector3[0] : (Vector3[])value.Clone()); }
        }

        private void AssignVertices(Vector3[] v)
        {
            if (m_IndexFormat == IndexFormat.UInt16 && v.Length > 65535)
            {
                Debug.LogError("mesh '" + RawName + "': " + v.Length + " vertices need 32-bit indices (indexFormat UInt32); the vertices are not set");
                return;
            }
            int maxIndex = MaxIndex();
            if (maxIndex >= v.Length)
            {
                Debug.LogError("mesh '" + RawName + "': the triangles use vertex " + maxIndex + " but only " + v.Length + " vertices are given; they are not set");
                return;
            }
            if (v.Length != m_Vertices.Length)
            {
                m_Normals = Resize(m_Normals, v.Length);
                m_Tangents = Resize(m_Tangents, v.Length);
                m_Colors = Resize(m_Colors, v.Length);
                for (int i = 0; i < m_UV.Length; i++)
                {
                    m_UV[i] = Resize(m_UV[i], v.Length);
                }
            }
            m_Vertices = v;
        }

        private static T[] Resize<T>(T[] a, int n)
        {
            if (a.Length == 0 || a.Length == n)
            {
                return a;
            }
            T[] r = new T[n];
            Array.Copy(a, r, Math.Min(a.Length, n));
            return r;
        }

        private int MaxIndex()
        {
            int max = -1;
            foreach (SubMesh s in m_SubMeshes)
            {
                foreach (int i in s.indices)
                {
                    if (i > max)
                    {
                        max = i;
                    }
                }
            }
            return max;
        }

        private bool CheckChannel(int length, string channel)
        {
            if (length != 0 && length != m_Vertices.Length)
            {
                Debug.LogError("mesh '" + RawName + "': " + length + " " + channel + " for " + m_Vertices.Length + " vertices; one each is needed, they are not set");
                return false;
            }
            return true;
        }

        public Vector3[] normals
        {
            get { CheckAlive(); return (Vector3[])m_Normals.Clone(); }
            set
            {
                CheckAlive();
                Vector3[] v = value ?? new Vector3[0];
                if (CheckChannel(v.Length, "normals"))
                {
                    m_Normals = (Vector3[])v.Clone();
                }
            }
        }

        public Vector4[] tangents
        {
            get { CheckAlive(); return (Vector4[])m_Tangents.Clone(); }
            set
            {
                CheckAlive();
                Vector4[] v = value ?? new Vector4[0];
                if (CheckChannel(v.Length, "tangents"))
                {
                    m_Tangents = (Vector4[])v.Clone();
                }
            }
        }

        private Vector2[] GetUVChannel(int channel)
        {
            CheckAlive();
            return (Vector2[])m_UV[channel].Clone();
        }

        private void SetUVChannel(int channel, Vector2[] value)
        {
            CheckAlive();
            Vector2[] v = value ?? new Vector2[0];
            if (CheckChannel(v.Length, channel == 0 ? "uv" : "uv" + (channel + 1)))
            {
                m_UV[channel] = (Vector2[])v.Clone();
            }
        }

        public Vector2[] uv { get { return GetUVChannel(0); } set { SetUVChannel(0, value); } }

        public Color[] colors
        {
            get { CheckAlive(); return (Color[])m_Colors.Clone(); }
            set
            {
                CheckAlive();
                Color[] v = value ?? new Color[0];
                if (CheckChannel(v.Length, "colors"))
                {
                    m_Colors = (Color[])v.Clone();
                }
            }
        }

        public Color32[] colors32
        {
            get
            {
                CheckAlive();
                Color32[] r = new Color32[m_Colors.Length];
                for (int i = 0; i < r.Length; i++)
                {
                    r[i] = m_Colors[i];
                }
                return r;
            }
            set
            {
                CheckAlive();
                Color32[] v = value ?? new Color32[0];
                if (CheckChannel(v.Length, "colors32"))
                {
                    Color[] c = new Color[v.Length];
                    for (int i = 0; i < v.Length; i++)
                    {
                        c[i] = v[i];
                    }
                    m_Colors = c;
                }
            }
        }

        public void SetVertices(List<Vector3> inVertices)
        {
            vertices = inVertices == null ? null : inVertices.ToArray();
        }

        public void SetNormals(List<Vector3> inNormals)
        {
            normals = inNormals == null ? null : inNormals.ToArray();
        }

        public void SetUVs(int channel, List<Vector2> uvs)
        {
            SetUVChannel(channel, uvs == null ? null : uvs.ToArray());
        }

        // ---------------- submeshes ----------------

        public int subMeshCount
        {
            get { CheckAlive(); return m_SubMeshes.Count; }
            set
            {
                CheckAlive();
                if (value < 0)
                {
                    Debug.LogError("mesh '" + RawName + "': subMeshCount " + value + " is below zero");
                    return;
                }
                while (m_SubMeshes.Count > value)
                {
                    m_SubMeshes.RemoveAt(m_SubMeshes.Count - 1);
                }
                while (m_SubMeshes.Count < value)
                {
                    m_SubMeshes.Add(new SubMesh());
                }
            }
        }

        /// <summary>All triangle indices of every submesh; setting it makes one submesh.</summary>
        public int[] triangles
        {
            get
            {
                CheckAlive();
                List<int> all = new List<int>();
                foreach (SubMesh s in m_SubMeshes)
                {
                    if (s.topology == MeshTopology.Triangles)
                    {
                        all.AddRange(s.indices);
                    }
                }
                return all.ToArray();
            }
            set
            {
                CheckAlive();
                int[] t = value ?? new int[0];
                if (!CheckIndices(t, MeshTopology.Triangles, 0))
                {
                    return;
                }
                m_SubMeshes = new List<SubMesh> { new SubMesh { indices = (int[])t.Clone() } };
                RecalculateBounds();
            }
        }

        private bool CheckIndices(int[] indices, MeshTopology topology, int baseVertex)
        {
            if (topology == MeshTopology.Triangles && indices.Length % 3 != 0)
            {
                Debug.LogError("mesh '" + RawName + "': " + indices.Length + " triangle indices is no whole number of triangles; not set");
                return false;
            }
            foreach (int i in indices)
            {
                int v = i + baseVertex;
                if (v < 0 || v >= m_Vertices.Length)
                {
                    Debug.LogError("mesh '" + RawName + "': a triangle uses vertex " + v + ", but there are " + m_Vertices.Length + " vertices; not set");
                    return false;
                }
            }
            return true;
        }

        private bool CheckSubMesh(int submesh)
        {
            if (submesh < 0 || submesh >= m_SubMeshes.Count)
            {
                Debug.LogError("mesh '" + RawName + "' has no submesh " + submesh + " to set triangles of");
                return false;
            }
            return true;
        }

        public void SetTriangles(int[] triangles, int submesh)
        {
            SetIndices(triangles, MeshTopology.Triangles, submesh, true, 0);
        }

        public void SetTriangles(List<int> triangles, int submesh)
        {
            SetIndices(triangles == null ? null : triangles.ToArray(), MeshTopology.Triangles, submesh, true, 0);
        }

        public void SetIndices(int[] indices, MeshTopology topology, int submesh, bool calculateBounds, int baseVertex)
        {
            CheckAlive();
            int[] t = indices ?? new int[0];
            if (!CheckSubMesh(submesh) || !CheckIndices(t, topology, baseVertex))
            {
                return;
            }
            int[] copy = new int[t.Length];
            for (int i = 0; i < t.Length; i++)
            {
                copy[i] = t[i] + baseVertex;
            }
            m_SubMeshes[submesh].indices = copy;
            m_SubMeshes[submesh].topology = topology;
            if (calculateBounds)
            {
                RecalculateBounds();
            }
        }

        public int[] GetTriangles(int submesh)
        {
            CheckAlive();
            if (submesh < 0 || submesh >= m_SubMeshes.Count)
            {
                Debug.LogError("mesh '" + RawName + "' has no submesh " + submesh + " to read triangles of");
                return new int[0];
            }
            SubMesh s = m_SubMeshes[submesh];
            return s.topology == MeshTopology.Triangles ? (int[])s.indices.Clone() : new int[0];
        }

        // ---------------- derived data ----------------

        public Bounds bounds
        {
            get { CheckAlive(); return m_Bounds; }
            set { CheckAlive(); m_Bounds = value; }
        }

        public void RecalculateBounds()
        {
            CheckAlive();
            if (m_Vertices.Length == 0)
            {
                m_Bounds = new Bounds(Vector3.zero, Vector3.zero);
                return;
            }
            Vector3 min = m_Vertices[0];
            Vector3 max = m_Vertices[0];
            foreach (Vector3 v in m_Vertices)
            {
                min = Vector3.Min(min, v);
                max = Vector3.Max(max, v);
            }
            Bounds b = new Bounds();
            b.SetMinMax(min, max);
            m_Bounds = b;
        }

        /// <summary>Per-vertex normals: the sum of the (area-weighted) normals of the triangles using the vertex, normalized.</summary>
        public void RecalculateNormals()
        {
            CheckAlive();
            Vector3[] n = new Vector3[m_Vertices.Length];
            foreach (SubMesh s in m_SubMeshes)
            {
                if (s.topology != MeshTopology.Triangles)
                {
                    continue;
                }
                int[] t = s.indices;
                for (int i = 0; i + 2 < t.Length; i += 3)
                {
                    Vector3 a = m_Vertices[t[i]];
                    Vector3 b = m_Vertices[t[i + 1]];
                    Vector3 c = m_Vertices[t[i + 2]];
                    Vector3 face = Vector3.Cross(b - a, c - a);
                    n[t[i]] += face;
                    n[t[i + 1]] += face;
                    n[t[i + 2]] += face;
                }
            }
            for (int i = 0; i < n.Length; i++)
            {
                n[i] = n[i].sqrMagnitude > 0f ? n[i].normalized : Vector3.zero;
            }
            m_Normals = n;
        }

        private IEnumerable<int[]> EnumerateTriangleLists()
        {
            foreach (SubMesh s in m_SubMeshes)
            {
                if (s.topology == MeshTopology.Triangles)
                {
                    yield return s.indices;
                }
            }
        }

        public void Clear()
        {
            Clear(true);
        }

        public void Clear(bool keepVertexLayout)
        {
            // keepVertexLayout is ignored here. Every channel is emptied whatever its value,
            // unlike Unity, which keeps the vertex attribute layout when the argument is true.
            CheckAlive();
            m_Vertices = new Vector3[0];
            m_Normals = new Vector3[0];
            m_Tangents = new Vector4[0];
            for (int i = 0; i < m_UV.Length; i++)
            {
                m_UV[i] = new Vector2[0];
            }
            m_Colors = new Color[0];
            m_SubMeshes = new List<SubMesh> { new SubMesh() };
            m_Bounds = new Bounds(Vector3.zero, Vector3.zero);
        }

        // ---------------- combine ----------------

        public void CombineMeshes(CombineInstance[] combine)
        {
            CombineMeshes(combine, true, true, false);
        }

        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
            CombineMeshes(combine, mergeSubMeshes, useMatrices, false);
        }

        /// <summary>
        /// Appends each instance's whole vertex buffer (moved by its matrix when useMatrices) and the indices of its
        /// subMeshIndex; all into one submesh when mergeSubMeshes, else one submesh per instance.
        /// </summary>
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices, bool hasLightmapData)
        {
            // hasLightmapData is ignored in this stub. Unity applies each instance's
            // lightmapScaleOffset to the second UV channel when it is true.
            CheckAlive();
            List<Vector3> verts = new List<Vector3>();
            List<Vector3> norms = new List<Vector3>();
            List<Vector4> tans = new List<Vector4>();
            List<Color> cols = new List<Color>();
            List<Vector2>[] uvs = new List<Vector2>[m_UV.Length];
            for (int i = 0; i < uvs.Length; i++)
            {
                uvs[i] = new List<Vector2>();
            }
            bool hasNormals = false, hasTangents = false, hasColors = false;
            bool[] hasUV = new bool[m_UV.Length];
            List<SubMesh> subs = new List<SubMesh>();
            List<int> merged = new List<int>();
            List<MeshTopology> topologies = new List<MeshTopology>();
            for (int k = 0; k < combine.Length; k++)
            {
                Mesh m = combine[k].mesh;
                if (ReferenceEquals(m, null) || m.m_Destroyed)
                {
                    Debug.LogError("CombineMeshes: entry " + k + " has no mesh");
                    continue;
                }
                hasNormals |= m.m_Normals.Length > 0;
                hasTangents |= m.m_Tangents.Length > 0;
                hasColors |= m.m_Colors.Length > 0;
                for (int c = 0; c < hasUV.Length; c++)
                {
                    hasUV[c] |= m.m_UV[c].Length > 0;
                }
            }
            for (int k = 0; k < combine.Length; k++)
            {
                Mesh m = combine[k].mesh;
                if (ReferenceEquals(m, null) || m.m_Destroyed)
                {
                    continue;
                }
                int sub = combine[k].subMeshIndex;
                if (sub < 0 || sub >= m.m_SubMeshes.Count)
                {
                    Debug.LogError("CombineMeshes: entry " + k + " names submesh " + sub + ", which mesh '" + m.RawName + "' lacks");
                    continue;
                }
                Matrix4x4 mat = combine[k].transform;
                Matrix4x4 normalMat = useMatrices ? mat.inverse.transpose : Matrix4x4.identity;
                int offset = verts.Count;
                int n = m.m_Vertices.Length;
                for (int i = 0; i < n; i++)
                {
                    verts.Add(useMatrices ? mat.MultiplyPoint3x4(m.m_Vertices[i]) : m.m_Vertices[i]);
                    if (hasNormals)
                    {
                        Vector3 nv = m.m_Normals.Length == n ? m.m_Normals[i] : Vector3.zero;
                        norms.Add(useMatrices ? normalMat.MultiplyVector(nv).normalized : nv);
                    }
                    if (hasTangents)
                    {
                        Vector4 t = m.m_Tangents.Length == n ? m.m_Tangents[i] : Vector4.zero;
                        if (useMatrices)
                        {
                            Vector3 t3 = mat.MultiplyVector(new Vector3(t.x, t.y, t.z)).normalized;
                            t = new Vector4(t3.x, t3.y, t3.z, t.w);
                        }
                        tans.Add(t);
                    }
                    if (hasColors)
                    {
                        cols.Add(m.m_Colors.Length == n ? m.m_Colors[i] : Color.white);
                    }
                    for (int c = 0; c < hasUV.Length; c++)
                    {
                        if (hasUV[c])
                        {
                            uvs[c].Add(m.m_UV[c].Length == n ? m.m_UV[c][i] : Vector2.zero);
                        }
                    }
                }
                SubMesh src = m.m_SubMeshes[sub];
                int[] idx = new int[src.indices.Length];
                for (int i = 0; i < idx.Length; i++)
                {
                    idx[i] = src.indices[i] + offset;
                }
                if (mergeSubMeshes)
                {
                    merged.AddRange(idx);
                }
                else
                {
                    subs.Add(new SubMesh { indices = idx, topology = src.topology });
                }
            }
            if (mergeSubMeshes)
            {
                subs.Add(new SubMesh { indices = merged.ToArray() });
            }
            if (verts.Count > 65535)
            {
                m_IndexFormat = IndexFormat.UInt32;
            }
            m_Vertices = verts.ToArray();
            m_Normals = norms.ToArray();
            m_Tangents = tans.ToArray();
            m_Colors = cols.ToArray();
            for (int c = 0; c < m_UV.Length; c++)
            {
                m_UV[c] = uvs[c].ToArray();
            }
            m_SubMeshes = subs.Count > 0 ? subs : new List<SubMesh> { new SubMesh() };
            RecalculateBounds();
        }

        /// <summary>A deep copy of all channels and submeshes (Instantiate, MeshFilter.mesh).</summary>
        internal Mesh Copy()
        {
            Mesh m = new Mesh();
            m.RawName = RawName;
            m.m_Vertices = (Vector3[])m_Vertices.Clone();
            m.m_Normals = (Vector3[])m_Normals.Clone();
            m.m_Tangents = (Vector4[])m_Tangents.Clone();
            for (int i = 0; i < m_UV.Length; i++)
            {
                m.m_UV[i] = (Vector2[])m_UV[i].Clone();
            }
            m.m_Colors = (Color[])m_Colors.Clone();
            m.m_SubMeshes = m_SubMeshes.ConvertAll(s => new SubMesh { indices = (int[])s.indices.Clone(), topology = s.topology });
            m.m_Bounds = m_Bounds;
            m.m_IndexFormat = m_IndexFormat;
            return m;
        }

        // Direct access for raycasts (no copies).
        internal Vector3[] VerticesRaw
        {
            get { return m_Vertices; }
        }

        internal IEnumerable<int[]> TriangleListsRaw
        {
            get { return EnumerateTriangleLists(); }
        }
    }
}
