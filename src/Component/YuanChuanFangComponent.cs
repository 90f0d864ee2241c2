/*
 * Builds a block with a round hole through it along z. The bottom is the rectangle length by width
 * at y = 0, and the top at y = high is inset by the slopes angle1–angle4. The hole has the given
 * radius, is centred at positionPot, and meets each sloped z side in a ring lying in that side's
 * plane. CreateVertices emits the two rings and then the corners of each end face. CreateTriangles
 * fills each end face around its ring, then the other four sides, then the hole wall. Its indices
 * fit only when CommonUtils.AMOUNT is 32: rings 0–31 and 32–63, corners 64–71.
 */
using UnityEngine;
using UnityEngine.UI;
using Vectrosity;

namespace Bim.Component
{
    public class YuanChuanFangComponent : BaseSingleComponent
    {
        [Header("半径")]
        public float radius = 0.3f;
        [Header("宽")]
        public float width = 1;

        [Header("长")]
        public float length = 3;

        [Header("高")]
        public float high = 2;

        /// <summary>
        /// angle1 and angle2 slope the z = 0 and z = width sides, and angle3 and angle4 slope the x
        /// = 0 and x = length sides. A value of 90 gives an upright side.
        /// </summary>
        [Header("夹角1")]
        public float angle1 = 90;

        [Header("夹角2")]
        public float angle2 = 90;

        [Header("夹角3")]
        public float angle3 = 90;

        [Header("夹角4")]
        public float angle4 = 90;

        /// <summary>
        /// Centre of the hole in x and y.
        /// </summary>
        public Vector2 positionPot = new Vector2(1,1);

        /// <summary>
        /// Scratch values for the ring loops.
        /// </summary>
        private float x,y,z;

        protected override void CreateVertices()
        {
            vertices.Clear();
            // Ring step: 360° spread over AMOUNT points, which is 11.25° when AMOUNT is 32.
            float angle_offset = 360f / CommonUtils.AMOUNT;
            angle_offset = angle_offset * CommonUtils.DEGREE;

            for (int i = 0; i < CommonUtils.AMOUNT; i++)
            {
                x = positionPot.x + radius * Mathf.Cos(i * angle_offset);
                y = positionPot.y + radius * Mathf.Sin(i * angle_offset);

                // z = y·cot(angle1) is the plane of the z = 0 side, which rises from z = 0 at y =
                // 0 to ty1 = high·cot(angle1) at y = high. This ring (0–31) therefore lies on that
                // side.
                z = y / Mathf.Tan(angle1 * CommonUtils.DEGREE);
                SetVertice(x, y, z);
            }

            for (int i = 0; i < CommonUtils.AMOUNT; i++)
            {
                x = positionPot.x + radius * Mathf.Cos(i * angle_offset);
                y = positionPot.y + radius * Mathf.Sin(i * angle_offset);

                z = y / Mathf.Tan(angle2 * CommonUtils.DEGREE);
                // The second ring (32–63) lies on the z = width side, whose plane is z = width -
                // y·cot(angle2).
                SetVertice(x, y, width - z);
            }

            var tx1 = 0f;
            var tx2 = 0f;
            // tx1 and tx2 are the top's x limits, each side inset by high times the tangent of 90
            // minus its angle. With all angles 90, tan(0) = 0 gives tx1 = 0 and tx2 = length. If
            // the insets overlap, both take tx1. For example, high 2, length 3 and angle3 = angle4
            // = 45 give tx2 = 1, which is not above tx1 = 2, so both become 2.
            if ((length - Mathf.Tan(CommonUtils.DEGREE * (90 - angle4) ) * high) > (Mathf.Tan(CommonUtils.DEGREE * (90 - angle3)) * high))
            {
                tx1 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle3)) * high;
                tx2 = length - Mathf.Tan(CommonUtils.DEGREE * (90 - angle4)) * high;
            }
            else
            {
                tx1 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle3)) * high;
                tx2 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle3)) * high;
            }
            var ty1 = 0f;
            var ty2 = 0f;
            // The same rule along z, using angle1 and angle2, gives ty1 and ty2.
            if ((width - Mathf.Tan(CommonUtils.DEGREE * (90 - angle2)) * high) > (Mathf.Tan(CommonUtils.DEGREE * (90 - angle1)) * high))
            {
                ty1 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle1)) * high;
                ty2 = width - Mathf.Tan(CommonUtils.DEGREE * (90 - angle2)) * high;
            }
            else
            {
                ty1 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle1)) * high;
                ty2 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle1)) * high;
            }

           // Corners 64–67 lie on the z = 0 side (bottom pair, then top pair), and 68–71 are the
           // same on the z = width side.
           SetVertice(0, 0, 0);
            SetVertice(length, 0, 0);
            SetVertice(tx1, high, ty1);
            SetVertice(tx2, high, ty1);

            SetVertice(0, 0, width);
            SetVertice(length, 0, width);
            SetVertice(tx1, high, ty2);
            SetVertice(tx2, high, ty2);
        }

        protected override void CreateTriangles()
        {
            triangles.Clear();
            //正三角形
            SetTriangle(67, 0, 1, 67, false);
            SetTriangle(67, 1, 2, 67, false);
            SetTriangle(67, 2, 3, 67, false);
            SetTriangle(67, 3, 4, 67, false);
            SetTriangle(67, 4, 5, 67, false);
            SetTriangle(67, 5, 6, 67, false);
            SetTriangle(67, 6, 7, 67, false);
            SetTriangle(66, 7, 8, 66, false);
            SetTriangle(66, 8, 9, 66, false);
            SetTriangle(66, 9, 10, 66, false);
            SetTriangle(66, 10, 11, 66, false);
            SetTriangle(66, 11, 12, 66, false);
            SetTriangle(66, 12, 13, 66, false);
            SetTriangle(66, 13, 14, 66, false);
            SetTriangle(66, 14, 15, 66, false);
            SetTriangle(64, 15, 16, 64, false);
            SetTriangle(64, 16, 17, 64, false);
            SetTriangle(64, 17, 18, 64, false);
            SetTriangle(64, 18, 19, 64, false);
            SetTriangle(64, 19, 20, 64, false);
            SetTriangle(64, 20, 21, 64, false);
            SetTriangle(64, 21, 22, 64, false);
            SetTriangle(64, 22, 23, 64, false);
            SetTriangle(65, 23, 24, 65, false);
            SetTriangle(65, 24, 25, 65, false);
            SetTriangle(65, 25, 26, 65, false);
            SetTriangle(65, 26, 27, 65, false);
            SetTriangle(65, 27, 28, 65, false);
            SetTriangle(65, 28, 29, 65, false);
            SetTriangle(65, 29, 30, 65, false);
            SetTriangle(65, 30, 31, 65, false);

            // Fills between neighbouring corners at the four quarter points. The last call also
            // closes the ring from 31 back to 0.
            SetTriangle(66, 8, 67, 7, false);
            SetTriangle(64, 16, 66, 15, false);
            SetTriangle(65, 24, 64, 23, false);
            SetTriangle(67, 0, 65, 31, false);

            //反三角形
            SetTriangle(71, 32, 33, 71, false);
            SetTriangle(71, 33, 34, 71, false);
            SetTriangle(71, 34, 35, 71, false);
            SetTriangle(71, 35, 36, 71, false);
            SetTriangle(71, 36, 37, 71, false);
            SetTriangle(71, 37, 38, 71, false);
            SetTriangle(71, 38, 39, 71, false);
            SetTriangle(70, 39, 40, 70, false);
            SetTriangle(70, 40, 41, 70, false);
            SetTriangle(70, 41, 42, 70, false);
            SetTriangle(70, 42, 43, 70, false);
            SetTriangle(70, 43, 44, 70, false);
            SetTriangle(70, 44, 45, 70, false);
            SetTriangle(70, 45, 46, 70, false);
            SetTriangle(70, 46, 47, 70, false);
            SetTriangle(68, 47, 48, 68, false);
            SetTriangle(68, 48, 49, 68, false);
            SetTriangle(68, 49, 50, 68, false);
            SetTriangle(68, 50, 51, 68, false);
            SetTriangle(68, 51, 52, 68, false);
            SetTriangle(68, 52, 53, 68, false);
            SetTriangle(68, 53, 54, 68, false);
            SetTriangle(68, 54, 55, 68, false);
            SetTriangle(69, 55, 56, 69, false);
            SetTriangle(69, 56, 57, 69, false);
            SetTriangle(69, 57, 58, 69, false);
            SetTriangle(69, 58, 59, 69, false);
            SetTriangle(69, 59, 60, 69, false);
            SetTriangle(69, 60, 61, 69, false);
            SetTriangle(69, 61, 62, 69, false);
            SetTriangle(69, 62, 63, 69, false);

            SetTriangle(69, 63, 71, 32, false);
            SetTriangle(71, 39, 70, 40, false);
            SetTriangle(70, 47, 68, 48, false);
            SetTriangle(68, 55, 69, 56, false);

            // Outer sides: x = length, x = 0, top and bottom, each built from two corners on each
            // end.
            SetTriangle(69, 71, 65, 67, false);
            SetTriangle(64, 66, 68, 70, false);
            SetTriangle(66, 67, 70, 71, false);
            SetTriangle(68, 69, 64, 65, false);


            // Hole wall: each step joins front ring edge (j, j+1) to back edge (i, i+1), where i =
            // j + 32. The call after the loop closes the seam between 31/0 and 63/32.
            for (int i = 32, j = 0; i < 63; i++)
            {
                SetTriangle(j, j + 1, i, i + 1,false);

                j++;
            }

            SetTriangle(32, 63, 0, 31,false);
        }
    }
}
