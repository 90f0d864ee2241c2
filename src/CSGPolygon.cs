using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A convex, planar polygon of a CSG solid. Its plane (nx, ny, nz, w: n·p = w) points out of the
/// solid and is kept in double precision; pieces split off a polygon keep their parent's plane.
/// </summary>
public class CSGPolygon
{
    public List<CSGVertex> Vertices;
    /// <summary>
    /// Index of the material (submesh) the polygon is drawn with.
    /// </summary>
    public int materialID;
    /// <summary>
    /// Which input solid the polygon came from.
    /// </summary>
    public int objectID;

    public double nx, ny, nz, w;

    public CSGPolygon(List<CSGVertex> vertices, int objectId, int materialId)
    {
        Vertices = vertices;
        objectID = objectId;
        materialID = materialId;
        // Newell's method: the normal follows the winding (v1 - v0) x (v2 - v0).
        double x = 0, y = 0, z = 0;
        for (int i = 0; i < vertices.Count; i++)
        {
            Vector3 a = vertices[i].Position;
            Vector3 b = vertices[(i + 1) % vertices.Count].Position;
            x += ((double)a.y - b.y) * ((double)a.z + b.z);
            y += ((double)a.z - b.z) * ((double)a.x + b.x);
            z += ((double)a.x - b.x) * ((double)a.y + b.y);
        }
        double len = System.Math.Sqrt(x * x + y * y + z * z);
        if (len > 0)
        {
            nx = x / len;
            ny = y / len;
            nz = z / len;
        }
        Vector3 p = vertices[0].Position;
        w = nx * p.x + ny * p.y + nz * p.z;
    }

    CSGPolygon(List<CSGVertex> vertices, CSGPolygon parent)
    {
        Vertices = vertices;
        objectID = parent.objectID;
        materialID = parent.materialID;
        nx = parent.nx;
        ny = parent.ny;
        nz = parent.nz;
        w = parent.w;
    }

    /// <summary>
    /// True when the vertices span no area, so the polygon has no plane.
    /// </summary>
    public bool IsDegenerate
    {
        get { return nx == 0 && ny == 0 && nz == 0; }
    }

    /// <summary>
    /// A piece of this polygon lying in the same plane.
    /// </summary>
    public CSGPolygon Piece(List<CSGVertex> vertices)
    {
        return new CSGPolygon(vertices, this);
    }

    public void Flip()
    {
        Vertices.Reverse();
        foreach (CSGVertex v in Vertices)
        {
            v.Flip();
        }
        nx = -nx;
        ny = -ny;
        nz = -nz;
        w = -w;
    }
}
