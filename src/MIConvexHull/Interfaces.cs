/*
 * Result codes plus the vertex and triangulation contracts: a vertex exposes its coordinates as a
 * double array, and a 2D vertex as X and Y.
 */
using System.Collections.Generic;

namespace MIConvexHull
{
    public enum ConvexHullCreationResultOutcome
    {
        Success = 0,
        DimensionSmallerTwo = 1,
        DimensionTwoWrongMethod = 2,
        NotEnoughVerticesForDimension = 3,
        NonUniformDimension = 4,
        DegenerateData = 5,
        UnknownError = 6,
    }

    public interface ITriangulation<TVertex, TCell>
        where TVertex : IVertex
        where TCell : TriangulationCell<TVertex, TCell>, new()
    {
        IEnumerable<TCell> Cells { get; }
    }

    public interface IVertex
    {
        double[] Position { get; }
    }

    public interface IVertex2D
    {
        double X { get; }
        double Y { get; }
    }
}
