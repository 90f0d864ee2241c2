// Stands in for MIConvexHull's ConvexHull.Create: a 3-D quickhull with a plane-distance tolerance.
using System;
using System.Collections.Generic;

namespace MIConvexHull
{
    public static class ConvexHull
    {
        public static ConvexHullCreationResult<TVertex, TFace> Create<TVertex, TFace>(IList<TVertex> data, double PlaneDistanceTolerance = 1e-10)
            where TVertex : IVertex
            where TFace : ConvexFace<TVertex, TFace>, new()
        {
            if (data == null || data.Count == 0)
            {
                return Fail<TVertex, TFace>(ConvexHullCreationResultOutcome.NotEnoughVerticesForDimension, "No input vertices.");
            }
            int dim = data[0].Position.Length;
            for (int i = 1; i < data.Count; i++)
            {
                if (data[i].Position.Length != dim)
                {
                    return Fail<TVertex, TFace>(ConvexHullCreationResultOutcome.NonUniformDimension, "Vertices differ in dimension.");
                }
            }
            if (dim < 2)
            {
                return Fail<TVertex, TFace>(ConvexHullCreationResultOutcome.DimensionSmallerTwo, "Dimension is smaller than two.");
            }
            // Anything but 3-D input fails here with UnknownError, whereas MIConvexHull itself
            // also builds hulls in two and in more than three dimensions.
            if (dim != 3)
            {
                return Fail<TVertex, TFace>(ConvexHullCreationResultOutcome.UnknownError, "Only 3-D hulls are supported.");
            }
            if (data.Count < 4)
            {
                return Fail<TVertex, TFace>(ConvexHullCreationResultOutcome.NotEnoughVerticesForDimension, "A 3-D hull needs at least 4 vertices.");
            }

            double[][] pts = new double[data.Count][];
            for (int i = 0; i < pts.Length; i++)
            {
                pts[i] = data[i].Position;
            }

            QuickHull3 hull = new QuickHull3(pts, PlaneDistanceTolerance);
            if (!hull.Build())
            {
                return Fail<TVertex, TFace>(ConvexHullCreationResultOutcome.DegenerateData, "The vertices are coplanar or collinear.");
            }

            List<TFace> faces = new List<TFace>();
            List<TVertex> points = new List<TVertex>();
            bool[] used = new bool[pts.Length];
            foreach (QuickHull3.Face f in hull.Faces)
            {
                TFace face = new TFace();
                face.Vertices = new TVertex[] { data[f.a], data[f.b], data[f.c] };
                face.Normal = new double[] { f.nx, f.ny, f.nz };
                faces.Add(face);
                foreach (int v in new int[] { f.a, f.b, f.c })
                {
                    if (!used[v])
                    {
                        used[v] = true;
                        points.Add(data[v]);
                    }
                }
            }

            ConvexHull<TVertex, TFace> result = new ConvexHull<TVertex, TFace>();
            result.Faces = faces;
            result.Points = points;
            return new ConvexHullCreationResult<TVertex, TFace>(result, ConvexHullCreationResultOutcome.Success);
        }

        static ConvexHullCreationResult<TVertex, TFace> Fail<TVertex, TFace>(ConvexHullCreationResultOutcome outcome, string message)
            where TVertex : IVertex
            where TFace : ConvexFace<TVertex, TFace>, new()
        {
            return new ConvexHullCreationResult<TVertex, TFace>(null, outcome, message);
        }
    }

    /// <summary>
    /// Quickhull over index triangles. Every face keeps its three neighbours (across edges ab, bc,
    /// ca) and the outside points that lie above it; the farthest of them is added next.
    /// </summary>
    internal class QuickHull3
    {
        internal class Face
        {
            public int a, b, c;
            public double nx, ny, nz, d;
            public Face[] adj = new Face[3];
            public List<int> outside = new List<int>();
            public bool dead;
            public int mark;

            public int V(int i)
            {
                return i == 0 ? a : (i == 1 ? b : c);
            }
        }

        readonly double[][] p;
        readonly double eps;
        readonly List<Face> faces = new List<Face>();
        int markCounter;

        public QuickHull3(double[][] points, double tolerance)
        {
            p = points;
            double maxAbs = 0;
            foreach (double[] q in points)
            {
                for (int k = 0; k < 3; k++)
                {
                    maxAbs = Math.Max(maxAbs, Math.Abs(q[k]));
                }
            }
            // Rounding of the plane equations grows with the size of the coordinates.
            eps = Math.Max(tolerance, maxAbs * 1e-12);
        }

        public IEnumerable<Face> Faces
        {
            get
            {
                foreach (Face f in faces)
                {
                    if (!f.dead)
                        yield return f;
                }
            }
        }

        public bool Build()
        {
            int[] t = InitialSimplex();
            if (t == null)
                return false;

            double cx = 0, cy = 0, cz = 0;
            for (int i = 0; i < 4; i++)
            {
                cx += p[t[i]][0] / 4; cy += p[t[i]][1] / 4; cz += p[t[i]][2] / 4;
            }
            int[][] tri = { new[] { t[0], t[1], t[2] }, new[] { t[0], t[3], t[1] }, new[] { t[1], t[3], t[2] }, new[] { t[2], t[3], t[0] } };
            List<Face> start = new List<Face>();
            foreach (int[] v in tri)
            {
                Face f = MakeFace(v[0], v[1], v[2]);
                if (f.nx * (cx - p[f.a][0]) + f.ny * (cy - p[f.a][1]) + f.nz * (cz - p[f.a][2]) > 0)
                {
                    f = MakeFace(v[0], v[2], v[1]);
                }
                start.Add(f);
            }
            Link(start);
            faces.AddRange(start);

            List<int> all = new List<int>();
            for (int i = 0; i < p.Length; i++)
            {
                if (i != t[0] && i != t[1] && i != t[2] && i != t[3])
                    all.Add(i);
            }
            Assign(all, start);

            for (int fi = 0; fi < faces.Count; fi++)
            {
                Face f = faces[fi];
                if (f.dead || f.outside.Count == 0)
                    continue;
                AddPoint(f);
            }
            return true;
        }

        int[] InitialSimplex()
        {
            // The two farthest-apart of the six axis extremes, then the farthest point from their
            // line, then the farthest from the plane of the three.
            int[] ext = new int[6];
            for (int i = 0; i < p.Length; i++)
            {
                for (int k = 0; k < 3; k++)
                {
                    if (p[i][k] < p[ext[2 * k]][k]) ext[2 * k] = i;
                    if (p[i][k] > p[ext[2 * k + 1]][k]) ext[2 * k + 1] = i;
                }
            }
            int i0 = 0, i1 = 0;
            double best = -1;
            for (int m = 0; m < 6; m++)
            {
                for (int k = m + 1; k < 6; k++)
                {
                    double d = Dist2(p[ext[m]], p[ext[k]]);
                    if (d > best)
                    {
                        best = d; i0 = ext[m]; i1 = ext[k];
                    }
                }
            }
            if (Math.Sqrt(best) <= eps)
                return null;

            double[] u = Sub(p[i1], p[i0]);
            int i2 = -1;
            best = 0;
            for (int i = 0; i < p.Length; i++)
            {
                double[] c = Cross(u, Sub(p[i], p[i0]));
                double d = Math.Sqrt(Dot(c, c)) / Math.Sqrt(Dot(u, u));
                if (d > best)
                {
                    best = d; i2 = i;
                }
            }
            if (i2 < 0 || best <= eps)
                return null;

            double[] n = Cross(u, Sub(p[i2], p[i0]));
            double len = Math.Sqrt(Dot(n, n));
            int i3 = -1;
            best = 0;
            for (int i = 0; i < p.Length; i++)
            {
                double d = Math.Abs(Dot(n, Sub(p[i], p[i0]))) / len;
                if (d > best)
                {
                    best = d; i3 = i;
                }
            }
            if (i3 < 0 || best <= eps)
                return null;
            return new[] { i0, i1, i2, i3 };
        }

        void AddPoint(Face from)
        {
            int eye = from.outside[0];
            double far = Distance(from, eye);
            foreach (int i in from.outside)
            {
                double d = Distance(from, i);
                if (d > far)
                {
                    far = d; eye = i;
                }
            }

            // The faces the eye sees, grown from this face through neighbours.
            int mark = ++markCounter;
            List<Face> visible = new List<Face>();
            Stack<Face> stack = new Stack<Face>();
            from.mark = mark;
            stack.Push(from);
            while (stack.Count > 0)
            {
                Face f = stack.Pop();
                visible.Add(f);
                foreach (Face g in f.adj)
                {
                    if (g.mark != mark && Distance(g, eye) > eps)
                    {
                        g.mark = mark;
                        stack.Push(g);
                    }
                }
            }

            // Horizon edges keep the winding of the visible face they came from, so the new face
            // (u, v, eye) winds outward as well.
            List<Face> created = new List<Face>();
            List<int> orphans = new List<int>();
            foreach (Face f in visible)
            {
                for (int e = 0; e < 3; e++)
                {
                    Face g = f.adj[e];
                    if (g.mark == mark)
                        continue;
                    int u = f.V(e), v = f.V((e + 1) % 3);
                    Face nf = MakeFace(u, v, eye);
                    nf.adj[0] = g;
                    for (int k = 0; k < 3; k++)
                    {
                        if (g.V(k) == v && g.V((k + 1) % 3) == u)
                            g.adj[k] = nf;
                    }
                    created.Add(nf);
                }
                f.dead = true;
                foreach (int i in f.outside)
                {
                    if (i != eye)
                        orphans.Add(i);
                }
                f.outside.Clear();
            }
            Link(created);
            faces.AddRange(created);
            Assign(orphans, created);
        }

        /// <summary>
        /// Joins faces that share an edge (in opposite directions) among the given faces; edges
        /// already joined are left as they are.
        /// </summary>
        static void Link(List<Face> list)
        {
            Dictionary<long, Face> byEdge = new Dictionary<long, Face>();
            Dictionary<long, int> slot = new Dictionary<long, int>();
            foreach (Face f in list)
            {
                for (int e = 0; e < 3; e++)
                {
                    if (f.adj[e] != null)
                        continue;
                    long key = ((long)f.V(e) << 32) | (uint)f.V((e + 1) % 3);
                    byEdge[key] = f;
                    slot[key] = e;
                }
            }
            foreach (Face f in list)
            {
                for (int e = 0; e < 3; e++)
                {
                    if (f.adj[e] != null)
                        continue;
                    long twin = ((long)f.V((e + 1) % 3) << 32) | (uint)f.V(e);
                    Face g;
                    if (byEdge.TryGetValue(twin, out g))
                    {
                        f.adj[e] = g;
                        g.adj[slot[twin]] = f;
                    }
                }
            }
        }

        void Assign(List<int> points, List<Face> candidates)
        {
            foreach (int i in points)
            {
                Face bestFace = null;
                double best = eps;
                foreach (Face f in candidates)
                {
                    double d = Distance(f, i);
                    if (d > best)
                    {
                        best = d; bestFace = f;
                    }
                }
                if (bestFace != null)
                    bestFace.outside.Add(i);
            }
        }

        Face MakeFace(int a, int b, int c)
        {
            Face f = new Face { a = a, b = b, c = c };
            double[] n = Cross(Sub(p[b], p[a]), Sub(p[c], p[b]));
            double len = Math.Sqrt(Dot(n, n));
            if (len > 0)
            {
                f.nx = n[0] / len; f.ny = n[1] / len; f.nz = n[2] / len;
            }
            f.d = -(f.nx * p[a][0] + f.ny * p[a][1] + f.nz * p[a][2]);
            return f;
        }

        double Distance(Face f, int i)
        {
            return f.nx * p[i][0] + f.ny * p[i][1] + f.nz * p[i][2] + f.d;
        }

        static double[] Sub(double[] x, double[] y)
        {
            return new[] { x[0] - y[0], x[1] - y[1], x[2] - y[2] };
        }

        static double[] Cross(double[] x, double[] y)
        {
            return new[] { x[1] * y[2] - x[2] * y[1], x[2] * y[0] - x[0] * y[2], x[0] * y[1] - x[1] * y[0] };
        }

        static double Dot(double[] x, double[] y)
        {
            return x[0] * y[0] + x[1] * y[1] + x[2] * y[2];
        }

        static double Dist2(double[] x, double[] y)
        {
            double[] d = Sub(x, y);
            return Dot(d, d);
        }
    }
}
