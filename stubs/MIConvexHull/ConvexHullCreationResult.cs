// Stands in for MIConvexHull's ConvexHull<TVertex, TFace> and ConvexHullCreationResult<TVertex, TFace>.
using System.Collections.Generic;

namespace MIConvexHull
{
    public class ConvexHull<TVertex, TFace>
        where TVertex : IVertex
        where TFace : ConvexFace<TVertex, TFace>, new()
    {
        /// <summary>
        /// The input vertices that are corners of the hull, each once.
        /// </summary>
        public IEnumerable<TVertex> Points { get; internal set; }

        public IEnumerable<TFace> Faces { get; internal set; }
    }

    /// <summary>
    /// Result is null whenever Outcome is not Success; ErrorMessage then says why.
    /// </summary>
    public class ConvexHullCreationResult<TVertex, TFace>
        where TVertex : IVertex
        where TFace : ConvexFace<TVertex, TFace>, new()
    {
        public ConvexHullCreationResult(ConvexHull<TVertex, TFace> result, ConvexHullCreationResultOutcome outcome, string errorMessage = "")
        {
            Result = result;
            Outcome = outcome;
            ErrorMessage = errorMessage;
        }

        public ConvexHull<TVertex, TFace> Result { get; }

        public ConvexHullCreationResultOutcome Outcome { get; }

        public string ErrorMessage { get; }
    }
}
