/*
 * Builds a fan-shaped band as a mesh. CreateVertices lays down eight blocks of amount points each,
 * and CreateTriangles joins them by index, so both depend on the same block order. The upper half
 * (blocks 0 to 3) uses positive y and the outer and inner angles angle1_W and angle1_N. The lower
 * half (blocks 4 to 7) negates y and uses angle2_W and angle2_N. Each half has an outer and an
 * inner arc at z = 0, plus copies at z = width widened by the two variation radii.
 */
using UnityEngine;

namespace Bim.Component
{
    public class ShanXingNeiWaiHuComponent : BaseSingleComponent
    {
        [Header("外径")]
        [Range(0, 255)]
        public float radius1 = 1.5f;
        [Header("内径")]
        [Range(0, 255)]
        public float radius2 = 1.5f;
        [Header("外径变化量")]
        [Range(0, 255)]
        public float radius1_var = 0;
        [Header("内径变化量")]
        [Range(0, 255)]
        public float radius2_var = 0;
        [Header("外角度1")]
        [Range(0, 360)]
        public float angle1_W = 45;
        [Header("外角度2")]
        [Range(0, 360)]
        public float angle2_W = 45;
        [Header("内角度1")]
        [Range(0, 360)]
        public float angle1_N = 45;
        [Header("内角度2")]
        [Range(0, 360)]
        public float angle2_N = 45;
        [Header("宽度")]
        [Range(0, 255)]
        public float width = 1;

        /// <summary>
        /// Points per arc. Every vertex block and triangle loop is sized from it, so the mesh
        /// always holds 8 * amount vertices.
        /// </summary>
        private int amount = CommonUtils.AMOUNT;

        /// <summary>
        /// These hold the stretched sweep angle of each of the four arcs and are recomputed on
        /// every CreateVertices call.
        /// </summary>
        private float angle1;
        private float angle2;
        private float angle3;
        private float angle4;

        protected override void CreateVertices()
        {
            vertices.Clear();

            // The sweep angle is stretched by 1/amount and then split into amount steps, so the
            // last point (i = amount - 1) lands at angle1_W * (1 - 1/amount²), just short of the
            // set angle. With amount 8 and 45 degrees: 45/8 + 45 = 50.625, the step is 6.328125,
            // and the last point sits at 44.296875 degrees.
            angle1 = angle1_W / amount + angle1_W;
            float changetion1 = angle1 / amount;
            // The step is scaled by CommonUtils.DEGREE before Mathf.Cos and Mathf.Sin use it.
            changetion1 = changetion1 * CommonUtils.DEGREE;

            angle2 = angle1_N / amount + angle1_N;
            float changetion2 = angle2 / amount;
            changetion2 = changetion2 * CommonUtils.DEGREE;

            // Block 0, indices 0 to amount - 1, is the outer arc of the upper half on the z = 0
            // face.
            for (int i = 0; i < amount; i++)
            {
                SetVertice(radius1 * Mathf.Cos(i * changetion1), radius1 * Mathf.Sin(i * changetion1), 0);
            }

            // Block 1 is the inner arc at z = 0, swept by angle1_N, so it can end at a different
            // angle from the outer arc.
            for (int i = 0; i < amount; i++)
            {
                SetVertice(radius2 * Mathf.Cos(i * changetion2), radius2 * Mathf.Sin(i * changetion2), 0);
            }

            // Blocks 2 and 3 repeat the outer and inner arcs at z = width with the variation radii
            // added, so the far face can be larger than the near one.
            for (int i = 0; i < amount; i++)
            {
                SetVertice((radius1 + radius1_var) * Mathf.Cos(i * changetion1), (radius1 + radius1_var) * Mathf.Sin(i * changetion1), width);
            }

            for (int i = 0; i < amount; i++)
            {
                SetVertice((radius2 + radius2_var) * Mathf.Cos(i * changetion2), (radius2 + radius2_var) * Mathf.Sin(i * changetion2), width);
            }

            // The mirrored half repeats the same four blocks (indices 4 * amount to 8 * amount -
            // 1) with Sin negated. At i = 0 every point lies on the x axis, so each lower block
            // starts on the same point as its upper partner and the halves join there without a
            // cap.
            angle3 = angle2_W / amount + angle2_W;
            float changetion3 = angle3 / amount;
            changetion3 = changetion3 * CommonUtils.DEGREE;

            angle4 = angle2_N / amount + angle2_N;
            float changetion4 = angle4 / amount;
            changetion4 = changetion4 * CommonUtils.DEGREE;

            for (int i = 0; i < amount; i++)
            {
                SetVertice(radius1 * Mathf.Cos(i * changetion3), -radius1 * Mathf.Sin(i * changetion3), 0);
            }

            for (int i = 0; i < amount; i++)
            {
                SetVertice(radius2 * Mathf.Cos(i * changetion4), -radius2 * Mathf.Sin(i * changetion4), 0);
            }

            for (int i = 0; i < amount; i++)
            {
                SetVertice((radius1 + radius1_var) * Mathf.Cos(i * changetion3), -(radius1 + radius1_var) * Mathf.Sin(i * changetion3), width);
            }

            for (int i = 0; i < amount; i++)
            {
                SetVertice((radius2 + radius2_var) * Mathf.Cos(i * changetion4), -(radius2 + radius2_var) * Mathf.Sin(i * changetion4), width);
            }
        }

        protected override void CreateTriangles()
        {
            triangles.Clear();

            // Upper z = 0 face: a strip between outer block 0 and inner block 1, with amount - 1
            // SetTriangle calls of four indices each.
            int startTagert = 0;
            for (int i = 0; i < amount - 1; i++)
            {
                SetTriangle(startTagert, startTagert + 1, startTagert + amount, startTagert + amount + 1);
                startTagert++;
            }

            // Upper z = width face between blocks 2 and 3. The argument order is reversed relative
            // to the z = 0 loop, as the two faces look in opposite directions.
            startTagert = 2 * amount;
            for (int i = 0; i < amount - 1; i++)
            {
                SetTriangle(startTagert + amount, startTagert + amount + 1, startTagert, startTagert + 1);
                startTagert++;
            }

            // The outer side wall joins block 2 (z = width) with block 0 (z = 0).
            startTagert = 0;
            for (int i = 0; i < amount - 1; i++)
            {
                SetTriangle(startTagert + 2 * amount, startTagert + 2 * amount + 1, startTagert, startTagert + 1);
                startTagert++;
            }

            // The inner side wall joins block 1 (z = 0) with block 3 (z = width).
            startTagert = amount;
            for (int i = 0; i < amount - 1; i++)
            {
                SetTriangle(startTagert, startTagert + 1, startTagert + 2 * amount, startTagert + 2 * amount + 1);
                startTagert++;
            }
            // The end cap of the upper half uses the last point of blocks 2, 3, 0 and 1, at the
            // far ends of the arcs.
            SetTriangle(3 * amount - 1, 4 * amount - 1, amount - 1, 2 * amount - 1);

            // Lower z = 0 face (blocks 4 and 5). The loop counter only counts amount - 1 passes;
            // startTagert carries the index. The order is swapped against the upper z = 0 loop
            // because negating y runs the points the other way round.
            startTagert = amount * 4;
            for (int i = amount * 5; i < 6 * amount - 1; i++)
            {
                SetTriangle(startTagert + amount, startTagert + amount + 1, startTagert, startTagert + 1);
                startTagert++;
            }

            // Lower z = width face, blocks 6 and 7.
            startTagert = 6 * amount;
            for (int i = amount * 7; i < 8 * amount - 1; i++)
            {
                SetTriangle(startTagert, startTagert + 1, startTagert + amount, startTagert + amount + 1);
                startTagert++;
            }

            // Lower outer wall (blocks 4 and 6); the next loop builds the lower inner wall (blocks
            // 5 and 7).
            startTagert = amount * 4;
            for (int i = amount * 4; i < 5 * amount - 1; i++)
            {
                SetTriangle(startTagert, startTagert + 1, startTagert + 2 * amount, startTagert + 2 * amount + 1);
                startTagert++;
            }

            startTagert = amount * 5;
            for (int i = amount * 5; i < 6 * amount - 1; i++)
            {
                SetTriangle(startTagert + 2 * amount, startTagert + 2 * amount + 1, startTagert, startTagert + 1);
                startTagert++;
            }
            // The end cap of the lower half uses the last point of blocks 4 to 7.
            SetTriangle(5 * amount - 1, 6 * amount - 1, 7 * amount - 1, 8 * amount - 1);
        }
    }
}
