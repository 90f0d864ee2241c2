using System;
using System.Collections.Generic;
using UnityEngine;

namespace Bim.Component
{
    /// <summary>
    /// One swept piece of a linear part: the cross-section lstCrossSection (x across the route, y
    /// up, z along it) is carried along the three route points lstThreePositions, the corner at
    /// the middle point rounded with an arc of the given radius. The piece starts where the
    /// previous one ended (positionBefore, lstCrossSectionBefore) or, for the first piece, at the
    /// first point; it ends at the end of its corner arc, or at the third point when isEnd. The
    /// end is handed back in positionBack and lstCrossSectionBefore for the next piece.
    /// Vertices are laid out ring by ring: ring i holds lstCrossSection.Count points starting at
    /// i * lstCrossSection.Count, rings running from the start of the piece to its end.
    /// </summary>
    public class LinearityBaseComponent : BaseMultiComponent
    {
        public bool isEnd;
        public List<Vector3> lstThreePositions;
        public List<Vector3> lstCrossSection;
        public float radius;
        public Vector3 positionBefore;
        public List<Vector3> lstCrossSectionBefore;
        public Vector3 positionBack;

        /// <summary>
        /// Makes the triangles from (triangles, number_cross, number_corner): points per ring and
        /// number of rings. When unset the section is taken as one closed outline and the route's
        /// open ends are capped.
        /// </summary>
        public Action<List<int>, int, int> OnCreateTriangles;

        public override void Generate(Vector3 position)
        {
            meshFilter = GetComponent<MeshFilter>();
            if (meshFilter == null)
                meshFilter = gameObject.AddComponent<MeshFilter>();
            meshRenderer = GetComponent<MeshRenderer>();
            if (meshRenderer == null)
                meshRenderer = gameObject.AddComponent<MeshRenderer>();
            if (transform.parent != null)
            {
                BaseMultiComponent owner = transform.parent.GetComponent<BaseMultiComponent>();
                if (owner != null)
                    meshRenderer.material = owner.material;
            }

            int number_cross = lstCrossSection.Count;
            bool continued = lstCrossSectionBefore != null && lstCrossSectionBefore.Count == number_cross;
            Vector3 start = continued ? positionBefore : lstThreePositions[0];

            List<Vector3> centres = new List<Vector3>();
            List<Vector3> directions = new List<Vector3>();
            List<float> widen = new List<float>();
            BuildPath(lstThreePositions, start, isEnd, radius, centres, directions, widen);

            List<Vector3> vertices = new List<Vector3>();
            Vector3 lastFlat = Vector3.forward;
            for (int i = 0; i < centres.Count; i++)
            {
                if (i == 0 && continued)
                {
                    vertices.AddRange(lstCrossSectionBefore);
                    continue;
                }
                vertices.AddRange(GetRing(centres[i], directions[i], widen[i], ref lastFlat));
            }
            int number_corner = centres.Count;

            positionBack = centres[centres.Count - 1];
            lstCrossSectionBefore = vertices.GetRange(vertices.Count - number_cross, number_cross);

            List<int> triangles = new List<int>();
            if (OnCreateTriangles != null)
            {
                OnCreateTriangles(triangles, number_cross, number_corner);
            }
            else
            {
                CreateDefaultTriangles(triangles, number_cross, number_corner, !continued, isEnd);
            }

            // Every triangle corner gets its own vertex so the normals give hard edges.
            Vector3[] flatVertices = new Vector3[triangles.Count];
            int[] flatTriangles = new int[triangles.Count];
            for (int i = 0; i < triangles.Count; i++)
            {
                flatVertices[i] = vertices[triangles[i]];
                flatTriangles[i] = i;
            }
            Mesh mesh = new Mesh();
            mesh.name = "linearity";
            mesh.vertices = flatVertices;
            mesh.triangles = flatTriangles;
            mesh.RecalculateNormals();
            mesh.RecalculateBounds();
            meshFilter.sharedMesh = mesh;
            transform.localPosition = position;
        }

        /// <summary>
        /// Centre points of the rings of one piece with their travel directions and the factor that
        /// widens the section where a straight join is mitred: the start, the corner arc (or the
        /// middle point when the corner is too flat to round), and the third point when isEnd. The
        /// arc radius shrinks when the legs are too short for it; the outgoing leg keeps half its
        /// length for the next corner.
        /// </summary>
        public static void BuildPath(List<Vector3> three, Vector3 start, bool isEnd, float radius, List<Vector3> centres, List<Vector3> directions, List<float> widen)
        {
            Vector3 b = three[1];
            Vector3 c = three[2];
            Vector3 dirIn = b - start;
            if (dirIn.sqrMagnitude < 1e-8f)
                dirIn = b - three[0];
            Vector3 dirOut = c - b;
            if (dirOut.sqrMagnitude < 1e-8f)
                dirOut = dirIn;
            if (dirIn.sqrMagnitude < 1e-8f)
                dirIn = dirOut;

            centres.Add(start);
            directions.Add(dirIn);
            widen.Add(1);

            CornerBase corner = null;
            float lenIn = Vector3.Distance(start, b);
            float lenOut = Vector3.Distance(b, c);
            float angle = Vector3.Angle(-dirIn, dirOut);
            if (radius > 0 && lenIn > 1e-4f && lenOut > 1e-4f && angle <= 170 && angle >= 1)
            {
                float tanHalf = Mathf.Tan(angle * 0.5f * Mathf.Deg2Rad);
                float maxTangent = Mathf.Min(lenIn, isEnd ? lenOut : lenOut * 0.5f);
                float r = Mathf.Min(radius, maxTangent * tanHalf);
                if (r > 1e-4f)
                    corner = CommonUtils.GetCircleCornerParameter(start, b, c, r);
            }

            if (corner != null)
            {
                // GetCornerPot gives the arc centre first, then the arc from the tangent point on
                // the incoming leg to the one on the outgoing leg.
                List<Vector3> arc = CommonUtils.GetCornerPot(corner);
                for (int k = 1; k < arc.Count; k++)
                {
                    Vector3 dir;
                    if (k == 1)
                        dir = dirIn;
                    else if (k == arc.Count - 1)
                        dir = dirOut;
                    else
                        dir = arc[k + 1] - arc[k - 1];
                    centres.Add(arc[k]);
                    directions.Add(dir);
                    widen.Add(1);
                }
            }
            else
            {
                // Too flat (or too sharp) to round: one ring at the middle point on the mitre
                // between the legs, widened so the section keeps its width on both legs.
                Vector3 inFlat = new Vector3(dirIn.x, 0, dirIn.z).normalized;
                Vector3 outFlat = new Vector3(dirOut.x, 0, dirOut.z).normalized;
                Vector3 mitre = inFlat + outFlat;
                float scale = 1;
                if (mitre.sqrMagnitude > 1e-6f)
                    scale = 1 / Mathf.Cos(Vector3.Angle(inFlat, outFlat) * 0.5f * Mathf.Deg2Rad);
                else
                    mitre = dirIn;
                centres.Add(b);
                directions.Add(mitre);
                widen.Add(scale);
            }

            if (isEnd)
            {
                centres.Add(c);
                directions.Add(dirOut);
                widen.Add(1);
            }
        }

        /// <summary>
        /// The section placed at centre, square to the level part of direction: section x runs
        /// along Cross(direction, up), section y stays vertical, section z runs along the route.
        /// </summary>
        private List<Vector3> GetRing(Vector3 centre, Vector3 direction, float widenX, ref Vector3 lastFlat)
        {
            Vector3 flat = new Vector3(direction.x, 0, direction.z);
            if (flat.sqrMagnitude < 1e-10f)
                flat = lastFlat;
            flat.Normalize();
            lastFlat = flat;
            Vector3 axisX = Vector3.Cross(flat, Vector3.up).normalized;
            List<Vector3> ring = new List<Vector3>(lstCrossSection.Count);
            for (int j = 0; j < lstCrossSection.Count; j++)
            {
                Vector3 p = lstCrossSection[j];
                ring.Add(centre + axisX * (p.x * widenX) + Vector3.up * p.y + flat * p.z);
            }
            return ring;
        }

        /// <summary>
        /// Side faces between each pair of rings over the closed outline, wound so they face out
        /// of the outline, and caps at the open route ends when the outline is a simple polygon.
        /// An outline that crosses itself while each of its halves is a simple loop is a tube (a
        /// pipe wall: inner loop, then outer loop, point j of one paired with point j of the other).
        /// </summary>
        private void CreateDefaultTriangles(List<int> triangles, int number_cross, int number_corner, bool capStart, bool capEnd)
        {
            if (number_cross < 2)
                return;
            int half = number_cross / 2;
            if (number_cross >= 6 && number_cross % 2 == 0 && !IsSimple(lstCrossSection) &&
                IsSimple(lstCrossSection.GetRange(0, half)) && IsSimple(lstCrossSection.GetRange(half, half)))
            {
                CreateTubeTriangles(triangles, half, number_corner, capStart, capEnd);
                return;
            }
            bool reverse = SignedArea(lstCrossSection) < 0;
            for (int i = 0; i < number_corner - 1; i++)
            {
                int count = number_cross < 3 ? number_cross - 1 : number_cross;
                for (int j = 0; j < count; j++)
                {
                    int j1 = (j + 1) % number_cross;
                    SetTriangle(triangles, i * number_cross + j, i * number_cross + j1, (i + 1) * number_cross + j, (i + 1) * number_cross + j1, reverse);
                }
            }

            if ((!capStart && !capEnd) || number_cross < 3 || !IsSimple(lstCrossSection))
                return;
            AddCaps(triangles, Triangulate(lstCrossSection), (number_corner - 1) * number_cross, capStart, capEnd);
        }

        /// <summary>
        /// The cap triangles (section indices) at the route's start, and turned round at its end.
        /// </summary>
        private static void AddCaps(List<int> triangles, IList<int> cap, int endOffset, bool capStart, bool capEnd)
        {
            for (int k = 0; k < cap.Count; k += 3)
            {
                if (capStart)
                {
                    triangles.Add(cap[k]);
                    triangles.Add(cap[k + 1]);
                    triangles.Add(cap[k + 2]);
                }
                if (capEnd)
                {
                    triangles.Add(cap[k + 2] + endOffset);
                    triangles.Add(cap[k + 1] + endOffset);
                    triangles.Add(cap[k] + endOffset);
                }
            }
        }

        /// <summary>
        /// A tube: the inner loop's faces look into the bore, the outer loop's out of it, and the
        /// open route ends are closed by the ring between the loops.
        /// </summary>
        private void CreateTubeTriangles(List<int> triangles, int half, int number_corner, bool capStart, bool capEnd)
        {
            int n = half * 2;
            bool innerReverse = SignedArea(lstCrossSection.GetRange(0, half)) > 0;
            bool outerReverse = SignedArea(lstCrossSection.GetRange(half, half)) < 0;
            for (int i = 0; i < number_corner - 1; i++)
            {
                for (int j = 0; j < half; j++)
                {
                    int j1 = (j + 1) % half;
                    SetTriangle(triangles, i * n + j, i * n + j1, (i + 1) * n + j, (i + 1) * n + j1, innerReverse);
                    SetTriangle(triangles, i * n + half + j, i * n + half + j1, (i + 1) * n + half + j, (i + 1) * n + half + j1, outerReverse);
                }
            }

            int endOffset = (number_corner - 1) * n;
            for (int j = 0; j < half; j++)
            {
                int j1 = (j + 1) % half;
                // The quad inner j, inner j1, outer j1, outer j, counter-clockwise in the section.
                List<int> quad = new List<int> { j, j1, half + j1, half + j };
                if (Cross2(lstCrossSection[j], lstCrossSection[j1], lstCrossSection[half + j1]) + Cross2(lstCrossSection[j], lstCrossSection[half + j1], lstCrossSection[half + j]) < 0)
                    quad.Reverse();
                AddCaps(triangles, new[] { quad[0], quad[1], quad[2], quad[0], quad[2], quad[3] }, endOffset, capStart, capEnd);
            }
        }

        private static float SignedArea(List<Vector3> pts)
        {
            float area = 0;
            for (int i = 0; i < pts.Count; i++)
            {
                Vector3 a = pts[i];
                Vector3 b = pts[(i + 1) % pts.Count];
                area += a.x * b.y - b.x * a.y;
            }
            return area * 0.5f;
        }

        private static float Cross2(Vector3 o, Vector3 a, Vector3 b)
        {
            return (a.x - o.x) * (b.y - o.y) - (a.y - o.y) * (b.x - o.x);
        }

        /// <summary>
        /// True when no two edges that do not share a corner cross each other.
        /// </summary>
        private static bool IsSimple(List<Vector3> pts)
        {
            int n = pts.Count;
            for (int i = 0; i < n; i++)
            {
                Vector3 a = pts[i];
                Vector3 b = pts[(i + 1) % n];
                for (int j = i + 2; j < n; j++)
                {
                    if (i == 0 && j == n - 1)
                        continue;
                    Vector3 c = pts[j];
                    Vector3 d = pts[(j + 1) % n];
                    float d1 = Cross2(a, b, c);
                    float d2 = Cross2(a, b, d);
                    float d3 = Cross2(c, d, a);
                    float d4 = Cross2(c, d, b);
                    if (((d1 > 1e-7f && d2 < -1e-7f) || (d1 < -1e-7f && d2 > 1e-7f)) &&
                        ((d3 > 1e-7f && d4 < -1e-7f) || (d3 < -1e-7f && d4 > 1e-7f)))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Ear clipping of a simple outline; the triangles come back counter-clockwise in the
        /// section plane, as indices into pts.
        /// </summary>
        private static List<int> Triangulate(List<Vector3> pts)
        {
            List<int> result = new List<int>();
            List<int> idx = new List<int>();
            for (int i = 0; i < pts.Count; i++)
                idx.Add(i);
            if (SignedArea(pts) < 0)
                idx.Reverse();

            int guard = pts.Count * pts.Count + 10;
            while (idx.Count > 3 && guard-- > 0)
            {
                bool clipped = false;
                int m = idx.Count;
                for (int k = 0; k < m; k++)
                {
                    int i0 = idx[(k + m - 1) % m];
                    int i1 = idx[k];
                    int i2 = idx[(k + 1) % m];
                    float cross = Cross2(pts[i0], pts[i1], pts[i2]);
                    if (Mathf.Abs(cross) <= 1e-9f)
                    {
                        // A corner on a straight line or a repeated point adds no area.
                        idx.RemoveAt(k);
                        clipped = true;
                        break;
                    }
                    if (cross < 0)
                        continue;
                    bool inside = false;
                    for (int q = 0; q < m; q++)
                    {
                        int iq = idx[q];
                        if (iq == i0 || iq == i1 || iq == i2)
                            continue;
                        Vector3 p = pts[iq];
                        if (p == pts[i0] || p == pts[i1] || p == pts[i2])
                            continue;
                        if (Cross2(pts[i0], pts[i1], p) >= 0 && Cross2(pts[i1], pts[i2], p) >= 0 && Cross2(pts[i2], pts[i0], p) >= 0)
                        {
                            inside = true;
                            break;
                        }
                    }
                    if (inside)
                        continue;
                    result.Add(i0);
                    result.Add(i1);
                    result.Add(i2);
                    idx.RemoveAt(k);
                    clipped = true;
                    break;
                }
                if (!clipped)
                    break;
            }
            if (idx.Count == 3 && Mathf.Abs(Cross2(pts[idx[0]], pts[idx[1]], pts[idx[2]])) > 1e-9f)
            {
                result.Add(idx[0]);
                result.Add(idx[1]);
                result.Add(idx[2]);
            }
            return result;
        }
    }
}
