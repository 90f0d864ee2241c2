/*
 * Builds a Unity model of a round underground water storage tank from a capacity (volume) and a
 * cover-soil height (high_fuTu). Generate picks size presets, asks XuShuiChiFactroy.ParFactroy for
 * a list of named dimensions, and copies them into fields through GetValue. It then calls a fixed
 * sequence of SetTo methods, each cloning prefab components as children, setting their sizes and
 * materials and calling Generate at a local position. The methods share state: positionY tracks
 * how far down the stack has reached, lstLiZhuPosition and number_daoLiuQiang pass the pillar
 * layout to the guide walls, and the two stored pipe positions anchor the elbows, bell mouths and
 * overflow well. Most parts are registered in lstComponents, LstMaterials and LstMats, and
 * LateUpdate uses the registered roof to switch it to glass when the camera comes close.
 */
using System;
using System.Collections.Generic;
using Bim.Component;
using UnityEngine;

namespace Bim.Model
{
    /// <summary>
    /// 圆型蓄水池模型
    /// </summary>
    public class YuanXingXuShuiChiModel : BaseModel
    {
        /// <summary>
        /// Capacity that drives the whole build. Generate returns at once when it is 0, uses the
        /// thresholds 100, 500 and 1000 to pick presets, and passes it to ParFactroy through
        /// Convert.ToInt32, which rounds to the nearest integer rather than truncating.
        /// </summary>
        public float volume = 50;
        /// <summary>
        /// 覆土高度
        /// </summary>
        public int high_fuTu = 1000;

        /// <summary>
        /// 底流孔高度与直径比例
        /// </summary>
        private float ratio = 0.005f;
        /// <summary>
        /// 池壁厚度
        /// </summary>
        public float thickness_chiBi = 0.2f;
        /// <summary>
        /// 直径
        /// </summary>
        public float diameterGuanJiang;
        /// <summary>
        /// 深度
        /// </summary>
        public float depthGuanJiang;
        /// <summary>
        /// 水位与高度距离
        /// </summary>
        public float distanceGuanJiang;
        public float diJiYingLi;
        /// <summary>
        /// Inner depth in metres, read from the parameter "depth". It sets the wall height, the
        /// height left for the pillars' middle segment, the ladder and guide-wall heights, and the
        /// depth dimension line.
        /// </summary>
        public float depth;
        /// <summary>
        /// 直径
        /// </summary>
        public float diameter;
        /// <summary>
        /// 上部板厚度
        /// </summary>
        public float thickness_dingBan;
        /// <summary>
        /// 底板厚度
        /// </summary>
        public float thickness_diBan;
        /// <summary>
        /// Read from "foot_up" and passed to the wall as both the height and the width of its top
        /// fillet.
        /// </summary>
        private float foot_up;
        /// <summary>
        /// Read from "foot_h". It is the wall's bottom foot height.
        /// </summary>
        private float foot_h;
        /// <summary>
        /// Read from "foot_int". It is the inner width of the wall's bottom foot, and
        /// SetToJiShuiKeng also subtracts it from the radius at which the sump is placed, so the
        /// sump clears the foot.
        /// </summary>
        private float foot_int;
        /// <summary>
        /// Read from "foot_ext". It is the outer width of the bottom foot, and it widens both the
        /// bottom slab and the cushion layer below it.
        /// </summary>
        private float foot_ext;
        /// <summary>
        /// Set by SetToJianXiuGan to the cover-soil height in metres plus 0.3, for example 1000
        /// gives 1.3. SetToJianXiuKou and SetToGangTi read it, so SetToJianXiuGan must run before
        /// them.
        /// </summary>
        private float high_check;
        /// <summary>
        /// 检查孔直径
        /// </summary>
        private float diameter_chcek = 1000;
        /// <summary>
        /// 检修孔半径
        /// </summary>
        private float radius_check = 0.5f;
        /// <summary>
        /// 检修孔厚度
        /// </summary>
        private float thickness_check = 0.07f;
        /// <summary>
        /// 检修孔井壁台度宽度
        /// </summary>
        private float foot_check = 0.1f;
        /// <summary>
        /// 检修孔数量
        /// </summary>
        private int number_check = 1;
        /// <summary>
        /// 井口盖厚度
        /// </summary>
        private float thickness_jingGai = 0.08f;
        /// <summary>
        /// 底端到1处立柱高度
        /// </summary>
        private float high1_pillar = 0.1f;
        /// <summary>
        /// 1到2处立柱高度
        /// </summary>
        private float high2_pillar = 3f;
        /// <summary>
        /// Middle segment of each pillar, computed in SetToLiZhu as whatever depth remains after
        /// the other four segments. For example, depth 4.0, high1 0.1, high2 = high4 = 1.0 and
        /// high5 0.09 give 4.0 - 0.1 - 1.0 - 1.0 - 0.09 = 1.81. SetToDaoLiuQiang also uses it.
        /// </summary>
        private float high3_pillar;
        /// <summary>
        /// 4到2处立柱高度
        /// </summary>
        private float high4_pillar;
        /// <summary>
        /// 4到5处高度
        /// </summary>
        private float high5_pillar = 0.09f;
        /// <summary>
        /// 1处立柱外侧长度
        /// </summary>
        private float length1_pillar = 1.4f;
        /// <summary>
        /// 1到2处立柱外侧长度
        /// </summary>
        private float length2_pillar = 1f;
        /// <summary>
        /// 2到3处立柱外侧长度
        /// </summary>
        private float length3_pillar = 0.3f;
        /// <summary>
        /// 3到4处立柱外侧长度
        /// </summary>
        private float length4_pillar = 0.9f;
        /// <summary>
        /// 4到5处长度
        /// </summary>
        private float length5_pillar = 1.4f;
        /// <summary>
        /// 立柱水平中心线距离
        /// </summary>
        public float distance_pillar = 3.7f;
        /// <summary>
        /// 立柱数量
        /// </summary>
        private float number_pillar;
        /// <summary>
        /// 清絮孔宽度
        /// </summary>
        private float width_qingSaoKong = 0.12f;
        /// <summary>
        /// 导流墙数量
        /// </summary>
        private float number_daoLiuQiang;
        /// <summary>
        /// 导流墙高度
        /// </summary>
        private float high_daoLiuQiang;
        /// <summary>
        /// 进水管直径
        /// </summary>
        private float diameter_jin;
        /// <summary>
        /// 出水管直径
        /// </summary>
        private float diameter_chu;
        /// <summary>
        /// 溢水管直径
        /// </summary>
        private float diameter_yi;
        /// <summary>
        /// 泄水管直径
        /// </summary>
        private float diameter_xie;
        /// <summary>
        /// Computed in SetToShuiGuan as diameter_jin / 2000, which turns a millimetre diameter into
        /// a metre radius. The other three pipe radii are derived the same way.
        /// </summary>
        private float radius_jin;
        /// <summary>
        /// 出水管半径
        /// </summary>
        private float radius_chu;
        /// <summary>
        /// 溢水管半径
        /// </summary>
        private float radius_yi;
        /// <summary>
        /// 泄水管半径
        /// </summary>
        private float radius_xie;
        /// <summary>
        /// 集水坑半径
        /// </summary>
        private float radius_keng = 0.4f;
        /// <summary>
        /// 集水坑直径
        /// </summary>
        private float diameter_keng;
        /// <summary>
        /// 集水坑高度
        /// </summary>
        private float high_keng = 1f;
        /// <summary>
        /// 集水坑壁与底交界处高度
        /// </summary>
        private float foot_keng = 0.2f;
        /// <summary>
        /// 集水坑厚度
        /// </summary>
        private float thickness_keng;
        /// <summary>
        /// 集水坑离池体中心的x坐标
        /// </summary>
        private float keng_x;
        /// <summary>
        /// 集水坑离池体中心的z坐标
        /// </summary>
        private float keng_z;
        /// <summary>
        /// 垫层厚度
        /// </summary>
        private float thickness_dianCeng = 0.1f;
        /// <summary>
        /// 垫层半径
        /// </summary>
        private float radius_dianCeng;
        /// <summary>
        /// 通风管数量
        /// </summary>
        private float number_tongFeng;
        /// <summary>
        /// 溢水管口长度
        /// </summary>
        private float length_yiShuiGuan = 15;
        /// <summary>
        /// 溢水管口中心坐标
        /// </summary>
        private Vector3 yiShuiGuanPosition;
        /// <summary>
        /// 出水管口中心坐标
        /// </summary>
        private Vector3 chuShuiGuanPosition;
        /// <summary>
        /// 喇叭口高度
        /// </summary>
        private float high_laBaKou = 0.5f;
        /// <summary>
        /// 溢水井高度
        /// </summary>
        private float high_shuiJing = 2.5f;
        /// <summary>
        /// 溢水井长度
        /// </summary>
        private float length_shuiJing;
        /// <summary>
        /// 溢水井宽度
        /// </summary>
        private float width_shuiJing = 2f;
        /// <summary>
        /// 溢水井厚度
        /// </summary>
        private float thickness_shuiJing = 0.2f;
        /// <summary>
        /// 溢水堰高度
        /// </summary>
        private float high_yan;
        /// <summary>
        /// 透明面id
        /// </summary>
        private int touMingId;
        /// <summary>
        /// Set true after the first LateUpdate outside the component view, so the camera-distance
        /// test only starts on the next such frame. It is cleared once the roof has been restored
        /// on entering the component view.
        /// </summary>
        private bool matIsChangeFlag;

        /// <summary>
        /// Materials assigned per kind of part. A part that also sets mat_cache and is registered
        /// keeps its material in LstMaterials and LstMats. Pipes, sleeves, ladders and the
        /// overflow-well cover only set material and are not registered.
        /// </summary>
        [Header("井盖")]
        public Material mat1;
        [Header("检修筒")]
        public Material mat2;
        /// <summary>
        /// Normal roof material, which LateUpdate restores through lstComponents[touMingId].
        /// </summary>
        [Header("顶板")]
        public Material mat3;
        [Header("池壁")]
        public Material mat4;
        [Header("立柱")]
        public Material mat5;
        [Header("钢梯")]
        public Material mat6;
        [Header("导流墙")]
        public Material mat7;
        [Header("底板")]
        public Material mat8;
        [Header("防渗")]
        public Material mat9;
        [Header("吸水坑")]
        public Material mat10;
        [Header("溢水井")]
        public Material mat11;
        /// <summary>
        /// Used both for the overflow-well cover and as the see-through roof that LateUpdate swaps
        /// in when the camera is within cameraDistance.
        /// </summary>
        [Header("玻璃")]
        public Material mat12;
        [Header("通风管")]
        public Material mat13;
        [Header("套管")]
        public Material mat14;
        /// <summary>
        /// Shared by every pipe. Sleeves use mat14, and elbows and bell mouths share mat16.
        /// </summary>
        [Header("水管")]
        public Material mat15;
        [Header("弯头")]
        public Material mat16;
        [Header("换基材料")]
        public Material mat17;

        /// <summary>
        /// 井口盖构件材质编码
        /// </summary>
        public string code1;
        /// <summary>
        /// 检修筒构件材质编码
        /// </summary>
        public string code2;
        /// <summary>
        /// 顶板构件材质编码
        /// </summary>
        public string code3;
        /// <summary>
        /// 池壁构件材质编码
        /// </summary>
        public string code4;
        /// <summary>
        /// 立柱构件材质编码
        /// </summary>
        public string code5;
        /// <summary>
        /// 钢梯构件材质编码
        /// </summary>
        public string code6;
        /// <summary>
        /// 导流墙构件材质编码
        /// </summary>
        public string code7;
        /// <summary>
        /// 底板构件材质编码
        /// </summary>
        public string code8;
        /// <summary>
        /// 防渗构件材质编码
        /// </summary>
        public string code9;
        /// <summary>
        /// 吸水坑构件材质编码
        /// </summary>
        public string code10;
        /// <summary>
        /// 溢水井构件材质编码
        /// </summary>
        public string code11;
        /// <summary>
        /// 玻璃构件材质编码
        /// </summary>
        public string code12;
        /// <summary>
        /// 通风管构件材质编码
        /// </summary>
        public string code13;
        /// <summary>
        /// 套管构件材质编码
        /// </summary>
        public string code14;
        /// <summary>
        /// 水管构件材质编码
        /// </summary>
        public string code15;
        /// <summary>
        /// 弯头构件材质编码
        /// </summary>
        public string code16;

        /// <summary>
        /// 立柱预制件
        /// </summary>
        public LiZhuShuiChiComponent liZhuPrefabs;
        /// <summary>
        /// 导流墙预制件
        /// </summary>
        public DaoLiuQiangComponent daoLiuQiangPrefabs;
        /// <summary>
        /// 圆柱体预制件
        /// </summary>
        public YuanZhuTiComponent yuanZhuTiPrefabs;
        /// <summary>
        /// 池壁预制件
        /// </summary>
        public JingBiRenJiaoComponent chiBiPrefabs;
        /// <summary>
        /// 回形体预制件
        /// </summary>
        public HuiXingTiComponent huiXingTiPrefabs;
        /// <summary>
        /// 立方体预制件
        /// </summary>
        public LiFangTiComponent liFangTiPrefabs;
        /// <summary>
        /// 通心圆预置件
        /// </summary>
        public TongXinYuanComponent tongXinYuanPrefabs;
        /// <summary>
        /// 集水坑预制件
        /// </summary>
        public JiShuiKengYuanXingComponent jiShuiKengPrefabs;
        /// <summary>
        /// 通风管预置件
        /// </summary>
        public TongFengGuanComponent tongFengGuanPrafabs;
        /// <summary>
        /// 垫层预置件
        /// </summary>
        public DianCengXuShuiChiComponent dianCengPrefabs;
        /// <summary>
        /// 钢梯预制件
        /// </summary>
        public GangTiComponent gangTiPrefabs;
        /// <summary>
        /// 喇叭口预制件
        /// </summary>
        public LaBaKouComponent laBaKouPrefabs;
        /// <summary>
        /// 水管预制件
        /// </summary>
        public ShuiGuanComponent shuiGuanPrefabs;
        /// <summary>
        /// 弯头预制件
        /// </summary>
        public WanTouComponent wanTouPrefabs;
        /// <summary>
        /// 池墙平行预制件
        /// </summary>
        public ChiQiangPingXingComponent yiShuiYanPrefabs;

        /// <summary>
        /// 上部板
        /// </summary>
        public DingBanXuShuiChiComponent dingBan;
        /// <summary>
        /// Parameter list returned by ParFactroy. It is rebuilt on every Generate and read only
        /// through GetValue.
        /// </summary>
        private List<XuShuiChiFactroy.XuShuiChiPar> parmeter;
        /// <summary>
        /// 上部板预制件
        /// </summary>
        public DingBanXuShuiChiComponent dingBanPrefabs;
        /// <summary>
        /// One factory per model. Generate calls its ParFactroy with the rounded volume and the
        /// snapped cover-soil height.
        /// </summary>
        XuShuiChiFactroy xuShuiChiFactory = new XuShuiChiFactroy();

        /// <summary>
        /// 通过名称获取对应数据
        /// </summary>
        /// <param name="parmeter"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        private float GetValue(List<XuShuiChiFactroy.XuShuiChiPar> parmeter, string name)
        {
            // Finds the first entry whose Name matches, so only the first of any duplicate names
            // is used. The index of that entry is then looked up, and a not-found result falls to
            // the range check below.
            int tempI = parmeter.IndexOf(parmeter.Find(a => a.Name == name));
            // A name that is not in the list yields 0 rather than an exception. The caller assigns
            // that 0 straight into the field, which replaces the field's initial value.
            if (tempI < 0 || tempI >= parmeter.Count)
            {
                return 0;
            }
            return parmeter[tempI].Value;
        }

        /// <summary>
        /// 通过集合获取数据
        /// </summary>
        /// <param name="parmeter"></param>
        private void GetValue(List<XuShuiChiFactroy.XuShuiChiPar> parmeter)
        {
            // Copies each named parameter into its field. The keys "high1" and "high2" feed the
            // roof and bottom-slab thicknesses, and "thickness1" feeds the wall thickness. Any key
            // the factory omits leaves its field at 0.
            depth = GetValue(parmeter, "depth");
            diameter = GetValue(parmeter, "diameter");
            thickness_dingBan = GetValue(parmeter, "high1");
            thickness_diBan = GetValue(parmeter, "high2");
            thickness_chiBi = GetValue(parmeter, "thickness1");
            foot_up = GetValue(parmeter, "foot_up");
            foot_h = GetValue(parmeter, "foot_h");
            foot_int = GetValue(parmeter, "foot_int");
            foot_ext = GetValue(parmeter, "foot_ext");
            high1_pillar = GetValue(parmeter, "high1_pillar");
            // The upper and lower segments of the pillars are given the same height. SetToLiZhu
            // assigns high4_pillar = high2_pillar again before using them.
            high2_pillar = high4_pillar = GetValue(parmeter, "high2_pillar");
            length1_pillar = GetValue(parmeter, "length1_pillar");
            length2_pillar = GetValue(parmeter, "length2_pillar");
            length4_pillar = GetValue(parmeter, "length4_pillar");
            // length3_pillar and high5_pillar are not read here and keep their initial values, 0.3
            // and 0.09.
            length5_pillar = GetValue(parmeter, "length5_pillar");
            number_pillar = GetValue(parmeter, "number_pillar");
            distance_pillar = GetValue(parmeter, "distance_pillar");
            diameter_jin = GetValue(parmeter, "diameter_jin");
            diameter_chu = GetValue(parmeter, "diameter_chu");
            diameter_yi = GetValue(parmeter, "diameter_yi");
            diameter_xie = GetValue(parmeter, "diameter_xie");
            // These three calls replace the sump presets that Generate set just before.
            // diameter_keng was already derived from the preset radius, so it does not follow the
            // radius_keng read here.
            high_keng = GetValue(parmeter, "high_keng");
            thickness_keng = GetValue(parmeter, "thickness_keng");
            radius_keng = GetValue(parmeter, "radius_keng");
        }

        /// <summary>
        /// 设置到通风管
        /// </summary>
        private void SetToTongFengGuan()
        {
            // Spaces the vents over the diameter in pairs. For example, diameter 10 with 4 vents
            // gives dis = 10 / (2 + 1) = 3.333, so pair 0 sits at z = 5 - 3.333 = 1.667 and pair 1
            // at z = 5 - 6.667 = -1.667.
            var dis = diameter / (number_tongFeng / 2 + 1);
            // Generate sets number_tongFeng to 2, 4 or 6, so every vent has a partner with the
            // same i / 2 row.
            for (int i = 0; i < number_tongFeng; i++)
            {
                // Vents are cloned and parented like the other parts, but no material is set on
                // them and they are not registered in the component or material lists.
                var comp = Instantiate(tongFengGuanPrafabs);
                comp.transform.SetParent(transform);
                comp.name = "通风管";
                // radius_huan must be set before Generate, because the x offsets below read it
                // from the component.
                comp.radius_huan = 0.2f;
                comp.diameter_guan = 100;
                if (i % 2 == 0)
                {
                    // Even-indexed vents sit on the -x side and odd-indexed ones on the +x side.
                    // Their height covers the roof thickness, the cover soil and an extra 0.9, or
                    // 1.4 for the odd ones, so they stand at two heights. Their base is at
                    // -thickness_dingBan, the underside of the roof.
                    comp.high = high_fuTu / 1000f + 0.9f + thickness_dingBan;
                    comp.Generate(new Vector3(-dis / 2 - comp.radius_huan, -thickness_dingBan, (diameter / 2 - dis * (i / 2 + 1))));
                }
                else if (i % 2 == 1)
                {
                    comp.high = high_fuTu / 1000f + 1.4f + thickness_dingBan;
                    comp.Generate(new Vector3(dis / 2 - comp.radius_huan, -thickness_dingBan, (diameter / 2 - dis * (i / 2 + 1))));
                }
            }
        }

        /// <summary>
        /// 设置到检修孔口盖
        /// </summary>
        private void SetToJianXiuGan()
        {
            // Shaft height above the roof top: the cover soil in metres plus 0.3, which is 1.3 for
            // high_fuTu 1000.
            high_check = high_fuTu / 1000f + 0.3f;
            // Generate sets number_check to 1 below a volume of 500 and to 2 otherwise.
            for (int i = 0; i < number_check; i++)
            {
                var comp = Instantiate(yuanZhuTiPrefabs);
                comp.transform.SetParent(transform);
                comp.name = "检修口盖";
                comp.material = comp.mat_cache = mat1;
                comp.materialCode = code1;
                // Cover diameter is the 1000 mm opening in metres plus the shaft wall on both
                // sides: 1.0 + 0.07 * 2 = 1.14.
                comp.diameter = diameter_chcek / 1000 + thickness_check * 2;
                comp.high = thickness_jingGai;
                if (i == 0)
                {
                    // The first manhole sits at the -z edge, moved in by radius_check (0.5). A
                    // second one mirrors it at +z, matching the roof openings positionL and
                    // positionR.
                    comp.Generate(new Vector3(0, high_check, -diameter / 2 + radius_check));
                }
                else
                {
                    comp.Generate(new Vector3(0, high_check, diameter / 2 - radius_check));
                }
                // Each registered part adds one MaterialObject to LstMaterials and a separate one
                // with the same name and material to LstMats, and adds itself to lstComponents.
                // The three lists therefore grow in step, which touMingId depends on.
                MaterialObject materialObj = new MaterialObject();
                MaterialObject materialObj1 = new MaterialObject();
                materialObj.name = materialObj1.name = comp.name;
                materialObj.mat = materialObj1.mat = mat1;
                LstMaterials.Add(materialObj);
                LstMats.Add(materialObj1);
                lstComponents.Add(comp);
            }
        }

        /// <summary>
        /// 设置到检修孔
        /// </summary>
        private void SetToJianXiuKou()
        {
            for (int i = 0; i < number_check; i++)
            {
                // The shaft reuses the wall prefab, with the 1.0 m opening as its inner diameter,
                // wall thickness 0.07 and a 0.1 foot. It is generated at the same x, z as its
                // cover.
                var comp = Instantiate(chiBiPrefabs);
                comp.transform.SetParent(transform);
                comp.name = "检修口";
                comp.material = comp.mat_cache = mat2;
                comp.materialCode = code2;
                comp.high = high_check;
                comp.diameter = diameter_chcek / 1000;
                comp.high_footDown = foot_check;
                comp.thickness = thickness_check;
                comp.width_footDownExt = foot_check;
                if (i == 0)
                {
                    comp.Generate(new Vector3(0, high_check, -diameter / 2 + radius_check));
                }
                else
                {
                    comp.Generate(new Vector3(0, high_check, diameter / 2 - radius_check));
                }
                MaterialObject materialObj = new MaterialObject();
                MaterialObject materialObj1 = new MaterialObject();
                materialObj.name = materialObj1.name = comp.name;
                materialObj.mat = materialObj1.mat = mat2;
                LstMaterials.Add(materialObj);
                LstMats.Add(materialObj1);
                lstComponents.Add(comp);
            }
        }

        /// <summary>
        /// 设置到顶板
        /// </summary>
        private void SetToDingBan()
        {
            // Resets the running depth. The roof starts the top-down stack, so this method must
            // run before SetToChiBi, SetToJiShuiKeng, SetToDiBan and SetToShuiGuan, which all
            // place parts at -positionY.
            positionY = 0;
            dingBan = Instantiate(dingBanPrefabs);
            dingBan.transform.SetParent(transform);
            dingBan.name = "顶板";
            dingBan.material = dingBan.mat_cache = mat3;
            dingBan.materialCode = code3;
            // The roof spans the inner diameter plus the wall thickness on both sides, so it
            // covers the wall top.
            dingBan.diameter = diameter + thickness_chiBi * 2;
            // diameterL is the opening for the manhole at negative z. diameterR is set to 0 for
            // one manhole and to a full opening for two. number_check comes only from Generate,
            // which sets 1 or 2.
            dingBan.diameterL = radius_check * 2;
            dingBan.thickness = thickness_dingBan;
            dingBan.positionL = new Vector2(0, -diameter / 2 + radius_check);
            dingBan.positionR = new Vector2(0, diameter / 2 - radius_check);
            if (number_check == 1)
            {
                dingBan.diameterR = 0;
            }
            else if (number_check == 2)
            {
                dingBan.diameterR = radius_check * 2;
            }
            dingBan.Generate(new Vector3(0, 0.001f, 0));
            // After the roof, positionY equals the roof thickness, which is where the wall starts.
            positionY += thickness_dingBan;
            MaterialObject materialObj = new MaterialObject();
            MaterialObject materialObj1 = new MaterialObject();
            materialObj.name = materialObj1.name = dingBan.name;
            materialObj.mat = materialObj1.mat = mat3;
            LstMaterials.Add(materialObj);
            LstMats.Add(materialObj1);
            lstComponents.Add(dingBan);
            // Records the roof's index for LateUpdate, which uses it on lstComponents. This only
            // works because every earlier registration added to LstMats and lstComponents
            // together; the vents added neither.
            touMingId = LstMats.Count - 1;
        }

        /// <summary>
        /// 设置到池壁
        /// </summary>
        private void SetToChiBi()
        {
            // Builds the cylindrical wall under the roof, with a top fillet and inner and outer
            // bottom feet. It advances positionY to roof thickness plus depth, the top of the
            // bottom slab.
            var comp = Instantiate(chiBiPrefabs);
            comp.transform.SetParent(transform);
            comp.name = "池壁";
            comp.material = comp.mat_cache = mat4;
            comp.materialCode = code4;
            comp.high = depth;
            comp.diameter = diameter;
            comp.high_footTop = foot_up;
            comp.high_footDown = foot_h;
            comp.thickness = thickness_chiBi;
            comp.width_footTop = foot_up;
            comp.width_footDownInt = foot_int;
            comp.width_footDownExt = foot_ext;
            comp.Generate(new Vector3(0, -positionY, 0));
            positionY += depth;
            MaterialObject materialObj = new MaterialObject();
            MaterialObject materialObj1 = new MaterialObject();
            materialObj.name = materialObj1.name = comp.name;
            materialObj.mat = materialObj1.mat = mat4;
            LstMaterials.Add(materialObj);
            LstMats.Add(materialObj1);
            lstComponents.Add(comp);
        }

        /// <summary>
        /// Local positions of the pillars that were generated, in generation order and without
        /// skipped grid cells. SetToDaoLiuQiang indexes into it by those compacted positions, so
        /// any change to the pillar order or skips shifts the guide walls. It stays null when there
        /// are no pillars.
        /// </summary>
        List<Vector3> lstLiZhuPosition;
        /// <summary>
        /// 设置到立柱
        /// </summary>
        private void SetToLiZhu()
        {
            // With no pillars there are also no guide walls, and the zero count makes
            // SetToDaoLiuQiang return at once.
            if (number_pillar == 0)
            {
                number_daoLiuQiang = 0;
                return;
            }
            lstLiZhuPosition = new List<Vector3>();
            high4_pillar = high2_pillar;
            // Heights must be set before the loop. A depth shorter than the other four segments
            // gives a negative middle segment.
            high3_pillar = depth - high1_pillar - high2_pillar - high4_pillar - high5_pillar;
            for (int i = 0; i < number_pillar; i++)
            {
                var comp = Instantiate(liZhuPrefabs);
                comp.transform.SetParent(transform);
                comp.name = "立柱";
                comp.material = comp.mat_cache = mat5;
                comp.materialCode = code5;
                comp.high1 = high1_pillar;
                comp.high2 = high2_pillar;
                comp.high3 = high3_pillar;
                comp.high4 = high4_pillar;
                comp.high5 = high5_pillar;
                comp.width1 = length1_pillar;
                comp.width2 = length2_pillar;
                comp.width3 = length3_pillar;
                comp.width4 = length4_pillar;
                comp.width5 = length5_pillar;
                // Reset on every pass, so the last pass decides the guide-wall count. A count
                // other than 1, 4, 9, 16, 21 or 32 reaches no Generate call and leaves the count
                // at 0.
                number_daoLiuQiang = 0;
                if (number_pillar == 1)
                {
                    // A single pillar stands at the centre and gets no guide walls.
                    comp.Generate(new Vector3(0, -thickness_dingBan, 0));
                }
                else if (number_pillar == 4)
                {
                    number_daoLiuQiang = 4;
                    // 2 x 2 grid with column i / 2 and row i % 2. With distance 3.7, i = 0 gives
                    // (-1.85, 1.85), i = 1 gives (-1.85, -1.85) and i = 2 gives (1.85, 1.85).
                    comp.Generate(new Vector3(-distance_pillar / 2 + distance_pillar * (i / 2), -thickness_dingBan, distance_pillar / 2 - distance_pillar * (i % 2)));
                }
                else if (number_pillar == 9)
                {
                    number_daoLiuQiang = 9;
                    // 3 x 3 grid. Cell 6 (column 2, row 0, at +d, +d) is skipped before Generate
                    // and registration, so lstLiZhuPosition holds 8 entries and every later index
                    // is one lower than its cell.
                    if (i == 6)
                    {
                        continue;
                    }
                    // Column i / 3 and row i % 3, centred on the origin, so the x and z offsets
                    // run from -d to +d.
                    comp.Generate(new Vector3(-distance_pillar + distance_pillar * (i / 3), -thickness_dingBan, distance_pillar - distance_pillar * (i % 3)));
                }
                else if (number_pillar == 16)
                {
                    number_daoLiuQiang = 12;
                    // 4 x 4 grid centred on the origin, from -1.5d to +1.5d, with column i / 4 and
                    // row i % 4. It gets 12 guide walls.
                    comp.Generate(new Vector3(-distance_pillar * 1.5f + distance_pillar * (i / 4), -thickness_dingBan, distance_pillar * 1.5f - distance_pillar * (i % 4)));
                }
                else if (number_pillar == 21)
                {
                    // 5 x 5 grid without its four corner cells (0, 4, 20, 24), which leaves 21
                    // cells. i = 18 maps to cell 21 (column 4, row 1) and is skipped, so 20
                    // pillars are built.
                    if (i == 18)
                    {
                        continue;
                    }
                    // Maps the loop index to a grid cell j: i 0–2 become cells 1–3, i 3–17 become
                    // cells 5–19, and i 19–20 become cells 22–23. This steps over the corners.
                    int j = i;
                    if (i < 3)
                    {
                        j = i + 1;
                    }
                    else if (i >= 3 && i <= 17)
                    {
                        j = i + 2;
                    }
                    else if (i >= 18)
                    {
                        j = i + 3;
                    }
                    // Column j / 5 and row j % 5, offset by 2d so the grid is centred.
                    comp.Generate(new Vector3(-distance_pillar * 2 + distance_pillar * (j / 5), -thickness_dingBan, distance_pillar * 2 - distance_pillar * (j % 5)));
                    number_daoLiuQiang = 8;
                }
                else if (number_pillar == 32)
                {
                    // 6 x 6 grid without its four corner cells (0, 5, 30, 35), which leaves 32
                    // cells. i = 28 maps to cell 31 (column 5, row 1) and is skipped, so 31
                    // pillars are built.
                    if (i == 28)
                    {
                        continue;
                    }
                    // i 0–3 become cells 1–4, i 4–27 become cells 6–29, and i 29–31 become cells
                    // 32–34, which steps over the corners.
                    int j = i;
                    if (i < 4)
                    {
                        j = i + 1;
                    }
                    else if (i >= 4 && i <= 27)
                    {
                        j = i + 2;
                    }
                    else if (i >= 28)
                    {
                        j = i + 3;
                    }
                    // Column j / 6 and row j % 6, centred with a 2.5d offset.
                    comp.Generate(new Vector3(-distance_pillar * 2.5f + distance_pillar * (j / 6), -thickness_dingBan, distance_pillar * 2.5f - distance_pillar * (j % 6)));
                    number_daoLiuQiang = 26;
                }
                // Stores the local position left on the transform after Generate. Skipped cells
                // never reach this line.
                lstLiZhuPosition.Add(comp.transform.localPosition);
                MaterialObject materialObj = new MaterialObject();
                MaterialObject materialObj1 = new MaterialObject();
                materialObj.name = materialObj1.name = comp.name;
                materialObj.mat = materialObj1.mat = mat5;
                LstMaterials.Add(materialObj);
                LstMats.Add(materialObj1);
                lstComponents.Add(comp);
            }
        }

        /// <summary>
        /// 设置到钢梯
        /// </summary>
        private void SetToGangTi()
        {
            // One ladder per manhole, inset 0.25 m from the inner wall face. Ladders are not
            // registered in the component or material lists.
            for (int i = 0; i < number_check; i++)
            {
                var comp = Instantiate(gangTiPrefabs);
                comp.name = "钢梯";
                comp.transform.SetParent(transform);
                comp.material = comp.mat_cache = mat6;
                comp.materialCode = code6;
                // Runs from the wall bottom (positionY is roof plus depth here) up through the
                // shaft, so it spans depth plus high_check.
                comp.high = depth + high_check;
                if (i == 0)
                {
                    comp.Generate(new Vector3(0, -positionY, -diameter / 2 + 0.25f));
                    // Mirrors the first ladder along z so that it faces the opposite way from the
                    // ladder at +z.
                    comp.transform.localScale = new Vector3(1, 1, -1);
                }
                else
                {
                    comp.Generate(new Vector3(0, -positionY, diameter / 2 - 0.25f));
                }
            }
        }

        /// <summary>
        /// 设置到导流墙
        /// </summary>
        private void SetToDaoLiuQiang()
        {
            // Relies on SetToLiZhu having run first, because that method sets the count and fills
            // lstLiZhuPosition.
            if (number_daoLiuQiang == 0)
            {
                return;
            }
            // Guide walls stop 0.2 below the full depth.
            high_daoLiuQiang = depth - 0.2f;
            for (int i = 0; i < number_daoLiuQiang; i++)
            {
                var comp = Instantiate(daoLiuQiangPrefabs);
                comp.transform.SetParent(transform);
                comp.name = "导流墙";
                comp.material = comp.mat_cache = mat7;
                comp.materialCode = code7;
                // Matches the pillar profile. With the defaults 0.3, 0.9 and 1.4, length1 =
                // length5 = (0.9 - 0.3) / 2 = 0.3 and length2 = length4 = (1.4 - 0.9) / 2 = 0.25.
                comp.thickness = length3_pillar;
                comp.length1 = (length4_pillar - length3_pillar) / 2;
                comp.length2 = (length5_pillar - length4_pillar) / 2;
                comp.length4 = (length5_pillar - length4_pillar) / 2;
                comp.length5 = (length4_pillar - length3_pillar) / 2;
                // Because high3 is depth minus the other pillar segments, this reduces to
                // high1_pillar + high2_pillar - 0.2. With 0.1 and 3 that gives 2.9.
                comp.high1 = high_daoLiuQiang - high5_pillar - high4_pillar - high3_pillar;
                comp.high2 = high3_pillar;
                comp.high3 = high4_pillar;
                comp.high4 = high5_pillar;
                comp.width_kong = width_qingSaoKong;
                // The straight middle fills the rest of one pillar spacing. With d = 3.7 that is
                // 3.7 - 0.3 - 0.3 - 0.25 - 0.25 - 0.3 = 2.3.
                comp.length3 = distance_pillar - length3_pillar - comp.length1 - comp.length2 - comp.length4 - comp.length5;
                // Four walls, each at the z midpoint next to a pillar, with their base at -depth -
                // thickness_dingBan, the pool floor. Walls 1 and 3 lose 0.8 × length3_pillar of
                // one end taper; with 0.3 that is 0.24, which leaves 0.06. Wall 3 is placed from
                // pillar 2 at +d/2.
                if (number_daoLiuQiang == 4)
                {
                    if (i == 1)
                    {
                        comp.length5 -= length3_pillar * 0.8f;
                        comp.Generate(new Vector3(lstLiZhuPosition[i].x, -depth - thickness_dingBan, lstLiZhuPosition[i].z - distance_pillar / 2));
                    }
                    else if (i == 3)
                    {
                        comp.length1 -= length3_pillar * 0.8f;
                        comp.Generate(new Vector3(lstLiZhuPosition[2].x, -depth - thickness_dingBan,
                           lstLiZhuPosition[i - 1].z + distance_pillar / 2));
                    }
                    else
                    {
                        comp.Generate(new Vector3(lstLiZhuPosition[i].x, -depth - thickness_dingBan, lstLiZhuPosition[i].z - distance_pillar / 2));
                    }
                    // Turns each wall 90° about y. The positions above are offsets along z from
                    // the pillars.
                    comp.transform.localRotation = Quaternion.Euler(0, 90, 0);
                }
                else if (number_daoLiuQiang == 9)
                {
                    // Skips index 6 to match the skipped pillar. Indices 7 and 8 drop to 6 and 7
                    // so they address the 8-entry position list.
                    if (i == 6)
                    {
                        continue;
                    }
                    int temp = i;
                    if (i == 7 || i == 8)
                    {
                        temp = i - 1;
                    }
                    // Walls at compacted indices 2 and 7 lose their far-end taper and 0.6 of their
                    // straight part, and are shifted 0.3 toward +z.
                    if (temp == 2 || temp == 7)
                    {
                        comp.length5 = 0;
                        comp.length4 = 0;
                        comp.length3 -= 0.6f;
                        comp.Generate(new Vector3(lstLiZhuPosition[temp].x, -depth - thickness_dingBan, lstLiZhuPosition[temp].z - distance_pillar / 2 + 0.3f));
                    }
                    else if (temp == 5)
                    {
                        // Wall 5 gets half the wall thickness added to its first taper and sits on
                        // the +z side of pillar 3.
                        comp.length1 += thickness_chiBi / 2;
                        comp.Generate(new Vector3(lstLiZhuPosition[3].x, -depth - thickness_dingBan, lstLiZhuPosition[3].z + distance_pillar / 2));
                    }
                    else
                    {
                        comp.Generate(new Vector3(lstLiZhuPosition[temp].x, -depth - thickness_dingBan, lstLiZhuPosition[temp].z - distance_pillar / 2));
                    }
                    comp.transform.localRotation = Quaternion.Euler(0, 90, 0);
                }
                else if (number_daoLiuQiang == 12)
                {
                    // Maps i 0–2 to 0–2, i 3–8 to 5–10 and i 9–11 to 13–15, so walls hang from 12
                    // of the 16 pillars.
                    int temp = i;
                    if (i >= 3 && i < 9)
                    {
                        temp = i + 2;
                    }
                    else if (i >= 9)
                    {
                        temp = i + 4;
                    }

                    if (temp == 2)
                    {
                        comp.Generate(new Vector3(lstLiZhuPosition[temp].x, -depth - thickness_dingBan, lstLiZhuPosition[temp].z - distance_pillar / 2));

                    }
                    else if (temp == 10)
                    {
                        // Wall 10 is placed from pillar 8 on its +z side.
                        comp.Generate(new Vector3(lstLiZhuPosition[temp - 2].x, -depth - thickness_dingBan, lstLiZhuPosition[temp - 2].z + distance_pillar / 2));

                    }
                    else if (temp == 7)
                    {
                        comp.Generate(new Vector3(lstLiZhuPosition[temp].x, -depth - thickness_dingBan, lstLiZhuPosition[temp].z - distance_pillar / 2));
                    }
                    else if (temp == 15)
                    {
                        // Wall 15 drops its far tapers and half its straight part. Its centre is
                        // shifted so that its near end stays against the pillar face.
                        comp.length5 = comp.length4 = 0;
                        comp.length3 *= 0.5f;
                        comp.Generate(new Vector3(lstLiZhuPosition[temp].x, -depth - thickness_dingBan, lstLiZhuPosition[temp].z - length3_pillar / 2 - comp.length1 - comp.length2 - comp.length3 / 2));
                    }
                    else
                    {
                        comp.Generate(new Vector3(lstLiZhuPosition[temp].x, -depth - thickness_dingBan, lstLiZhuPosition[temp].z - distance_pillar / 2));
                    }
                    comp.transform.localRotation = Quaternion.Euler(0, 90, 0);
                }
                else if (number_daoLiuQiang == 8)
                {
                    // Maps i 0–3 to pillars 4–7 and i 4–7 to pillars 13–16 of the 20 built in the
                    // 21 layout.
                    int temp = i;
                    if (i <= 3)
                    {
                        temp = i + 4;
                    }
                    else if (i > 3)
                    {
                        temp = i + 9;
                    }
                    if (temp == 7)
                    {
                        comp.length5 = 0;
                        comp.length4 *= 0.4f;
                        comp.Generate(new Vector3(lstLiZhuPosition[temp].x, -depth - thickness_dingBan, lstLiZhuPosition[temp].z - distance_pillar / 2));
                    }

                    if (temp == 16)
                    {
                        // Wall 16 drops its first taper, keeps 40% of the second, and sits on the
                        // +z side of pillar 13.
                        comp.length1 = 0;
                        comp.length2 *= 0.4f;
                        comp.Generate(new Vector3(lstLiZhuPosition[13].x, -depth - thickness_dingBan, lstLiZhuPosition[13].z + distance_pillar / 2));
                    }
                    else
                    {
                        comp.Generate(new Vector3(lstLiZhuPosition[temp].x, -depth - thickness_dingBan, lstLiZhuPosition[temp].z - distance_pillar / 2));

                    }
                    comp.transform.localRotation = Quaternion.Euler(0, 90, 0);
                }
                else if (number_daoLiuQiang == 26)
                {
                    // Maps i 0–2 to 0–2, i 3–12 to 5–14, i 13–22 to 17–26 and i 23–25 to 28–30,
                    // using 26 of the 31 pillar positions.
                    int temp = i;
                    if (i >= 3 && i <= 12)
                    {
                        temp = i + 2;
                    }
                    else if (i >= 13 && i <= 22)
                    {
                        temp = i + 4;
                    }
                    else if (i >= 23)
                    {
                        temp = i + 5;
                    }
                    if (temp == 2)
                    {
                        // Walls 2, 14 and 26 are placed on the +z side of pillars 0, 10 and 22
                        // rather than the -z side of their own index.
                        comp.Generate(new Vector3(lstLiZhuPosition[0].x, -depth - thickness_dingBan, lstLiZhuPosition[0].z + distance_pillar / 2));
                    }
                    else if (temp == 9)
                    {
                        comp.length4 = comp.length5 = 0;
                        // Walls 9 and 26 drop one pair of tapers and keep 80% of the straight
                        // part. Their centre moves by the other 20% toward the pillar, so the near
                        // end stays attached.
                        float leng = comp.length3 * 0.2f;
                        comp.length3 *= 0.8f;
                        comp.Generate(new Vector3(lstLiZhuPosition[temp].x, -depth - thickness_dingBan, lstLiZhuPosition[temp].z - distance_pillar / 2 + leng));

                    }
                    else if (temp == 21)
                    {
                        comp.Generate(new Vector3(lstLiZhuPosition[temp].x, -depth - thickness_dingBan, lstLiZhuPosition[temp].z - distance_pillar / 2));

                    }
                    else if (temp == 14)
                    {
                        comp.Generate(new Vector3(lstLiZhuPosition[10].x, -depth - thickness_dingBan, lstLiZhuPosition[10].z + distance_pillar / 2));

                    }
                    else if (temp == 26)
                    {
                        comp.length1 = comp.length2 = 0;
                        float leng = comp.length3 * 0.2f;
                        comp.length3 *= 0.8f;
                        comp.Generate(new Vector3(lstLiZhuPosition[22].x, -depth - thickness_dingBan, lstLiZhuPosition[22].z + distance_pillar / 2 - leng));

                    }
                    else if (temp == 30)
                    {
                        comp.Generate(new Vector3(lstLiZhuPosition[temp].x, -depth - thickness_dingBan, lstLiZhuPosition[temp].z - distance_pillar / 2));

                    }
                    else
                    {
                        comp.Generate(new Vector3(lstLiZhuPosition[temp].x, -depth - thickness_dingBan, lstLiZhuPosition[temp].z - distance_pillar / 2));

                    }
                    comp.transform.localRotation = Quaternion.Euler(0, 90, 0);
                }
                // Only walls that reached this point are registered. The skipped index 6 in the 9
                // layout continues before it.
                MaterialObject materialObj = new MaterialObject();
                MaterialObject materialObj1 = new MaterialObject();
                materialObj.name = materialObj1.name = comp.name;
                materialObj.mat = materialObj1.mat = mat7;
                LstMaterials.Add(materialObj);
                LstMats.Add(materialObj1);
                lstComponents.Add(comp);
            }
        }

        /// <summary>
        /// Running depth below the roof top. It is 0 after the reset, equals the roof thickness
        /// after the roof, roof plus depth after the wall, and adds the slab thickness after
        /// SetToDiBan. Parts are generated at -positionY.
        /// </summary>
        private float positionY;
        private float angle_daoLiuQiang1;
        private float angle_daoLiuQiang2;

        /// <summary>
        /// 设置到集水坑
        /// </summary>
        private void SetToJiShuiKeng()
        {
            // Places the sump on a 30° ray from +x, just inside the wall's inner foot. With
            // diameter 10, foot_int 0.3 and radius 0.75, the ray length is 3.95, giving x ≈ 3.42
            // and z ≈ 1.98.
            keng_x = (diameter / 2 - foot_int - radius_keng) * Mathf.Cos(30 * CommonUtils.DEGREE);
            keng_z = (diameter / 2 - foot_int - radius_keng) * Mathf.Sin(30 * CommonUtils.DEGREE);
            var comp = Instantiate(jiShuiKengPrefabs);
            comp.transform.SetParent(transform);
            comp.name = "集水坑";
            comp.material = comp.mat_cache = mat10;
            comp.materialCode = code10;
            comp.high = high_keng;
            // Sump size comes from diameter_keng (mm, from the Generate preset) divided by 1000,
            // while its placement above uses radius_keng as read by GetValue.
            comp.diameter = diameter_keng / 1000;
            comp.thickness_bi = thickness_keng;
            comp.thickness_di = thickness_keng;
            // The sump top sits at the floor level, the top of the bottom slab.
            comp.Generate(new Vector3(keng_x, -positionY, keng_z));
            MaterialObject materialObj = new MaterialObject();
            MaterialObject materialObj1 = new MaterialObject();
            materialObj.name = materialObj1.name = comp.name;
            materialObj.mat = materialObj1.mat = mat10;
            LstMaterials.Add(materialObj);
            LstMats.Add(materialObj1);
            lstComponents.Add(comp);
        }

        /// <summary>
        /// 设置到底板
        /// </summary>
        private void SetToDiBan()
        {
            var comp = Instantiate(tongXinYuanPrefabs);
            comp.transform.SetParent(transform);
            comp.name = "底板";
            comp.material = comp.mat_cache = mat8;
            comp.materialCode = code8;
            // The slab has a hole the size of the sump's outer diameter, centred on the sump, so
            // the sump passes through it.
            comp.diameterN = (radius_keng + thickness_keng) * 2;
            // Outer diameter covers the wall and the outer foot on both sides, for example 10 +
            // (0.3 + 0.3) × 2 = 11.2.
            comp.diameterW = diameter + (thickness_chiBi + foot_ext) * 2;
            comp.positionN = new Vector2(keng_x, keng_z);
            comp.thickness = thickness_diBan;
            comp.Generate(new Vector3(0, -positionY, 0));
            // positionY now points at the slab underside, which SetToDianCeng and the drain pipe
            // rely on.
            positionY += thickness_diBan;
            MaterialObject materialObj = new MaterialObject();
            MaterialObject materialObj1 = new MaterialObject();
            materialObj.name = materialObj1.name = comp.name;
            materialObj.mat = materialObj1.mat = mat8;
            LstMaterials.Add(materialObj);
            LstMats.Add(materialObj1);
            lstComponents.Add(comp);
        }

        /// <summary>
        /// 设置到垫层
        /// </summary>
        private void SetToDianCeng()
        {
            // Cushion radius reaches 0.1 beyond the slab edge: 5 + 0.3 + 0.3 + 0.1 = 5.7 in the
            // same example.
            radius_dianCeng = diameter / 2 + thickness_chiBi + foot_ext + 0.1f;
            var comp = Instantiate(dianCengPrefabs);
            comp.transform.SetParent(transform);
            comp.name = "垫层";
            comp.material = comp.mat_cache = mat9;
            comp.materialCode = code9;
            comp.thickness_di = thickness_dianCeng;
            comp.thickness_bi = thickness_dianCeng;
            // Its height equals the sump depth plus the sump wall thickness, and its inner
            // diameter the sump's outer size, so it wraps under and around the sump.
            comp.high = high_keng + thickness_keng;
            comp.high_foot = foot_keng;
            comp.diameterN = diameter_keng / 1000 + thickness_keng * 2;
            comp.diameterW = radius_dianCeng * 2;
            comp.positionN = new Vector2(keng_x, keng_z);
            comp.Generate(new Vector3(0, -positionY, 0));
            MaterialObject materialObj = new MaterialObject();
            MaterialObject materialObj1 = new MaterialObject();
            materialObj.name = materialObj1.name = comp.name;
            materialObj.mat = materialObj1.mat = mat9;
            LstMaterials.Add(materialObj);
            LstMats.Add(materialObj1);
            lstComponents.Add(comp);
        }

        /// <summary>
        /// 设置到水管
        /// </summary>
        private void SetToShuiGuan()
        {
            // Radii in metres from millimetre diameters. radius_yi, radius_chu and radius_xie are
            // later used to offset elbows, bell mouths and the drain height.
            radius_jin = diameter_jin / 2000;
            radius_chu = diameter_chu / 2000;
            radius_yi = diameter_yi / 2000;
            radius_xie = diameter_xie / 2000;
            //进水管
            var comp = Instantiate(shuiGuanPrefabs);
            comp.transform.SetParent(transform);
            comp.name = "进水管";
            // Pipes set only material, not mat_cache, and are not added to lstComponents or the
            // material lists.
            comp.material = mat15;
            comp.materialCode = code15;
            // Pipe diameters stay in millimetres here, and each sleeve is 10 larger than its pipe.
            comp.diameter = diameter_jin;
            comp.length = 5;
            // The inlet enters on the 210° side (both offsets negative), 0.2 inside the wall face
            // and 1 m below the roof underside, and is turned 150° about y.
            comp.Generate(new Vector3(-Mathf.Cos(30 * CommonUtils.DEGREE) * (diameter / 2 - 0.2f), -thickness_dingBan - 1f, -Mathf.Sin(30 * CommonUtils.DEGREE) * (diameter / 2 - 0.2f)));
            comp.transform.localRotation = Quaternion.Euler(0, 150, 0);
            //套管
            var comp1 = Instantiate(shuiGuanPrefabs);
            comp1.transform.SetParent(transform);
            comp1.name = "套管";
            comp1.material = mat14;
            comp1.materialCode = code14;
            comp1.diameter = diameter_jin + 10;
            comp1.length = 0.5f;
            // Sleeves sit 0.1 inside the inner wall face on the same ray and at the same height as
            // their pipe.
            comp1.Generate(new Vector3(-Mathf.Cos(30 * CommonUtils.DEGREE) * (diameter / 2 - 0.1f), -thickness_dingBan - 1f, -Mathf.Sin(30 * CommonUtils.DEGREE) * (diameter / 2 - 0.1f)));
            comp1.transform.localRotation = Quaternion.Euler(0, 150, 0);
            //溢水管            
            var comp2 = Instantiate(shuiGuanPrefabs);
            comp2.transform.SetParent(transform);
            comp2.name = "溢水管";
            comp2.material = mat15;
            comp2.materialCode = code15;
            comp2.diameter = diameter_yi;
            comp2.length = length_yiShuiGuan;
            // The overflow pipe starts on the 45° ray, 0.3 inside the wall. Its length, 15, is
            // also used to place the overflow well at its far end.
            comp2.Generate(new Vector3(Mathf.Cos(45 * CommonUtils.DEGREE) * (diameter / 2 - 0.3f), -thickness_dingBan - 1f, Mathf.Sin(45 * CommonUtils.DEGREE) * (diameter / 2 - 0.3f)));
            // Saved for SetToWanTou, SetToLaBaKou and SetToYiShuiJing, so SetToShuiGuan must run
            // before them.
            yiShuiGuanPosition = comp2.transform.localPosition;
            comp2.transform.localRotation = Quaternion.Euler(0, -45, 0);
            //套管           
            var comp3 = Instantiate(shuiGuanPrefabs);
            comp3.transform.SetParent(transform);
            comp3.name = "套管";
            comp3.material = mat14;
            comp3.materialCode = code14;
            comp3.diameter = diameter_yi + 10;
            comp3.length = 0.5f;
            comp3.Generate(new Vector3(Mathf.Cos(45 * CommonUtils.DEGREE) * (diameter / 2 - 0.1f), -thickness_dingBan - 1f, Mathf.Sin(45 * CommonUtils.DEGREE) * (diameter / 2 - 0.1f)));
            comp3.transform.localRotation = Quaternion.Euler(0, -45, 0);
            //泄水管           
            var comp4 = Instantiate(shuiGuanPrefabs);
            comp4.transform.SetParent(transform);
            comp4.name = "泄水管";
            comp4.material = mat15;
            comp4.materialCode = code15;
            comp4.diameter = diameter_xie;
            comp4.length = 7;
            // The drain leaves from the sump centre. positionY already includes the bottom slab,
            // so the height is measured down from the slab underside and its axis is lifted by
            // radius_xie.
            comp4.Generate(new Vector3(keng_x, -positionY - high_keng + thickness_keng + radius_xie, keng_z));
            comp4.transform.localRotation = Quaternion.Euler(0, -45, 0);
            //套管
            var comp5 = Instantiate(shuiGuanPrefabs);
            comp5.transform.SetParent(transform);
            comp5.name = "套管";
            comp5.material = mat14;
            comp5.materialCode = code14;
            comp5.diameter = diameter_xie + 10;
            comp5.length = 1;
            // The drain sleeve sits 80% of the sump radius out from the sump centre along 45°.
            comp5.Generate(new Vector3(keng_x + Mathf.Cos(45 * CommonUtils.DEGREE) * (radius_keng * 0.8f), -positionY - high_keng + thickness_keng + radius_xie, keng_z + Mathf.Sin(45 * CommonUtils.DEGREE) * (radius_keng * 0.8f)));
            comp5.transform.localRotation = Quaternion.Euler(0, -45, 0);
            //出水管          
            var comp6 = Instantiate(shuiGuanPrefabs);
            comp6.transform.SetParent(transform);
            comp6.name = "出水管";
            comp6.material = mat15;
            comp6.materialCode = code15;
            comp6.diameter = diameter_chu;
            comp6.length = 5;
            // The outlet starts beside the sump centre, offset by its own radius along 30°, and
            // 2.5 m below the roof underside. Its position is saved for the elbow and bell mouth.
            comp6.Generate(new Vector3(keng_x + Mathf.Cos(30 * CommonUtils.DEGREE) * radius_chu, -thickness_dingBan - 2.5f, keng_z + Mathf.Sin(30 * CommonUtils.DEGREE) * radius_chu));
            comp6.transform.localRotation = Quaternion.Euler(0, -30, 0);
            chuShuiGuanPosition = comp6.transform.localPosition;
            //套管
            var comp7 = Instantiate(shuiGuanPrefabs);
            comp7.transform.SetParent(transform);
            comp7.name = "套管";
            comp7.material = mat14;
            comp7.materialCode = code14;
            comp7.diameter = diameter_chu + 10;
            comp7.length = 0.5f;
            // The outlet sleeve is placed at the wall, not at the sump, on the 30° ray.
            comp7.Generate(new Vector3(Mathf.Cos(30 * CommonUtils.DEGREE) * (diameter / 2 - 0.1f), -thickness_dingBan - 2.5f, Mathf.Sin(30 * CommonUtils.DEGREE) * (diameter / 2 - 0.1f)));
            comp7.transform.localRotation = Quaternion.Euler(0, -30, 0);
        }

        /// <summary>
        /// 设置到弯头
        /// </summary>
        private void SetToWanTou()
        {
            // Two elbows: i = 0 for the overflow pipe and i = 1 for the outlet. Each is moved back
            // from the saved pipe start by twice the pipe radius along the pipe's ray.
            for (int i = 0; i < 2; i++)
            {
                var comp = Instantiate(wanTouPrefabs);
                comp.transform.SetParent(transform);
                comp.name = "弯头";
                comp.material = mat16;
                comp.materialCode = code16;
                if (i == 0)
                {
                    comp.diameter = diameter_yi;
                    comp.Generate(new Vector3(yiShuiGuanPosition.x - Mathf.Cos(45 * CommonUtils.DEGREE) * (radius_yi * 2), yiShuiGuanPosition.y, yiShuiGuanPosition.z - Mathf.Sin(45 * CommonUtils.DEGREE) * (radius_yi * 2)));
                    comp.transform.localRotation = Quaternion.Euler(0, -45, -180);
                }
                else
                {
                    comp.diameter = diameter_chu;
                    comp.Generate(new Vector3(chuShuiGuanPosition.x - Mathf.Cos(30 * CommonUtils.DEGREE) * (radius_chu * 2), chuShuiGuanPosition.y, chuShuiGuanPosition.z - Mathf.Sin(30 * CommonUtils.DEGREE) * (radius_chu * 2)));
                    comp.transform.localRotation = Quaternion.Euler(0, -30, 90);
                }

            }
        }

        /// <summary>
        /// 设置到喇叭口
        /// </summary>
        private void SetToLaBaKou()
        {
            // Bell mouths sit above the overflow elbow and below the outlet elbow, 2.3 pipe radii
            // away vertically.
            for (int i = 0; i < 2; i++)
            {
                var comp = Instantiate(laBaKouPrefabs);
                comp.transform.SetParent(transform);
                comp.name = "喇叭口";
                comp.material = mat16;
                comp.materialCode = code16;
                if (i == 0)
                {
                    comp.length = 0.2f;
                    comp.diameter = diameter_yi;
                    comp.Generate(new Vector3(yiShuiGuanPosition.x - Mathf.Cos(45 * CommonUtils.DEGREE) * (radius_yi * 2), yiShuiGuanPosition.y + radius_yi * 2.3f, yiShuiGuanPosition.z - Mathf.Sin(45 * CommonUtils.DEGREE) * (radius_yi * 2)));
                    // Flips the overflow bell mouth vertically relative to the outlet one.
                    comp.transform.localScale = new Vector3(1, -1, 1);
                }
                else
                {
                    comp.diameter = diameter_chu;
                    comp.length = 0.2f;
                    comp.Generate(new Vector3(chuShuiGuanPosition.x - Mathf.Cos(30 * CommonUtils.DEGREE) * (radius_chu * 2), chuShuiGuanPosition.y - radius_chu * 2.3f, chuShuiGuanPosition.z - Mathf.Sin(30 * CommonUtils.DEGREE) * (radius_chu * 2)));
                }
            }
        }

        /// <summary>
        /// 设置到溢水井
        /// </summary>
        private void SetToYiShuiJing()
        {
            // Well length is 1.8 m, or 2.2 m for an overflow pipe of 500 mm or more.
            length_shuiJing = 1.8f;
            if (diameter_yi >= 500)
            {
                length_shuiJing = 2.2f;
            }
            // An empty parent holds all well parts, so they are laid out in one local frame and
            // turned -45° together.
            var shui = new GameObject();
            shui.transform.SetParent(transform);
            shui.name = "溢水井";
            // The far end of the overflow pipe, less two well-wall thicknesses, measured along the
            // 45° diagonal: cos45 × (15 - 0.4) ≈ 10.32, added to both x and z.
            var aa = Mathf.Cos(45 * CommonUtils.DEGREE) * (length_yiShuiGuan - thickness_shuiJing * 2);
            // The parent sits below the pipe by the wall thickness, the pipe radius and 0.2. The
            // discharge pipe below is raised by the same amounts in local y, so its axis lines up
            // with the overflow pipe.
            shui.transform.localPosition = new Vector3(yiShuiGuanPosition.x + aa, yiShuiGuanPosition.y - thickness_shuiJing - radius_yi - 0.2f, yiShuiGuanPosition.z + aa);
            shui.transform.localRotation = Quaternion.Euler(0, -45, 0);
            //底板
            var comp = Instantiate(liFangTiPrefabs);
            comp.transform.SetParent(shui.transform);
            comp.name = "溢水井底板";
            comp.material = mat8;
            comp.materialCode = code8;
            // Floor footprint includes the walls, for example 1.8 + 0.4 = 2.2 by 2 + 0.4 = 2.4.
            comp.width = length_shuiJing + thickness_shuiJing * 2;
            comp.high = thickness_shuiJing;
            comp.length = width_shuiJing + thickness_shuiJing * 2;
            comp.Generate(new Vector3(0, 0, -comp.length / 2 - thickness_shuiJing));
            comp.transform.localRotation = Quaternion.Euler(0, 0, 0);
            MaterialObject materialObj = new MaterialObject();
            MaterialObject materialObj1 = new MaterialObject();
            materialObj.name = materialObj1.name = comp.name;
            materialObj.mat = materialObj1.mat = mat8;
            LstMaterials.Add(materialObj);
            LstMats.Add(materialObj1);
            lstComponents.Add(comp);
            //井壁
            var comp1 = Instantiate(huiXingTiPrefabs);
            comp1.transform.SetParent(shui.transform);
            comp1.name = "溢水井壁";
            comp1.material = comp1.mat_cache = mat11;
            comp1.materialCode = code11;
            comp1.thickness_bian = thickness_shuiJing;
            comp1.length = comp1.width = width_shuiJing;
            comp1.high = high_shuiJing;
            // Walls stand on the floor, starting at the floor thickness.
            comp1.Generate(new Vector3(0, thickness_shuiJing, -comp.length / 2 - thickness_shuiJing));
            comp1.transform.localRotation = Quaternion.Euler(0, 0, 0);
            MaterialObject materialObj2 = new MaterialObject();
            MaterialObject materialObj3 = new MaterialObject();
            materialObj2.name = materialObj3.name = comp1.name;
            materialObj2.mat = materialObj3.mat = mat11;
            LstMaterials.Add(materialObj2);
            LstMats.Add(materialObj3);
            lstComponents.Add(comp1);
            //溢水堰
            var comp2 = Instantiate(yiShuiYanPrefabs);
            comp2.transform.SetParent(shui.transform);
            // The weir is 0.5 lower than the well wall.
            high_yan = high_shuiJing - 0.5f;
            comp2.name = "溢水堰";
            comp2.material = comp2.mat_cache = mat11;
            comp2.materialCode = code11;
            comp2.length = high_yan;
            comp2.width = length_shuiJing;
            comp2.high = 0.3f;
            comp2.ratio = 1;
            // The weir is placed 0.3 past half the floor width and turned 90° about z.
            comp2.Generate(new Vector3(comp.width / 2 + 0.3f, thickness_shuiJing, -comp.length / 2));
            comp2.transform.localRotation = Quaternion.Euler(0, 0, 90);
            MaterialObject materialObj4 = new MaterialObject();
            MaterialObject materialObj5 = new MaterialObject();
            materialObj4.name = materialObj5.name = comp2.name;
            materialObj4.mat = materialObj5.mat = mat11;
            LstMaterials.Add(materialObj4);
            LstMats.Add(materialObj5);
            lstComponents.Add(comp2);
            //垫层
            var comp3 = Instantiate(liFangTiPrefabs);
            comp3.transform.SetParent(shui.transform);
            comp3.name = "垫层";
            comp3.material = comp3.mat_cache = mat9;
            comp3.materialCode = code9;
            // The cushion is 0.2 larger in both directions and shifted -0.1, so it reaches 0.1
            // beyond each edge under the floor.
            comp3.width = length_shuiJing + thickness_shuiJing * 2 + 0.2f;
            comp3.high = thickness_dianCeng;
            comp3.length = width_shuiJing + thickness_shuiJing * 2 + 0.2f;
            comp3.Generate(new Vector3(-0.1f, -thickness_dianCeng, -comp.length / 2 - thickness_shuiJing - 0.1f));
            comp3.transform.localRotation = Quaternion.Euler(0, 0, 0);
            MaterialObject materialObj6 = new MaterialObject();
            MaterialObject materialObj7 = new MaterialObject();
            materialObj6.name = materialObj7.name = comp3.name;
            materialObj6.mat = materialObj7.mat = mat9;
            LstMaterials.Add(materialObj6);
            LstMats.Add(materialObj7);
            lstComponents.Add(comp3);
            //井盖
            var comp4 = Instantiate(liFangTiPrefabs);
            comp4.transform.SetParent(shui.transform);
            comp4.name = "溢水井盖";
            // The cover uses the glass material and is not registered in the component or material
            // lists.
            comp4.material = mat12;
            comp4.materialCode = code12;
            comp4.width = length_shuiJing + thickness_shuiJing * 2;
            comp4.high = 0.1f;
            comp4.length = width_shuiJing + thickness_shuiJing * 2;
            // Rests on top of the walls, at floor thickness plus wall height.
            comp4.Generate(new Vector3(0, thickness_shuiJing + high_shuiJing, -comp.length / 2 - thickness_shuiJing));
            comp4.transform.localRotation = Quaternion.Euler(0, 0, 0);
            //排水管
            var comp5 = Instantiate(shuiGuanPrefabs);
            comp5.transform.SetParent(shui.transform);
            comp5.name = "排水管";
            comp5.material = mat15;
            comp5.materialCode = code15;
            comp5.diameter = diameter_yi;
            comp5.length = 4;
            comp5.Generate(new Vector3(width_shuiJing, thickness_shuiJing + 0.2f + radius_yi, 0));
            comp5.transform.localRotation = Quaternion.Euler(0, 0, 0);

            // Two sleeves for the discharge pipe: one at the -x wall (x -0.15) and one past the
            // far wall (x = width + 0.1).
            for (int i = 0; i < 2; i++)
            {
                //套管
                var comp6 = Instantiate(shuiGuanPrefabs);
                comp6.transform.SetParent(shui.transform);
                comp6.name = "套管";
                comp6.material = mat14;
                comp6.materialCode = code14;
                comp6.diameter = diameter_yi + 10;
                comp6.length = 0.5f;
                if (i == 0)
                {
                    comp6.Generate(new Vector3(-0.15f, thickness_shuiJing + 0.2f + radius_yi, 0));
                }
                else
                {
                    comp6.Generate(new Vector3(width_shuiJing + 0.1f, thickness_shuiJing + 0.2f + radius_yi, 0));
                }
                comp6.transform.localRotation = Quaternion.Euler(0, 0, 0);
            }
        }

        /// <summary>
        /// Rebuilds the whole tank. A volume of 0 returns before anything is cleared, so the
        /// previous parts stay in place.
        /// </summary>
        public override void Generate(Vector3 uIPosition)
        {
            if (volume == 0)
            {
                return;
            }
            // Lists are cleared after Init. complete stays false until all parts exist, so
            // LateUpdate cannot read a half-built list.
            Init();
            complete = false;
            lstComponents.Clear();
            LstMaterials.Clear();
            LstMats.Clear();
            ModelType = ModelType.BUILD;
            // Presets by volume: below 100, sump radius 0.4; 100–499, 0.75; in both cases sump
            // height 1, one manhole and 2 vents. 500 and above gives 2 manholes, radius 1.35,
            // height 1.5 and 4 vents, or 6 vents from 1000.
            if (volume < 500)
            {
                radius_keng = 0.75f;
                high_keng = 1;
                number_check = 1;
                number_tongFeng = 2;
                if (volume < 100)
                {
                    radius_keng = 0.4f;
                }
            }
            else
            {
                number_tongFeng = 4;
                number_check = 2;
                radius_keng = 1.35f;
                high_keng = 1.5f;
                if (volume >= 1000)
                {
                    number_tongFeng = 6;
                }
            }
            // Millimetre sump diameter taken from the preset, for example 0.75 gives 1500. It is
            // computed before GetValue replaces radius_keng.
            diameter_keng = radius_keng * 2000;
            // Cover soil is snapped to 500 or 1000: 300 becomes 500, and 700 or 1200 becomes 1000.
            // The snapped value is written back to the field.
            if (high_fuTu <= 500)
            {
                high_fuTu = 500;
            }
            else
            {
                high_fuTu = 1000;
            }
            parmeter = new List<XuShuiChiFactroy.XuShuiChiPar>();
            // The empty list created above is replaced by the factory's result.
            parmeter = xuShuiChiFactory.ParFactroy(Convert.ToInt32(volume), high_fuTu);
            GetValue(parmeter);
            // Order matters: vents need thickness_dingBan; JianXiuGan sets high_check for the
            // shaft and ladders; DingBan resets positionY; LiZhu feeds DaoLiuQiang; JiShuiKeng
            // sets keng_x and keng_z for the slab, cushion and drain; ShuiGuan saves the pipe
            // positions used by the last three steps.
            SetToTongFengGuan();
            SetToJianXiuGan();
            SetToJianXiuKou();
            SetToDingBan();
            SetToChiBi();
            SetToLiZhu();
            SetToGangTi();
            SetToDaoLiuQiang();
            SetToJiShuiKeng();
            SetToDiBan();
            SetToDianCeng();
            SetToShuiGuan();
            SetToWanTou();
            SetToLaBaKou();
            SetToYiShuiJing();
            complete = true;
            // Camera distance below which LateUpdate shows the roof as glass.
            cameraDistance = 50;

            // Dimension lines: the diameter across the top, the depth down the wall, the cover
            // height above the top (labelled in mm), and an elevation marker beyond the +z edge.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(-(diameter) / 2, 0, 0), new Vector3((diameter) / 2, 0, 0), new Vector3(0, 2, 0), "池径:" + diameter.ToString() + "m");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3((diameter) / 2, 0, 0), new Vector3((diameter / 2), -depth, 0), new Vector3(thickness_chiBi + 2, 0, 0), "池深:" + depth.ToString() + "m");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3((diameter) / 2, 0, 0), new Vector3((diameter / 2), high_fuTu / 1000f, 0), new Vector3(thickness_chiBi + 1, 0, 0), "覆土高:" + high_fuTu.ToString() + "mm");
            CreateLineObject(DrawlineStyleEnum.altitudeLine, new Vector3(0, 0, diameter / 2 + 1), new Vector3(0, 1, 0), new Vector3(0, 0, 0), "▽ " + designElevation.ToString());
            SetToPositionRotation(uIPosition, 0);
        }

        /// <summary>
        /// True only after Generate has built every part, and false while it is building.
        /// </summary>
        bool complete;

        /// <summary>
        /// Runs each frame once the model is complete. It handles the roof's glass view and then
        /// calls DestroyModelLine on every frame that passes the early returns.
        /// </summary>
        private void LateUpdate()
        {
            if (!complete || dingBan == null)
            {
                return;
            }
            // Needs a ModelCamera on the main camera for GetDistance. Without one it logs and
            // skips the frame.
            var cam = Camera.main.GetComponent<ModelCamera>();
            if (cam == null)
            {
                Debug.Log("主摄像头未找到");
                return;
            }
            if (CommonUtils.displayStatysEnum != DisplayStatusEnum.COMPONENT)
            {
                // Outside the component view, the roof is first reset to its normal material each
                // frame and then switched to glass when the camera is close. Its collider is
                // disabled while it is glass, so raycasts reach the parts beneath it.
                lstComponents[touMingId].meshRenderer.material = mat3;
                if (matIsChangeFlag)
                {
                    // Only from the second frame outside component view on: when the camera is
                    // within cameraDistance the roof turns to glass and stops taking raycasts;
                    // otherwise it stays solid and its collider is enabled again.
                    if (cam.GetDistance() < cameraDistance)
                    {
                        dingBan.meshRenderer.material = mat12;
                        dingBan.GetComponent<MeshCollider>().enabled = false;
                    }
                    else
                    {
                        lstComponents[touMingId].meshRenderer.material = mat3;
                        dingBan.GetComponent<MeshCollider>().enabled = true;
                    }
                }
                matIsChangeFlag = true;
            }
            else
            {
                // On returning to component view the roof is made solid and collidable once, and
                // the flag is cleared so this runs only on the first such frame.
                if (matIsChangeFlag)
                {
                    lstComponents[touMingId].meshRenderer.material = mat3;
                    dingBan.GetComponent<MeshCollider>().enabled = true;
                    matIsChangeFlag = false;
                }
            }
            DestroyModelLine();
        }
    }
}
