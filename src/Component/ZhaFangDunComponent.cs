/*
 * Builds a pier as a prism: a footprint in the XZ plane, length along x and width along z, with
 * three rectangular slots cut into the z = 0 side and three into the z = width side, extruded up
 * to high. CreateVertices walks the bottom outline as vertices 0-27, then the top outline as 28-55
 * in reverse, so top vertex 55 - k sits above bottom vertex k. CreateTriangles uses that pairing
 * for the side walls and fixed indices for both caps.
 */
using Bim.Component;
using UnityEngine;

namespace Bim.Component
{
    /// <summary>
    /// 闸坝墩
    /// </summary>
    public  class ZhaFangDunComponent: BaseSingleComponent
    {
        /// <summary>
        /// The outline stays a simple polygon only while every slot ends before length and, where a
        /// left and a right slot overlap along x, their depths sum to less than width. Range only
        /// bounds inspector editing.
        /// </summary>
        [Header("闸底板长")]
        [Range(0,255)]
        public float length = 4;  
        [Header("墩宽")]
        [Range(0,255)]
        public float width = 0.6f;  
        [Header("闸墩高")]
        [Range(0,255)]
        public float high = 2; 
        [Header("右边卡槽的宽度1")]
        [Range(0,255)]
        public float RKwidth1 = 0.1f;
        [Header("右边卡槽的宽度2")]
        [Range(0,255)]
        public float RKwidth2 = 0.1f;
        [Header("右边卡槽的宽度3")]
        [Range(0,255)]
        public float RKwidth3 = 0.1f;
        [Header("右边卡槽的深度1")]
        [Range(0,255)]
        public float Rdepth1 = 0.2f;
        [Header("右边卡槽的深度2")]
        [Range(0,255)]
        public float Rdepth2 = 0.2f;
        [Header("右边卡槽的深度3")]
        [Range(0,255)]
        public float Rdepth3 = 0.2f; 
        /// <summary>
        /// Right slot 1 starts at Rdistance1, and each later slot starts Rdistance2 or Rdistance3
        /// past the end of the previous one. With the defaults, slot 2 starts at 12 + 0.1 + 9 =
        /// 21.1.
        /// </summary>
        [Header("边卡槽的间距1")]
        [Range(0,255)]
        public float Rdistance1 = 12;
        [Header("边卡槽的间距2")]
        [Range(0,255)]
        public float Rdistance2 = 9;
        [Header("边卡槽的间距3")]
        [Range(0,255)]
        public float Rdistance3 = 6;
        [Header("左边卡槽的宽度1")]
        [Range(0,255)]
        public float LKwidth1 = 0.1f; 
        [Header("左边卡槽的宽度2")]
        [Range(0,255)]
        public float LKwidth2 = 0.1f;
        [Header("左边卡槽的宽度3")]
        [Range(0,255)]
        public float LKwidth3 = 0.1f; 
        [Header("左边卡槽的深度1")]
        [Range(0,255)]
        public float Ldepth1 = 0.2f;
        [Header("左边卡槽的深度2")]
        [Range(0,255)]
        public float Ldepth2 = 0.2f;
        [Header("左边卡槽的深度3")]
        [Range(0,255)]
        public float Ldepth3 = 0.2f;
        /// <summary>
        /// Left gaps are measured the same way from x = 0, independently of the right side. With
        /// the defaults, left slot 2 starts at 12 + 0.1 + 8 = 20.1.
        /// </summary>
        [Header("左边卡槽的间距1")]
        [Range(0,255)]
        public float Ldistance1 = 12;
        [Header("左边卡槽的间距2")]
        [Range(0,255)]
        public float Ldistance2 = 8;
        [Header("左边卡槽的间距3")]
        [Range(0,255)]
        public float Ldistance3 = 4;
        protected override void CreateVertices()
        {
             vertices.Clear();
             //底面
             SetVertice(0f,0f,0f);
             SetVertice(Rdistance1,0f,0f);
             SetVertice(Rdistance1,0f,Rdepth1);
             SetVertice(Rdistance1+RKwidth1,0f,Rdepth1);
             SetVertice(Rdistance1+RKwidth1,0f,0f);
             SetVertice(Rdistance1+RKwidth1+Rdistance2,0f,0f);
             SetVertice(Rdistance1+RKwidth1+Rdistance2,0f,Rdepth2);
             SetVertice(Rdistance1+RKwidth1+Rdistance2+RKwidth2,0f,Rdepth2);
             SetVertice(Rdistance1+RKwidth1+Rdistance2+RKwidth2,0f,0f);
             SetVertice(Rdistance1+RKwidth1+Rdistance2+RKwidth2+Rdistance3,0f,0f);
             SetVertice(Rdistance1+RKwidth1+Rdistance2+RKwidth2+Rdistance3,0f,Rdepth3);
             SetVertice(Rdistance1+RKwidth1+Rdistance2+RKwidth2+Rdistance3+RKwidth3,0f,Rdepth3);
             SetVertice(Rdistance1+RKwidth1+Rdistance2+RKwidth2+Rdistance3+RKwidth3,0f,0f);
             SetVertice(length,0f,0f);
             SetVertice(length,0f,width);
             SetVertice(Ldistance1+LKwidth1+Ldistance2+LKwidth2+Ldistance3+LKwidth3,0f,width);
             SetVertice(Ldistance1+LKwidth1+Ldistance2+LKwidth2+Ldistance3+LKwidth3,0f,width-Ldepth3);
             SetVertice(Ldistance1+LKwidth1+Ldistance2+LKwidth2+Ldistance3,0f,width-Ldepth3);
             SetVertice(Ldistance1+LKwidth1+Ldistance2+LKwidth2+Ldistance3,0f,width);
             SetVertice(Ldistance1+LKwidth1+Ldistance2+LKwidth2,0f,width);
             SetVertice(Ldistance1+LKwidth1+Ldistance2+LKwidth2,0f,width-Ldepth2);
             SetVertice(Ldistance1+LKwidth1+Ldistance2,0f,width-Ldepth2);
             SetVertice(Ldistance1+LKwidth1+Ldistance2,0f,width);
             SetVertice(Ldistance1+LKwidth1,0f,width);
             SetVertice(Ldistance1+LKwidth1,0f,width-Ldepth1);
             SetVertice(Ldistance1,0f,width-Ldepth1);
             SetVertice(Ldistance1,0f,width);
             SetVertice(0f,0f,width);
             //顶面
             SetVertice(0f,high,width);
             SetVertice(Ldistance1,high,width);
             SetVertice(Ldistance1,high,width-Ldepth1);
             SetVertice(Ldistance1+LKwidth1,high,width-Ldepth1);
             SetVertice(Ldistance1+LKwidth1,high,width);
             SetVertice(Ldistance1+LKwidth1+Ldistance2,high,width);
             SetVertice(Ldistance1+LKwidth1+Ldistance2,high,width-Ldepth2);
             SetVertice(Ldistance1+LKwidth1+Ldistance2+LKwidth2,high,width-Ldepth2);
             SetVertice(Ldistance1+LKwidth1+Ldistance2+LKwidth2,high,width);
             SetVertice(Ldistance1+LKwidth1+Ldistance2+LKwidth2+Ldistance3,high,width);
             SetVertice(Ldistance1+LKwidth1+Ldistance2+LKwidth2+Ldistance3,high,width-Ldepth3);
             SetVertice(Ldistance1+LKwidth1+Ldistance2+LKwidth2+Ldistance3+LKwidth3,high,width-Ldepth3);
             SetVertice(Ldistance1+LKwidth1+Ldistance2+LKwidth2+Ldistance3+LKwidth3,high,width);
             SetVertice(length,high,width);
             SetVertice(length,high,0);
             SetVertice(Rdistance1+RKwidth1+Rdistance2+RKwidth2+Rdistance3+RKwidth3,high,0);
             SetVertice(Rdistance1+RKwidth1+Rdistance2+RKwidth2+Rdistance3+RKwidth3,high,Rdepth3);
             SetVertice(Rdistance1+RKwidth1+Rdistance2+RKwidth2+Rdistance3,high,Rdepth3);
             SetVertice(Rdistance1+RKwidth1+Rdistance2+RKwidth2+Rdistance3,high,0);
             SetVertice(Rdistance1+RKwidth1+Rdistance2+RKwidth2,high,0);
             SetVertice(Rdistance1+RKwidth1+Rdistance2+RKwidth2,high,Rdepth2);
             SetVertice(Rdistance1+RKwidth1+Rdistance2,high,Rdepth2);
             SetVertice(Rdistance1+RKwidth1+Rdistance2,high,0);
             SetVertice(Rdistance1+RKwidth1,high,0);
             SetVertice(Rdistance1+RKwidth1,high,Rdepth1);
             SetVertice(Rdistance1,high,Rdepth1);
             SetVertice(Rdistance1,high,0);
             SetVertice(0,high,0f);
        }

        protected override void CreateTriangles()
        {
            triangles.Clear();
            // Each pass joins bottom edge j, j+1 to the top vertices above it, end and end - 1 (55
            // - j and 54 - j). For example, j = 0 uses 0, 1, 55 and 54.
            int end = 55;
            for (int j = 0; j<28; j++)
            {
                SetTriangle(j,j+1,end,end-1,false);  
                 end--;                                                             
            }
            // The first call adds the wall between bottom vertices 27 and 0. The remaining calls
            // cover the top face (28-55) piece by piece around the slot cut-outs. For example, 51,
            // 50, 52, 49 spans the stretch between right slots 1 and 2.
            SetTriangle(0,55,27,28,false);SetTriangle(55,54,28,53,false);
            SetTriangle(55,30,28,29,false);SetTriangle(55,53,28,30,false);
            SetTriangle(53,52,30,31,false);SetTriangle(51,50,52,49,false);
            SetTriangle(52,49,31,34,false);SetTriangle(31,34,32,33,false);
            SetTriangle(49,48,34,35,false);SetTriangle(47,46,48,45,false);
            SetTriangle(48,45,35,38,false);SetTriangle(35,38,36,37,false);
            SetTriangle(45,44,38,39,false);SetTriangle(43,42,44,41,false); 
            SetTriangle(39,42,40,41,false);SetTriangle(44,42,39,41,false);
            // Bottom face: the same pieces as the top, with each index k replaced by 55 - k. For
            // example, 27, 25, 0, 2 matches 55, 53, 28, 30.
            SetTriangle(27,25,0,2,false);SetTriangle(27,2,0,1,false);
            SetTriangle(27,26,0,25,false);SetTriangle(25,24,2,3,false);
            SetTriangle(23,22,24,21,false);SetTriangle(24,21,3,6,false);
            SetTriangle(3,6,4,5,false);SetTriangle(21,20,6,7,false);
            SetTriangle(19,18,20,17,false);SetTriangle(20,17,7,10,false);
            SetTriangle(7,10,8,9,false);SetTriangle(17,16,10,11,false);
            SetTriangle(16,14,11,13,false);SetTriangle(15,14,16,13,false);
            SetTriangle(14,11,12,13,false);  

        }
    }
}
