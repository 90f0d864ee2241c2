/*
 * Builds a closed frustum with amount sides. Vertex 0 is the top centre and vertex 1 the bottom
 * centre, each pulled toward the middle by high_offset. They are followed by a top ring of
 * radius_t at y = high/2 and a bottom ring of radius_b at −high/2. Fans from the two centres form
 * the caps, and quads between the rings form the sides.
 */
using UnityEngine;

namespace Bim.Component
{
    public class ZhuiTongLowComponent : BaseSingleComponent
    {
        public float radius_t = 1; 
        public float radius_b = 1; 
        public float high = 1;  
        public int amount = 8;
        public float high_offset;

        protected override void CreateTriangles()
        {
            vertices.Clear();
            // With the default 8 sides each step is 45°, converted to radians.
            float r = 360f / amount * Mathf.Deg2Rad;
            Vector3 o = new Vector3(0, high /2, 0); //上部顶点为中心点
            Vector3 oo = new Vector3(0, -high/2, 0);//下部顶点为中心点
            vertices.Add( o + new Vector3(0, -high_offset, 0) );
            vertices.Add( oo + new Vector3(0, high_offset, 0) ); // 偏差值
            float R;Vector3 p;
            for (int i = 0; i < amount; i++)
            {
                R = r * i; //每个点为360度平分
                p = new Vector3(Mathf.Cos(R), 0, Mathf.Sin(R)); 
                vertices.Add(o+ p *  radius_t);
            }
            for (int i = 0; i < amount; i++)
            {
                R = r * i;
                p = new Vector3(Mathf.Cos(R), 0, Mathf.Sin(R));
                vertices.Add(oo + p * radius_b);
            }
        }

        protected override void CreateVertices()
        {
            triangles.Clear();
            int curMiddleIndex = 2; //顶点中心点
            // The ring named here starts at index 2 + amount and is the bottom ring at −high/2,
            // while curMiddleIndex starts the top ring.
            int curHigherIndex = 2 + amount; //顶高点
            for (int i = 0; i < amount - 1; i++)
            {
                //侧面
                SetTriangle(i + curHigherIndex , i + 1 + curHigherIndex , i + curMiddleIndex, i + 1 + curMiddleIndex);
                //顶面
                SetTriangle(0,              i + 1 + curMiddleIndex,  i + curMiddleIndex);
                SetTriangle(1 , i + curHigherIndex, i + 1 + curHigherIndex);
            }
            // The loop stops one short, so these three calls close the seam between the last point
            // and the first.
            int lastIndex = amount - 1;
            int firstIndex = 0;
            //对侧面
            SetTriangle(lastIndex + curHigherIndex, firstIndex + curHigherIndex, lastIndex + curMiddleIndex, firstIndex + curMiddleIndex);
            SetTriangle(0, firstIndex + curMiddleIndex, lastIndex + curMiddleIndex);
            SetTriangle(1, lastIndex + curHigherIndex, firstIndex + curHigherIndex);
         }
    }
}
