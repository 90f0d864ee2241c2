/*
 * Builds an assembly of primitive mesh components sized from a parameter table looked up by
 * diameter and PN. Generate caps diameter by PN band, fetches the table from GuanDaoFactroy,
 * copies the named entries into fields and scales them. It then creates two hollow halves with end
 * rings, two 90-degree bends, two stacked discs, a ring of bolts with inner pins, and a flattened
 * dome. tmp_position carries the build upward, because each stage reads the y at which the
 * previous one ended. DoCombine then merges the children, the object moves to the given position,
 * and the children are destroyed.
 */
using static Bim.Component.GuanDaoFactroy;
using System.Collections.Generic;
using UnityEngine;

namespace Bim.Component
{
    public class ZhiHuiFaComponent : BaseMultiComponent
    {

        #region 扬程

        /// <summary>
        /// Both are inputs to the table lookup; Generate may lower diameter in place, so the
        /// inspector value can change after a call.
        /// </summary>
        public int diameter = 400;                              //直径

        public float PN = 1.6f;                                 //PN值

        #endregion

        #region 层高
        /// <summary>
        /// These are overwritten on each Generate from the looked-up table, so values set
        /// beforehand are lost.
        /// </summary>
        public float Length_zhiHuiFa;        //智慧阀部分的长度                                                                            
        public float High_zhiHUiFa;
        public float Width_zhiHuiFa;         //智慧阀的宽度
        #endregion

        #region 墙厚                           
        private float Thickness_jieKou; //接口厚
        private float High_up; //接头高度
        private float Thickness_guanBi; //管壁厚度
        private float ratio_zhiHuiFa;       //比率
        #endregion

        #region 中间变量

        private float radius;

        private float tmp_high;

        private float tmp_position;

        private float positionZhouDi;
        
        private float positionLun;

        private float radius_lun;

        private float high_jieKouLiZhuShang;

        private float length_zhiHuiFa;
        private float thickness_jieKou;
        private float thickness_guanBi;
        private float edge_jieKou;
        private float high_up;

        #endregion

        private GuanDaoFactroy guanDaoFactory = new GuanDaoFactroy();

        private List<GuanDaoPar> parmeter;

        /// <summary>
        /// Returns the Value of the first entry with the given Name; when the resulting index is
        /// outside the list, it returns 0 instead of throwing, so a missing parameter reads as
        /// zero.
        /// </summary>
        private float GetValue(List<GuanDaoPar> parmeter, string name)
        {
            int index = parmeter.IndexOf(
                      parmeter.Find(a => { return a.Name == name; }));
            if (index < 0 || index >= parmeter.Count)
                return 0;
            return parmeter[index].Value;
        }

        /// <summary>
        /// Only five names are read; the table's DN_edge entry feeds Width_zhiHuiFa, and
        /// high_zhiHuiFa feeds High_up.
        /// </summary>
        private void GetValue(List<GuanDaoPar> parmeter)
        {
            Thickness_jieKou = GetValue(parmeter, "thickness_jieKou");
            Length_zhiHuiFa = GetValue(parmeter, "length_zhiHuiFa");
            Width_zhiHuiFa = GetValue(parmeter, "DN_edge");
            High_up = GetValue(parmeter, "high_zhiHuiFa");
            Thickness_guanBi = GetValue(parmeter, "thickness_guanBi");

        }
        [Header("蓝色")]
        public Material mat1;
        [Header("灰色")]
        public Material mat2;
       
        public override void Generate(Vector3 position)
        {

            this.ComponentType = ComponentType.StandardComponent;
            Init();
          
            // Caps diameter by PN band: up to 2.5 allows 400, up to 4 allows 300, up to 10 allows
            // 200, and above 10 allows 150; for example, PN 6 with diameter 250 becomes 200, while
            // smaller diameters are left unchanged.
            if (PN <= 2.5f)
            {
                if (diameter >= 400)
                {
                    diameter = 400;
                }
            }
            else if (PN > 2.5f && PN <= 4)
            {
                if (diameter >= 300)
                {
                    diameter = 300;
                }
            }
            else if (PN > 4 && PN <= 10)
            {
                if (diameter >= 200)
                {
                    diameter = 200;
                }
            }
            else if (PN > 10)
            {
                if (diameter >= 150)
                {
                    diameter = 150;
                }
            }

            parmeter = new List<GuanDaoPar>();

            parmeter = guanDaoFactory.ZhiHuiFaParFactroy(diameter, PN);

            GetValue(parmeter);

            length_zhiHuiFa = Length_zhiHuiFa / 1000;
            thickness_jieKou = Thickness_jieKou / 1000;
            edge_jieKou = Width_zhiHuiFa / 2000;
            high_up = High_up / 1000;
            // The table's thickness_guanBi is reduced by diameter and halved, so an entry of 420
            // with diameter 400 gives a wall of (420 - 400) / 2000 = 0.01.
            thickness_guanBi = (Thickness_guanBi - diameter) / 2000;

            // The 2000f literal keeps this from being integer division of the int diameter; 400
            // gives 0.2.
            radius = diameter / 2000f;

            // Makes two hollow halves, each length_zhiHuiFa / 2 less one end-ring thickness long,
            // with the bore radius inside and the bore radius plus wall outside; the end ring runs
            // out to edge_jieKou. The rotation applied after Generate turns them toward opposite
            // ends of the X axis.
            for (int i = 0; i < 2; i++)
            {

                GameObject go = new GameObject();
                ZhuiTongComponent zhuitong = go.AddComponent<ZhuiTongComponent>();

                zhuitong.transform.SetParent(this.transform);

                go.name = "mat1";

                zhuitong.material = mat1;

                zhuitong.high = length_zhiHuiFa / 2 - thickness_jieKou;
               
                zhuitong.radiusTop_N = zhuitong.radiusBottom_N = radius;
                zhuitong.radiusTop_W = zhuitong.radiusBottom_W = radius + thickness_guanBi;

                zhuitong.radiusBottom1_N = zhuitong.radiusBottom2_N = radius;
                zhuitong.radiusBottom1_W = zhuitong.radiusBottom2_W = edge_jieKou;
                zhuitong.highBottom2 = thickness_jieKou;

                zhuitong.Generate(new Vector3(0, 0, 0));

                if (i == 0)
                {
                    zhuitong.transform.localRotation = Quaternion.Euler(0, 0, -90);
                }
                else if (i == 1)
                {
                    zhuitong.transform.localRotation = Quaternion.Euler(0, 0, 90);
                }

            }
           

            for (int i = 0; i < 2; i++)
            {

                GameObject go = new GameObject();

                go.transform.SetParent(this.transform);

                ShiXinBanYuanHuanComponent huan = go.AddComponent<ShiXinBanYuanHuanComponent>();

                go.name = "mat1";

                huan.material = mat1;
                
                // The bend radius is half the length less the end-ring thickness, bore radius and
                // wall; with length 1, ring 0.02, radius 0.2 and wall 0.01, it is 0.27.
                huan.radius_huan = length_zhiHuiFa / 2 - thickness_jieKou - radius - thickness_guanBi;
                huan.radius_gangJing = radius + thickness_guanBi;
                huan.angle = 90;

                if (i == 0)
                {
                    huan.Generate(new Vector3(length_zhiHuiFa / 2 - thickness_jieKou, length_zhiHuiFa / 2 - thickness_jieKou,0));
                    huan.transform.localRotation = Quaternion.Euler(0, 0, -180);
                    huan.transform.localScale = new Vector3(1, 0.9f, 1);
                    // This is read after Generate and the transform changes, so the second bend
                    // and all later parts start from the y this bend actually took; the i == 0
                    // pass must run first.
                    tmp_position = huan.transform.localPosition.y;

                }
                else if (i == 1)
                {

                    huan.Generate(new Vector3(-length_zhiHuiFa / 2 + thickness_jieKou, tmp_position, 0));
                    huan.transform.localRotation = Quaternion.Euler(0, 0, -90);
                    huan.transform.localScale = new Vector3(0.8f, 1, 0.5f);

                }

            }



            for (int i = 0;i<2; i++)
            {
                GameObject go = new GameObject();

                go.transform.SetParent(this.transform);

                YuanZhuComponent zhu = go.AddComponent<YuanZhuComponent>();

                go.name = "mat1";

                zhu.material = mat1;

                zhu.radius = zhu.radius1 = edge_jieKou;

                zhu.high = thickness_jieKou;

                if (i == 0)
                {
                    zhu.Generate(new Vector3(0, tmp_position, 0));
                }
                else if (i == 1)
                {
                    // The second disc sits one thickness plus a 10% gap above the first, and
                    // tmp_position then moves to it, so the bolts and dome are placed from the
                    // upper disc.
                    zhu.Generate(new Vector3(0, tmp_position + thickness_jieKou + thickness_jieKou * 0.1f, 0));
                }




                tmp_position = zhu.transform.localPosition.y;
            }



            // There are eight bolts, or four below diameter 100, spaced 360 / number degrees apart
            // (45 or 90); the step is scaled by CommonUtils.DEGREE before going to Mathf.Cos and
            // Mathf.Sin, which take radians.
            float number = 8;

            if (diameter < 100)
            {
                number = 4;
            }

            float value = 360 / number;

            value *= CommonUtils.DEGREE;

            for (int i = 0; i < number; i++)
            {
                float size_zhu = thickness_jieKou;

                float size_yuanbang = size_zhu;

                GameObject go = new GameObject();

                YuanZhuComponent zhu = go.AddComponent<YuanZhuComponent>();

                zhu.transform.SetParent(this.transform);

                zhu.material = mat2;

                go.name = "mat2";
                

                zhu.number_pot = 6;

                zhu.radius = size_zhu * 0.8f;
                zhu.radius1 = 0;

                // For diameters up to 150, size_zhu shrinks to 0.8 of the ring thickness, the
                // radius set above is replaced by 0.6 of that, and the set-in from the edge
                // becomes 0.8 * size_zhu.
                if (diameter <= 150)
                {
                    size_zhu = thickness_jieKou * 0.8f;
                    zhu.radius = size_zhu * 0.6f;
                    size_yuanbang = size_zhu * 0.8f;
                }

                zhu.high = size_zhu * 2.1f;

                float high = tmp_position - zhu.high * 0.2f;

                // Bolts lie on a circle of radius edge_jieKou - size_yuanbang, starting 20% of
                // their height below tmp_position; with eight bolts, i = 2 gives 90 degrees, x = 0
                // and z equal to that radius.
                float x = (edge_jieKou - size_yuanbang) * Mathf.Cos(i * value);
                float z = (edge_jieKou - size_yuanbang) * Mathf.Sin(i * value);

                zhu.Generate(new Vector3(x, high, z));

                GameObject go1 = new GameObject();

                YuanZhuComponent zhu1 = go1.AddComponent<YuanZhuComponent>();

                // Because it is parented to the bolt and generated at the local origin, the
                // 32-point inner cylinder stays centred on its bolt.
                zhu1.transform.SetParent(zhu.transform);

                zhu1.material = mat2;

                go1.name = "mat2";
            

                zhu1.number_pot = 32;

                zhu1.radius = size_zhu * 0.5f;
                if (diameter <= 150)
                {
                    zhu1.radius = size_zhu * 0.3f;
                }
                zhu1.radius1 = 0;

                zhu1.high = size_zhu * 2.2f;

                zhu1.Generate(new Vector3(0, 0, 0));



            }



            GameObject go2 = new GameObject();

            go2.transform.SetParent(this.transform);

            YuanQiuComponent qiu = go2.AddComponent<YuanQiuComponent>();

            go2.name = "mat1";

            qiu.material = mat1;

            // The dome's radius is the disc radius less one thickness, it is centred one thickness
            // below the upper disc, and the 0.5 Y scale flattens it.
            qiu.radius = edge_jieKou - thickness_jieKou;

            qiu.thickness = 0.001f;

            qiu.Generate(new Vector3(0, tmp_position - thickness_jieKou, 0));

            qiu.transform.localScale = new Vector3(1, 0.5f, 1);

           
            // DoCombine must run while the children still exist; they are destroyed only
            // afterwards, and position is applied to the combined object rather than to each part.
            this.isCombineMaterial = false;

            DoCombine();

            this.transform.localPosition = position;

            foreach (Transform go in this.transform)
            {
                Destroy(go.gameObject);
            }

        }


    }
}
