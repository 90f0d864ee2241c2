/*
 * Builds a hollow dome as two nested shells of latitude rings, one of radius and one of radius -
 * thickness, each topped by a pole vertex. CreateVertices emits 242 vertices in a fixed order:
 * outer rings 0-119, outer pole 120, inner rings 121-240 and inner pole 241. CreateTriangles
 * addresses them by index formulas that also hard-code 5 for number1. Faces join the two base
 * rings, neighbouring rings of each shell, and each top ring to its pole.
 */
using Bim.Component;
using UnityEngine;

namespace Bim.Component
{

    /// <summary>
    /// 圆球阀
    /// </summary>
    public  class YuanQiuComponent: BaseSingleComponent
    {
        public float radius = 1;
        public float thickness = 0.1f;
        private int number1 = 5;
        private int number2 = 24;
        /// <summary>
        /// Only slots 0-4 are written. 90/number1 is integer division, so ring i sits at i*18
        /// degrees latitude.
        /// </summary>
        private float[]X = new float[6];
        private float[]Y = new float[6];
        private int index;
        private Vector3 positionPot;
        protected override void CreateVertices()
        {
            vertices.Clear();
            for(int i = 0;i<number1;i++)
            {
                X[i] = radius*Mathf.Cos(i*CommonUtils.DEGREE*(90/number1));
                Y[i] = radius * Mathf.Sin(i * CommonUtils.DEGREE * (90 / number1));
            }
            // Integer 360/24 is 15, so the step is (15+360)/24 = 15.625 degrees.
            float angle = (float)(360/number2+360) / number2;
            angle  *= CommonUtils.DEGREE;
            for(int i = 0;i<number1;i++)
            {
                for(int j =0;j<number2;j++)
                {                   
                    SetVertice(X[i]*Mathf.Cos(j*angle), Y[i], X[i]*Mathf.Sin(j*angle));
                }              
            }
            SetVertice(0,radius,0);
            for (int i = 0; i < number1; i++)
            {
                X[i] = (radius-thickness)*Mathf.Cos(i *CommonUtils.DEGREE * (90 / number1));
                Y[i] = (radius - thickness)* Mathf.Sin(i *CommonUtils.DEGREE * (90 / number1));
            }
            for (int i = 0; i < number1; i++)
            {
                for (int j = 0; j <number2; j++)
                {
                    SetVertice(X[i] * Mathf.Cos(j * angle), Y[i], X[i] * Mathf.Sin(j * angle));
                }
            }
            SetVertice(0,radius-thickness, 0);

        }
        protected override void CreateTriangles()
        {
          
            triangles.Clear();
            // 121 is the first inner vertex, so this loop joins the inner base ring to the outer
            // one (0-23). The call after the loop closes the segment from 23 back to 0.
            index = 5 * number2+1;
            for (int j = 0; j <number2-1; j++)
            {
                SetTriangle(index, index + 1, j, j + 1,false);
                index++;
            }
            SetTriangle(0, number2 - 1, 5 * number2+1, 6 * number2,false);
            for (int i = 1; i <number1; i++)
            {
                index = i * number2;
                for (int j = 0; j < number2-1; j++)
                {
                     SetTriangle((i - 1) * number2 + j, (i - 1) * number2 + j + 1, index, index+1,false);
                    index++;                   
                }
                 SetTriangle(number2*i,number2*(i+1)-1,number2*(i-1),number2*i-1,false);
            }

            // Fans the outer top ring (96-119) to pole 120.
            for (int j = 0; j < number2-1; j++)
            {
                SetTriangle(5*number2, 4*number2 + j, 4*number2 + j+1, 5 * number2,false);
                index++;
            }
            SetTriangle(5 * number2, 4 * number2, 5 * number2 - 1, 5 * number2,false);
            for (int i = 1; i < number1; i++)
            {
                // Inner walls list the upper ring first, the reverse of the outer loop. For
                // example, i = 1 joins inner ring 1 (145-168) to inner ring 0 (121-144).
                index = (i + 5) * number2;
                for (int j = 0; j < number2-1; j++)
                {
                    SetTriangle(index+1, index + 2,(i + 4)*number2+j+1,(i + 4)*number2+j+2,false);
                    index++;
                }
                SetTriangle(number2 * (i+4) + 1, number2 * (i + 5), number2 * (i + 5) + 1, number2*(i+6),false);
            }
            for (int j = 0; j < number2-1; j++)
            {
                SetTriangle(10 * number2+1, 9 * number2 + j+1, 9 * number2 + j + 2, 10 * number2+1,false);
                index++;
            }
        }
    }
}
