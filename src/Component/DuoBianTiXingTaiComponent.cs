/*
 * Builds a solid with a sloped trapezoid-like main body and optional stacked sections, as vertices
 * passed to SetVertice and four-index faces passed to SetTriangle. CreateVertices always adds
 * eight main-body vertices. It then adds four-vertex sets for a band from y = 0, one or two lower
 * tiers and a raised cap, each only when its height field is nonzero, and records in order how
 * many vertices precede the cap. CreateTriangles addresses vertices by the position in which
 * CreateVertices added them and reads order, so it must run after CreateVertices with the same
 * field values.
 */
using UnityEngine;

namespace Bim.Component
{
    public class DuoBianTiXingTaiComponent : BaseSingleComponent
    {
        /// <summary>
        /// Extra height of a cap stacked on the body's top face; 0 closes the top directly on
        /// vertices 2, 3, 6 and 7.
        /// </summary>
        [Header("顶层")]
        [Range(0, 255)]
        public float highTop;
        /// <summary>
        /// Y of the body's lower face; a nonzero value, or either bottom height, adds a vertical
        /// band from y = 0 up to it.
        /// </summary>
        [Header("基础高度")]
        [Range(0, 255)]
        public float highMiddle;
        /// <summary>
        /// Depth below y = 0 of the first bottom tier, whose inset uses angle1_1 to angle1_4 in
        /// place of angle1 to angle4.
        /// </summary>
        [Header("底层高度1")]
        [Range(0, 255)]
        public float highBottom1;
        /// <summary>
        /// Depth of a second tier under the first; it reuses the first tier's corner positions, so
        /// its sides are vertical.
        /// </summary>
        [Header("底层高度2")]
        [Range(0, 255)]
        public float highBottom2;
        /// <summary>
        /// Extent along x; width is the extent along z and high is the body's rise above
        /// highMiddle.
        /// </summary>
        [Header("长度")]
        [Range(0, 255)]
        public float length = 2;
        [Header("宽度")]
        [Range(0, 255)]
        public float width = 3;
        [Header("高度")]
        [Range(0, 255)]
        public float high = 1;
        /// <summary>
        /// Degrees; each becomes an inset tan(90 - angle) * height, so 90 gives a vertical face,
        /// under 90 leans inward and over 90 leans outward. angle1 and angle2 inset the top along
        /// z, angle3 and angle4 along x.
        /// </summary>
        [Header("角度1")]
        [Range(0, 180)]
        public float angle1 = 90;
        [Header("角度2")]
        [Range(0, 180)]
        public float angle2 = 90;
        [Header("角度3")]
        [Range(0, 180)]
        public float angle3 = 90;
        [Header("角度4")]
        [Range(0, 180)]
        public float angle4 = 90;
        /// <summary>
        /// angle5 and angle6 skew the front (z = 0) and back (z = width) edges: a vertex at x moves
        /// in z by tan(90 - angle) * x.
        /// </summary>
        [Header("角度5")]
        [Range(0, 180)]
        public float angle5 = 90;
        [Header("角度6")]
        [Range(0, 180)]
        public float angle6 = 90;

        /// <summary>
        /// Insets of the first bottom tier, applied like angle1 to angle4 but scaled by
        /// highBottom1.
        /// </summary>
        [Header("角度1")]
        [Range(0, 180)]
        public float angle1_1 = 90;
        [Header("角度2")]
        [Range(0, 180)]
        public float angle1_2 = 90;
        [Header("角度3")]
        [Range(0, 180)]
        public float angle1_3 = 90;
        [Header("角度4")]
        [Range(0, 180)]
        public float angle1_4 = 90;

        /// <summary>
        /// Scratch values set for the body top and then overwritten for the first bottom tier
        /// within the same CreateVertices call.
        /// </summary>
        private float x1;
        private float x2;
        private float z1;
        private float z2;
        private float z3;
        private float z4;
        /// <summary>
        /// Copies of the body's top corners, kept because x1, x2, z1 and z2 are overwritten before
        /// the cap vertices are placed.
        /// </summary>
        private float topx1;
        private float topx2;
        private float topz1;
        private float topz2;
        private float topz3;
        private float topz4;
        private float bottomx1;
        private float bottomx2;
        /// <summary>
        /// Z of the first tier's four corners, read again to place the second tier's vertices.
        /// </summary>
        private float bottomz1;
        private float bottomz2;
        private float bottomz3;
        private float bottomz4;
        /// <summary>
        /// 4个顶点1情况下为8，4个顶点两种情况下为12
        /// </summary>
        private int order;
        /// <summary>
        /// Adds vertices in a fixed order: 0–3 body front, 4–7 body back, 8–11 band at y = 0, 12–15
        /// first tier, 16–19 second tier, then four cap vertices. Each skipped section shifts the
        /// cap's indices down by four.
        /// </summary>
        protected override void CreateVertices()
        {
            vertices.Clear();
            //底顶
            if (length - Mathf.Tan(CommonUtils.DEGREE * (90 - angle4)) * high > Mathf.Tan(CommonUtils.DEGREE * (90 - angle3)) * high)
            {
                // When both insets fit inside length, the top spans x1 to x2; otherwise both ends
                // sit at the angle3 inset. Example: length 2, high 1, angle3 = angle4 = 30 give
                // insets ≈ 1.732; 2 − 1.732 < 1.732, so x1 = x2 ≈ 1.732.
                x1 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle3)) * high;
                x2 = length - Mathf.Tan(CommonUtils.DEGREE * (90 - angle4)) * high;
            }
            else
            {
                x1 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle3)) * high;
                x2 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle3)) * high;
            }
            // Same fit test along z, with angle1 and angle2 against width.
            if (width - Mathf.Tan(CommonUtils.DEGREE * (90 - angle2)) * high > Mathf.Tan(CommonUtils.DEGREE * (90 - angle1)) * high)
            {
                z1 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle1)) * high;
                z2 = width - Mathf.Tan(CommonUtils.DEGREE * (90 - angle2)) * high;
            }
            else
            {
                z1 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle1)) * high;
                z2 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle1)) * high;
            }
            // Vertex 1 sits at the front's far end, shifted in z by the angle5 skew over the full
            // length.
            SetVertice(0, highMiddle, 0);
            z3 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle5)) * length;
            SetVertice(length, highMiddle, z3);
            // Top front corners get the angle1 inset plus the skew at their own x, so the top edge
            // runs parallel to the skewed bottom edge.
            z3 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle5)) * x1;
            SetVertice(x1, high + highMiddle, z1 + z3);
            topz1 = z1 + z3;
            z3 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle5)) * x2;
            SetVertice(x2, high + highMiddle, z1 + z3);
            topz2 = z1 + z3;
            // The back mirrors the front: the angle6 skew is subtracted from width, and the top
            // back corners sit at z2 minus the skew.
            SetVertice(0, highMiddle, width);
            z4 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle6)) * length;
            SetVertice(length, highMiddle, width - z4);
            z4 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle6)) * x1;
            SetVertice(x1, high + highMiddle, z2 - z4);
            topz3 = z2 - z4;
            z4 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle6)) * x2;
            SetVertice(x2, high + highMiddle, z2 - z4);
            topz4 = z2 - z4;
            // Saved before the bottom-tier block reuses x1 and x2.
            topx1 = x1;
            topx2 = x2;
            order = 8;
            //中间
            if (highMiddle != 0 || highBottom1 != 0 || highBottom2 != 0)
            {
                // Copies of vertices 0, 1, 4 and 5 moved to y = 0 with the same skew; when
                // highMiddle is 0 they coincide with those vertices.
                SetVertice(0, 0, 0);
                SetVertice(length, 0, Mathf.Tan(CommonUtils.DEGREE * (90 - angle5)) * length);
                SetVertice(0, 0, width);
                SetVertice(length, 0, width - Mathf.Tan(CommonUtils.DEGREE * (90 - angle6)) * length);
                order = 12;
            }
            //底
            if (highBottom1 != 0|| highBottom2!=0)
            {
                // The first tier repeats the body's fit test with highBottom1 as height and drops
                // to −highBottom1. If only highBottom2 is nonzero, the insets are zero.
                if (length - Mathf.Tan(CommonUtils.DEGREE * (90 - angle1_4)) * highBottom1 > Mathf.Tan(CommonUtils.DEGREE * (90 - angle1_3)) * highBottom1)
                {
                    x1 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle1_3)) * highBottom1;
                    x2 = length - Mathf.Tan(CommonUtils.DEGREE * (90 - angle1_4)) * highBottom1;
                }
                else
                {
                    x1 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle1_3)) * highBottom1;
                    x2 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle1_3)) * highBottom1;
                }
                if (width - Mathf.Tan(CommonUtils.DEGREE * (90 - angle1_2)) * highBottom1 > Mathf.Tan(CommonUtils.DEGREE * (90 - angle1_1)) * highBottom1)
                {
                    z1 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle1_1)) * highBottom1;
                    z2 = width - Mathf.Tan(CommonUtils.DEGREE * (90 - angle1_2)) * highBottom1;
                }
                else
                {
                    z1 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle1_1)) * highBottom1;
                    z2 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle1_1)) * highBottom1;
                }

                // Listed with x2 first, so 12 and 15 sit at x2 and 13 and 14 at x1; 12 and 13 are
                // front corners, 14 and 15 back corners. CreateTriangles depends on this order.
                z3 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle5)) * x2;
                SetVertice(x2, -highBottom1, z1 + z3);
                bottomz1 = z1 + z3;
                z3 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle5)) * x1;
                SetVertice(x1, -highBottom1, z1 + z3);
                bottomz2 = z1 + z3;
                z4 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle6)) * x1;
                SetVertice(x1, -highBottom1, z2 - z4);
                bottomz3 = z2 - z4;
                z4 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle6)) * x2;
                SetVertice(x2, -highBottom1, z2 - z4);
                bottomz4 = z2 - z4;

                order = 16;
            }
            if (highBottom2 != 0)
            {
                // The second tier drops the first tier's corners straight down by highBottom2.
                SetVertice(x2, -highBottom1 - highBottom2, bottomz1);
                SetVertice(x1, -highBottom1 - highBottom2, bottomz2);
                SetVertice(x1, -highBottom1 - highBottom2, bottomz3);
                SetVertice(x2, -highBottom1 - highBottom2, bottomz4);
                order = 20;
            }
            // Cap vertices take indices order to order + 3 and copy the saved top corners raised
            // by highTop, giving vertical cap walls.
            if (highTop != 0)
            {
                SetVertice(topx1, high + highMiddle + highTop, topz1);
                SetVertice(topx2, high + highMiddle + highTop, topz2);
                SetVertice(topx1, high + highMiddle + highTop, topz3);
                SetVertice(topx2, high + highMiddle + highTop, topz4);
            }
        }
     
        /// <summary>
        /// The first four calls close the body's front, back, x = length end and x = 0 end faces.
        /// </summary>
        protected override void CreateTriangles()
        {
            triangles.Clear();

            SetTriangle(0, 1, 2, 3);
            SetTriangle(6, 7, 4, 5);
            SetTriangle(1, 5, 3, 7);
            SetTriangle(2, 6, 0, 4);
            // Without a cap, quad 2, 3, 6, 7 closes the top; otherwise the cap's top face and four
            // walls are built on indices counted from order.
            if (highTop == 0)
            {
                SetTriangle(2, 3, 6, 7);
            }
            else
            {
                SetTriangle(order + 3, order + 2, order + 1, order);
                SetTriangle(2, 3, order, order + 1);
                SetTriangle(order + 2, order + 3, 6, 7);
                SetTriangle(6, 2, order + 2, order);
                SetTriangle(3, 7, order + 1, order + 3);
            }
            // The bottom closes on the body's own lower quad only when no lower section exists,
            // the same condition under which vertices 8–11 are not added.
            if (highMiddle == 0 && highBottom1 == 0 && highBottom2 ==0 )
            {
                SetTriangle(4, 5, 0, 1);
            }
            else
            {
                // Four walls of the band between the body's lower corners and their y = 0 copies.
                SetTriangle(8, 9, 0, 1);
                SetTriangle(4, 5, 10, 11);
                SetTriangle(0, 4, 8, 10);
                SetTriangle(9, 11, 1, 5);
                // With no tier, the band closes at y = 0; otherwise the first tier's four walls
                // join 8–11 to 12–15.
                if (highBottom1 == 0 && highBottom2 == 0)
                {
                    SetTriangle(10, 11, 8, 9);
                }
                else
                {
                    SetTriangle(13, 12, 8, 9);
                    SetTriangle(12, 15, 9, 11);
                    SetTriangle(10, 11, 14, 15);
                    SetTriangle(14, 13, 10, 8);

                    // The first tier's lower face closes the solid unless a second tier hangs
                    // below it; that tier's bottom and walls use 16–19.
                    if (highBottom2 == 0)
                    {
                        SetTriangle(12, 13, 15, 14);
                    }
                    else
                    {
                        SetTriangle(18, 19, 17, 16); //底面
                        SetTriangle(16, 19, 12, 15);
                        SetTriangle(13, 14, 17, 18);
                        SetTriangle(14, 15, 18, 19);
                        SetTriangle(12, 13, 16, 17);
                    }
                }
            }
        }
    }
}
