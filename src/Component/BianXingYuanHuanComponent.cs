/*
 * Builds a ring-shaped solid by revolving a closed six-point cross-section around the y axis.
 * CreateVertices lays down six rings of CommonUtils.AMOUNT points each, ring k taking indices k ×
 * AMOUNT to (k + 1) × AMOUNT − 1. CreateTriangles joins ring pairs with quad strips plus one
 * closing quad per pair. The profile runs from the inner bottom (ring 0) to radius at high1 (1),
 * radius at the top (4), radius2 at the top (5), radius2 at high1 (2), the outer bottom (3) and
 * back to ring 0.
 */
using UnityEngine;

namespace Bim.Component
{
    /// <summary>
    /// 变形圆环组件
    /// </summary>
    public class BianXingYuanHuanComponent : BaseSingleComponent
    {
        [Header("底高")]
        [Range(0, 255)]
        public float high1 = 0.5f;
        [Header("圆环高")]
        [Range(0, 255)]
        public float high2 = 1;
        [Header("内径")]
        [Range(0, 255)]
        public float radius = 2.5f;
        [Header("内宽度")]
        [Range(0, 255)]
        public float length1 = 0.6f;
        [Header("外宽")]
        [Range(0, 255)]
        public float length2 = 0.25f;
        [Header("壁厚")]
        [Range(0, 255)]
        public float thickness = 0.2f;

        /// <summary>
        /// Derived radii, recomputed on each CreateVertices call: radius1 = radius − length1,
        /// radius2 = radius + thickness, radius3 = radius2 + length2. The defaults give 1.9, 2.7
        /// and 2.95.
        /// </summary>
        private float radius1;
        private float radius2;
        private float radius3;

        protected override void CreateVertices()
        {
            vertices.Clear();

            // If length1 exceeds radius, radius1 is negative and ring 0 lands on the opposite side
            // of the axis.
            radius1 = radius - length1;
            radius2 = radius + thickness;
            radius3 = radius2 + length2;

            // Every ring uses the same angle i × CommonUtils.ANGLE, so point i of each ring lies
            // on the same radial plane; the strip loops pair points by that shared i.
            for (int i = 0; i < CommonUtils.AMOUNT; i++)
            {
                SetVertice(radius1 * Mathf.Cos(i * CommonUtils.ANGLE), 0, radius1 * Mathf.Sin(i * CommonUtils.ANGLE));
            }
            for (int i = 0; i < CommonUtils.AMOUNT; i++)
            {
                SetVertice(radius * Mathf.Cos(i * CommonUtils.ANGLE), high1, radius * Mathf.Sin(i * CommonUtils.ANGLE));
            }
            for (int i = 0; i < CommonUtils.AMOUNT; i++)
            {
                SetVertice(radius2 * Mathf.Cos(i * CommonUtils.ANGLE), high1, radius2 * Mathf.Sin(i * CommonUtils.ANGLE));
            }
            for (int i = 0; i < CommonUtils.AMOUNT; i++)
            {
                SetVertice(radius3 * Mathf.Cos(i * CommonUtils.ANGLE), 0, radius3 * Mathf.Sin(i * CommonUtils.ANGLE));
            }
            for (int i = 0; i < CommonUtils.AMOUNT; i++)
            {
                SetVertice(radius * Mathf.Cos(i * CommonUtils.ANGLE), high1 + high2, radius * Mathf.Sin(i * CommonUtils.ANGLE));
            }
            for (int i = 0; i < CommonUtils.AMOUNT; i++)
            {
                SetVertice(radius2 * Mathf.Cos(i * CommonUtils.ANGLE), high1 + high2, radius2 * Mathf.Sin(i * CommonUtils.ANGLE));
            }
        }

        protected override void CreateTriangles()
        {
            triangles.Clear();
            // Each loop below pairs point i of one ring with point i of another across AMOUNT − 1
            // quads, with pointB stepping through the second ring in time with pointA. The ring
            // pairs are 0–1, 4–1, 5–4, 2–5, 3–2 and 0–3.
            int pointB = CommonUtils.AMOUNT;
            for (int pointA = 0; pointA < CommonUtils.AMOUNT - 1; pointA++)
            {
                SetTriangle(pointB, pointB + 1, pointA, pointA + 1, false);
                pointB += 1;
            }
            pointB = CommonUtils.AMOUNT;
            for (int pointA = 4 * CommonUtils.AMOUNT; pointA < 5 * CommonUtils.AMOUNT - 1; pointA++)
            {
                SetTriangle(pointA, pointA + 1, pointB, pointB + 1, false);
                pointB += 1;
            }
            pointB = 4 * CommonUtils.AMOUNT;
            for (int pointA = 5 * CommonUtils.AMOUNT; pointA < 6 * CommonUtils.AMOUNT - 1; pointA++)
            {
                SetTriangle(pointA, pointA + 1, pointB, pointB + 1, false);
                pointB += 1;
            }
            pointB = 5 * CommonUtils.AMOUNT;
            for (int pointA = 2 * CommonUtils.AMOUNT; pointA < 3 * CommonUtils.AMOUNT - 1; pointA++)
            {
                SetTriangle(pointA, pointA + 1, pointB, pointB + 1, false);
                pointB += 1;
            }
            pointB = 2 * CommonUtils.AMOUNT;
            for (int pointA = 3 * CommonUtils.AMOUNT; pointA < 4 * CommonUtils.AMOUNT - 1; pointA++)
            {
                SetTriangle(pointA, pointA + 1, pointB, pointB + 1, false);
                pointB += 1;
            }
            pointB = 0;
            for (int pointA = 3 * CommonUtils.AMOUNT; pointA < 4 * CommonUtils.AMOUNT - 1; pointA++)
            {
                SetTriangle(pointB, pointB + 1, pointA, pointA + 1, false);
                pointB += 1;
            }

            // These six quads join point AMOUNT − 1 of each ring pair to point 0 of the same pair,
            // one for each strip above, which the loops stop short of.
            SetTriangle(CommonUtils.AMOUNT - 1, 2 * CommonUtils.AMOUNT - 1, 0, CommonUtils.AMOUNT, false);
            SetTriangle(3 * CommonUtils.AMOUNT - 1, 4 * CommonUtils.AMOUNT - 1, 2 * CommonUtils.AMOUNT, 3 * CommonUtils.AMOUNT, false);
            SetTriangle(CommonUtils.AMOUNT - 1, 0, 4 * CommonUtils.AMOUNT - 1, 3 * CommonUtils.AMOUNT, false);
            SetTriangle(4 * CommonUtils.AMOUNT, 5 * CommonUtils.AMOUNT - 1, 5 * CommonUtils.AMOUNT, 6 * CommonUtils.AMOUNT - 1, false);
            SetTriangle(CommonUtils.AMOUNT, 2 * CommonUtils.AMOUNT - 1, 4 * CommonUtils.AMOUNT, 5 * CommonUtils.AMOUNT - 1, false);
            SetTriangle(5 * CommonUtils.AMOUNT, 6 * CommonUtils.AMOUNT - 1, 2 * CommonUtils.AMOUNT, 3 * CommonUtils.AMOUNT - 1, false);
        }
    }
}
