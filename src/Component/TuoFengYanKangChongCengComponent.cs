/*
 * Builds a layer of constant vertical thickness that follows the same arc-and-line profile as
 * TuoFengYanComponent, extruded from z = 0 to width, with a slot length_k wide cut into the crest
 * to depth high_k. For each face, CreateVertices emits the upper outline (0–65) and the same
 * outline moved down by thickness (66–131). The back face adds 132 to every index, and the slot
 * corners are 264–267. CreateTriangles hard-codes these indices, so both methods assume amount is
 * 16 and must change together.
 */
using UnityEngine;
using UnityEngine.UI;
using Vectrosity;

namespace Bim.Component
{
    public class TuoFengYanKangChongCengComponent : BaseSingleComponent
    {
        [Header("堰宽")]
        [Range(0, 255)] public float width = 4;
        [Header("厚度")]
        [Range(0, 10)] public float thickness = 0.5f;
        [Header("半径1")]
        [Range(0, 255)] public float radius1 = 9f;
        [Header("半径2")]
        [Range(0, 255)] public float radius2 = 3.75f;
        [Header("半径3")]
        [Range(0, 255)] public float radius3 = 9;
        [Header("角度1")]
        [Range(0, 90)] public float angle1 = 28;
        [Header("角度3")]
        [Range(0, 90)] public float angle2 = 55;
        [Header("角度4")]
        [Range(0, 90)] public float angle3 = 17;
        [Header("堰最高点到前端距离")]
        [Range(0, 255)] public float length_Q = 9;
        [Header("堰最高点到尾端距离")]
        [Range(0, 255)] public float length_H = 17;
        [Header("尾端斜线斜率")]
        [Range(1, 10)] public float ratio = 6;
        [Header("弧门抗冲厚度")]
        [Range(0, 10)] public float high_k = 0.1f;
        [Header("弧门抗冲宽度")]
        [Range(0, 10)] public float length_k = 0.1f;
        /// <summary>
        /// Points per arc. The fixed indices in CreateTriangles (132 per face, corners 264–267)
        /// assume 16.
        /// </summary>
        private int amount = 16;

        private float angle_offset;
        /// <summary>
        /// Tail height of the lower outline (vertex 98): y1 - thickness.
        /// </summary>
        public float positionY_H;

        /// <summary>
        /// Front height of the lower outline (vertex 131): a - thickness.
        /// </summary>
        public float positionY_Q;
        protected override void CreateVertices()
        {
            vertices.Clear();
            // From here to the final line, angle2 holds angle2 - angle1, which is the sweep of the
            // right crest arc and the tilt of the radius3 centre. The closing += restores the
            // public field, so any return added in between would leave it changed.
            angle2 -= angle1;

            // g1 is the angle whose tangent is half the slot width over radius2, used below as
            // degrees. With length_k = 0.1 and radius2 = 3.75 it is atan(0.0133), about 0.76°. The
            // crest arcs start g1 away from the top, which opens the slot there.
            float g1 = Mathf.Atan(length_k /2 / radius2) * CommonUtils.DU;

            float angle_2 = 0.0f;

            // While amount is 16, each step is angle·17/256, so the last of 16 samples reaches
            // 255/256 of the angle. delta_2 splits the full angle1 for the radius1 arcs.
            angle_offset = angle1 / amount + angle1;
            float delta_2 = angle_offset / amount;
            delta_2 = delta_2 * CommonUtils.DEGREE;

            float angle_3 = 0.0f;

            // delta_3 and delta_4 split each crest sweep minus g1, for arcs that start at the slot
            // edge. delta_5 and delta_6 split the full sweeps, for arcs that start at the crest
            // top. angle1 and angle2 are put back right after each use.
            angle1 -= g1;
            angle_offset = angle1 / amount + angle1;
            float delta_3 = angle_offset / amount;
            delta_3 = delta_3 * CommonUtils.DEGREE;
            angle1 += g1;

            angle_offset = angle1 / amount + angle1;
            float delta_5 = angle_offset / amount;
            delta_5 = delta_5 * CommonUtils.DEGREE;

            float angle_4 = 0.0f;

            angle2 -= g1;
            angle_offset = angle2 / amount + angle2;
            float delta_4 = angle_offset / amount;
            delta_4 = delta_4 * CommonUtils.DEGREE;
            angle2 += g1;

            angle_offset = angle2 / amount + angle2;
            float delta_6 = angle_offset / amount;
            delta_6 = delta_6 * CommonUtils.DEGREE;

            angle_offset = angle3 / amount + angle3;
            float delta_7 = angle_offset / amount;
            delta_7 = delta_7 * CommonUtils.DEGREE;

            // angle_2 (start offset in degrees), angle_3 (left crest step) and angle_4 (right
            // crest step) choose which pair the next crest loops use.
            angle_2 = g1;
            angle_3 = delta_3;
            angle_4 = delta_4;

            // Upper right crest arc (0–15): a circle of radius2 centred at (0, -radius2), running
            // clockwise from 90° - g1.
            for (int i = 0; i < amount; i++)
            {
                var x = radius2 * Mathf.Cos(90 * CommonUtils.DEGREE - angle_2 * CommonUtils.DEGREE - i * angle_4);
                var y = -radius2 + radius2 * Mathf.Sin(90 * CommonUtils.DEGREE - angle_2 * CommonUtils.DEGREE - i * angle_4);
                var z = 0.0f;
                SetVertice(x, y, z);
            }

            //求弧四左下角与右上角差距
            float gg = (-radius2 + radius2 * Mathf.Sin(90 * CommonUtils.DEGREE - angle_2 * CommonUtils.DEGREE)) - high_k;

            //弧一
            //其中（hy,hy）为弧一圆心，求得（x,y ）弧一右上角，以（x ,y）为圆心，求弧一

            //求弧一圆心坐标
            //弧一右上角到左下角与弧一右上角到圆心所成角度为90-angle_Two
            //解三角形得弧一右上角到圆心距离为(radius2 + radius3) * Mathf.Sin(angle_Two * Mathf.Deg2Rad)
            //求得（hy,hy）
            float hy = (radius2 + radius3) * Mathf.Sin(angle2 * CommonUtils.DEGREE);
            // (hy, hx) is the radius3 centre as (x, y). It lies radius2 + radius3 from (0,
            // -radius2) at angle2 (still the difference) from vertical, so the arc touches the
            // crest circle from outside.
            float hx = (radius2 + radius3) * Mathf.Cos(angle2 * CommonUtils.DEGREE);
            hx = hx - radius2;

            for (int i = 0; i < amount; i++)
            {
                // Upper radius3 arc (16–31), running counter-clockwise from the tangent point over
                // angle3. The crest arc starts g1 late and sweeps angle2 - g1, so it still ends
                // near that point.
                var x = hy + radius3 * Mathf.Cos(i * delta_7 - (90 + angle2) * CommonUtils.DEGREE);
                var y = hx + radius3 * Mathf.Sin(i * delta_7 - (90 + angle2) * CommonUtils.DEGREE);
                var z = 0.0f;
                SetVertice(x, y, z);
            }

            //求弧一右上角与左下点连线与15度弧线交点坐标
            //求弧一右上角与左下点连线与15度弧线交点x
            float x1 = hy + radius3 * Mathf.Cos(15 * delta_7 - (90 + angle2) * CommonUtils.DEGREE);

            //求弧一右上角与左下点连线与15度弧线交点y
            x1 = length_H - x1;

            // While amount is 16, 15 * delta_7 is the arc's last sample. The tail height y1
            // therefore drops x1/ratio from vertex 31 over the run left to length_H.
            float y1 = hx + radius3 * Mathf.Sin(15 * delta_7 - (90 + angle2) * CommonUtils.DEGREE) - x1 / ratio;

            SetVertice(length_H, y1, 0);

            //弧三
            for (int i = 0; i < amount; i++)
            {
                // Upper left crest arc (33–48), running counter-clockwise from 90° + g1.
                var x = radius2 * Mathf.Cos(i * angle_3 + (90 + angle_2) * CommonUtils.DEGREE);
                var y = -radius2 + radius2 * Mathf.Sin(i * angle_3 + (90 + angle_2) * CommonUtils.DEGREE);
                var z = 0.0f;
                SetVertice(x, y, z);

            }

            //弧二
            float qx = (radius1 + radius2) * Mathf.Sin(angle1 * CommonUtils.DEGREE);
            // The radius1 centre lies radius1 + radius2 from (0, -radius2), angle1 left of
            // vertical. Starting at 270° + angle1, the arc begins on the crest circle and turns
            // clockwise (49–64).
            float qy = (radius1 + radius2) * Mathf.Cos(angle1 * CommonUtils.DEGREE);
            qy = qy - radius2;

            for (int i = 0; i < amount; i++)
            {
                var x = -qx + radius1 * Mathf.Cos((270 + angle1) * CommonUtils.DEGREE - i * delta_2);
                var y = qy + radius1 * Mathf.Sin((270 + angle1) * CommonUtils.DEGREE - i * delta_2);
                var z = 0.0f;
                SetVertice(x, y, z);
            }

            //求弧二左下角与右上点连线与15度弧线交点坐标
            float a = qy + radius1 * Mathf.Sin((270 + angle1) * CommonUtils.DEGREE - 15 * delta_2);
            // Front point 65 sits at the height of the radius1 arc's last sample, which makes the
            // front line horizontal.
            SetVertice(-length_Q, a, 0);

            //弧三
            if (high_k < thickness)
            {
                // If the slot is shallower than the layer, the lower crest arcs start at the top
                // point and span the full sweeps. Otherwise they keep the g1 gap of the upper
                // arcs. The back face repeats this test, and CreateTriangles adds the slot floor
                // under it.
                angle_2 = 0;
                angle_3 = delta_5;
                angle_4 = delta_6;
            }
            else
            {
                angle_2 = g1;
                angle_3 = delta_3;
                angle_4 = delta_4;
            }

            for (int i = 0; i < amount; i++)
            {
                var x = radius2 * Mathf.Cos(90 * CommonUtils.DEGREE - angle_2 * CommonUtils.DEGREE - i * angle_4);
                // The lower outline (66–131) repeats the upper one point for point, moved straight
                // down by thickness.
                var y = (-radius2 - thickness) + radius2 * Mathf.Sin(90 * CommonUtils.DEGREE - angle_2 * CommonUtils.DEGREE - i * angle_4);
                var z = 0.0f;
                SetVertice(x, y, z);
            }

            for (int i = 0; i < amount; i++)
            {
                var x = hy + radius3 * Mathf.Cos(i * delta_7 - (90 + angle2) * CommonUtils.DEGREE);
                var y = hx - thickness + radius3 * Mathf.Sin(i * delta_7 - (90 + angle2) * CommonUtils.DEGREE);
                var z = 0.0f;
                SetVertice(x, y, z);
            }

            // Lower tail point, vertex 98.
            positionY_H = y1 - thickness;
            SetVertice(length_H, y1 - thickness, 0);

            //弧三
            for (int i = 0; i < amount; i++)
            {
                var x = radius2 * Mathf.Cos(i * angle_3 + (90 + angle_2) * CommonUtils.DEGREE);
                var y = (-radius2 - thickness) + radius2 * Mathf.Sin(i * angle_3 + (90 + angle_2) * CommonUtils.DEGREE);
                var z = 0.0f;
                SetVertice(x, y, z);

            }

            for (int i = 0; i < amount; i++)
            {
                var x = -qx + radius1 * Mathf.Cos((270 + angle1) * CommonUtils.DEGREE - i * delta_2);
                var y = -thickness + qy + radius1 * Mathf.Sin((270 + angle1) * CommonUtils.DEGREE - i * delta_2);
                var z = 0.0f;
                SetVertice(x, y, z);
            }

            // Lower front point, vertex 131.
            positionY_Q = a - thickness;
            SetVertice(-length_Q, a - thickness, 0);

            //后面

            //弧三
            angle_2 = g1;
            angle_3 = delta_3;
            angle_4 = delta_4;

            for (int i = 0; i < amount; i++)
            {
                var x = radius2 * Mathf.Cos(90 * CommonUtils.DEGREE - angle_2 * CommonUtils.DEGREE - i * angle_4);
                var y = -radius2 + radius2 * Mathf.Sin(90 * CommonUtils.DEGREE - angle_2 * CommonUtils.DEGREE - i * angle_4);
                var z = width;
                SetVertice(x, y, z);
            }

            for (int i = 0; i < amount; i++)
            {
                var x = hy + radius3 * Mathf.Cos(i * delta_7 - (90 + angle2) * CommonUtils.DEGREE);
                var y = hx + radius3 * Mathf.Sin(i * delta_7 - (90 + angle2) * CommonUtils.DEGREE);
                var z = width;
                SetVertice(x, y, z);
            }

            SetVertice(length_H, y1, width);

            //弧三
            for (int i = 0; i < amount; i++)
            {
                var x = radius2 * Mathf.Cos(i * angle_3 + (90 + angle_2) * CommonUtils.DEGREE);
                var y = -radius2 + radius2 * Mathf.Sin(i * angle_3 + (90 + angle_2) * CommonUtils.DEGREE);
                var z = width;
                SetVertice(x, y, z);

            }

            //弧二
            for (int i = 0; i < amount; i++)
            {
                var x = -qx + radius1 * Mathf.Cos((270 + angle1) * CommonUtils.DEGREE - i * delta_2);
                var y = qy + radius1 * Mathf.Sin((270 + angle1) * CommonUtils.DEGREE - i * delta_2);
                var z = width;
                SetVertice(x, y, z);
            }

            SetVertice(-length_Q, a, width);

            if (high_k < thickness)
            {
                angle_2 = 0;
                angle_3 = delta_5;
                angle_4 = delta_6;
            }
            else
            {
                angle_2 = g1;
                angle_3 = delta_3;
                angle_4 = delta_4;
            }

            for (int i = 0; i < amount; i++)
            {
                var x = radius2 * Mathf.Cos(90 * CommonUtils.DEGREE - angle_2 * CommonUtils.DEGREE - i * angle_4);
                var y = (-radius2 - thickness) +radius2 * Mathf.Sin(90 * CommonUtils.DEGREE - angle_2 * CommonUtils.DEGREE - i * angle_4);
                var z = width;
                SetVertice(x, y, z);
            }

            for (int i = 0; i < amount; i++)
            {
                var x = hy + radius3 * Mathf.Cos(i * delta_7 - (90 + angle2) * CommonUtils.DEGREE);
                var y = hx - thickness + radius3 * Mathf.Sin(i * delta_7 - (90 + angle2) * CommonUtils.DEGREE);
                var z = width;
                SetVertice(x, y, z);
            }

            SetVertice(length_H, y1 - thickness, width);

            //弧三
            for (int i = 0; i < amount; i++)
            {
                var x = radius2 * Mathf.Cos(i * angle_3 + (90 + angle_2) * CommonUtils.DEGREE);
                var y = (-radius2 - thickness ) + radius2 * Mathf.Sin(i * angle_3 + (90 + angle_2) * CommonUtils.DEGREE);
                var z = width;
                SetVertice(x, y, z);

            }

            //弧二
            for (int i = 0; i < amount; i++)
            {
                var x = -qx + radius1 * Mathf.Cos((270 + angle1) * CommonUtils.DEGREE - i * delta_2);
                var y = -thickness + qy + radius1 * Mathf.Sin((270 + angle1) * CommonUtils.DEGREE - i * delta_2);
                var z = width;
                SetVertice(x, y, z);
            }

            SetVertice(-length_Q, a - thickness, width);

            //底面
            SetVertice(-length_k / 2, gg, 0);
            SetVertice(length_k / 2, gg, 0);
            SetVertice(-length_k/2, gg, width);
            SetVertice(length_k/2, gg, width);

            // Restores angle2 after the subtraction made at the start.
            angle2 += angle1;
        }

        protected override void CreateTriangles()
        {
            triangles.Clear();

            //弧四和弧二 侧面
            int j = 132;
            for (int i = 0; i < 32; i++)
            {
                SetTriangle(i, i + 1, j, j + 1,false);
                j++;
            }

            // The pair order flips once for the underside and once for the left-hand runs, which
            // go the other way along the outline. The upper left and lower right runs list the
            // back edge first, and the lower left run returns to front-first order.
            j = 165;
            for (int i = 33; i < 65; i++)
            {
                SetTriangle(j, j + 1, i, i + 1,false);
                j++;
            }

            j = 198;
            for (int i = 66; i < 98; i++)
            {
                SetTriangle(j, j + 1, i, i + 1,false);
                j++;
            }

            j = 231;
            for (int i = 99; i < 131; i++)
            {
                SetTriangle(i, i + 1, j, j + 1,false);
                j++;
            }

            // End walls: the front edge at x = -length_Q (65, 131 and their back copies) and the
            // tail edge at x = length_H (32, 98 and their back copies).
            SetTriangle(197, 263, 65, 131,false);
            SetTriangle(32, 98, 164, 230,false);

            // Fills the z = 0 face between the upper and lower radius3 arcs plus the tail (16–32
            // against 82–98). The next loops do the same at z = width (148–164 with 214–230) and
            // for the radius1 arcs (49–65 with 115–131, 181–197 with 247–263).
            j = 82;
            for (int i = 16; i < 32; i++)
            {
                SetTriangle(j, j + 1, i, i + 1,false);
                j++;
            }

            j = 214;
            for (int i = 148; i < 164; i++)
            {
                SetTriangle(i, i + 1, j, j + 1,false);
                j++;
            }

            j = 115;
            for (int i = 49; i < 65; i++)
            {
                SetTriangle(i, i + 1, j, j + 1,false);
                j++;
            }

            j = 247;
            for (int i = 181; i < 197; i++)
            {
                SetTriangle(j, j + 1, i, i + 1,false);
                j++;
            }

            //弧四和弧二 顶面
            for (int i = 132; i < 148; i++)
            {
                SetTriangle(267, i, i + 1, 267,false);
            }

            for (int i = 198; i < 214; i++)
            {
                SetTriangle(267, i, i + 1, 267,false);
            }

            for (int i = 231; i < 247; i++)
            {
                SetTriangle(266, i, i + 1, 266,false);
            }

            for (int i = 165; i < 181; i++)
            {
                SetTriangle(266, i, i + 1, 266,false);
            }

            SetTriangle(266, 247, 181, 266,false);
            SetTriangle(267, 148, 214, 267,false);
            SetTriangle(266, 267, 231,198,false);

            //弧四和弧二 底面
            for (int i = 0; i < 16; i++)
            {
                SetTriangle(265, i, i + 1, 265,false);
            }

            for (int i = 66; i < 82; i++)
            {
                SetTriangle(265, i, i + 1, 265,false);
            }

            for (int i = 33; i < 49; i++)
            {
                SetTriangle(264, i, i + 1, 264,false);
            }

            for (int i = 99; i < 115; i++)
            {
                SetTriangle(264, i, i + 1, 264,false);
            }

            SetTriangle(264, 49, 115, 264,false);
            SetTriangle(265, 16, 82, 265,false);
            // (66, 99, 264, 265) spans the z = 0 face between the lower crest starts and the slot
            // floor. The next two calls are the slot's side walls along z: the left one through 33
            // and 165, the right one through 0 and 132.
            SetTriangle(66, 99, 264, 265,false);
            SetTriangle(264, 266, 33,165,false);
            SetTriangle(0,132, 265, 267,false);

            if (high_k< thickness)
            {
                // Slot floor, added only when the slot is shallower than the layer, matching the
                // vertex choice in CreateVertices.
                SetTriangle(264, 265, 266, 267,false);
            }
        }
    }
}
