/*
 * Builds a curved band from four arcs of AMOUNT points each. The arcs at radius1 and radius2 lie
 * at z = 0, and the same arcs at z = width have each radius grown by its _below amount.
 * CreateTriangles joins neighbouring arcs into four walls and caps both ends.
 */
using UnityEngine;

namespace Bim.Component
{
    public class ShanXingHuanComponent : BaseSingleComponent
    {
        [Header("外径")]
        [Range(0f, 255f)]
        public float radius1 = 1.5f;
        [Header("内径")]
        [Range(0f, 255f)]
		public float radius2 = 1f;
        [Header("角度")]
        [Range(0f, 182f)]
		public float angle = 45f;
        [Header("宽度")]
        [Range(0f, 255f)]
		public float width = 1f;
        [Header("低端半径变化量1")]
        [Range(0f, 255f)]
        public float radius1_below = 0f;
        [Header("低端半径变化量2")]
        [Range(0f, 255f)]
		public float radius2_below = 0f;

		private int AMOUNT = CommonUtils.GUANDAO_AMOUNT;
		private float angle3;
		
        protected override void CreateVertices()
        {
            vertices.Clear();
		
			// Stretching the sweep by 1/AMOUNT lands the last point near angle: (AMOUNT - 1) *
			// angle3 / AMOUNT equals angle * (1 - 1/AMOUNT²). For example, 45 with AMOUNT 10 ends
			// at 44.55.
			angle3 = angle / AMOUNT + angle;

			float beta = angle3 / AMOUNT;
			beta = beta * (float)CommonUtils.DEGREE;
			for (int i = 0; i < AMOUNT; i++)
			{
				SetVertice(radius1 * Mathf.Cos(i * beta), radius1 * Mathf.Sin(i * beta), 0);
			}
			for (int i = 0; i < AMOUNT; i++)
			{
				SetVertice(radius2 * Mathf.Cos(i * beta), radius2 * Mathf.Sin(i * beta), 0);
			}
			for (int i = 0; i < AMOUNT; i++)
			{
				SetVertice((radius1 + radius1_below) * Mathf.Cos(i * beta), (radius1 + radius1_below) * Mathf.Sin(i * beta), width);
			}
			for (int i = 0; i < AMOUNT; i++)
			{
				SetVertice((radius2 + radius2_below) * Mathf.Cos(i * beta), (radius2 + radius2_below) * Mathf.Sin(i * beta), width);
			}

        }

        protected override void CreateTriangles()
        {
            triangles.Clear();
			int i = 0;
			// The arcs start at 0, AMOUNT, 2*AMOUNT and 3*AMOUNT, and each loop lays AMOUNT - 1
			// quads along one pair of them.
			for (int s = 0; s < AMOUNT - 1; s++)
			{
				SetTriangle(i, i + 1, i + AMOUNT, i + AMOUNT + 1);
				i++;
			}

			i = 2 * AMOUNT;
			for (int s = 0; s < AMOUNT - 1; s++)
			{
				SetTriangle(i + AMOUNT, i + AMOUNT + 1, i, i + 1);
				i++;
			}

			i = 0;
			for (int s = 0; s < AMOUNT - 1; s++)
			{
				SetTriangle(i + 2 * AMOUNT, i + 2 * AMOUNT + 1, i, i + 1);
				i++;
			}


			i = AMOUNT;
			for (int s = 0; s < AMOUNT - 1; s++)
			{
				SetTriangle(i, i + 1, i + 2 * AMOUNT, i + 2 * AMOUNT + 1);
				i++;
			}
            //侧面
            SetTriangle(0, AMOUNT, 2*AMOUNT, 3*AMOUNT);
            SetTriangle(3 * AMOUNT -1, 4*AMOUNT-1,AMOUNT-1, 2*AMOUNT-1);
        }
    }
}
