/*
 * Builds a slab bounded by an outer arc with a round hole in it, optionally mirrored across z = 0
 * into a second half with its own hole. For each half, CreateVertices writes four point groups:
 * the outer arc on top, the hole circle on top, the outer arc at −high and the hole circle at
 * −high. It also records the first half's vertex total in count. CreateTriangles fills the top and
 * bottom faces, the arc wall, the flat side joining the arc ends and the hole wall, then repeats
 * this offset by count for the copy, so CreateVertices must run first.
 */
using UnityEngine;

namespace Bim.Component
{
    /// <summary>
    /// 对称圆柱管原的组件
    /// </summary>
    /// 
    /// ......................
    ///   ___             ___.....
    ///   / \             / \    ↑
    ///   \_/             \_/    high
    ///   ↑                ↑.....↓
    ///  どRadius        どRadius1
    /// 
    ///  ___○___
    /// |   ↑   |
    /// |  deep |
    /// |___↓___|
    /// 
    /// 
    /// 
    public class DuiChenYuanChuanYuanComponent : BaseSingleComponent
    {
        public float high = 0.2f;
        public float radius = 4;
        public float radius1 = 0.2f;
        public float radius2 = 0.5f;
        public Vector2 position1 = new Vector2(0, 0.5f);
        public Vector2 position2 = new Vector2(0, -0.5f);
        public bool copy = true;

        /// <summary>
        /// Set by CreateVertices to the number of first-half vertices, 16 + 32 + 16 + 32 = 96; the
        /// copy's triangles add it to every index.
        /// </summary>
        private int count;         //统计到第几个

        protected override void CreateVertices()
        {
            vertices.Clear();
            // Angle steps are scaled by CommonUtils.DEGREE: the 16 arc points spaced 12 apart end
            // at 180, and the 32 hole points spaced 11 apart end at 341 of those units.
            float f = 12;
            f *= CommonUtils.DEGREE;
            float f2 = 11;
            f2 *= CommonUtils.DEGREE;
            count = 0;

            // First-half layout: 0 to 15 top arc, 16 to 47 top hole, 48 to 63 bottom arc, 64 to 95
            // bottom hole at y = −high.
            for (int i = 0; i < 16; i++)
            {
                SetVertice(radius * Mathf.Cos(i * f), 0, radius * Mathf.Sin(i * f));
                count++;
            }
            for (int i = 0; i < 32; i++)
            {
                SetVertice(position1.x + radius1 * Mathf.Cos(i * f2), 0, position1.y + radius1 * Mathf.Sin(i * f2));
                count++;
            }
            for (int i = 0; i < 16; i++)
            {
                SetVertice(radius * Mathf.Cos(i * f), -high, radius * Mathf.Sin(i * f));
                count++;
            }
            for (int i = 0; i < 32; i++)
            {
                SetVertice(position1.x + radius1 * Mathf.Cos(i * f2), -high, position1.y + radius1 * Mathf.Sin(i * f2));
                count++;
            }
            // The copy negates the sine term, mirroring across z = 0, and uses position2 and
            // radius2 for its hole; count is not incremented here.
            if (copy)
            {
                for (int i = 0; i < 16; i++)
                {
                    SetVertice(radius * Mathf.Cos(i * f), 0, -radius * Mathf.Sin(i * f));
                }
                for (int i = 0; i < 32; i++)
                {
                    SetVertice(position2.x + radius2 * Mathf.Cos(i * f2), 0, position2.y - radius2 * Mathf.Sin(i * f2));
                }
                for (int i = 0; i < 16; i++)
                {
                    SetVertice(radius * Mathf.Cos(i * f), -high, -radius * Mathf.Sin(i * f));
                }
                for (int i = 0; i < 32; i++)
                {
                    SetVertice(position2.x + radius2 * Mathf.Cos(i * f2), -high, position2.y - radius2 * Mathf.Sin(i * f2));
                }
            }
        }

        protected override void CreateTriangles()
        {
            triangles.Clear();
            int v11 = 16;
            // Top face: a quad strip linking arc point i to hole point 16 + i, for i from 0 to 14.
            for (int i = 0; i < 15; i++)
            {
                SetTriangle(i, i + 1, v11, v11 + 1, false);
                v11 += 1;
            }
            // Fans from arc end 15 over hole points 31 to 39, then from arc start 0 over 39 to 47.
            // Each call repeats its first index, so every fan triangle is emitted in both
            // windings.
            int j = 31;
            for (j = 31; j < 39; j++)
            {
                SetTriangle(15, j, j + 1, 15, false);
            }
            int j2 = 39;
            for (j2 = 39; j2 < 47; j2++)
            {
                SetTriangle(0, j2, j2 + 1, 0, false);
            }
            // Fill the last top-face gaps: vertex 0 with hole points 17 and 47, and hole point 39
            // with arc ends 15 and 0.
            SetTriangle(0, 17, 47, 0, false);
            SetTriangle(39, 15, 0, 39, false);
            // The bottom face repeats the top pattern on indices 48 to 95, with the strip
            // arguments swapped so its winding is reversed relative to the top.
            v11 = 64;
            for (int i = 48; i < 63; i++)
            {
                SetTriangle(v11, v11 + 1, i, i + 1, false);
                v11++;
            }
            int j4 = 79;
            for (j4 = 79; j4 < 87; j4++)
            {
                SetTriangle(63, j4, j4 + 1, 63, false);
            }
            int j3 = 87;
            for (j3 = 87; j3 < 95; j3++)
            {
                SetTriangle(48, j3, j3 + 1, 48, false);
            }
            SetTriangle(48, 64, 95, 48, false);
            SetTriangle(87, 63, 48, 87, false);
            // Outer wall: a strip between bottom arc 48 + i and top arc i; the call after the loop
            // adds the flat side from arc ends 0 and 15 down to 48 and 63.
            v11 = 48;
            for (int i = 0; i < 15; i++)
            {
                SetTriangle(v11, v11 + 1, i, i + 1, false);
                v11++;
            }
            SetTriangle(0, 15, 48, 63, false);
            // Hole wall between top points 16 to 47 and bottom points 64 to 95; the last call
            // joins 47 back to 16 and 95 back to 64.
            v11 = 64;
            for (int i = 16; i < 47; i++)
            {
                SetTriangle(i, i + 1, v11, v11 + 1, false);
                v11++;
            }
            SetTriangle(47, 16, 95, 64, false);
            // Mirrored half: the same patterns offset by count. Most quad calls swap their
            // argument pairs relative to the first half, reversing their winding to suit the
            // vertices reflected in z.
            if (copy)
            {
                v11 = count + 16;
                for (int i = count + 0; i < count + 15; i++)
                {
                    SetTriangle(v11, v11 + 1, i, i + 1, false);
                    v11++;
                }
                int j5 = count + 31;
                for (j5 = count + 31; j5 < count + 39; j5++)
                {
                    SetTriangle(count + 15, j5, j5 + 1, count + 15, false);
                }
                int j6 = count + 39;
                for (j6 = count + 39; j6 < count + 47; j6++)
                {
                    SetTriangle(count + 0, j6, j6 + 1, count + 0, false);
                }
                SetTriangle(count + 0, count + 17, count + 47, count + 0, false);
                SetTriangle(count + 39, count + 15, count + 0, count + 39, false);
                v11 = count + 64;
                for (int i = count + 48; i < count + 63; i++)
                {
                    SetTriangle(i, i + 1, v11, v11 + 1, false);
                    v11++;
                }
                int j8 = count + 79;
                for (j8 = count + 79; j8 < count + 87; j8++)
                {
                    SetTriangle(count + 63, j8, j8 + 1, count + 63, false);
                }
                int j7 = count + 87;
                for (j7 = count + 87; j7 < count + 95; j7++)
                {
                    SetTriangle(count + 48, j7, j7 + 1, count + 48, false);
                }
                SetTriangle(count + 48, count + 64, count + 95, count + 48, false);
                SetTriangle(count + 87, count + 63, count + 48, count + 87, false);
                v11 = count + 48;
                for (int i = count + 0; i < count + 15; i++)
                {
                    SetTriangle(i, i + 1, v11, v11 + 1, false);
                    v11++;
                }
                SetTriangle(count + 48, count + 63, count + 0, count + 15, false);
                v11 = count + 64;
                for (int i = count + 16; i < count + 47; i++)
                {
                    SetTriangle(v11, v11 + 1, i, i + 1, false);
                    v11++;
                }
                SetTriangle(count + 47, count + 16, count + 95, count + 64, false);
            }
        }
    }
}
