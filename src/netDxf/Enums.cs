/*
 * Clipping boundary kinds, numbered from 1 so 0 is unnamed, and coordinate systems.
 */
namespace netDxf
{
    public enum ClippingBoundaryType
    {
        Rectangular = 1,
        Polygonal = 2,
    }

    public enum CoordinateSystem
    {
        World = 0,
        Object = 1,
    }
}
