// Stand-in for Unity's built-in primitive meshes (GameObject.CreatePrimitive): same sizes and winding as Unity's.
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Primitives
    {
        private static readonly Dictionary<PrimitiveType, Mesh> s_Meshes = new Dictionary<PrimitiveType, Mesh>();

        internal static Mesh Get(PrimitiveType type)
        {
            Mesh m;
            if (s_Meshes.TryGetValue(type, out m) && m != null)
            {
                return m;
            }
            switch (type)
            {
                case PrimitiveType.Cube: m = Cube(); break;
                case PrimitiveType.Plane: m = Grid(10f, 10); break;
                case PrimitiveType.Quad: m = Quad(); break;
                case PrimitiveType.Sphere: m = Sphere(0.5f, 24, 16); break;
                // Any type not listed above, PrimitiveType.Capsule included, gets this cylinder
                // mesh in the stub, whereas Unity's CreatePrimitive gives a capsule its own mesh
                // with rounded ends.
                default: m = Cylinder(0.5f, 1f, 20); break;
            }
            m.RawName = type.ToString();
            s_Meshes[type] = m;
            return m;
        }

        // One face: four corners from center c along axes u, v (front seen from the normal side, clockwise).
        private static void Face(List<Vector3> vs, List<Vector3> ns, List<Vector2> uvs, List<int> tris, Vector3 c, Vector3 u, Vector3 v, Vector3 n)
        {
            int b = vs.Count;
            vs.Add(c - u - v);
            vs.Add(c - u + v);
            vs.Add(c + u + v);
            vs.Add(c + u - v);
            for (int i = 0; i < 4; i++)
            {
                ns.Add(n);
            }
            uvs.Add(new Vector2(0, 0));
            uvs.Add(new Vector2(0, 1));
            uvs.Add(new Vector2(1, 1));
            uvs.Add(new Vector2(1, 0));
            AddQuad(tris, vs, b, n);
        }

        // Two triangles over b..b+3, wound so that their front faces along n.
        private static void AddQuad(List<int> tris, List<Vector3> vs, int b, Vector3 n)
        {
            Vector3 face = Vector3.Cross(vs[b + 1] - vs[b], vs[b + 2] - vs[b]);
            if (Vector3.Dot(face, n) >= 0)
            {
                tris.AddRange(new[] { b, b + 1, b + 2, b, b + 2, b + 3 });
            }
            else
            {
                tris.AddRange(new[] { b, b + 2, b + 1, b, b + 3, b + 2 });
            }
        }

        private static Mesh Build(List<Vector3> vs, List<Vector3> ns, List<Vector2> uvs, List<int> tris)
        {
            Mesh m = new Mesh();
            m.SetVertices(vs);
            m.SetNormals(ns);
            m.SetUVs(0, uvs);
            m.SetTriangles(tris, 0);
            m.RecalculateBounds();
            return m;
        }

        private static Mesh Cube()
        {
            List<Vector3> vs = new List<Vector3>();
            List<Vector3> ns = new List<Vector3>();
            List<Vector2> uvs = new List<Vector2>();
            List<int> tris = new List<int>();
            float h = 0.5f;
            Face(vs, ns, uvs, tris, new Vector3(0, 0, -h), new Vector3(h, 0, 0), new Vector3(0, h, 0), Vector3.back);
            Face(vs, ns, uvs, tris, new Vector3(0, 0, h), new Vector3(-h, 0, 0), new Vector3(0, h, 0), Vector3.forward);
            Face(vs, ns, uvs, tris, new Vector3(-h, 0, 0), new Vector3(0, 0, -h), new Vector3(0, h, 0), Vector3.left);
            Face(vs, ns, uvs, tris, new Vector3(h, 0, 0), new Vector3(0, 0, h), new Vector3(0, h, 0), Vector3.right);
            Face(vs, ns, uvs, tris, new Vector3(0, h, 0), new Vector3(h, 0, 0), new Vector3(0, 0, h), Vector3.up);
            Face(vs, ns, uvs, tris, new Vector3(0, -h, 0), new Vector3(h, 0, 0), new Vector3(0, 0, -h), Vector3.down);
            return Build(vs, ns, uvs, tris);
        }

        private static Mesh Quad()
        {
            List<Vector3> vs = new List<Vector3>();
            List<Vector3> ns = new List<Vector3>();
            List<Vector2> uvs = new List<Vector2>();
            List<int> tris = new List<int>();
            Face(vs, ns, uvs, tris, Vector3.zero, new Vector3(0.5f, 0, 0), new Vector3(0, 0.5f, 0), Vector3.back);
            return Build(vs, ns, uvs, tris);
        }

        private static Mesh Grid(float size, int cells)
        {
            List<Vector3> vs = new List<Vector3>();
            List<Vector3> ns = new List<Vector3>();
            List<Vector2> uvs = new List<Vector2>();
            List<int> tris = new List<int>();
            for (int z = 0; z <= cells; z++)
            {
                for (int x = 0; x <= cells; x++)
                {
                    vs.Add(new Vector3(size * 0.5f - x * size / cells, 0, size * 0.5f - z * size / cells));
                    ns.Add(Vector3.up);
                    uvs.Add(new Vector2((float)x / cells, (float)z / cells));
                }
            }
            for (int z = 0; z < cells; z++)
            {
                for (int x = 0; x < cells; x++)
                {
                    int a = z * (cells + 1) + x;
                    int[] quad = { a, a + 1, a + cells + 2, a + cells + 1 };
                    Vector3 f = Vector3.Cross(vs[quad[1]] - vs[quad[0]], vs[quad[2]] - vs[quad[0]]);
                    if (f.y >= 0)
                    {
                        tris.AddRange(new[] { quad[0], quad[1], quad[2], quad[0], quad[2], quad[3] });
                    }
                    else
                    {
                        tris.AddRange(new[] { quad[0], quad[2], quad[1], quad[0], quad[3], quad[2] });
                    }
                }
            }
            return Build(vs, ns, uvs, tris);
        }

        // Unity's cylinder: radius 0.5, from y = -1 to 1.
        private static Mesh Cylinder(float radius, float halfHeight, int segments)
        {
            List<Vector3> vs = new List<Vector3>();
            List<Vector3> ns = new List<Vector3>();
            List<Vector2> uvs = new List<Vector2>();
            List<int> tris = new List<int>();
            for (int i = 0; i < segments; i++)
            {
                float a0 = 2f * Mathf.PI * i / segments, a1 = 2f * Mathf.PI * (i + 1) / segments;
                Vector3 p0 = new Vector3(Mathf.Cos(a0) * radius, 0, Mathf.Sin(a0) * radius);
                Vector3 p1 = new Vector3(Mathf.Cos(a1) * radius, 0, Mathf.Sin(a1) * radius);
                int b = vs.Count;
                vs.Add(p0 + Vector3.down * halfHeight);
                vs.Add(p0 + Vector3.up * halfHeight);
                vs.Add(p1 + Vector3.up * halfHeight);
                vs.Add(p1 + Vector3.down * halfHeight);
                ns.Add(p0.normalized); ns.Add(p0.normalized); ns.Add(p1.normalized); ns.Add(p1.normalized);
                uvs.Add(new Vector2((float)i / segments, 0)); uvs.Add(new Vector2((float)i / segments, 1));
                uvs.Add(new Vector2((float)(i + 1) / segments, 1)); uvs.Add(new Vector2((float)(i + 1) / segments, 0));
                AddQuad(tris, vs, b, (p0 + p1).normalized);
                foreach (float sy in new[] { 1f, -1f })
                {
                    int c = vs.Count;
                    Vector3 n = new Vector3(0, sy, 0);
                    vs.Add(n * halfHeight);
                    vs.Add(p0 + n * halfHeight);
                    vs.Add(p1 + n * halfHeight);
                    ns.Add(n); ns.Add(n); ns.Add(n);
                    uvs.Add(new Vector2(0.5f, 0.5f)); uvs.Add(new Vector2(0.5f + p0.x, 0.5f + p0.z)); uvs.Add(new Vector2(0.5f + p1.x, 0.5f + p1.z));
                    Vector3 f = Vector3.Cross(vs[c + 1] - vs[c], vs[c + 2] - vs[c]);
                    if (Vector3.Dot(f, n) >= 0)
                    {
                        tris.AddRange(new[] { c, c + 1, c + 2 });
                    }
                    else
                    {
                        tris.AddRange(new[] { c, c + 2, c + 1 });
                    }
                }
            }
            return Build(vs, ns, uvs, tris);
        }

        private static Mesh Sphere(float radius, int lon, int lat)
        {
            List<Vector3> vs = new List<Vector3>();
            List<Vector3> ns = new List<Vector3>();
            List<Vector2> uvs = new List<Vector2>();
            List<int> tris = new List<int>();
            for (int j = 0; j <= lat; j++)
            {
                float t = Mathf.PI * j / lat;
                for (int i = 0; i <= lon; i++)
                {
                    float p = 2f * Mathf.PI * i / lon;
                    Vector3 n = new Vector3(Mathf.Sin(t) * Mathf.Cos(p), Mathf.Cos(t), Mathf.Sin(t) * Mathf.Sin(p));
                    vs.Add(n * radius);
                    ns.Add(n);
                    uvs.Add(new Vector2((float)i / lon, 1f - (float)j / lat));
                }
            }
            for (int j = 0; j < lat; j++)
            {
                for (int i = 0; i < lon; i++)
                {
                    int a = j * (lon + 1) + i, b = a + lon + 1;
                    int[] q = { a, b, b + 1, a + 1 };
                    Vector3 center = (vs[a] + vs[b + 1]) * 0.5f;
                    foreach (int[] tri in new[] { new[] { q[0], q[1], q[2] }, new[] { q[0], q[2], q[3] } })
                    {
                        Vector3 f = Vector3.Cross(vs[tri[1]] - vs[tri[0]], vs[tri[2]] - vs[tri[0]]);
                        if (f.sqrMagnitude < 1e-12f)
                        {
                            continue;
                        }
                        if (Vector3.Dot(f, center) >= 0)
                        {
                            tris.AddRange(tri);
                        }
                        else
                        {
                            tris.AddRange(new[] { tri[0], tri[2], tri[1] });
                        }
                    }
                }
            }
            return Build(vs, ns, uvs, tris);
        }
    }
}
