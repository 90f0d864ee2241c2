/*
 * Builds a pipe segment along z as four rings of AMOUNT points: outer and inner radius at z = 0,
 * then the same two at z = length. Here CreateTriangles fills the vertex list and CreateVertices
 * fills the face list. The face indices are written for 12 points per ring.
 */
using UnityEngine;
namespace Bim.Component
{
    public class GuanDaoComponent : BaseSingleComponent
    {
        public float radius = 1;
        public float length = 2;
        /// <summary>
        /// Wall thickness; the inner ring's radius is radius − thickness.
        /// </summary>
        public float thickness = 0.02f;

        int AMOUNT = CommonUtils.GUANDAO_AMOUNT;
        protected override void CreateTriangles()
        {
            vertices.Clear();  
            // Angular step per point, scaled by CommonUtils.DEGREE for Mathf.Cos and Mathf.Sin;
            // with 12 points the step is 30°.
            float deg = 360f / AMOUNT;
            deg = deg * CommonUtils.DEGREE;
            // Index blocks: 0–11 outer at z = 0, 12–23 inner at z = 0, 24–35 outer at z = length,
            // 36–47 inner at z = length.
            for (int i = 0; i < AMOUNT; i++)
            {
                SetVertice(radius * Mathf.Cos(i * deg), radius * Mathf.Sin(i * deg), 0);
            }
            for (int i = 0; i < AMOUNT; i++)
            {
                SetVertice((radius - thickness) * Mathf.Cos(i * deg), (radius - thickness) * Mathf.Sin(i * deg), 0);
            }
            for (int i = 0; i < AMOUNT; i++)
            {
                SetVertice(radius * Mathf.Cos(i * deg), radius * Mathf.Sin(i * deg), length);
            }
            for (int i = 0; i < AMOUNT; i++)
            {
                SetVertice((radius - thickness) * Mathf.Cos(i * deg), (radius - thickness) * Mathf.Sin(i * deg), length);
            }
        }
     

        protected override void CreateVertices()
        {
            triangles.Clear();

            // Each block joins eleven quads between neighbouring points of two rings, then one
            // quad wraps from point 11 back to point 0. The four blocks build the end ring at z =
            // 0, the end ring at z = length, the outer wall and the inner wall.
            int index = 12;
            //底部
            for (int i = 0; i < 11; i++)
            {
                SetTriangle(index, index + 1, i, i + 1);
                index++;
            }
            SetTriangle(0, 11, 12, 23);

            index = 36;
            //顶部
            for (int i = 24; i < 35; i++)
            {
                SetTriangle(i, i + 1, index, index + 1);
                index++;
            }
            SetTriangle(36, 47, 24, 35);

            index = 24;
            //外面
            for (int i = 0; i < 11; i++)
            {
                SetTriangle(i, i + 1, index, index + 1);
                index++;
            }
            SetTriangle(24, 35, 0, 11);

            index = 36;
            //里面
            for (int i = 12; i < 23; i++)
            {
                SetTriangle(index, index + 1, i, i + 1);
                index++;
            }
            SetTriangle(12, 23, 36, 47);
        }
    }
}
