// Stands in for MIConvexHull's face and cell classes (ConvexFace, DefaultConvexFace, TriangulationCell).
namespace MIConvexHull
{
    /// <summary>
    /// One triangle of a 3-D hull. Vertices are the caller's own vertex objects, wound so that
    /// Normal = (V[1] - V[0]) x (V[2] - V[1]) points out of the hull.
    /// </summary>
    public abstract class ConvexFace<TVertex, TFace>
        where TVertex : IVertex
        where TFace : ConvexFace<TVertex, TFace>
    {
        public TVertex[] Vertices { get; set; }

        public double[] Normal { get; set; }
    }

    public class DefaultConvexFace<TVertex> : ConvexFace<TVertex, DefaultConvexFace<TVertex>>
        where TVertex : IVertex
    {
    }

    /// <summary>
    /// A cell of a triangulation; the fragment's ITriangulation is written against it.
    /// </summary>
    public abstract class TriangulationCell<TVertex, TCell>
        where TVertex : IVertex
        where TCell : TriangulationCell<TVertex, TCell>
    {
    }
}
