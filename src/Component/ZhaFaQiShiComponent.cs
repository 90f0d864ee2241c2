/*
 * Builds a valve model by generating primitive child components and merging them. Generate first
 * caps the diameter by pressure class. It then reads dimension values from
 * GuanDaoFactroy.ZhaFaParFactroy and scales them down, and creates 55 child objects from
 * ZhuiTongComponent, YuanQiuComponent, YuanZhuComponent, ShiXinBanYuanHuanComponent and
 * JuXingComponent. The regions must run in their written order, because later parts are placed
 * from values that earlier ones store in fields: tmp_position, tmp_high and positionZhouDi come
 * from the first cylinders, and positionLun comes from the ring. Once every child exists,
 * DoCombine merges them, the assembly is moved to the requested position, and the direct children
 * are destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;
namespace Bim.Component
{
    /// <summary>
    /// 止回阀 + 给水旋启式止回阀
    /// </summary>
    public class ZhaFaQiShiComponent : BaseMultiComponent
    {
        /// <summary>
        /// 口径
        /// </summary>
        public int diameter = 600;
        /// <summary>
        /// 压力等级(从工艺图纸获得，默认高密度聚乙烯管靠近压力1.6)
        /// </summary>
        private float PN = 1.6f;
        /// <summary>
        /// One factory instance per component; Generate asks it for the parameter list that matches
        /// the capped diameter and PN.
        /// </summary>
        private GuanDaoFactroy guanDaoFactory = new GuanDaoFactroy();

        /// <summary>
        /// Raw value as read from the parameter list, before the divide by 1000 that gives
        /// length_zhaFa_cache.
        /// </summary>
        public float length_zhaFa;//止回阀长度
        private float high_zhaFa;
        /// <summary>
        /// Holds the raw DN_edge value until Generate overwrites it with edge_jieKou_cache; every
        /// part built after that reads it as a radius.
        /// </summary>
        private float width_zhaFa;//接口圆柱宽度中点
        private float thickness_jieKou;//接口圆柱厚度(阀体厚度)
        private float high_up;//上方高度
        private float thickness_guanBi;//止回阀管壁厚度
        /// <summary>
        /// Base size unit for the small parts; most of the stem, hub, bolt and bracket dimensions
        /// are multiples of it.
        /// </summary>
        private float ratio_zhaFa;//止回阀
        private float radius;//管道半径
        /// <summary>
        /// Shared running height. It first sums the heights of the two solid cylinders, then the
        /// upper bracket turns it into the vertical span that the later parts divide up.
        /// </summary>
        private float tmp_high;
        /// <summary>
        /// Height of the top of the downward cylinder, plus a small margin; the mid sphere and the
        /// eight supports are placed from it.
        /// </summary>
        private float tmp_position;
        /// <summary>
        /// Y the second solid cylinder ends up at after Generate; the stem, hub and side brackets
        /// stack up from it.
        /// </summary>
        private float positionZhouDi;
        /// <summary>
        /// Height of the ring centre; the five tilted rods and the hub below them are placed from
        /// it.
        /// </summary>
        private float positionLun;
        private float radius_lun;
        private float high_jieKouLiZhuShang;//接口圆柱离轴上方最高点距离

        /// <summary>
        /// Scaled-down copies of the raw parameter values; Generate recomputes all of them on each
        /// call.
        /// </summary>
        public float length_zhaFa_cache;//止回阀长度
        private float thickness_jieKou_cache;//接口圆柱厚度(阀体厚度)
        private float thickness_guanBi_cache;//止回阀管壁厚度
        /// <summary>
        /// Example: DN_edge 800 gives 800 / 2000 = 0.4, so dividing by 2000 both scales the width
        /// down and halves it into a radius.
        /// </summary>
        private float edge_jieKou_cache;//接口圆柱半径 edge_jieKou - thickness_jieKou = 止回阀管的半径
        private float high_zhaFa_cache;//接口圆柱高度
        /// <summary>
        /// mat1 goes on the ring and on the first seven upper bracket pieces; every other child
        /// uses mat2, and each child's name is set to the material field it uses.
        /// </summary>
        [Header("蓝色")]
        public Material mat1;
        [Header("灰色")]
        public Material mat2;
        /// <summary>
        /// Parameter list returned by the factory; it is replaced on each Generate call.
        /// </summary>
        List<GuanDaoFactroy.GuanDaoPar> parmeter = null;
        /// <summary>
        /// 根据参数名取值
        /// </summary>
        /// <param name="parmeter"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        float GetValue(List<GuanDaoFactroy.GuanDaoPar> parmeter, string name)
        {
            // Find returns the first entry whose Name matches, and IndexOf turns that entry back
            // into a position, so duplicate names resolve to the first one.
            var index = parmeter.IndexOf(parmeter.Find(a => a.Name == name));
            // When the lookup gives a position outside the list, 0 is returned, and every size
            // built from that name becomes zero.
            if (index < 0 || index >= parmeter.Count)
                return 0;
            return parmeter[index].Value;
        }

        /// <summary>
        /// 赋参数值
        /// </summary>
        /// <param name="parmeter"></param>
        void GetValue(List<GuanDaoFactroy.GuanDaoPar> parmeter)
        {
            // Maps parameter names to fields; DN_edge goes into width_zhaFa and high_zhaFa goes
            // into high_up, so field names do not always match the parameter names.
            thickness_jieKou = GetValue(parmeter, "thickness_jieKou");
            length_zhaFa = GetValue(parmeter, "length_zhaFa");
            width_zhaFa = GetValue(parmeter, "DN_edge");
            high_up = GetValue(parmeter, "high_zhaFa");
            thickness_guanBi = GetValue(parmeter, "thickness_guanBi");
        }

        /// <summary>
        /// Builds the whole model in one pass. It must run after mat1 and mat2 are assigned, since
        /// each child copies the material reference when it is created.
        /// </summary>
        public override void Generate(Vector3 position)
        {
            ComponentType = ComponentType.StandardComponent;//具体设置为工具，标准，自制(设计情况)
            // Init comes after ComponentType is set, so the base class sees the standard component
            // type.
            this.Init();//注：初始化，类型不要随意更改

            #region 获取相关参数
            /* 获取相关参数 */
            if (PN <= 2.5f)
            {
                // The diameter cap falls as the pressure class rises. With the default PN of 1.6,
                // a diameter of 800 becomes 600; with a PN of 3.0 it would become 400. The field
                // itself is overwritten, so the cap persists.
                if (diameter >= 600)
                    diameter = 600;
            }
            else if (PN > 2.5f && PN <= 4.0f)
            {
                if (diameter >= 400)
                    diameter = 400;
            }
            else if (PN > 4.0f && PN <= 10.0f)
            {
                if (diameter >= 300)
                    diameter = 300;
            }
            else
            {
                if (diameter >= 200)
                    diameter = 200;
            }
            parmeter = new List<GuanDaoFactroy.GuanDaoPar>();
            // The factory call replaces the list allocated just above; parameters are looked up by
            // the capped diameter, not the requested one.
            parmeter = guanDaoFactory.ZhaFaParFactroy(diameter, PN);
            GetValue(parmeter);

            // Every raw parameter is divided by 1000 before any geometry uses it, so all later
            // positions and sizes are in the scaled unit.
            length_zhaFa_cache = length_zhaFa / 1000f;
            thickness_jieKou_cache = thickness_jieKou / 1000f;
            edge_jieKou_cache = width_zhaFa / 2000f;
            high_zhaFa_cache = high_up / 1000f;
            high_zhaFa = high_zhaFa_cache + edge_jieKou_cache;

            /* 传参到相应的参数上 */
            thickness_guanBi_cache = (thickness_guanBi - diameter) / 2000f;
            radius = diameter / 2000f;
            // Example: thickness_jieKou 20 gives a cache value of 0.02, so ratio_zhaFa is 0.036. A
            // diameter of 100 drops it to 0.02, and a diameter of 50 matches both smaller checks,
            // so the last one wins and gives 0.016.
            ratio_zhaFa = thickness_jieKou_cache * 1.8f;
            if (diameter <= 150)
            {
                ratio_zhaFa = thickness_jieKou_cache;
            }
            if (diameter < 80)
            {
                ratio_zhaFa = thickness_jieKou_cache * 0.8f;
            }
            // Ring radius: pipe radius plus two ratio units. For diameter 600 and ratio 0.036,
            // that is 0.3 + 0.072 = 0.372.
            radius_lun = radius + ratio_zhaFa * 2.0f;
            // From here on, width_zhaFa holds the halved, scaled edge radius rather than the raw
            // DN_edge value.
            width_zhaFa = edge_jieKou_cache;
            #endregion
            #region 四个接口圆柱
            // Indices 0 and 1 are solid (all inner radii 0) vertical cylinders. Indices 2 and 3
            // are hollow pipe ends whose inner radius equals the pipe radius.
            for (int i = 0; i < 4; i++)
            {
                GameObject tmpObj = new GameObject();
                ZhuiTongComponent temp = tmpObj.AddComponent<ZhuiTongComponent>();
                temp.transform.SetParent(this.transform);
                tmpObj.name = "mat2";
                temp.material = mat2;//指定材质为tmp
                if (i == 0 || i == 1)
                {
                    temp.radiusTop_N = temp.radiusBottom_N = 0;
                    temp.radiusBottom1_N = temp.radiusBottom2_N = 0;
                    temp.radiusBottom1_W = temp.radiusBottom2_W = width_zhaFa;
                    temp.highBottom2 = thickness_jieKou_cache;

                    // Index 0 must run before index 1, because index 1 is positioned from
                    // tmp_position, which is set here.
                    if (i == 0)
                    {
                        temp.high = high_zhaFa_cache * 0.3f;
                        temp.radiusTop_W = temp.radiusBottom_W = radius + thickness_guanBi_cache;
                        if (diameter >= 400)
                        {
                            // For diameters of 400 and above, the downward cylinder is narrowed to
                            // 80% of the outer wall radius.
                            temp.radiusTop_W = temp.radiusBottom_W = (radius + thickness_guanBi_cache) * 0.8f;
                        }
                        temp.Generate(new Vector3(0, 0, 0));
                        // The 180° turn about Z flips this cylinder to point downward from the
                        // origin.
                        temp.transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
                        tmp_position = temp.high + temp.highBottom2 * 1.2f;
                        tmp_high = temp.highBottom2 + temp.high;
                    }

                    else if (i == 1)
                    {
                        temp.radiusTop_W = temp.radiusBottom_W = ratio_zhaFa * 2;
                        high_jieKouLiZhuShang = high_zhaFa_cache * 0.2f;
                        temp.high = high_jieKouLiZhuShang;
                        // Placed above tmp_position by its own full height, high + highBottom2.
                        temp.Generate(new Vector3(0, tmp_position + temp.high + temp.highBottom2, 0));
                        positionZhouDi = temp.transform.localPosition.y;

                        tmp_high = tmp_high + temp.highBottom2 + temp.high;

                    }
                }
                else if (i == 2 || i == 3)
                {
                    // high plus highBottom2 equals half of length_zhaFa_cache. Example: a length
                    // of 600 gives 0.6, so each end has high 0.28 plus a flange of 0.02, making
                    // 0.3 per side.
                    temp.high = length_zhaFa_cache / 2 - thickness_jieKou_cache;
                    temp.radiusTop_N = temp.radiusBottom_N = radius;
                    temp.radiusTop_W = temp.radiusBottom_W = radius + thickness_guanBi_cache;
                    temp.radiusBottom1_N = temp.radiusBottom2_N = radius;
                    temp.radiusBottom1_W = temp.radiusBottom2_W = edge_jieKou_cache;
                    temp.highBottom2 = thickness_jieKou_cache;
                    temp.Generate(new Vector3(0, 0, 0));
                    if (i == 2)
                    {
                        // The two ends are turned -90° and +90° about Z, so they run along the X
                        // axis in opposite directions from the centre.
                        temp.transform.localRotation = Quaternion.Euler(0f, 0f, -90f);
                    }
                    else if (i == 3)
                    {
                        temp.transform.localRotation = Quaternion.Euler(0f, 0f, 90f);
                    }
                }


            }
            #endregion
            #region 球
            // All seven spheres are first generated at the origin with the body radius. Indices 2
            // to 6 then change the radius and call Generate again at their own position.
            for (int i = 0; i < 7; i++)
            {
                GameObject tmpObj = new GameObject();
                YuanQiuComponent temp = tmpObj.AddComponent<YuanQiuComponent>();
                temp.transform.SetParent(this.transform);
                temp.material = mat2;//指定材质为tmp
                tmpObj.name = "mat2";
                temp.radius = (radius + thickness_guanBi_cache) * 1.5f;
                temp.thickness = radius * 0.1f;
                temp.Generate(new Vector3(0, 0, 0));
                if (i == 0)
                {
                    // Indices 0 and 1 are mirrored by opposite X rotations. Small diameters (≤50)
                    // are stretched by 1.2 on local Y, and large ones (≥400) are shrunk.
                    temp.transform.localRotation = Quaternion.Euler(90f, 90f, 0f);
                    if (diameter <= 50)
                    {
                        temp.transform.localScale = new Vector3(1f, 1.2f, 1f);
                    }
                    else if (diameter >= 400)
                    {
                        temp.transform.localScale = new Vector3(0.9f, 0.9f, 0.8f);
                    }

                }
                else if (i == 1)
                {
                    temp.transform.localRotation = Quaternion.Euler(-90f, 90f, 0f);
                    if (diameter <= 50)
                    {
                        temp.transform.localScale = new Vector3(1f, 1.2f, 1f);
                    }
                    else if (diameter >= 400)
                    {
                        temp.transform.localScale = new Vector3(0.9f, 0.9f, 0.8f);
                    }
                }
                else if (i == 2)
                {
                    temp.radius = width_zhaFa * 0.8f;
                    temp.Generate(new Vector3(0, tmp_position, 0));
                    // Flattens the sphere so its Y extent matches high_jieKouLiZhuShang. Example:
                    // high_zhaFa_cache 0.5 gives 0.1, and a radius of 0.32 gives a Y scale of
                    // 0.3125.
                    float ratio1 = high_jieKouLiZhuShang / temp.radius;
                    temp.transform.localScale = new Vector3(1f, ratio1, 1f);
                }
                else if (i == 3 || i == 4)
                {
                    temp.radius = ratio_zhaFa * 0.35f;
                    // Indices 3 and 4 sit at +2.2 ratio units in Z, and indices 5 and 6 at -2.2,
                    // both 0.65 units below positionZhouDi. The rods at indices 13 to 16 of the
                    // upper bracket reuse these same offsets.
                    temp.Generate(new Vector3(0, positionZhouDi - ratio_zhaFa * 0.65f, ratio_zhaFa * 2.2f));
                    if (i == 3)
                    {
                        temp.transform.localRotation = Quaternion.Euler(90f, 90f, 0f);
                    }
                    else if (i == 4)
                    {
                        temp.transform.localRotation = Quaternion.Euler(-90f, 90f, 0f);
                    }
                    temp.transform.localScale = new Vector3(1, 0.8f, 1f);
                }
                else if (i == 5 || i == 6)
                {
                    temp.radius = ratio_zhaFa * 0.35f;
                    temp.Generate(new Vector3(0, positionZhouDi - ratio_zhaFa * 0.65f, -ratio_zhaFa * 2.2f));
                    if (i == 5)
                    {
                        temp.transform.localRotation = Quaternion.Euler(90f, 90f, 0f);
                    }
                    else if (i == 6)
                    {
                        temp.transform.localRotation = Quaternion.Euler(-90f, 90f, 0f);
                    }
                }

            }

            #endregion
            #region 8个支架
            float jiajao = 45f;
            // Multiplied by CommonUtils.DEGREE before being passed to Mathf.Cos and Mathf.Sin,
            // which take radians; the eight supports are 45° apart and cover a full circle.
            jiajao = jiajao * CommonUtils.DEGREE;
            for (int i = 0; i < 8; i++)
            {
                var thickness = thickness_jieKou_cache;
                var thickness_0 = thickness;
                GameObject tmpObj1 = new GameObject();
                YuanZhuComponent temp1 = tmpObj1.AddComponent<YuanZhuComponent>();
                temp1.transform.SetParent(this.transform);
                temp1.material = mat2;//指定材质为tmp
                tmpObj1.name = "mat2";
                temp1.number_pot = 6;
                temp1.radius = thickness * 0.8f;

                temp1.radius1 = 0.0f;
                // Small diameters (≤150) shrink the support thickness, its radius and the inset
                // from the edge.
                if (diameter <= 150)
                {
                    thickness = thickness_jieKou_cache * 0.8f;
                    temp1.radius = thickness * 0.6f;
                    thickness_0 = thickness * 0.8f;
                }
                temp1.high = thickness * 3.7f;

                var height = tmp_position - temp1.high * 0.55f;
                // Places the support on a circle of radius width_zhaFa - thickness_0. Example: 0.4
                // - 0.02 = 0.38, so i = 1 gives x = z ≈ 0.269, and i = 2 gives x = 0, z = 0.38.
                var length = (width_zhaFa - thickness_0) * Mathf.Cos(i * jiajao);
                var width = (width_zhaFa - thickness_0) * Mathf.Sin(i * jiajao);
                temp1.Generate(new Vector3(length, height, width));

                GameObject tmpObj = new GameObject();
                YuanZhuComponent temp = tmpObj.AddComponent<YuanZhuComponent>();
                // The 32-sided inner cylinder is parented to the 6-sided one rather than to this
                // object. The destroy loop at the end only visits direct children, and this one is
                // removed together with its parent.
                temp.transform.SetParent(temp1.transform);
                temp.material = mat2;//指定材质为tmp
                tmpObj.name = "mat2";
                temp.number_pot = 32;
                temp.radius = thickness * 0.5f;
                if (diameter <= 150)
                {
                    temp.radius = thickness * 0.3f;
                }
                temp.radius1 = 0.0f;
                temp.high = thickness * 3.9f;
                temp.Generate(new Vector3(0, -thickness * 0.1f, 0));
            }
            #endregion
            #region 圆环
            // Two copies of the ring are turned +90° and -90° about X. positionLun gets the same
            // value on both passes and is read by the upper bracket and the stop rings.
            for (int j = 0; j < 2; j++)
            {
                GameObject tmpObj = new GameObject();
                ShiXinBanYuanHuanComponent temp = tmpObj.AddComponent<ShiXinBanYuanHuanComponent>();
                temp.transform.SetParent(this.transform);
                temp.material = mat1;//指定材质为蓝色
                tmpObj.name = "mat1";
                temp.radius_huan = radius_lun;//环半径
                temp.radius_gangJing = ratio_zhaFa * 0.6f;
                // Lowers the ring by its tube radius, so the tube's top stays at high_zhaFa_cache.
                positionLun = high_zhaFa_cache - temp.radius_gangJing;
                temp.Generate(new Vector3(0, positionLun, 0));
                temp.transform.localRotation = Quaternion.Euler(90f, 0f, 0f);
                if (j == 1)
                {
                    temp.transform.localRotation = Quaternion.Euler(-90f, 0f, 0);
                }
            }

            #endregion
            #region 上部支架
            // Indices 0 to 4 are tilted rods, 5 and 6 form the hub under them, and 7 to 18 use
            // mat2 for the stem, arms and small rods. The order matters, because index 6 changes
            // tmp_high before the later indices read it.
            for (int i = 0; i < 19; i++)
            {
                GameObject tmpObj2 = new GameObject();
                YuanZhuComponent temp2 = tmpObj2.AddComponent<YuanZhuComponent>();
                temp2.transform.SetParent(this.transform);
                temp2.material = mat1;//指定材质为蓝色
                tmpObj2.name = "mat1";
                temp2.number_pot = 32;
                temp2.radius1 = 0.0f;
                if (i == 0 || i == 1 || i == 2 || i == 3 || i == 4)
                {
                    // high·sin75° equals radius_lun and high·cos75° equals radius_lun/tan75°, the
                    // drop given to the base. Each rod tilted 75° from the base therefore spans
                    // radius_lun sideways and rises back to positionLun. Example: radius_lun 0.372
                    // gives high ≈ 0.385 and a drop ≈ 0.0997.
                    temp2.radius = ratio_zhaFa * 0.4f; temp2.high = radius_lun / Mathf.Sin(75f * CommonUtils.DEGREE);
                    temp2.Generate(new Vector3(0, positionLun - radius_lun / Mathf.Tan(75f * CommonUtils.DEGREE), 0));
                    // A yaw step of 72 × i spaces the five rods evenly around 360°.
                    temp2.transform.localRotation = Quaternion.Euler(75f, 72 * (float)i, 0f);
                    temp2.transform.localScale = new Vector3(1.5f, 1.05f, 0.6f);

                }
                else if (i == 5) { temp2.radius = ratio_zhaFa * 1.2f; temp2.high = ratio_zhaFa; temp2.Generate(new Vector3(0, positionLun - radius_lun / Mathf.Tan(75f * CommonUtils.DEGREE) - ratio_zhaFa * 0.2f, 0)); }
                else if (i == 6)
                {
                    temp2.number_pot = 6; temp2.radius = ratio_zhaFa; temp2.high = ratio_zhaFa * 1.5f;
                    temp2.Generate(new Vector3(0, positionLun - radius_lun / Mathf.Tan(75f * CommonUtils.DEGREE) - ratio_zhaFa * 0.2f, 0));
                    // Redefines tmp_high as the gap between this hub and the stacked solid
                    // cylinders, less half a ratio unit. From here on it means the stem span that
                    // pieces 7 to 9, 12 and 15 to 18, the stop rings and the side brackets divide
                    // up.
                    tmp_high = temp2.transform.localPosition.y - tmp_high - ratio_zhaFa * 0.5f;
                }
                else if (i == 7) { temp2.material = mat2; tmpObj2.name = "mat2"; temp2.radius = ratio_zhaFa * 1.5f; temp2.high = tmp_high * 0.2f; temp2.Generate(new Vector3(0, positionZhouDi, 0)); temp2.transform.localScale = new Vector3(0.85f, 1, 1f); }
                else if (i == 8) { temp2.material = mat2; tmpObj2.name = "mat2"; temp2.radius = ratio_zhaFa * 0.6f; temp2.high = tmp_high * 0.6f; temp2.Generate(new Vector3(0, positionZhouDi + tmp_high * 0.2f, 0)); }
                else if (i == 9) { temp2.material = mat2; tmpObj2.name = "mat2"; temp2.radius = ratio_zhaFa * 1.2f; temp2.high = tmp_high * 0.2f; temp2.Generate(new Vector3(0, positionZhouDi + tmp_high * 0.8f + ratio_zhaFa * 0.3f, 0)); }
                else if (i == 10 || i == 11)
                {
                    temp2.material = mat2; tmpObj2.name = "mat2"; temp2.radius = ratio_zhaFa * 2.5f; temp2.high = ratio_zhaFa * 0.4f;
                    if (i == 10)
                    {
                        // Indices 10 and 11 mirror each other in X at ±0.8 ratio units and in
                        // rotation about Z; both are flattened to 0.3 on local X.
                        temp2.Generate(new Vector3(-ratio_zhaFa * 0.8f, positionZhouDi - ratio_zhaFa * 0.65f, 0));
                        temp2.transform.localRotation = Quaternion.Euler(0f, 0f, -90f);
                        temp2.transform.localScale = new Vector3(0.3f, 1f, 1f);
                    }
                    if (i == 11)
                    {
                        temp2.Generate(new Vector3(ratio_zhaFa * 0.8f, positionZhouDi - ratio_zhaFa * 0.65f, 0));
                        temp2.transform.localRotation = Quaternion.Euler(0f, 0f, 90f);
                        temp2.transform.localScale = new Vector3(0.3f, 1f, 1f);

                    }
                }
                else if (i == 12) { temp2.material = mat2; tmpObj2.name = "mat2"; temp2.radius = ratio_zhaFa * 2.5f; temp2.high = ratio_zhaFa * 0.3f; temp2.Generate(new Vector3(0, positionZhouDi + tmp_high * 0.2f, 0)); temp2.transform.localScale = new Vector3(0.3f, 1f, 1f); }
                else if (i == 13 || i == 14) { temp2.material = mat2; tmpObj2.name = "mat2"; temp2.radius = ratio_zhaFa * 0.2f; temp2.high = ratio_zhaFa * 2.0f; if (i == 13) { temp2.Generate(new Vector3(temp2.high / 2, positionZhouDi - ratio_zhaFa * 0.65f, ratio_zhaFa * 2.2f)); } else if (i == 14) { temp2.Generate(new Vector3(temp2.high / 2, positionZhouDi - ratio_zhaFa * 0.65f, -ratio_zhaFa * 2.2f)); } temp2.transform.localRotation = Quaternion.Euler(0f, 0f, 90f); }
                else if (i == 15 || i == 16)
                {
                    temp2.material = mat2; tmpObj2.name = "mat2"; temp2.radius = ratio_zhaFa * 0.21f; temp2.high = tmp_high * 0.37f;
                    if (i == 15) { temp2.Generate(new Vector3(0, positionZhouDi - ratio_zhaFa * 0.65f, ratio_zhaFa * 2.2f)); }
                    else if (i == 16) { temp2.Generate(new Vector3(0, positionZhouDi - ratio_zhaFa * 0.65f, -ratio_zhaFa * 2.2f)); }
                }
                else if (i == 17 || i == 18)
                {
                    temp2.material = mat2; tmpObj2.name = "mat2"; temp2.number_pot = 6; temp2.radius = ratio_zhaFa * 0.3f; temp2.high = ratio_zhaFa * 0.2f;
                    if (i == 17) { temp2.Generate(new Vector3(0, positionZhouDi + tmp_high * 0.2f + ratio_zhaFa * 0.3f, ratio_zhaFa * 2.2f)); }
                    else if (i == 18) { temp2.Generate(new Vector3(0, positionZhouDi + tmp_high * 0.2f + ratio_zhaFa * 0.3f, -ratio_zhaFa * 2.2f)); }
                }
            }
            #endregion
            #region 停留箍
            // Each stop ring is one ZhuiTongComponent of four segments, each ratio/8 tall, whose
            // outer radius alternates between 0.45 and 0.58 ratio units.
            for (int i = 0; i < 3; i++)
            {
                GameObject tmpObj = new GameObject();
                ZhuiTongComponent temp = tmpObj.AddComponent<ZhuiTongComponent>();
                temp.transform.SetParent(this.transform);
                temp.material = mat2;//指定材质为灰色

                tmpObj.name = "mat2";
                temp.radiusTop_N = temp.radiusBottom_N = 0;
                temp.radiusBottom1_N = temp.radiusBottom2_N = temp.radiusBottom3_N = 0;
                temp.radiusTop_W = ratio_zhaFa * 0.45f;
                temp.high = ratio_zhaFa / 8f;
                temp.radiusBottom_W = ratio_zhaFa * 0.58f;
                temp.highBottom1 = ratio_zhaFa / 8f;
                temp.radiusBottom1_W = ratio_zhaFa * 0.45f;
                temp.highBottom2 = ratio_zhaFa / 8f;
                temp.radiusBottom2_W = ratio_zhaFa * 0.58f;
                temp.highBottom3 = ratio_zhaFa / 8f;
                temp.radiusBottom3_W = ratio_zhaFa * 0.45f;
                if (i == 0)
                {
                    // The three rings sit at the height of stem piece 9, just above the top of the
                    // stem span, and 1.8 ratio units above the hub base.
                    temp.Generate(new Vector3(0f, positionZhouDi + tmp_high * 0.8f + ratio_zhaFa * 0.3f, 0f));
                }
                else if (i == 1)
                {
                    temp.Generate(new Vector3(0f, positionZhouDi + tmp_high + ratio_zhaFa * 0.5f, 0));
                }
                else if (i == 2)
                {
                    temp.Generate(new Vector3(0, positionLun - radius_lun / Mathf.Tan(75f * CommonUtils.DEGREE) + ratio_zhaFa * 1.8f, 0));
                }
            }

            #endregion
            #region 侧面支架
            // Four JuXingComponent brackets: indices 0 and 1 are narrow (width 0.5 ratio), and 2
            // and 3 are wide (2 ratio). Each pair is placed at ±high1 in X.
            for (int i = 0; i < 4; i++)
            {
                GameObject tmpObj4 = new GameObject();
                JuXingComponent temp4 = tmpObj4.AddComponent<JuXingComponent>();
                temp4.transform.SetParent(this.transform);
                temp4.material = mat2;//指定材质为tmp
                tmpObj4.name = "mat2";
                temp4.high1 = temp4.high3 = ratio_zhaFa * 2.5f;
                temp4.high2 = ratio_zhaFa * 0.5f;
                if (diameter < 50)
                {
                    // Diameters below 50 shorten high1 and high3 from 2.5 to 1.3 ratio units,
                    // which also moves the brackets closer to the axis.
                    temp4.high1 = temp4.high3 = ratio_zhaFa * 1.3f;
                }
                temp4.length3 = ratio_zhaFa * 0.7f;
                temp4.length1 = tmp_high * 0.1f;
                temp4.angleL = 115f;
                temp4.length2 = tmp_high * 0.6f;
                if (i == 0 || i == 1)
                {
                    temp4.width = temp4.high2 = ratio_zhaFa * 0.5f;
                    temp4.angleR = 145f;
                    temp4.angleM_L = temp4.angleM_R = 115f;

                    if (i == 0)
                    {
                        // Z of -width/2 centres each bracket across the Z axis.
                        temp4.Generate(new Vector3(-temp4.high1, positionZhouDi + tmp_high * 0.9f + ratio_zhaFa * 0.3f, -temp4.width / 2f));

                    }
                    else if (i == 1)
                    {
                        temp4.Generate(new Vector3(temp4.high1, positionZhouDi + tmp_high * 0.9f + ratio_zhaFa * 0.3f, -temp4.width / 2f));
                        // The second bracket of each pair is mirrored by a Y scale of -1 instead
                        // of a different angle.
                        temp4.transform.localScale = new Vector3(1, -1, 1);
                    }
                }
                else if (i == 2 || i == 3)
                {
                    temp4.width = ratio_zhaFa * 2.0f;
                    temp4.high2 = ratio_zhaFa * 0.5f;
                    temp4.angleM_L = temp4.angleM_R = 90f;
                    temp4.angleR = 115f;
                    if (i == 2)
                    {
                        temp4.Generate(new Vector3(-temp4.high1, positionZhouDi + tmp_high * 0.9f + ratio_zhaFa * 0.3f, -temp4.width / 2f));

                    }
                    else if (i == 3)
                    {
                        temp4.Generate(new Vector3(temp4.high1, positionZhouDi + tmp_high * 0.9f + ratio_zhaFa * 0.3f, -temp4.width / 2f));
                        temp4.transform.localScale = new Vector3(1, -1, 1);
                    }
                }
                // The rotation comes after Generate and applies to all four brackets.
                temp4.transform.localRotation = Quaternion.Euler(0f, 0f, -90f);
            }
            #endregion
            isCombineMaterial = false;
            // DoCombine needs all the children built above to exist, so it must run before the
            // destroy loop. The position is applied after combining.
            DoCombine();
            this.transform.localPosition = position;
            #region 销毁
            foreach (Transform child in transform)
            {
                // GameObject.Destroy is deferred to the end of the frame, so destroying while
                // iterating transform does not skip children.
                GameObject.Destroy(child.gameObject);
            }
            #endregion
        }
    }
}
