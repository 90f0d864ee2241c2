using UnityEngine;

/// <summary>
/// A corner of a CSG polygon. The normal and uv are carried along and interpolated where a
/// polygon is split, so the boolean result can keep its shading and texturing.
/// </summary>
public class CSGVertex
{
    public Vector3 Position;
    public Vector3 Normal;
    public Vector2 UV;

    public CSGVertex(Vector3 position, Vector3 normal, Vector2 uv)
    {
        Position = position;
        Normal = normal;
        UV = uv;
    }

    public CSGVertex Clone()
    {
        return new CSGVertex(Position, Normal, UV);
    }

    /// <summary>
    /// Called when the polygon it belongs to is turned inside out.
    /// </summary>
    public void Flip()
    {
        Normal = -Normal;
    }

    /// <summary>
    /// The vertex at t (0..1) of the way from this vertex to other.
    /// </summary>
    public CSGVertex Interpolate(CSGVertex other, float t)
    {
        return new CSGVertex(
            Position + (other.Position - Position) * t,
            Normal + (other.Normal - Normal) * t,
            UV + (other.UV - UV) * t);
    }
}
