using System.Collections.Generic;

/// <summary>
/// A node of a CSG BSP tree (csg.js's algorithm): a splitting plane, the polygons lying in it,
/// and the subtrees in front of and behind it. A polygon that lands behind a leaf plane is
/// inside the solid, one in front of a leaf plane is outside. The walks use explicit stacks so
/// deep trees of big meshes do not exhaust the call stack.
/// </summary>
public class Node
{
    /// <summary>
    /// How far from a plane (in mesh units) a point still counts as lying on it.
    /// </summary>
    public const double EPSILON = 1e-5;

    public List<CSGPolygon> polygons = new List<CSGPolygon>();
    public Node front;
    public Node back;

    bool hasPlane;
    double nx, ny, nz, w;

    public Node()
    {
    }

    public Node(List<CSGPolygon> list)
    {
        Build(list);
    }

    /// <summary>
    /// Every polygon of the tree, in no particular order.
    /// </summary>
    public List<CSGPolygon> AllPolygons
    {
        get
        {
            List<CSGPolygon> result = new List<CSGPolygon>();
            foreach (Node n in Nodes())
            {
                result.AddRange(n.polygons);
            }
            return result;
        }
    }

    /// <summary>
    /// Turns the solid inside out: solid space becomes empty space and the other way round.
    /// </summary>
    public void Invert()
    {
        foreach (Node n in Nodes())
        {
            foreach (CSGPolygon p in n.polygons)
            {
                p.Flip();
            }
            n.nx = -n.nx;
            n.ny = -n.ny;
            n.nz = -n.nz;
            n.w = -n.w;
            Node temp = n.front;
            n.front = n.back;
            n.back = temp;
        }
    }

    /// <summary>
    /// Cuts every polygon of this tree by the planes of other and drops the pieces that end up
    /// on the side discard names: Back drops what lies inside other, Front what lies outside.
    /// </summary>
    public void ClipTo(Node other, DiscardType discard)
    {
        foreach (Node n in Nodes())
        {
            n.polygons = other.ClipPolygons(n.polygons, discard);
        }
    }

    /// <summary>
    /// The pieces of the given polygons that survive this tree, see ClipTo.
    /// </summary>
    public List<CSGPolygon> ClipPolygons(List<CSGPolygon> list, DiscardType discard)
    {
        if (!hasPlane)
        {
            return new List<CSGPolygon>(list);
        }
        bool dropFront = ((int)discard & (int)DiscardType.Front) != 0;
        bool dropBack = ((int)discard & (int)DiscardType.Back) != 0;

        List<CSGPolygon> result = new List<CSGPolygon>();
        Stack<KeyValuePair<Node, List<CSGPolygon>>> work = new Stack<KeyValuePair<Node, List<CSGPolygon>>>();
        work.Push(new KeyValuePair<Node, List<CSGPolygon>>(this, list));
        while (work.Count > 0)
        {
            KeyValuePair<Node, List<CSGPolygon>> item = work.Pop();
            Node n = item.Key;
            List<CSGPolygon> f = new List<CSGPolygon>();
            List<CSGPolygon> b = new List<CSGPolygon>();
            foreach (CSGPolygon p in item.Value)
            {
                n.SplitPolygon(p, f, b, f, b);
            }
            if (n.front != null)
                work.Push(new KeyValuePair<Node, List<CSGPolygon>>(n.front, f));
            else if (!dropFront)
                result.AddRange(f);
            if (n.back != null)
                work.Push(new KeyValuePair<Node, List<CSGPolygon>>(n.back, b));
            else if (!dropBack)
                result.AddRange(b);
        }
        return result;
    }

    /// <summary>
    /// Adds the polygons to the tree. A node without a plane takes the plane of its first
    /// polygon; the rest are split into this node, its front and its back subtrees.
    /// </summary>
    public void Build(List<CSGPolygon> list)
    {
        Stack<KeyValuePair<Node, List<CSGPolygon>>> work = new Stack<KeyValuePair<Node, List<CSGPolygon>>>();
        work.Push(new KeyValuePair<Node, List<CSGPolygon>>(this, list));
        while (work.Count > 0)
        {
            KeyValuePair<Node, List<CSGPolygon>> item = work.Pop();
            Node n = item.Key;
            if (item.Value.Count == 0)
                continue;
            int start = 0;
            if (!n.hasPlane)
            {
                CSGPolygon first = item.Value[0];
                n.nx = first.nx;
                n.ny = first.ny;
                n.nz = first.nz;
                n.w = first.w;
                n.hasPlane = true;
                // The polygon that gives the plane lies in it, even when a corner rounded to float
                // strays past EPSILON; split by its own plane it would be passed down without end.
                n.polygons.Add(first);
                start = 1;
            }
            List<CSGPolygon> f = new List<CSGPolygon>();
            List<CSGPolygon> b = new List<CSGPolygon>();
            for (int i = start; i < item.Value.Count; i++)
            {
                n.SplitPolygon(item.Value[i], n.polygons, n.polygons, f, b);
            }
            if (f.Count > 0)
            {
                if (n.front == null)
                    n.front = new Node();
                work.Push(new KeyValuePair<Node, List<CSGPolygon>>(n.front, f));
            }
            if (b.Count > 0)
            {
                if (n.back == null)
                    n.back = new Node();
                work.Push(new KeyValuePair<Node, List<CSGPolygon>>(n.back, b));
            }
        }
    }

    IEnumerable<Node> Nodes()
    {
        Stack<Node> stack = new Stack<Node>();
        stack.Push(this);
        while (stack.Count > 0)
        {
            Node n = stack.Pop();
            if (n.front != null)
                stack.Push(n.front);
            if (n.back != null)
                stack.Push(n.back);
            yield return n;
        }
    }

    /// <summary>
    /// Sorts the polygon by this node's plane into one of the four lists, cutting it in two when
    /// it spans the plane. Coplanar polygons go by the way they face.
    /// </summary>
    void SplitPolygon(CSGPolygon polygon, List<CSGPolygon> coplanarFront, List<CSGPolygon> coplanarBack, List<CSGPolygon> frontList, List<CSGPolygon> backList)
    {
        List<CSGVertex> vs = polygon.Vertices;
        PolygonType polygonType = PolygonType.Coplanar;
        PolygonType[] types = new PolygonType[vs.Count];
        double[] dist = new double[vs.Count];
        for (int i = 0; i < vs.Count; i++)
        {
            dist[i] = nx * vs[i].Position.x + ny * vs[i].Position.y + nz * vs[i].Position.z - w;
            PolygonType type = dist[i] < -EPSILON ? PolygonType.Back : (dist[i] > EPSILON ? PolygonType.Front : PolygonType.Coplanar);
            polygonType |= type;
            types[i] = type;
        }

        switch (polygonType)
        {
            case PolygonType.Coplanar:
                if (nx * polygon.nx + ny * polygon.ny + nz * polygon.nz > 0)
                    coplanarFront.Add(polygon);
                else
                    coplanarBack.Add(polygon);
                break;
            case PolygonType.Front:
                frontList.Add(polygon);
                break;
            case PolygonType.Back:
                backList.Add(polygon);
                break;
            default:
                List<CSGVertex> f = new List<CSGVertex>();
                List<CSGVertex> b = new List<CSGVertex>();
                for (int i = 0; i < vs.Count; i++)
                {
                    int j = (i + 1) % vs.Count;
                    PolygonType ti = types[i], tj = types[j];
                    CSGVertex vi = vs[i], vj = vs[j];
                    if (ti != PolygonType.Back)
                        f.Add(vi);
                    if (ti != PolygonType.Front)
                        b.Add(ti != PolygonType.Back ? vi.Clone() : vi);
                    if ((ti | tj) == PolygonType.Spanning)
                    {
                        double t = dist[i] / (dist[i] - dist[j]);
                        CSGVertex v = vi.Interpolate(vj, (float)t);
                        f.Add(v);
                        b.Add(v.Clone());
                    }
                }
                if (f.Count >= 3)
                    frontList.Add(polygon.Piece(f));
                if (b.Count >= 3)
                    backList.Add(polygon.Piece(b));
                break;
        }
    }
}
