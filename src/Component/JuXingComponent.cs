/*
 * Builds a solid whose front outline (z = 0) and back outline (z = width) are eight-point
 * polygons. Each has a base from 0 to length and a top stepped into three runs at heights high1,
 * high2 and high3, the middle run forming a notch. Angle fields lean the faces, and a positive
 * highBase adds a block below y = 0 with a sloped underside. CreateVertices writes 16 vertices, or
 * 20 with the block. CreateTriangles joins and caps the outlines by those indices and skips the
 * block faces under the same highBase test.
 */
using Bim;
using UnityEngine;
namespace Bim.Component
{
    public class JuXingComponent : BaseSingleComponent
    {
        [Header("宽度")]
        [Range(0, 255)]
        public float width = 1;
        [Header("长度1")]
        [Range(0, 255)]
        public float length1 = 1;
        [Header("长度2")]
        [Range(0, 255)]
        public float length2 = 1;
        [Header("长度3")]
        [Range(0, 255)]
        public float length3 = 1;
        [Header("高度1")]
        [Range(0, 255)]
        public float high1 = 1;
        [Header("高度2")]
        [Range(0, 255)]
        public float high2 = 0.2f;
        [Header("高度3")]
        [Range(0, 255)]
        public float high3 = 1;
        [Header("基础高")]
        [Range(0, 255)]
        public float highBase;
        /// <summary>
        /// Degrees; under 90 an edge moves inward by height / tan(angle), otherwise outward by
        /// height / tan(180 − angle).
        /// </summary>
        [Header("前角度")]
        [Range(0, 180)]
        public float angleQ = 90;
        [Header("后角度")]
        [Range(0, 180)]
        public float angleH = 90;
        [Header("左角度")]
        [Range(0, 180)]
        public float angleL = 90;
        [Header("右角度")]
        [Range(0, 180)]
        public float angleR = 90;
        /// <summary>
        /// Lean of the notch's left and right walls, spanning from high2 up to the neighbouring run
        /// heights.
        /// </summary>
        [Header("梯形口左角度")]
        [Range(0, 180)]
        public float angleM_L = 90;
        [Header("梯形口右角度")]
        [Range(0, 180)]
        public float angleM_R = 90;
        [Header("顶角")]
        [Range(0, 180)]
        public float angleMiddle = 90;
        /// <summary>
        /// Slope of the base block's underside across the width.
        /// </summary>
        [Header("底层角")]
        [Range(0, 180)]
        public float angleBottom = 90;

        private float x1;
        private float x2;
        private float x3;
        private float x4;
        private float z1;
        private float z2;
        private float z3;
        private float z4;
        private float z5;
        private float z6;
        private float length;
        /// <summary>
        /// Base-block corners: x7 and x8 at the front, x9 and x10 at the back. y is the underside's
        /// rise from front to back.
        /// </summary>
        private float x7;
        private float x8;
        private float x9;
        private float x10;
        private float y;

        protected override void CreateVertices()
        {
            vertices.Clear();
            length = length1 + length2 + length3;
            // Z of the front face at each run height. Example: high1 = 1 and angleQ = 60 give z1 =
            // 1 / tan 60° ≈ 0.577, moving the top back; angleQ = 120 gives ≈ −0.577, overhanging
            // forward.
            if (angleQ < 90)
            {
                z1 = high1 / Mathf.Tan(angleQ * CommonUtils.DEGREE);
                z2 = high2 / Mathf.Tan(angleQ * CommonUtils.DEGREE);
                z3 = high3 / Mathf.Tan(angleQ * CommonUtils.DEGREE);
            }
            else
            {
                z1 = -high1 / Mathf.Tan((180 - angleQ) * CommonUtils.DEGREE);
                z2 = -high2 / Mathf.Tan((180 - angleQ) * CommonUtils.DEGREE);
                z3 = -high3 / Mathf.Tan((180 - angleQ) * CommonUtils.DEGREE);
            }
            // The back face mirrors this from width, subtracting for angles under 90.
            if (angleH < 90)
            {
                z4 = width - high1 / Mathf.Tan(angleH * CommonUtils.DEGREE);
                z5 = width - high2 / Mathf.Tan(angleH * CommonUtils.DEGREE);
                z6 = width - high3 / Mathf.Tan(angleH * CommonUtils.DEGREE);
            }
            else
            {
                z4 = width + high1 / Mathf.Tan((180 - angleH) * CommonUtils.DEGREE);
                z5 = width + high2 / Mathf.Tan((180 - angleH) * CommonUtils.DEGREE);
                z6 = width + high3 / Mathf.Tan((180 - angleH) * CommonUtils.DEGREE);
            }
            // x1 and x4 place the tops of the left and right ends. x2 and x3 place the notch
            // walls' top corners, using the height differences high1 − high2 and high3 − high2.
            if (angleL < 90)
            {
                x1 = high1 / Mathf.Tan(angleL * CommonUtils.DEGREE);
            }
            else
            {
                x1 = -high1 / Mathf.Tan((180 - angleL) * CommonUtils.DEGREE);
            }
            if (angleM_L < 90)
            {
                x2 = length1 + (high1 - high2) / Mathf.Tan(angleM_L * CommonUtils.DEGREE);
            }
            else
            {
                x2 = length1 - (high1 - high2) / Mathf.Tan((180 - angleM_L) * CommonUtils.DEGREE);
            }
            if (angleM_R < 90)
            {
                x3 = length1 + length2 - (high3 - high2) / Mathf.Tan(angleM_R * CommonUtils.DEGREE);
            }
            else
            {
                x3 = length1 + length2 + (high3 - high2) / Mathf.Tan((180 - angleM_R) * CommonUtils.DEGREE);
            }
            if (angleR < 90)
            {
                x4 = length - high3 / Mathf.Tan(angleR * CommonUtils.DEGREE);
            }
            else
            {
                x4 = length + high3 / Mathf.Tan((180 - angleR) * CommonUtils.DEGREE);
            }
            // Indices 0–7 trace the front outline from the base corners round the right end,
            // through the notch and back to the left end; 8–15 repeat it at the back.
            SetVertice(0, 0, 0);
            SetVertice(length, 0, 0);
            SetVertice(x4, high3, z3);
            SetVertice(x3, high3, z3);
            SetVertice(length1 + length2, high2, z2);
            SetVertice(length1, high2, z2);
            SetVertice(x2, high1, z1);
            SetVertice(x1, high1, z1);


            SetVertice(0, 0, width);
            SetVertice(length, 0, width);
            SetVertice(x4, high3, z6);
            SetVertice(x3, high3, z6);
            SetVertice(length1 + length2, high2, z5);
            SetVertice(length1, high2, z5);
            SetVertice(x2, high1, z4);
            SetVertice(x1, high1, z4);
            // Without a base block only 16 vertices exist, and CreateTriangles stops under the
            // same test.
            if (highBase <= 0)
            {
                return;
            }
            // y = width / tan(angleBottom) for angles under 90: the underside rises by y from
            // front to back.
            if (angleBottom < 90)
            {

                y = width / Mathf.Tan(angleBottom * CommonUtils.DEGREE);
            }
            else
            {
                y = -width / Mathf.Tan((180 - angleBottom) * CommonUtils.DEGREE);
            }

            // The block's ends continue the lean of the left and right end faces below y = 0: x7
            // and x8 extend it down by highBase, and x9 and x10 by highBase − y.
            if (angleL < 90)
            {
                x7 = -highBase / Mathf.Tan(angleL * CommonUtils.DEGREE);
                x9 = -(highBase - y) / Mathf.Tan(angleL * CommonUtils.DEGREE);
            }
            else
            {
                x7 = highBase / Mathf.Tan((180 - angleL) * CommonUtils.DEGREE);
                x9 = (highBase - y) / Mathf.Tan((180 - angleL) * CommonUtils.DEGREE);
            }
            if (angleR < 90)
            {
                x8 = length + highBase / Mathf.Tan(angleR * CommonUtils.DEGREE);
                x10 = length + (highBase - y) / Mathf.Tan(angleR * CommonUtils.DEGREE);
            }
            else
            {
                x8 = length - highBase / Mathf.Tan((180 - angleR) * CommonUtils.DEGREE);
                x10 = length - (highBase - y) / Mathf.Tan((180 - angleR) * CommonUtils.DEGREE);
            }
            // Indices 16–19: the front pair at −highBase, the back pair at −highBase + y.
            SetVertice(x7, -highBase, 0);
            SetVertice(x8, -highBase, 0);
            SetVertice(x9, -highBase + y, width);
            SetVertice(x10, -highBase + y, width); 
        }
   
        protected override void CreateTriangles()
        {
            triangles.Clear();

            // Seven quads join consecutive outline edges of the front and back, plus one closing
            // quad from point 7 to point 0. The next three quads fill the front outline and the
            // three after them fill the back.
            int index = 8;
            //顶部
            int i = 0;
            while (i < 7)
            {
                SetTriangle(index, index + 1, i, i + 1);
                i++;
                index++;
            }
            SetTriangle(0, 7, 8, 15);
            SetTriangle(5, 6, 0, 7);
            SetTriangle(1, 2, 4, 3);
            SetTriangle(1, 4, 0, 5);
            SetTriangle(8, 13, 9, 12);
            SetTriangle(8, 15, 13, 14);
            SetTriangle(12, 11, 9, 10);
            if (highBase <= 0)
            {
                return;
            }

            // Block faces: front, back, left end, right end and the underside.
            SetTriangle(16, 17, 0, 1);
            SetTriangle(8, 9, 18, 19);
            SetTriangle(0, 8, 16, 18);
            SetTriangle(9, 1, 19, 17);
            SetTriangle(18, 19, 16, 17);
        }
    }
}
