/*
 * Builds a mesh for a curved profile in the xy plane, extruded along z from 0 to width.
 * CreateVertices traces the outline: the crest at the origin, a radius2 arc falling away on each
 * side, a tangent radius3 arc and a 1/ratio slope to the tail at x = length_H, a tangent radius1
 * arc and a flat line to the front at x = -length_Q, and a bottom at positionY_H. It repeats the
 * outline at z = width and adds one bottom hub per face. CreateTriangles uses that exact order
 * (front 0–67, back 68–135, hubs 136 and 137), so both methods must change together and both
 * assume amount is 16.
 */
using UnityEngine;

namespace Bim.Component
{
    public class TuoFengYanComponent : BaseSingleComponent
    {
        [Header("堰宽")]
        [Range(0, 255)] public float width = 4;
        [Header("半径1")]
        [Range(0, 255)] public float radius1 = 9f;
        [Header("半径2")]
        [Range(0, 255)] public float radius2 = 3.75f;
        [Header("半径3")]
        [Range(0, 255)] public float radius3 = 9;
        [Header("角度1")]
        [Range(0, 90)] public float angle1 = 28;
        [Header("角度2")]
        [Range(0, 90)] public float angle2 = 55;
        [Header("角度3")]
        [Range(0, 90)] public float angle3 = 17;
        [Header("堰最高点到前端距离")]
        [Range(0, 255)] public float length_Q = 9;
        [Header("堰最高点到尾端距离")]
        [Range(0, 255)] public float length_H = 17;
        [Header("前端高度")]
        [Range(0, 10)] public float high = 1;
        [Header("尾端斜线斜率")]
        [Range(1, 10)] public float ratio = 6;
        /// <summary>
        /// Points per arc. Every fixed index in CreateTriangles, including 68 points per face (4 ×
        /// 16 + 4) and hubs 136 and 137, assumes 16.
        /// </summary>
        private int amount = 16;

        /// <summary>
        /// Copy of angle1 taken at the start of each build. angle2 - tmpAngle is the sweep of the
        /// right crest arc and the tilt of the radius3 centre.
        /// </summary>
        private float tmpAngle;

        /// <summary>
        /// CreateVertices sets these on each build. pos1 and pos3 are the end and start of the
        /// radius1 arc and pos2 is its centre. pos4 and pos6 are the start and end of the radius3
        /// arc and pos5 is its centre.
        /// </summary>
        public Vector3 pos1;

        public Vector3 pos2;

        public Vector3 pos3;

        public Vector3 pos4;

        public Vector3 pos5;

        public Vector3 pos6;

        /// <summary>
        /// Height of the flat front line; equals pos1.y after a build.
        /// </summary>
        public float positionY_Q;

        /// <summary>
        /// Bottom level, set to high below the tail point.
        /// </summary>
        public float positionY_H;

        private float angle_offset;

        protected override void CreateVertices()
        {
            vertices.Clear();
            tmpAngle = angle1;

            // Each step is angle·(amount + 1)/amount/amount, so the 16th sample, after 15 steps,
            // reaches 255/256 of the angle. With angle1 = 28: angle_offset = 1.75 + 28 = 29.75,
            // the step is 1.859375°, and the last sample sits at 27.89°.
            angle_offset = angle1 / amount + angle1;
            float delta_1 = angle_offset / amount;
            // DEGREE turns the step into the radian units that Mathf.Cos and Mathf.Sin take.
            delta_1 = delta_1 * CommonUtils.DEGREE;

            // Equals delta_1 because tmpAngle equals angle1; this step drives the left crest arc.
            angle_offset = tmpAngle / amount + tmpAngle;
            float delta_2 = angle_offset / amount;
            delta_2 = delta_2 * CommonUtils.DEGREE;

            // The right crest arc sweeps angle2 - angle1, which is 27° with the defaults.
            angle_offset = (angle2 - tmpAngle) / amount + (angle2 - tmpAngle);
            float delta_3 = angle_offset / amount;
            delta_3 = delta_3 * CommonUtils.DEGREE;

            // The tail arc sweeps angle3.
            angle_offset = angle3 / amount + angle3;
            float delta_4 = angle_offset / amount;
            delta_4 = delta_4 * CommonUtils.DEGREE;

            // Right crest arc (front 0–15): a circle of radius2 centred at (0, -radius2). It
            // starts at the top point (0, 0) and steps clockwise.
            for (int i = 0; i < amount; i++)
            {
                var x = radius2 * Mathf.Cos(90 * CommonUtils.DEGREE - i * delta_3);
                var y = -radius2 + radius2 * Mathf.Sin(90 * CommonUtils.DEGREE - i * delta_3);
                var z = 0.0f;
                SetVertice(x, y, z);
            }

            //弧一
            //其中（hx,hy）为弧一圆心，求得（x,y ）弧一右上角，以（x ,y）为圆心，求弧一

            //求弧一圆心坐标
            //弧一右上角到左下角与弧一右上角到圆心所成角度为90-angle_Two
            //解三角形得弧一右上角到圆心距离为(radius2 + radius3) * Mathf.Sin(angle_Two * Mathf.Deg2Rad)
            //求得（hx,hy）
            float hx = (radius2 + radius3) * Mathf.Sin((angle2 - tmpAngle) * CommonUtils.DEGREE);
            float hy = (radius2 + radius3) * Mathf.Cos((angle2 - tmpAngle) * CommonUtils.DEGREE);
            hy = hy - radius2;

            // The centre lies radius2 + radius3 from (0, -radius2), at angle θ = angle2 - angle1
            // from vertical. The radius3 circle therefore touches the crest circle from outside,
            // at the point where the right crest arc ends.
            pos5 = new Vector3(hx, hy, 0);
            //求弧一右上角
            for (int i = 0; i < amount; i++)
            {
                // A start angle of -(90 + θ) puts the first point at (0, -radius2) + radius2·(sin
                // θ, cos θ), which is the tangent point. From there the arc turns
                // counter-clockwise over angle3 (indices 16–31).
                var x = hx + radius3 * Mathf.Cos(i * delta_4 - (90 + (angle2 - tmpAngle)) * CommonUtils.DEGREE);
                var y = hy + radius3 * Mathf.Sin(i * delta_4 - (90 + (angle2 - tmpAngle)) * CommonUtils.DEGREE);
                var z = 0.0f;
                SetVertice(x, y, z);
                if (i == 0)
                {
                    pos4 = new Vector3(x,y,z);
                }

                if (i == amount - 1)
                {
                    pos6 = new Vector3(x, y, z);
                }
            }

            //求弧一右上角与左下点连线与15度弧线交点坐标

            //求弧一右上角与左下点连线与15度弧线交点x
            float x1 = hx + radius3 * Mathf.Cos(15 * delta_4 - (90 + (angle2 - tmpAngle)) * CommonUtils.DEGREE);

            //求弧一右上角与左下点连线与15度弧线交点y
            x1 = length_H - x1;

            // While amount is 16, 15 * delta_4 is the last loop sample, so the slope starts at
            // vertex 31 (pos6). y1 drops by x1/ratio over the run left to length_H; for example, a
            // run of 7 with ratio 6 drops about 1.17.
            float y1 = hy + radius3 * Mathf.Sin(15 * delta_4 - (90 + (angle2 - tmpAngle)) * CommonUtils.DEGREE) - x1 / ratio;

            SetVertice(length_H, y1, 0);

            //尾水面
            positionY_H = y1 - high;
            // Tail bottom (33) and front bottom (34) share one level, high below the tail top, so
            // the base is flat.
            SetVertice(length_H, positionY_H, 0);
            SetVertice(-length_Q, positionY_H, 0);

            //弧三
            for (int i = 0; i < amount; i++)
            {
                // Left crest arc (35–50): the same circle from the top point, turning
                // counter-clockwise over about angle1. Index 35 coincides with index 0.
                var x = radius2 * Mathf.Cos(i * delta_2 + 90 * CommonUtils.DEGREE);
                var y = -radius2 + radius2 * Mathf.Sin(i * delta_2 + 90 * CommonUtils.DEGREE);
                var z = 0.0f;
                SetVertice(x, y, z);
            }

            //弧二
            float qx = (radius1 + radius2) * Mathf.Sin(angle1 * CommonUtils.DEGREE);
            float qy = (radius1 + radius2) * Mathf.Cos(angle1 * CommonUtils.DEGREE);
            qy = qy - radius2;

            // The centre sits radius1 + radius2 from (0, -radius2), angle1 left of vertical. A
            // start angle of 270 + angle1 lands on the left crest arc's end point, and the arc
            // then turns clockwise (51–66).
            pos2 = new Vector3(-qx, qy, 0);

            for (int i = 0; i < amount; i++)
            {
                var x = -qx + radius1 * Mathf.Cos((270 + angle1) * CommonUtils.DEGREE - i * delta_1);
                var y = qy + radius1 * Mathf.Sin((270 + angle1) * CommonUtils.DEGREE - i * delta_1);
                var z = 0.0f;
                SetVertice(x, y, z);
                if (i == 0)
                {
                    pos3 = new Vector3(x, y, z);
                }

                if (i == amount - 1)
                {
                    pos1 = new Vector3(x, y, z);
                }
            }

            //求弧二左下角与右上点连线与15度弧线交点坐标
            float a = qy + radius1 * Mathf.Sin((270 + angle1) * CommonUtils.DEGREE - 15 * delta_1);
            // a is the y of the radius1 arc's last sample (vertex 66, pos1), which makes the line
            // to the front point 67 horizontal.
            positionY_Q = a;
            SetVertice(-length_Q, a, 0);

            //后面
            for (int i = 0; i < amount; i++)
            {
                // The back face repeats the front outline in the same order at z = width, so each
                // back index is the front index + 68.
                var x = radius2 * Mathf.Cos(90 * CommonUtils.DEGREE - i * delta_3);
                var y = -radius2 + radius2 * Mathf.Sin(90 * CommonUtils.DEGREE - i * delta_3);
                var z = width;
                SetVertice(x, y, z);
            }

            for (int i = 0; i < amount; i++)
            {
                var x = hx + radius3 * Mathf.Cos(i * delta_4 - (90 + (angle2 - tmpAngle)) * CommonUtils.DEGREE);
                var y = hy + radius3 * Mathf.Sin(i * delta_4 - (90 + (angle2 - tmpAngle)) * CommonUtils.DEGREE);
                var z = width;
                SetVertice(x, y, z);
            }

            SetVertice(length_H, y1, width);

            SetVertice(length_H, positionY_H, width);
            SetVertice(-length_Q, positionY_H, width);

            //弧一
            for (int i = 0; i < amount; i++)
            {
                var x = radius2 * Mathf.Cos(i * delta_2 + 90 * CommonUtils.DEGREE);
                var y = -radius2 + radius2 * Mathf.Sin(i * delta_2 + 90 * CommonUtils.DEGREE);
                var z = width;
                SetVertice(x, y, z);

            }

            for (int i = 0; i < amount; i++)
            {
                var x = -qx + radius1 * Mathf.Cos((270 + angle1) * CommonUtils.DEGREE - i * delta_1);
                var y = qy + radius1 * Mathf.Sin((270 + angle1) * CommonUtils.DEGREE - i * delta_1);
                var z = width;
                SetVertice(x, y, z);
            }

            SetVertice(-length_Q, a, width);

            //底面
            SetVertice(0, positionY_H, 0);
            SetVertice(0, positionY_H, width);
        }

        protected override void CreateTriangles()
        {
            triangles.Clear();

            //弧二 侧面
            int j = 68;
            for (int i = 0; i < 34; i++)
            {
                SetTriangle(i, i + 1, j, j + 1,false);
                j++;
            }

            j = 103;
            // The 35–67 run goes the other way round the outline (crest to front top), so the
            // front and back pairs are given in swapped order.
            for (int i = 35; i < 67; i++)
            {
                SetTriangle(j, j + 1, i, i + 1,false);
                j++;
            }

            // Closes the front wall between front bottom 34 and front top 67, which are not
            // consecutive indices.
            SetTriangle(34, 67, 102, 135,false);

            // The hub fans below stop at pairs (31, 32) and (66, 67). These two calls cover the
            // remaining corner regions using 31–34 and 67.
            SetTriangle(31,34,32,33, false);
            SetTriangle(67, 34, 32, 33, false);

            //弧二顶面
            for (int i = 0; i < 32; i++)
            {
                SetTriangle(136, i, i + 1, 136,false);
            }

            for (int i = 35; i < 67; i++)
            {
                SetTriangle(136, i, i + 1, 136,false);
            }

            //弧一顶面
            SetTriangle(100, 101, 99, 102,false);
            SetTriangle(134, 101, 135, 102,false);
            for (int i = 68; i < 100; i++)
            {
                SetTriangle(137, i, i + 1, 137,false);
            }

            for (int i = 103; i < 135; i++)
            {
                SetTriangle(137, i, i + 1, 137,false);
            }
        }
    }
}
