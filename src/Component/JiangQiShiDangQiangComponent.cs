/*
 * Builds a wall along x in three segments of length1, length2 and length3: a top of width widthTop
 * over battered front and back faces, standing on a base block. Here CreateTriangles fills the
 * vertex list with 24 vertices in six rows of four x positions. CreateVertices joins neighbouring
 * rows with quads and closes both ends, addressing vertices by the order they were added.
 */
using UnityEngine;

namespace Bim.Component
{
    public class JiangQiShiDangQiangComponent : BaseSingleComponent
    {
        public float length1 = 1;
        public float length2 = 1;
        public float length3 = 1;
        public float high1 = 2;
        public float high2 = 1;
        public float widthTop = 0.5f;
        public float highBase;
        /// <summary>
        /// ratioPo sets how far the part beyond length1 drops, via tmpHigh = length2 / ratioPo,
        /// which makes the middle segment slope. ratio1 and ratio2 are horizontal offsets per unit
        /// height for the front and back faces.
        /// </summary>
        public float ratioPo;
        public float ratio1;
        public float ratio2;
        private float z1;
        private float z2;
        private float z3;
        private float z4;
        private float tmpHigh;
        protected override void CreateTriangles()
        {
            vertices.Clear();

            // The front foot sits at −height * ratio1 and the back foot at widthTop + height *
            // ratio2, using high1 for the first two x positions and high2 for the last two.
            // Example: high1 = 2 and ratio1 = 0.5 give z1 = −1.
            z1 = -high1 * ratio1;
            z2 = -high2 * ratio1;
            z3 = widthTop + high1 * ratio2;
            z4 = widthTop + high2 * ratio2;
            // A zero ratioPo means no drop and avoids dividing by zero. Example: length2 = 1 and
            // ratioPo = 2 give tmpHigh = 0.5.
            if (ratioPo==0)
            {
                tmpHigh = 0;
            }
            else
            {
                tmpHigh = length2/ ratioPo;
            }
            // Rows 0–3 and 4–7 are the top edges at z = 0 and z = widthTop; the last two x
            // positions use high2 lowered by tmpHigh.
            SetVertice(0, highBase + high1, 0);
            SetVertice(length1, highBase + high1, 0);
            SetVertice(length1 + length2, highBase + high2- tmpHigh, 0);
            SetVertice(length1 + length2+length3, highBase + high2 - tmpHigh, 0);


            SetVertice(0, highBase + high1, widthTop);
            SetVertice(length1, highBase + high1, widthTop);
            SetVertice(length1 + length2, highBase + high2 - tmpHigh, widthTop);
            SetVertice(length1 + length2 + length3, highBase + high2 - tmpHigh, widthTop);


            // Rows 8–11 and 12–15 are the batter feet at highBase. Rows 16–19 and 20–23 repeat
            // those z values at y = 0 (minus tmpHigh), forming the base block's vertical sides.
            SetVertice(0, highBase, z1);
            SetVertice(length1, highBase, z1);
            SetVertice(length1 + length2, highBase - tmpHigh, z2);
            SetVertice(length1 + length2 + length3, highBase - tmpHigh, z2);


            SetVertice(0, highBase, z3);
            SetVertice(length1, highBase, z3);
            SetVertice(length1 + length2, highBase - tmpHigh, z4);
            SetVertice(length1 + length2 + length3, highBase - tmpHigh, z4);


            SetVertice(0, 0, z1);
            SetVertice(length1, 0, z1);
            SetVertice(length1 + length2, -tmpHigh, z2);
            SetVertice(length1 + length2 + length3, -tmpHigh, z2);


            SetVertice(0, 0, z3);
            SetVertice(length1, 0, z3);
            SetVertice(length1 + length2, -tmpHigh, z4);
            SetVertice(length1 + length2 + length3, -tmpHigh, z4);
        }


        protected override void CreateVertices()
        {
            triangles.Clear();

            // Top face between rows 0–3 and 4–7. The loops that follow build the front batter
            // (8–11 to 0–3), front base side (16–19 to 8–11), back batter (4–7 to 12–15), back
            // base side (12–15 to 20–23) and underside (20–23 to 16–19).
            int index = 4;
            //外面
            int i = 0;
            while (i < 3)
            {
                SetTriangle(i, i + 1, index, index + 1);
                i++;
                index++;
            }
            
            index = 8;
            //左面
            i = 0;
            while (i< 3)
            {
                SetTriangle(index, index + 1, i, i + 1);
                i++;
                index++;
            }
            
            index = 16;
            //右面
            int j = 8;
            while (j < 11)
            {

                SetTriangle(index, index + 1, j, j + 1);
                j++;
                index++;
            }

            index = 12;
            //夹层
            int h = 4;
            while (h < 7)
            {
                SetTriangle(h, h + 1, index, index + 1);
                h++;
                index++;
            }
            
            index = 20;
            //上
            int k = 12;
            while (k < 15)
            {
                SetTriangle(k, k + 1, index, index + 1);
                k++;
                index++;
            }

            index = 20;
            //下
            k = 16;
            while (k < 19)
            {
                SetTriangle(index, index + 1, k, k + 1);
                k++;
                index++;
            }

            // End caps: two quads at x = 0 through the first vertex of each row, and two at the
            // far end through the last.
            SetTriangle(12, 8, 4, 0);
            SetTriangle(20, 16, 12, 8);
            SetTriangle(11, 15, 3, 7);
            SetTriangle(19, 23, 11, 15);
        }
    }
}
