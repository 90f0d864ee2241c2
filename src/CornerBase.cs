using UnityEngine;

namespace Bim
{
    /// <summary>
    /// A rounded corner: the centre of its arc (PosPot), the two tangent points where the arc
    /// meets the incoming and outgoing lines, and the arc radius.
    /// </summary>
    public class CornerBase
    {
        public Vector3 PosPot { get; set; }
        public Vector3 PositionStart { get; set; }
        public Vector3 PositionEnd { get; set; }
        public float Radius { get; set; }
    }
}
