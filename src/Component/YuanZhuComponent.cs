/*
 * Builds a cylinder or frustum sector swept through angle degrees, with a bottom rim of radius and
 * a top rim at height high of radius1 (or radius when radius1 is 0). Vertex 0 is the bottom center
 * and 1 the top center. Bottom rim points run 2..amount+1 and top rim points amount+2..2*amount+1,
 * and CreateTriangles indexes them in that order.
 */
using Bim.Component;
using UnityEngine;

namespace Bim.Component
{

    /// <summary>
    /// 圆柱
    /// </summary>
    public  class YuanZhuComponent: BaseSingleComponent
    {
        public float radius = 0.25f;
        public float radius1 = 0.25f;
        public float high = 1f;
        public float angle = 360;
        public int number_pot = 32;
        private int amount;
        protected override void CreateVertices()
        {
            vertices.Clear();         
            // Exactly 90, 180 and 270 fall through to the last branch, as do angles above 270, so
            // angle 90 gets all 32 points. Angle 45 gets 8 points spaced 45/7 ≈ 6.43 degrees
            // apart.
            if (angle < 90) {
                amount = number_pot / 4;
            } else if (angle > 90 && angle < 180) {
                amount = number_pot / 2;
            } else if (angle > 180 && angle < 270) {
                amount = number_pot / 4 * 3;
            } else {
                amount = number_pot;
            }
            // Angle step per segment, e.g. 360/32 = 11.25 degrees; partial shapes use
            // amount-1 steps so the last rim point lands on the requested angle.
            float a = angle == 360 ? angle/amount : angle/(amount - 1);
            a *= CommonUtils.DEGREE;
            SetVertice(0, 0, 0);
            SetVertice(0, high, 0);
            for (int i = 0; i < amount; i ++) {
                SetVertice(radius * Mathf.Cos(i *a), 0, radius * Mathf.Sin(i * a));
            }
            float R = radius;
            if(radius1!=0)
            {
                R = radius1;
            }
            for (int i = 0; i < amount; i ++) {
                SetVertice(R* Mathf.Cos(i *a), high, R* Mathf.Sin(i *a));
            }
        }
        protected override void CreateTriangles()
        {
            triangles.Clear();
            int index;
            for (int i = 2; i < amount + 1; i++ ) {
                SetTriangle(0, i, i + 1, 0 ,false);
            }
            for (int i = amount + 2; i < 2*amount + 1; i++ ) {
                SetTriangle(1, i, i + 1, 1,false);
            }
            index = amount + 2;
            for (int i = 2; i < amount + 1; i++) {
                SetTriangle(i, i + 1, index, index + 1,false);
                index++;
            }
            // Flat faces from the axis to the first and to the last rim edge, added for every
            // angle.
            SetTriangle(0, 1, 2, amount + 2,false);
            SetTriangle(amount + 1, 2 * amount + 1, 0, 1,false);
            // A full circle also needs the segment from the last rim point back to the first, on
            // the bottom, top and side.
            if (angle == 360) {
                SetTriangle(0, 2, amount + 1, 0,false);
                SetTriangle(1, 2 * amount + 1, amount + 2, 1,false);
                SetTriangle(amount + 2, 2 * amount + 1, 2, amount + 1,false);
            }
        }
    }
}
