/*
 * Builds a wall piece from eight vertices: a triangular footprint at y = 0, the same footprint
 * raised to highBase, and two points on the x = 0 plane at highBase plus width_. Quad calls join
 * these into faces, and repeated-index calls add triangles visible from both sides.
 */
using UnityEngine;

namespace Bim.Component
{
    /// <summary>
    /// 六面墙组件
    /// 
    ///           ____________
    ///         / ￨         /
    ///        /  ￨        /
    ///       /   ￨       /
    ///      /    ￨______/ 
    ///     ＼____￨     ｜ 
    ///       ＼  ￨     ｜
    ///        ＼ ￨     ｜
    ///         ＼￨_____｜
    /// 
    /// </summary>
    public class BianQiangYanChangComponent : BaseSingleComponent
    {
        public float high = 1.5f;
        public float highBase = 0.1f;
        public float width = 0.3f;
        public float length = 1;
        public float angleBefore = 90;
        public float angleBack = 60;
        public float ratio = 0.3f;
        public float anglebottom = 60;

        protected override void CreateVertices()
        {
            vertices.Clear();
            float ratio = this.ratio;
            float width_ = 0;

            //自动修正ratio为0的情况
            if (ratio == 0)
                ratio = 0.00001f;
            //底高度计算
            width_ = width / ratio;
            // width_ is width divided by ratio, with a zero ratio first set to 0.00001 to avoid
            // dividing by zero, then capped at high. Example: width 0.3 and ratio 0.3 give 1,
            // which is under high 1.5; ratio 0.1 gives 3, capped to 1.5.
            if (width_ > high)
                width_ = high;
            //断面长度
            float wallLength = 0;
            // Shifts the third footprint corner along z by length over the tangent of the bottom
            // angle, using 180 minus the angle when it is above 90, and negating the result
            // otherwise.
            if (this.anglebottom > 90)
            {
                wallLength = length / Mathf.Tan((180 - this.anglebottom) * CommonUtils.DEGREE);
            }
            else
            {
                wallLength = -length / Mathf.Tan(this.anglebottom * CommonUtils.DEGREE);
            }

            //零界点计算
            float pointOverX = width_ / Mathf.Tan(angleBefore * CommonUtils.DEGREE);

            // Reads the field this.ratio, not the adjusted local, so a ratio of 0 puts this point
            // at z = 0. With the defaults it is 1 × 0.3 = 0.3.
            float pointOverY2 = width_ * this.ratio;
            // Indices 0 to 2 are the bottom footprint, 3 to 5 the same corners at highBase, and 6
            // and 7 the raised points; CreateTriangles depends on this order.
            SetVertice(0, 0, 0);
            SetVertice(0, 0, width);
            SetVertice(-length, 0, width + wallLength);

            SetVertice(0, highBase, 0);
            SetVertice(0, highBase, width);
            SetVertice(-length, highBase, width + wallLength);
            SetVertice(0, highBase + width_, width - pointOverX);
            SetVertice(0, highBase + width_, pointOverY2);
        }

        protected override void CreateTriangles()
        {
            triangles.Clear();

            SetTriangle(0, 1, 3, 4, false);
            SetTriangle(3, 5, 0, 2, false);
            SetTriangle(1, 2, 4, 5, false);
            // When the last index repeats the first, the call emits one triangle in both windings,
            // so these caps show from either side.
            SetTriangle(0, 1, 2, 0, false);
            SetTriangle(3, 4, 5, 3, false);
            SetTriangle(3, 4, 7, 6, false);
            SetTriangle(3, 5, 7, 3, false);
            SetTriangle(5, 6, 7, 5, false);
            SetTriangle(5, 6, 4, 5, false);
        }
    }
}
