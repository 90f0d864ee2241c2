/*
 * Builds an air-release valve model from a nominal diameter and a pressure rating. Dimensions come
 * from the list returned by GuanDaoFactroy.JianYaFaFactroy, plus an overall height chosen by
 * diameter band. Generate stacks eleven cylinders upward along y, keeping the running top in
 * tmp_high. It adds bolt cones to two of those cylinders and one or two dome shells. Finally it
 * calls DoCombine and destroys the helper objects, which are named after the material they use.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Bim.Component
{
    public class PaiQiFaComponent : BaseMultiComponent
    {
        public int diameter = 600;
        [Header("蓝色1")]
        public Material mat1;
        [Header("蓝色2")]
        public Material mat2;
        [Header("网眼")]
        public Material mat3;
        [Header("金属")]
        public Material mat4;
        /// <summary>
        /// Generate forces ratings at or below 2.5 to 1.6; higher values pass to the factory
        /// unchanged.
        /// </summary>
        public float PN = 1.6f;
        /// <summary>
        /// The capitalised fields hold raw millimetre values from the lookup; the lowercase
        /// counterparts hold the metre values Generate derives from them.
        /// </summary>
        private float High_paiQi;
        private float Width_paiQi;
        private float Thickness_jieKou;
        private float Thickness_guanBi;
        private float ratio_paiQi;
        private float radius;
        /// <summary>
        /// Running top of the stack: a part is generated at this height and then sets it to its own
        /// local y plus its height.
        /// </summary>
        private float tmp_high;
        /// <summary>
        /// Local y of the barrel part, recorded so the lower dome can be placed there.
        /// </summary>
        private float tmp_position;
        private float positionZhouDi;
        public float thickness_jieKou;
        private float thickness_guanBi;
        public float edge_jieKou;
        private float high_paiQi;
        private List<GuanDaoFactroy.GuanDaoPar> parmeter;
        private GuanDaoFactroy guanDaoFactory = new GuanDaoFactroy();
        /// <summary>
        /// Looks up a parameter by name and returns 0 when the computed index falls outside the
        /// list, so a missing entry yields a zero dimension rather than an exception.
        /// </summary>
        float GetValue(List<GuanDaoFactroy.GuanDaoPar> parmeter, string name)
        {
            int index = parmeter.IndexOf(parmeter.Find(a => a.Name == name));
            if (index < 0 || index >= parmeter.Count) return 0;
            return parmeter[index].Value;
        }
        void GetValue(List<GuanDaoFactroy.GuanDaoPar> parmeter)
        {
            Thickness_jieKou = GetValue(parmeter, "thickness_jieKou");
            Width_paiQi = GetValue(parmeter, "DN_edge");
            Thickness_guanBi = GetValue(parmeter, "thickness_guanBi");
            // Overall height in millimetres by diameter band, e.g. a diameter of 80 falls in the
            // 50–80 band and gives 490. Every int falls into exactly one band, so High_paiQi is
            // always set.
            if (diameter <= 25)
            {
                High_paiQi = 330;
            }
            else if (diameter > 25 && diameter <= 50)
            {
                High_paiQi = 340;
            }
            else if (diameter > 50 && diameter <= 80)
            {
                High_paiQi = 490;
            }
            else if (diameter > 80 && diameter <= 100)
            {
                High_paiQi = 545;
            }
            else if (diameter > 100 && diameter <= 150)
            {
                High_paiQi = 615;
            }
            else if (diameter > 150)
            {
                High_paiQi = 730;
            }
        }
        public override void Generate(Vector3 position)
        {
            this.ComponentType = ComponentType.StandardComponent;
            Init();
            if (PN <= 2.5f)
            {
                PN = 1.6f;
            }

            // Diameters of 200 and above are clamped to 200. The public field itself is
            // overwritten, so the clamped value persists after Generate.
            if (diameter >= 200)
            {
                diameter = 200;
            }
            parmeter = new List<GuanDaoFactroy.GuanDaoPar>();
            parmeter = guanDaoFactory.JianYaFaFactroy(diameter, PN);
            GetValue(parmeter);

            // Converts millimetres to metres. DN_edge and the difference of the two diameters are
            // also halved, giving a radius and a radial wall thickness, e.g. a DN_edge of 200
            // gives edge_jieKou 0.1.
            thickness_jieKou = Thickness_jieKou / 1000f;
            edge_jieKou = Width_paiQi / 2000f;
            thickness_guanBi = (Thickness_guanBi - diameter) / 2000f;
            high_paiQi = High_paiQi / 1000f;
            radius = diameter / 2000f;
            // ratio_paiQi only feeds the small gap left above the base part (i == 4).
            ratio_paiQi = thickness_jieKou * 1.8f;


            // Eleven parts, each first given mat1; the index picks each part's shape. Most parts
            // start at tmp_high and raise it, so the order of the branches fixes the stacking.
            for (int i = 0; i < 11; i++)
            {
                GameObject obj_ZhuTi = new GameObject();
                YuanZhuComponent yuanZhu_ZhuTi = obj_ZhuTi.AddComponent<YuanZhuComponent>();
                yuanZhu_ZhuTi.transform.SetParent(this.transform);
                yuanZhu_ZhuTi.material = this.mat1;
                obj_ZhuTi.name = "mat1";

                if (i == 0)//顶盖
                {
                    yuanZhu_ZhuTi.high = thickness_jieKou;
                    yuanZhu_ZhuTi.radius = yuanZhu_ZhuTi.radius1 = edge_jieKou;
                    yuanZhu_ZhuTi.Generate(new Vector3(0, 0, 0));
                    tmp_high = yuanZhu_ZhuTi.transform.localPosition.y + yuanZhu_ZhuTi.high;

                    // Eight bolt heads spaced 45 degrees apart at 80% of the cap radius. Each is a
                    // six-sided cone parented to the cap, with a 32-sided cone nested inside it.
                    float o = 45;
                    o *= CommonUtils.DEGREE;
                    for (int i1 = 0; i1 < 8; i1++)
                    {
                        GameObject obj_wangGeWei = new GameObject();
                        YuanZhuComponent yuanZhu_wangGeWei = obj_wangGeWei.AddComponent<YuanZhuComponent>();
                        yuanZhu_wangGeWei.transform.SetParent(obj_ZhuTi.transform);
                        yuanZhu_wangGeWei.material = this.mat2;
                        obj_wangGeWei.name = "mat2";
                        yuanZhu_wangGeWei.number_pot = 6;
                        yuanZhu_wangGeWei.radius = thickness_jieKou * 0.5f;
                        yuanZhu_wangGeWei.radius1 = 0;
                        yuanZhu_wangGeWei.high = thickness_jieKou * 1.4f;

                        float posY = 0;
                        float posx = yuanZhu_ZhuTi.radius * 0.8f * Mathf.Cos(i1 * o);
                        float posz = yuanZhu_ZhuTi.radius * 0.8f * Mathf.Sin(i1 * o);
                        yuanZhu_wangGeWei.Generate(new Vector3(posx, posY, posz));

                        GameObject obj_bolt = new GameObject();
                        YuanZhuComponent yuanZhu_bolt = obj_bolt.AddComponent<YuanZhuComponent>();
                        yuanZhu_bolt.transform.SetParent(yuanZhu_wangGeWei.transform);
                        yuanZhu_bolt.material = this.mat2;
                        obj_bolt.name = "mat2";
                        yuanZhu_bolt.number_pot = 32;
                        yuanZhu_bolt.radius = thickness_jieKou * 0.4f;
                        yuanZhu_bolt.radius1 = 0;
                        yuanZhu_bolt.high = thickness_jieKou * 1.5f;
                        yuanZhu_bolt.Generate(new Vector3(0, 0, 0));
                    }
                }
                else if (i == 1)//管盖
                {
                    yuanZhu_ZhuTi.high = thickness_jieKou;
                    // radius and radius1 differ here, so this ring tapers; radius is wider by a
                    // fifth of the wall thickness.
                    yuanZhu_ZhuTi.radius1 = radius + thickness_guanBi;
                    yuanZhu_ZhuTi.radius = radius + thickness_guanBi * 1.2f;
                    yuanZhu_ZhuTi.Generate(new Vector3(0, tmp_high, 0));
                    tmp_high = yuanZhu_ZhuTi.transform.localPosition.y + yuanZhu_ZhuTi.high;
                }
                else if (i == 2)//tong心
                {
                    yuanZhu_ZhuTi.high = thickness_jieKou;
                    yuanZhu_ZhuTi.radius1 = yuanZhu_ZhuTi.radius = radius + thickness_guanBi;
                    yuanZhu_ZhuTi.Generate(new Vector3(0, tmp_high, 0));
                    tmp_high = yuanZhu_ZhuTi.transform.localPosition.y + yuanZhu_ZhuTi.high;
                }
                else if (i == 3)//筒
                {
                    // The barrel gets what is left of the overall height. Diameters under 50
                    // subtract four plate thicknesses; larger ones subtract two plus 1.1 times the
                    // edge radius. Both also subtract twice tmp_high, and the barrel starts at
                    // twice tmp_high rather than at tmp_high.
                    if (diameter < 50)
                    {
                        yuanZhu_ZhuTi.high = high_paiQi - thickness_jieKou * 4 - tmp_high * 2;
                    }
                    else if (diameter >= 50)
                    {
                        yuanZhu_ZhuTi.high = high_paiQi - thickness_jieKou * 2 - tmp_high * 2 - edge_jieKou * 1.1f;
                    }
                    yuanZhu_ZhuTi.radius1 = yuanZhu_ZhuTi.radius = edge_jieKou;
                    yuanZhu_ZhuTi.Generate(new Vector3(0, tmp_high * 2, 0));
                    // Kept in tmp_position so the lower dome can later be placed at the barrel's
                    // base.
                    tmp_position = yuanZhu_ZhuTi.transform.localPosition.y;
                    tmp_high = tmp_position + yuanZhu_ZhuTi.high;
                }
                else if (i == 4)//锥形基座
                {
                    yuanZhu_ZhuTi.high = thickness_jieKou;
                    yuanZhu_ZhuTi.radius1 = yuanZhu_ZhuTi.radius = edge_jieKou * 1.1f;
                    yuanZhu_ZhuTi.Generate(new Vector3(0, tmp_high, 0));
                    // Leaves a small gap of 0.03 × ratio_paiQi, i.e. 0.054 plate thicknesses,
                    // above the base before the next part.
                    tmp_high = yuanZhu_ZhuTi.transform.localPosition.y + yuanZhu_ZhuTi.high + ratio_paiQi * 0.03f;


                    // Four larger bolt heads at 90-degree steps around the base, built the same
                    // way as the eight on the cap.
                    float o = 90;
                    o *= CommonUtils.DEGREE;
                    for (int i1 = 0; i1 < 4; i1++)
                    {
                        GameObject obj_wangGeWei = new GameObject();
                        YuanZhuComponent yuanZhu_wangGeWei = obj_wangGeWei.AddComponent<YuanZhuComponent>();
                        yuanZhu_wangGeWei.transform.SetParent(obj_ZhuTi.transform);
                        yuanZhu_wangGeWei.material = this.mat2;
                        obj_wangGeWei.name = "mat2";
                        yuanZhu_wangGeWei.number_pot = 6;
                        yuanZhu_wangGeWei.radius = thickness_jieKou * 0.6f;
                        yuanZhu_wangGeWei.radius1 = 0;
                        yuanZhu_wangGeWei.high = thickness_jieKou * 2.5f;

                        float posY = 0;

                        float posx = yuanZhu_ZhuTi.radius * 0.8f * Mathf.Cos(i1 * o);
                        float posz = yuanZhu_ZhuTi.radius * 0.8f * Mathf.Sin(i1 * o);
                        yuanZhu_wangGeWei.Generate(new Vector3(posx, posY, posz));

                        GameObject obj_bolt = new GameObject();
                        YuanZhuComponent yuanZhu_bolt = obj_bolt.AddComponent<YuanZhuComponent>();
                        yuanZhu_bolt.transform.SetParent(yuanZhu_wangGeWei.transform);
                        yuanZhu_bolt.material = this.mat2;
                        obj_bolt.name = "mat2";
                        yuanZhu_bolt.number_pot = 32;
                        yuanZhu_bolt.radius = thickness_jieKou * 0.7f;
                        yuanZhu_bolt.radius1 = 0;
                        yuanZhu_bolt.high = thickness_jieKou * 2.2f;
                        yuanZhu_bolt.Generate(new Vector3(0, 0, 0));
                    }
                }
                else if (i == 5)//环形基座
                {
                    yuanZhu_ZhuTi.high = thickness_jieKou;
                    yuanZhu_ZhuTi.radius1 = yuanZhu_ZhuTi.radius = edge_jieKou * 1.1f;
                    yuanZhu_ZhuTi.Generate(new Vector3(0, tmp_high, 0));
                    tmp_high = yuanZhu_ZhuTi.transform.localPosition.y + yuanZhu_ZhuTi.high;
                }
                else if (i == 6)//环形中心过渡部分
                {
                    yuanZhu_ZhuTi.high = thickness_jieKou * 0.8f;
                    yuanZhu_ZhuTi.radius = edge_jieKou * 0.6f;
                    yuanZhu_ZhuTi.radius1 = edge_jieKou * 0.5f;
                    yuanZhu_ZhuTi.Generate(new Vector3(0, tmp_high, 0));
                    tmp_high = yuanZhu_ZhuTi.transform.localPosition.y + yuanZhu_ZhuTi.high;
                }
                else if (i == 7)//圆形底座
                {
                    yuanZhu_ZhuTi.high = thickness_jieKou * 0.2f;
                    yuanZhu_ZhuTi.radius = edge_jieKou * 0.4f;
                    yuanZhu_ZhuTi.radius1 = edge_jieKou * 0.3f;
                    yuanZhu_ZhuTi.Generate(new Vector3(0, tmp_high, 0));
                    tmp_high = yuanZhu_ZhuTi.transform.localPosition.y + yuanZhu_ZhuTi.high;
                }
                else if (i == 8)//底座金属
                {
                    // This metal piece does not advance tmp_high, so the screen part after it
                    // starts at the same height.
                    obj_ZhuTi.name = "mat4";
                    yuanZhu_ZhuTi.material = this.mat4;
                    yuanZhu_ZhuTi.number_pot = 6;
                    yuanZhu_ZhuTi.high = thickness_jieKou * 0.4f;
                    yuanZhu_ZhuTi.radius = yuanZhu_ZhuTi.radius1 = edge_jieKou * 0.25f;
                    yuanZhu_ZhuTi.Generate(new Vector3(0, tmp_high, 0));
                }
                else if (i == 9)//滤网
                {
                    obj_ZhuTi.name = "mat3";
                    yuanZhu_ZhuTi.material = this.mat3;
                    yuanZhu_ZhuTi.high = thickness_jieKou;
                    yuanZhu_ZhuTi.radius = yuanZhu_ZhuTi.radius1 = edge_jieKou * 0.15f;
                    yuanZhu_ZhuTi.Generate(new Vector3(0, tmp_high, 0));
                    tmp_high = yuanZhu_ZhuTi.transform.localPosition.y + yuanZhu_ZhuTi.high;
                }
                else if (i == 10)//滤网底盘
                {
                    yuanZhu_ZhuTi.material = this.mat4;
                    // The screen plate is only 1 mm high.
                    yuanZhu_ZhuTi.high = 0.001f;
                    yuanZhu_ZhuTi.radius = yuanZhu_ZhuTi.radius1 = edge_jieKou * 0.15f;
                    yuanZhu_ZhuTi.Generate(new Vector3(0, tmp_high, 0));
                    tmp_high = yuanZhu_ZhuTi.transform.localPosition.y + yuanZhu_ZhuTi.high;
                }
            }

            // Two dome shells of thickness 0.002: the first at the barrel's base, the second near
            // the top of the overall height.
            for (int i = 0; i < 2; i++)
            {
                GameObject bolt_cone = new GameObject();
                bolt_cone.transform.SetParent(this.transform);
                bolt_cone.name = "mat1";
                YuanQiuComponent yuanqiuCom_bolt_cone = bolt_cone.AddComponent<YuanQiuComponent>();
                yuanqiuCom_bolt_cone.material = mat1;
                yuanqiuCom_bolt_cone.thickness = 0.002f;
                if (i == 0)
                {
                    yuanqiuCom_bolt_cone.radius = edge_jieKou;
                    yuanqiuCom_bolt_cone.Generate(new Vector3(0, tmp_position, 0));
                    // The first dome is flipped by a negative y scale and squashed to 0.6 of
                    // tmp_position (0.8 from diameter 80), relative to its radius. E.g.
                    // tmp_position 0.06, edge_jieKou 0.1 and diameter 100 give a y scale of -0.48.
                    float scaleY = tmp_position * 0.6f;
                    if (diameter >= 80)
                    {
                        scaleY = tmp_position * 0.8f;
                    }
                    yuanqiuCom_bolt_cone.transform.localScale = new Vector3(1f, -scaleY / edge_jieKou, 1f);
                }
                // For diameters under 50 the loop stops after the first dome, so the second object
                // is never created.
                if (diameter < 50) break;
                if (i == 1)
                {
                    yuanqiuCom_bolt_cone.radius = edge_jieKou * 1.1f;
                    // The second dome is 10% wider than the barrel. It sits below high_paiQi by
                    // 0.8 of its radius, matching its 0.8 y scale.
                    yuanqiuCom_bolt_cone.Generate(new Vector3(0, high_paiQi - yuanqiuCom_bolt_cone.radius * 0.8f, 0));
                    yuanqiuCom_bolt_cone.transform.localScale = new Vector3(1, 0.8f, 1);
                }
            }

            this.isCombineMaterial = false;
            this.DoCombine();
            this.transform.localPosition = position;
            // GetComponentsInChildren lists components on this object before those of its
            // descendants. Skipping index 0 therefore spares this object when it carries a
            // BaseObject, while every other one below it is destroyed.
            var x = this.GetComponentsInChildren<BaseObject>();
            if (x.Length > 1) for (int i = 1; i < x.Length; i++) GameObject.Destroy(x[i].gameObject);
        }
    }
}
