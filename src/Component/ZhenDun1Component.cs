/*
 * Builds a pipe anchor block: a side profile in the XY plane, vertices 0-6 at z = -width/2 and
 * 7-13 at z = width/2, extruded across width. A bent pipe passes through it from a sloped face on
 * the left to the vertical face at x = length/2. The pipe is made of rings of amount points copied
 * from lstCrossSection, rotated by GetCrossPot and placed at the bend centers from CommonUtils,
 * from vertex 14 onward. CreateTriangles closes the block, skins the pipe ring to ring and fans
 * block corners to the first and last rings.
 */
using Bim.Component;
using UnityEngine;

namespace Bim.Component
{
    /// <summary>
    /// 镇墩
    /// </summary>
    public  class ZhenDun1Component: BaseSingleComponent
    {
        [Header("管径")]
        [Range(0,10000)]
        public float diameter = 1000;
        [Header("宽度")]
        [Range(0,255)]
        public float width = 3;
        [Header("长度")]
        [Range(0,255)]
        public float length = 3;
        [Header("斜坡角")]
        [Range(0,255)]
        public float angle = 30;
        [Header("管底与地距")]
        [Range(0,255)]
        public float distanceBottom = 0.6f;
        [Header("管顶与地距")]
        [Range(0,255)]
        public float distanceTop = 0.8f;
        [Header("埋深")]
        [Range(0,255)]
        public float depth = 2;
        [Header("地基落差")]
        [Range(0,255)]
        public float dropBottom = 0.6f;
        /// <summary>
        /// CreateTriangles hard-codes 11 (amount - 1) and indices such as 134-145, so these assume
        /// amount is 12.
        /// </summary>
        private int amount = 12;
        private float radius;//弯曲半径
        private float dropTop;
        private System.Collections.Generic.List<Vector3> lstCrossSection = new System.Collections.Generic.List<Vector3>();//截面顶点
        private System.Collections.Generic.List<Vector3> lstCornerPot = new System.Collections.Generic.List<Vector3>();//截面偏移量
        private CornerBase cornerBase = new CornerBase();
        protected override void CreateVertices()
        {
            
            vertices.Clear();
            // Here Rpipe is diameter/1000 (1 for the default 1000), so ±Rpipe/2 marks the pipe
            // wall above and below the axis y = 0.
            float Rpipe  = diameter/1000;//管径
            radius = Rpipe*3;
            // With length 3 and angle 30, dropTop = 1.5 * tan 30° ≈ 0.866.
            dropTop = length/2*Mathf.Tan(angle*CommonUtils.DEGREE);//坡度落差
            Vector3 position = new Vector3(-length/2,-Rpipe/2+dropTop,-width/2);//斜坡位置起点
            // These offsets step from vertex 5 along (sin angle, cos angle), perpendicular to the
            // pipe's incoming direction (cos angle, -sin angle). Rpipe + distanceTop reaches
            // vertex 6, and Rpipe/2 reaches position1 on the pipe axis.
            float srcLength = (Rpipe+distanceTop)*Mathf.Sin(angle*CommonUtils.DEGREE);
            float srcHigh = (Rpipe+distanceTop)*Mathf.Cos(angle*CommonUtils.DEGREE);
            float srcX = Rpipe/2*Mathf.Sin(angle*CommonUtils.DEGREE)+position.x;
            float srcHigh1 = Rpipe/2*Mathf.Cos(angle*CommonUtils.DEGREE)+position.y;
            //首段
            SetVertice(length/2,Rpipe/2+distanceTop,-width/2);//0
            SetVertice(length/2,-Rpipe/2-distanceBottom-depth,-width/2);//1
            SetVertice(dropBottom/2,-Rpipe/2-distanceBottom-depth,-width/2);//2
            SetVertice(-dropBottom/2,-Rpipe/2-distanceBottom-depth+dropBottom,-width/2);//3
            SetVertice(-length/2,-Rpipe/2-distanceBottom-depth+dropBottom,-width/2);//4
            SetVertice(-length/2,-Rpipe/2+dropTop,-width/2);//5
            SetVertice(-length/2+srcLength,-Rpipe/2+dropTop+srcHigh,-width/2);//6
            //末段
            SetVertice(length/2,Rpipe/2+distanceTop,width/2);
            SetVertice(length/2,-Rpipe/2-distanceBottom-depth,width/2);
            SetVertice(dropBottom/2,-Rpipe/2-distanceBottom-depth,width/2);
            SetVertice(-dropBottom/2,-Rpipe/2-distanceBottom-depth+dropBottom,width/2);
            SetVertice(-length/2,-Rpipe/2-distanceBottom-depth+dropBottom,width/2);
            SetVertice(-length/2,-Rpipe/2+dropTop,width/2);
            SetVertice(-length/2+srcLength,-Rpipe/2+dropTop+srcHigh,width/2);
            // GetCrossSections appends to lstCrossSection itself, so clearing first keeps it at
            // amount points when CreateVertices runs again.
            lstCrossSection.Clear();
            lstCrossSection = GetCrossSections();//根据条件获取截面顶点坐标
            Vector3 position1 = new Vector3(srcX,srcHigh1,0);
            Vector3 position2 = new Vector3(length/2,0,0);
            // The bend runs from position1 to position2 with radius 3 * Rpipe. The points returned
            // by GetCornerPot are used from index 1 on.
            cornerBase = CommonUtils.GetCircleCornerParameter(position1,Vector3.zero,position2,radius);//获取弯管关键节点
            lstCornerPot = CommonUtils.GetCornerPot(cornerBase);//获取弯管定点偏移量

            System.Collections.Generic.List<Vector3> lstPot = new System.Collections.Generic.List<Vector3>();
            lstPot = GetCrossPot(180+angle-angle/8*0-90);//获取偏移初始截面顶点
            for(int i =0;i<amount;i++)
            {
                Vector3 vec = lstPot[i]+position1;//首段末节点
                SetVertice(vec.x,vec.y,vec.z);
                
            }
            for (int i = 1; i < lstCornerPot.Count; i++) {
                // Ring tilts step down by angle/8 from 90 + angle. With angle 30 they are 120 for
                // ring 0 and i = 1, then 116.25 and so on, reaching 90 at i = 9, the same as the
                // end ring.
                float anglePot = 180 + angle - (angle / 8) * (i - 1) - 90;
                lstPot = GetCrossPot(anglePot);
                for(int j =0;j < amount ;j++){
                    Vector3 vec = lstPot[j]+lstCornerPot[i];
                    SetVertice(vec.x,vec.y,vec.z);
                }
            }
            // At 90 the ring turns from the XZ plane into the YZ plane, facing along x at x =
            // length/2.
            lstPot = GetCrossPot(90);
            for(int i = 0 ;i < amount; i++)
            {
                Vector3 vec = lstPot[i]+position2;
                SetVertice(vec.x,vec.y,vec.z);//直线拉伸末段顶点
            }
            
            

        }


        protected override void CreateTriangles()
        {
            triangles.Clear();
            //====添加首段三角面
            SetTriangle(2,3,1,0,true);
             SetTriangle(3,4,0,6,true);
            SetTriangle(4,5,6,4,false);
            
            //===添加末端三角面
            SetTriangle(9,10,8,7,false);
             SetTriangle(10,11,7,13,false);
            SetTriangle(11,12,13,11,false);
            //===添加管侧壁面
            int k = 8;
             for(int i = 1;i<5;i++){
                SetTriangle(i,i+1,k,k+1,false);
                k++;
            }
            SetTriangle(0,6,7,13,true);
            
            
            //===添加弯管三角面
            for(int i = 0 ;i < 10;i ++)
            {
                for(int j = 0; j<amount-1;j++)
                {
                    int N = 14 +amount*i+j;
                    int N1 = 14 + amount*i+(j+1);
                    int N2 = 14 + amount*(i+1)+j;
                    int N3 = 14 + amount*(i+1)+(j+1);
                    SetTriangle(N,N1,N2,N3,false);
                }             
                SetTriangle(14+amount*i,14+amount*i+11,14+amount*(i+1),14+amount*(i+1)+11,true);
            }
            //补齐三角面
            SetTriangle(23,6,13,23,false);
            SetTriangle(14,12,13,14,false);
            SetTriangle(20,6,5,20,false);
            SetTriangle(17,12,5,17,false);
            SetTriangle(13,23,24,13,false);
            SetTriangle(13,24,25,13,false);
            SetTriangle(13,25,14,13,false);
            SetTriangle(12,14,15,12,false);
            SetTriangle(12,15,16,12,false);
            SetTriangle(12,16,17,12,false);
            SetTriangle(5,17,18,5,false);
            SetTriangle(5,18,19,5,false);
            SetTriangle(5,19,20,5,false);                                 
            SetTriangle(6,20,21,6,false);
            SetTriangle(6,21,22,6,false);
            SetTriangle(6,22,23,6,false);
            // The same fans for the last ring (134-145) on the face at x = length/2, using corners
            // 0, 1, 7 and 8.
            SetTriangle(137,1,8,137,false);
            SetTriangle(143,0,7,143,false);
            SetTriangle(140,0,1,140,false);
            SetTriangle(134,7,8,134,false);
            SetTriangle(8,134,135,8,false);
            SetTriangle(8,135,136,8,false);
            SetTriangle(8,136,137,8,false);
            SetTriangle(1,137,138,1,false);
            SetTriangle(1,138,139,1,false);
            SetTriangle(1,139,140,1,false);
            SetTriangle(0,140,141,0,false);
            SetTriangle(0,141,142,0,false);
            SetTriangle(0,142,143,0,false);
            SetTriangle(7,143,144,7,false);
            SetTriangle(7,144,145,7,false);
            SetTriangle(7,145,134,7,false);


        }
        /// <summary>
        /// 获取管道截面顶点
        /// </summary>
        private System.Collections.Generic.List<Vector3>GetCrossSections(){
            // 360/amount is integer division, giving 30 degrees for 12 points. Point j is (r sin
            // 30j°, 0, r cos 30j°) with r = diameter/2000.
            float ANGLE = 360/amount*CommonUtils.DEGREE;
            float Rpipe  = diameter/2000;//管道半径
            for(int j = 0 ; j < amount ;j++)
            {
                lstCrossSection.Add(new Vector3(Rpipe*Mathf.Sin(j*ANGLE),0,Rpipe*Mathf.Cos(j*ANGLE)));//管道起始
            }
            return lstCrossSection;
        }
        /// <summary>
        /// 获取管道截面顶点位置
        /// </summary>
        private System.Collections.Generic.List<Vector3> GetCrossPot(float angle){
            // Rotates copies of lstCrossSection about Vector3.back by angle degrees: z stays the
            // same while x and y turn. It reads amount points, so GetCrossSections must have
            // filled the list first.
            System.Collections.Generic.List<Vector3> list = new System.Collections.Generic.List<Vector3>();
            System.Collections.Generic.List<Vector3> list1 = new System.Collections.Generic.List<Vector3>();
            for(int i = 0;i<lstCrossSection.Count;i++)
            {
                list1.Add(lstCrossSection[i]);
            }
            for(int j = 0 ;j < amount;j++)
            {
                Quaternion qua = Quaternion.AngleAxis(angle, Vector3.back);
                list.Add(qua*list1[j]);
            }
            return list;
        }
    }
}
