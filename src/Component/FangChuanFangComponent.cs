/*
 * Builds a frame-shaped solid. Its outer four-sided outline measures length1+length2+length3 by
 * width1+width2+width3, with a rectangular opening of length2 by width2 whose corner sits at
 * (length1, width1). CreateVertices places four-vertex rings for the outer outline and the opening
 * at the base and top levels. It adds a second set at y = 0 when high1 is positive, and a face
 * inside the opening when thickness is nonzero. CreateTriangles joins the rings by index, so its
 * choices depend on which optional rings were added for the same field values.
 */
using UnityEngine;

namespace Bim.Component
{
    public class FangChuanFangComponent : BaseSingleComponent
    {
        /// <summary>
        /// high1 lifts the frame's base to that y, and a positive value adds a lower tier down to y
        /// = 0. high is the frame's rise above high1.
        /// </summary>
        public float high1;
        public float high = 1;
        public float length1 = 1;
        public float length2 = 2;
        public float length3 = 1;
        public float width1 = 1;
        public float width2 = 2;
        public float width3 = 1;
        /// <summary>
        /// Degrees; angle1 to angle4 inset the top outline by tan(90 − angle) * high, with 90
        /// giving no inset. angle5 and angle6 skew the outer front and back edges along x.
        /// </summary>
        public float angle1 = 90;
        public float angle2 = 90;
        public float angle3 = 90;
        public float angle4 = 90;
        public float angle5 = 90;
        public float angle6 = 90;
        /// <summary>
        /// Nonzero adds a face across the opening at high1 + thickness, and a face closing the
        /// opening at high1.
        /// </summary>
        public float thickness;

        protected override void CreateVertices()
        {
            vertices.Clear();
            float y1, y2, x1, x2, x3,x4;
            float length = length1 + length2 + length3;
            float width = width1 + width2 + width3;
            // y1 and y2 are x positions and x1 and x2 are z positions of the top outline. When the
            // two insets overlap, both ends take the angle3 or angle1 inset.
            if (length - Mathf.Tan(CommonUtils.DEGREE * (90 - angle4)) * high > Mathf.Tan(CommonUtils.DEGREE * (90 - angle3)) * high)
            {
                y1 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle3)) * high;
                y2 = length - Mathf.Tan(CommonUtils.DEGREE * (90 - angle4)) * high;
            }
            else
            {
                y1 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle3)) * high;
                y2 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle3)) * high;
            }
            if (width - Mathf.Tan(CommonUtils.DEGREE * (90 - angle2)) * high > Mathf.Tan(CommonUtils.DEGREE * (90 - angle1)) * high)
            {
                x1 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle1)) * high;
                x2 = width - Mathf.Tan(CommonUtils.DEGREE * (90 - angle2)) * high;
            }
            else
            {
                x1 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle1)) * high;
                x2 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle1)) * high;
            }
            // Indices 0–3 form the outer outline at y = high1, skewed by angle5 and angle6 on its
            // front and back edges.
            SetVertice(0, high1, 0);
            x3 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle5)) * length;
            SetVertice(length, high1, x3);
            x4 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle6)) * length;
            SetVertice(length, high1, width - x4);
            SetVertice(0, high1, width);

            // Indices 4–7 are the opening's corners at y = high1, with no inset or skew. Example:
            // length1 = 1, length2 = 2, width1 = 1, width2 = 2 put them at x 1 and 3, z 1 and 3.
            SetVertice(length1, high1, width1);
            SetVertice(length1 + length2, high1, width1);
            SetVertice(length1 + length2, high1, width1+ width2);
            SetVertice(length1, high1, width1 + width2);


            // Indices 8–11 form the outer top outline, each corner inset and skewed at its own x.
            // Indices 12–15 are the opening's top corners, straight above 4–7.
            x3 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle5)) * y1;      
            SetVertice(y1, high + high1, x1 + x3);
            x3 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle5)) * y2;
            SetVertice(y2, high + high1, x1 + x3);
            x4 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle6)) * y2;
            SetVertice(y2, high + high1, x2 - x4);        
            x4 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle6)) * y1;
            SetVertice(y1, high + high1, x2 - x4);

            SetVertice(length1, high + high1, width1);
            SetVertice(length1 + length2, high + high1, width1);
            SetVertice(length1 + length2, high + high1, width1 + width2);
            SetVertice(length1, high + high1, width1 + width2);

            // Indices 16–23 copy the outer and opening outlines at y = 0, added only when high1 is
            // positive.
            if (high1 > 0)
            {
                SetVertice(0, 0, 0);
                SetVertice(length, 0, Mathf.Tan(CommonUtils.DEGREE * (90 - angle5)) * length);
                SetVertice(length, 0, width - Mathf.Tan(CommonUtils.DEGREE * (90 - angle6)) * length);
                SetVertice(0, 0, width);

                SetVertice(length1, 0, width1);
                SetVertice(length1 + length2, 0, width1);
                SetVertice(length1 + length2, 0, width1 + width2);
                SetVertice(length1, 0, width1 + width2);
            }
            
            // The slab face takes the next four indices: 16–19 without the y = 0 tier, 24–27 with
            // it.
            if (thickness==0)
            {
                return;
            }
            SetVertice(length1, high1 + thickness, width1);
            SetVertice(length1 + length2, high1 + thickness, width1);
            SetVertice(length1 + length2, high1 + thickness, width1 + width2);
            SetVertice(length1, high1 + thickness, width1 + width2);
        }

        /// <summary>
        /// Each ring joins another with three quads along consecutive indices, plus one quad
        /// wrapping from the last corner back to the first.
        /// </summary>
        protected override void CreateTriangles()
        {
            triangles.Clear();

            // Outer walls: base outline 0–3 to top outline 8–11.
            int index = 8;
            //上面
            int i = 0;
            while (i < 3)
            {   
                SetTriangle(i, i + 1, index, index + 1);
                i++;
                index++;
            }
            SetTriangle(3, 0, 11, 8);

            // Opening walls: top 12–15 down to base 4–7.
            index = 12;
            //下面
            int j= 4;
            while (j < 7)
            {
                SetTriangle(index, index + 1, j, j + 1);
                j++;
                index++;
            }
            SetTriangle(15, 12 , 7, 4);


            // Ring at high1 between the opening 4–7 and the outer outline 0–3.
            index = 4;
            //左面
            int k = 0;
            while (k < 3)
            {
                SetTriangle(index, index + 1, k, k + 1);
                k++;
                index++;
            }
            SetTriangle(7,4, 3, 0);

            // Top ring between the outer top 8–11 and the opening top 12–15.
            index = 12;
            //右面
            int h= 8;
            while (h< 11)
            {

                SetTriangle(h, h + 1, index, index + 1);
                h++;
                index++;
            }
            SetTriangle(11, 8, 15, 12);

            //二级
            if (high1 > 0)
            {
                // Lower tier: outer walls 16–19 to 0–3, opening walls 4–7 to 20–23, then the ring
                // at y = 0 between 20–23 and 16–19.
                index = 16;
                //上面
                i = 0;
                while (i < 3)
                {
                    SetTriangle(index, index + 1, i, i + 1);
                    i++;
                    index++;
                }
                SetTriangle(19, 16, 3, 0);

                index = 20;
                //下面
                j = 4;
                while (j < 7)
                {
                    SetTriangle(j, j + 1, index, index + 1);
                    j++;
                    index++;
                }
                SetTriangle(7, 4, 23, 20);

                index = 20;
                //右面
                h = 16;
                while (h < 19)
                {

                    SetTriangle(index, index + 1, h, h + 1);
                    h++;
                    index++;
                }
                SetTriangle(23, 20, 19, 16);
            }

            // Slab: 4–7 close the opening at high1 and the added face sits at high1 + thickness;
            // its indices follow the complement of CreateVertices' high1 > 0 test.
            if (thickness == 0)
            {
                return;
            }
            //上面
            SetTriangle(7, 6, 4, 5);
            //底面
            if (high1 <= 0)
            {
                SetTriangle(16, 17, 19, 18);
            }
            else
            {
                SetTriangle(24, 25, 27, 26);
            }
        }
    }
}
