/*
 * Builds a stepped drop structure in Unity from dimensions set in the inspector. Generate first
 * works out the total length, the drop per step and the outlet height, and decides whether the
 * inlet and outlet transitions exist. It then calls a fixed sequence of SetTo methods, and the
 * order matters because later ones read angles and lengths that earlier ones write. Each method
 * instantiates a component prefab, parents it under this object, fills in its dimensions and calls
 * its Generate at a computed local position, where x runs downstream from the inlet at the origin,
 * y drops one step per pool and z is centred on the opening. Once the build is complete,
 * LateUpdate calls DestroyModelLine every frame.
 */
using Bim.Component;



using UnityEngine;

namespace Bim.Model
{
    /// <summary>

    /// 陡水模型

    /// </summary>

    public class DieShuiModel : BaseModel
    {

        /// <summary>

        /// 跌差

        /// </summary>

        [Header("跌差h")]

        [Range(0, 255)]

        private float high_dieCha = 0;

        /// <summary>
        /// Set in Generate to high_BianQiangH - (high_weikan - high_weiKanJiChu), which is 2 - (0.8
        /// - 0.4) = 1.6 with the defaults. It gives the height of the outlet transition, and a
        /// value of zero or less turns the outlet transition off.
        /// </summary>
        private float high_chuKou;

        /// <summary>
        /// Clear opening width between the side walls. Most parts are centred on z = 0 using half
        /// of it, and the outer width used by slabs, walls and the end sill adds
        /// thickness_bianQiang on both sides: 4 + 2 × 0.3 = 4.6 with the defaults.
        /// </summary>
        public float width_dieShuiKou = 4;

        /// <summary>
        /// Total drop. Generate splits it evenly over layer steps into high_dieCha: 30 / 3 = 10 per
        /// step with the defaults.
        /// </summary>
        public float high_dieShui = 30;

        /// <summary>
        /// Length of each pool along x. Pool i starts at length_jingKou + lengthXiaoLiChi × i, so
        /// with the defaults the pools start at x = 3, 9 and 15.
        /// </summary>
        public float lengthXiaoLiChi = 6;

        /// <summary>
        /// Number of pools. Range only limits the inspector, so the code checks for itself:
        /// Generate checks for zero before dividing, and SetToTuQiangB checks layer &lt; 2. It sets
        /// how many slabs, sills, side walls, retaining walls B and pipe rows are built.
        /// </summary>
        [Header("级数 ")]

        [Range(2, 255)]

        public int layer = 3;

        [Header("进口渐变段长l")]

        [Range(0, 255)]

        public float length_jingKou = 3;

        [Header("渐变段高h")]

        [Range(0, 255)]

        public float high_jingKou = 1;

        [Header("进口段底板厚度d")]

        [Range(0, 255)]

        public float thickness_jingKouDiBan = 0.3f;

        [Header("边墙厚度e")]

        [Range(0, 255)]

        public float thickness_jingKouBianQiang = 0.3f;

        [Header("渐变段进口宽度b")]

        [Range(0, 255)]

        public float width_jingKou = 8;

        [Header("进口渐变段张口角度")]

        [Range(0, 255)]

        private float angle_jingKou = 90f;

        [Header("出口渐变段长l")]

        [Range(0, 255)]

        public float length_chuKou = 3;

        [Header("出口段底板厚度d")]

        [Range(0, 255)]

        public float thickness_chuKouDiBan = 0.3f;

        [Header("边墙厚度e")]

        [Range(0, 255)]

        public float thickness_chuKouBianQiang = 0.3f;

        [Header("渐变段出口宽度b")]

        [Range(0, 255)]

        public float width_chuKou = 7;

        [Header("出口渐变段张口角度")]

        [Range(0, 255)]

        public float angle_chuKou = 90f;

        [Header("挡土墙A顶宽l4")]

        [Range(0, 255)]

        public float width_tuQiangA = 0.3f;

        [Header("挡土墙A墙高h4")]

        [Range(0, 255)]

        public float high_tuQiangA = 1f;

        [Header("土墙A基础高h3")]

        [Range(0, 255)]

        public float high_tuQiangJiChuA = 0.3f;

        [Header("土墙A底长l5")]

        [Range(0, 255)]

        public float length_tuQiangA = 1f;

        [Header("长度l")]

        [Range(0, 255)]

        public float length_chiQiang1 = 0.5f;

        [Header("高度h")]

        [Range(0, 255)]

        public float high_chiQiang1 = 0.5f;

        [Header("坡比i")]

        [Range(0, 255)]

        public float ratio_chiQiang1;

        [Header("出口齿墙长度l")]

        [Range(0, 255)]

        public float length_chiQiang2 = 0.3f;

        [Header("出口齿墙高度h")]

        [Range(0, 255)]

        public float high_chiQiang2 = 0.3f;

        [Header("出口齿墙坡比i")]

        [Range(0, 255)]

        public float ratio_chiQiang2;

        [Header("出口齿墙长度l")]

        [Range(0, 255)]

        public float length_chiQiang3 = 0.3f;

        [Header("出口齿墙高度h")]

        [Range(0, 255)]

        public float high_chiQiang3 = 0.3f;

        [Header("出口齿墙坡比i")]

        [Range(0, 255)]

        public float ratio_chiQiang3;

        [Header("土墙后趾内侧高")]

        [Range(0, 255)]

        private float high_tuQiangNeiZhiB;

        /// <summary>
        /// SetToTuQiangB writes each wall's length_qiangDi here, so after a build it holds the
        /// value of the last wall.
        /// </summary>
        [Header("土墙B底长")]

        [Range(0, 255)]

        private float length_tuQiangB;

        [Header("挡土墙B顶宽l8")]

        [Range(0, 255)]

        public float width_tuQiangB = 0.3f;

        [Header("消力坎长l")]

        [Range(0, 255)]

        public float length_xiaoLiKan = 0.3f;

        [Header("消力坎高h")]

        [Range(0, 255)]

        public float high_xiaoLiKan = 0.3f;

        /// <summary>
        /// The length of each sill is extended by high × ratio: 0.3 + 0.3 × 0.3 = 0.39 with the
        /// defaults. The pipe height uses the same sum plus 0.04.
        /// </summary>
        [Header("消力坎坡比")]

        [Range(0, 255)]

        public float ratio_xiaoLiKan = 0.3f;

        [Header("消力池底板厚度d")]

        [Range(0, 255)]

        public float thickness_chiDiBan = 0.3f;

        [Header("顶厚e")]

        [Range(0, 255)]

        public float thickness_bianQiang = 0.3f;

        /// <summary>
        /// The flat lengths of wall A are subtracted from the pool length to give its sloped part:
        /// 6 - 1 - 2 = 3 with the defaults.
        /// </summary>
        [Header("水平段长l1")]

        [Range(0, 255)]

        public float length_PingAQ = 1f;

        /// <summary>
        /// Derived in SetToBianQiang, not set in the inspector.
        /// </summary>
        private float length_xiePoA;

        [Header("水平段长l2")]

        [Range(0, 255)]

        public float length_PingAH = 2f;

        private float length_xiePoB;

        /// <summary>
        /// Walls B have no leading flat part, so their sloped part is 6 - 3 = 3 with the defaults.
        /// </summary>
        [Header("水平段长l3")]

        [Range(0, 255)]

        public float length_PingBH = 3f;

        [Header("高度h")]

        [Range(0, 255)]

        public float high_BianQiangH = 2f;

        /// <summary>
        /// Front heights of the side walls, set in SetToBianQiang as high_dieCha + high_jingKou for
        /// A (10 + 1 = 11) and high_dieCha + high_BianQiangH for B (10 + 2 = 12).
        /// </summary>
        private float high_BianQiangQA;

        private float high_BianQiangQB;

        /// <summary>
        /// Base length of the end sill. Its top length is this minus length_chiQiang2 (1 - 0.3 =
        /// 0.7), and the last floor slab is shortened by the same amount.
        /// </summary>
        [Header("消能尾坎底宽l")]

        [Range(0, 255)]

        public float length_weiKanDi = 1f;

        private float length_weikanDing;

        /// <summary>

        /// 管数量

        /// </summary>

        private int number_guan = 0;

        /// <summary>
        /// Private without SerializeField, so Unity neither shows nor serializes it and it keeps
        /// the initializer value 40. SetToPaiShuiGuan lifts the pipes by diameter / 2 / 1000, which
        /// is 0.02, the same as radius.
        /// </summary>
        [Header("排水管直径 ")]

        [Range(0, 255)]

        private float diameter = 40f;

        /// <summary>
        /// Spacing of the pipes, also passed as their startZ. A value of zero or less skips every
        /// pipe row.
        /// </summary>
        [Header("排水管间距")]

        [Range(0, 255)]

        public float distance = 0.3f;

        private float radius = 0.02f;

        [Header("挡土墙B墙高h7")]

        [Range(0, 255)]

        public float high_tuQiangB = 1.1f;

        [Header("土墙B墙体坡比i2")]

        [Range(0, 255)]

        public float ratio_tuQiang1 = 0.3f;

        [Header("土墙B后趾坡比i3")]

        [Range(0, 255)]

        public float ratio_tuQiang2 = 2f;

        [Header("土墙B后趾外侧高h8")]

        [Range(0, 255)]

        public float high_tuQiangWaiZhiB = 0.3f;

        [Header("土墙后趾长")]

        [Range(0, 255)]

        public float length_tuQiangWaiZhiB = 0.3f;

        /// <summary>
        /// Total length, set in Generate as lengthXiaoLiChi × layer + length_chuKou +
        /// length_jingKou: 6 × 3 + 3 + 3 = 24 with the defaults. Outlet parts are positioned back
        /// from this x.
        /// </summary>
        private float length_dieShui;

        /// <summary>
        /// Written by both SetToChiQiang1 and SetToTuQiangA from the inlet flare, so neither
        /// depends on the other having run.
        /// </summary>
        private float angle_xiaoNengQ;

        /// <summary>
        /// Written only by SetToChiQiang2 and read by SetToChiQiang3 and SetToXiaoNengWeiKan, so
        /// those two must run after it. If SetToChiQiang2 returns early, whatever value the field
        /// already held is used.
        /// </summary>
        private float angle_xiaoNengH;

        /// <summary>
        /// The difference high_weikan - high_weiKanJiChu (0.8 - 0.4 = 0.4) is how far the outlet
        /// parts sit above the lowest pool level, -high_dieCha × layer.
        /// </summary>
        [Header("消能尾坎基础高h1")]

        [Range(0, 255)]

        public float high_weiKanJiChu = 0.4f;

        [Header("消能尾坎高h2")]

        [Range(0, 255)]

        public float high_weikan = 0.8f;

        /// <summary>
        /// Each builder pairs matN with codeN of the same number: 1 inlet transition, 9 outlet
        /// transition, 2, 10 and 11 cutoff walls A, B and C, 3 side walls, 4 retaining wall A, 12
        /// retaining walls B, 5 slabs, 6 sills, 7 end sill and 8 pipes.
        /// </summary>
        [Header("渐变段")]

        public Material mat1;

        [Header("渐变段")]

        public Material mat9;

        [Header("齿墙")]

        public Material mat2;

        [Header("齿墙")]

        public Material mat10;

        [Header("齿墙")]

        public Material mat11;

        [Header("边墙")]

        public Material mat3;

        [Header("挡墙")]

        public Material mat4;

        [Header("挡墙")]

        public Material mat12;

        [Header("底板")]

        public Material mat5;

        [Header("消力坎")]

        public Material mat6;

        [Header("消能坎")]

        public Material mat7;
        
        [Header("排水管")]
        public Material mat8;

        #region 文字编码定义
        /// <summary>
        /// Copied into the materialCode of every part built with the material of the same number.
        /// </summary>
        public string code1;
        public string code2;
        public string code3;
        public string code4;
        public string code5;
        public string code6;
        public string code7;
        public string code8;
        public string code9;
        public string code10;
        public string code11;
        public string code12; 
        #endregion


        public float liuLiang;
        public float ratioLiuLiang;

        public float ratioShouSuo;
        public float lengthShuiYue;
        public float lengthshuiShe;
        public float diJiYingLi;
        public float diameterGuanJiang;
        public float depthGuanJiang;
        public float distanceGuanJiang;
        public float liuSuShuiTou;
        public float yanQianZongShuiTou;
        public float yanQianShuiTou;

        //---外部管理器
        public ShenGuanMeiHuaComponent shenGuanPrefabs;

        /// <summary>
        /// Prefabs cloned with Instantiate by the builders. Each clone is parented under this
        /// model's transform before it is generated.
        /// </summary>
        public DangTuQiangAComponent dangTuQiangAPrefabs;

        public DangTuQiangBComponent dangTuQiangBPrefabs;

        public ChiQiangPingXingComponent chiQiangPrefabs;

        public WeiKanComponent weiKanPrefabs;

        public LiFangTiComponent liFangTiPrefabs;

        /// <summary>
        /// Not a prefab. SetToDiBan reassigns it to each new slab, so after a build it points at
        /// the last slab, and LateUpdate does nothing while it is null.
        /// </summary>
        public LiFangTiComponent diBan;

        public DangQiangDieShuiComponent dangQiangPrefabs;

        public TiXingJianBianDuanComponent duiChenTiXingJianBianPrefabs;

        public XiaonengDunComponent xiaoNengDunPrefabs;


        #region 根据配置生成model

        /// <summary>
        /// False while Generate runs and true once every part and annotation has been built.
        /// LateUpdate returns early while it is false.
        /// </summary>
        private bool complete = false;

        /// <summary>
        /// Set by Generate. It is false when any inlet dimension is zero, which skips the inlet
        /// transition and cutoff wall A, and while it is true length_jingKou is nonzero for the
        /// divisions that follow.
        /// </summary>
        private bool isJingKouDuan = false;

        /// <summary>
        /// False when any outlet dimension is zero or high_chuKou &lt;= 0, which skips the outlet
        /// transition and cutoff walls B and C.
        /// </summary>
        private bool isChuKouDuan = false;

        /// <summary>
        /// Inlet transition at the origin. Both end heights are high_jingKou plus the floor
        /// thickness (1 + 0.3 = 1.3 with the defaults). It narrows from width_jingKou (8) to
        /// width_dieShuiKou (4), and its end angles are fixed at 90.
        /// </summary>
        void SetToJingKouJianBianDuan()

        {

            if (!isJingKouDuan)

            {

                return;

            }

            TiXingJianBianDuanComponent component = Instantiate(duiChenTiXingJianBianPrefabs);

            component.transform.SetParent(transform);

            component.name = "进口渐变段";

            component.material = component.mat_cache = mat1;

            component.materialCode = code1;

            component.lineNames = "底厚d,进口宽b,,高h,长l,,边厚e,";

            component.highBefore = component.highBack = high_jingKou + thickness_jingKouDiBan;

            component.thickness_diBan = thickness_jingKouDiBan;

            component.length = length_jingKou;

            component.angleBefore = 90f;

            component.angleBack = 90f;

            component.thicknessBianQiang = thickness_jingKouBianQiang;

            component.widthBefore = width_jingKou;

            component.widthBack = width_dieShuiKou;

            component.offset = 0;

            component.Generate(new Vector3(0, 0, 0));

            // The rotation is applied after Generate. The outlet transition uses -90 instead, so
            // the two face opposite ways.
            component.transform.localRotation = Quaternion.Euler(0, 90, 0);

            //添加数据

            MaterialObject materialObj1 = new MaterialObject();

            // Two separate entries with the same name and material, one for LstMaterials and one
            // for LstMats. Every builder except SetToPaiShuiGuan does the same.
            MaterialObject materialObj2 = new MaterialObject();

            materialObj1.name = materialObj2.name = component.name;

            materialObj1.mat = materialObj2.mat = mat1;

            LstMaterials.Add(materialObj1);

            LstMats.Add(materialObj2);

            lstComponents.Add(component);

        }


        /// <summary>
        /// Outlet transition at x = length_dieShui (24) and y = -high_dieCha × layer + (high_weikan
        /// - high_weiKanJiChu), which is -30 + 0.4 = -29.6. It narrows from width_chuKou (7) to 4,
        /// with end heights of 1.6 + 0.3 = 1.9.
        /// </summary>
        void SetToChuKouJianBianDuan()

        {

            if (!isChuKouDuan)

            {

                return;

            }

            TiXingJianBianDuanComponent component = Instantiate(duiChenTiXingJianBianPrefabs);

            component.transform.SetParent(transform);

            component.name = "出口渐变段";

            component.material = component.mat_cache = mat9;

            component.materialCode = code9;

            component.lineNames = "底厚d,出口宽b,,高h,长l,,边厚e,";

            component.highBefore = component.highBack = high_chuKou + thickness_chuKouDiBan;

            component.thickness_diBan = thickness_chuKouDiBan;

            component.length = length_chuKou;

            component.angleBefore = 90f;

            component.angleBack = 90f;

            component.thicknessBianQiang = thickness_chuKouBianQiang;

            component.widthBefore = width_chuKou;

            component.widthBack = width_dieShuiKou;

            component.offset = 0;

            component.Generate(new Vector3(length_dieShui, -high_dieCha * layer + (high_weikan - high_weiKanJiChu), 0));

            component.transform.localRotation = Quaternion.Euler(0, -90, 0);

            //添加数据

            MaterialObject materialObj1 = new MaterialObject();

            MaterialObject materialObj2 = new MaterialObject();

            materialObj1.name = materialObj2.name = component.name;

            materialObj1.mat = materialObj2.mat = mat9;

            LstMaterials.Add(materialObj1);

            LstMats.Add(materialObj2);

            lstComponents.Add(component);

        }


        /// <summary>
        /// Skipped when the inlet is off or the wall has zero length or height. Because
        /// isJingKouDuan is true, length_jingKou is nonzero for the ratio below.
        /// </summary>
        void SetToChiQiang1()

        {

            if (!isJingKouDuan || length_chiQiang1 == 0 || high_chiQiang1 == 0)

            {

                return;

            }

            ChiQiangPingXingComponent component = Instantiate(chiQiangPrefabs);

            component.transform.SetParent(transform);

            component.name = "齿墙A";

            component.material = component.mat_cache = mat2;

            component.materialCode = code2;

            component.lineNames = "长l,,h,坡比i";

            // Half the narrowing per unit length: ((8 - 4) / 2) / 3 = 2/3 with the defaults.
            float ratio = ((width_jingKou - width_dieShuiKou) / 2) / length_jingKou;

            // The wall end faces follow the flare of the inlet transition. Retaining wall A uses
            // the same angle.
            angle_xiaoNengQ = 90 - (Mathf.Atan(ratio) * CommonUtils.DU);

            component.angle_left = angle_xiaoNengQ;

            component.angle_right = angle_xiaoNengQ;

            component.length = length_chiQiang1;

            component.high = high_chiQiang1;

            // Spans the inlet width plus both walls, 8 + 2 × 0.3 = 8.6, starting at z = -4.3 so it
            // is centred. Its top lies at y = -(0.5 + 0.3) = -0.8 + 0.5.
            component.width = width_jingKou + thickness_jingKouBianQiang * 2;

            component.ratio = ratio_chiQiang1;

            component.Generate(new Vector3(0, -high_chiQiang1 - thickness_chiDiBan, -component.width / 2));

            //添加数据

            MaterialObject materialObj1 = new MaterialObject();

            MaterialObject materialObj2 = new MaterialObject();

            materialObj1.name = materialObj2.name = component.name;

            materialObj1.mat = materialObj2.mat = mat2;

            LstMaterials.Add(materialObj1);

            LstMats.Add(materialObj2);

            lstComponents.Add(component);

        }


        /// <summary>
        /// Cutoff wall B sits at the upstream end of the outlet transition. Its ratio is ((7 - 4) /
        /// 2) / 3 = 0.5 with the defaults, and both end angles are 90 plus atan(0.5) ×
        /// CommonUtils.DU.
        /// </summary>
        void SetToChiQiang2()

        {

            if (!isChuKouDuan || length_chiQiang2 == 0 || high_chiQiang2 == 0)

            {

                return;

            }

            ChiQiangPingXingComponent component = Instantiate(chiQiangPrefabs);

            component.transform.SetParent(transform);

            component.name = "齿墙B";

            component.material = component.mat_cache = mat10;

            component.materialCode = code10;

            component.lineNames = "长l,,h,坡比i";

            float ratio = ((width_chuKou - width_dieShuiKou) / 2) / length_chuKou;

            angle_xiaoNengH = (Mathf.Atan(ratio) * CommonUtils.DU);

            component.angle_left = 90 + angle_xiaoNengH;

            component.angle_right = 90 + angle_xiaoNengH;

            component.length = length_chiQiang2;

            component.high = high_chiQiang2;

            component.width = width_dieShuiKou + thickness_bianQiang * 2;

            component.ratio = ratio_chiQiang2;


            // x = 24 - 3 = 21 and y = -29.6 - 0.3 - 0.3 = -30.2, which puts it directly under the
            // outlet floor at the start of the transition.
            component.Generate(new Vector3(length_dieShui - length_chuKou, -high_dieCha * layer + (high_weikan - high_weiKanJiChu) - high_chiQiang2 - thickness_chuKouDiBan, -component.width / 2));

            //添加数据

            MaterialObject materialObj1 = new MaterialObject();

            MaterialObject materialObj2 = new MaterialObject();

            materialObj1.name = materialObj2.name = component.name;

            materialObj1.mat = materialObj2.mat = mat10;

            LstMaterials.Add(materialObj1);

            LstMats.Add(materialObj2);

            lstComponents.Add(component);

        }


        /// <summary>
        /// Cutoff wall C sits at the outlet end, x = 24. It reuses angle_xiaoNengH from
        /// SetToChiQiang2 with the opposite sign, 90 minus it, and spans width_chuKou + 2 ×
        /// thickness_jingKouBianQiang = 7.6.
        /// </summary>
        void SetToChiQiang3()

        {

            if (!isChuKouDuan || length_chiQiang3 == 0 || high_chiQiang3 == 0)

            {

                return;

            }

            ChiQiangPingXingComponent component = Instantiate(chiQiangPrefabs);

            component.transform.SetParent(transform);

            component.name = "齿墙C";

            component.material = component.mat_cache = mat11;

            component.materialCode = code11;

            component.lineNames = "长l,,h,坡比i";

            component.angle_left = 90 - angle_xiaoNengH;

            component.angle_right = 90 - angle_xiaoNengH;

            component.length = length_chiQiang3;

            component.high = high_chiQiang3;

            component.width = width_chuKou + thickness_jingKouBianQiang * 2;

            component.ratio = ratio_chiQiang3;

            component.Generate(new Vector3(length_dieShui, -high_dieCha * layer + (high_weikan - high_weiKanJiChu) - high_chiQiang3 - thickness_chuKouDiBan, -component.width / 2));

            // Mirrored along x after Generate.
            component.transform.localScale = new Vector3(-1, 1, 1);

            //添加数据

            MaterialObject materialObj1 = new MaterialObject();

            MaterialObject materialObj2 = new MaterialObject();

            materialObj1.name = materialObj2.name = component.name;

            materialObj1.mat = materialObj2.mat = mat11;

            LstMaterials.Add(materialObj1);

            LstMats.Add(materialObj2);

            lstComponents.Add(component);

        }


        /// <summary>
        /// The guard here is length_jingKou only, not isJingKouDuan, and it also keeps the division
        /// below from hitting zero.
        /// </summary>
        void SetToTuQiangA()

        {

            if (length_jingKou <= 0)

            {

                return;

            }

            DangTuQiangAComponent component = Instantiate(dangTuQiangAPrefabs);

            component.transform.SetParent(transform);

            component.name = "挡土墙A";

            component.material = component.mat_cache = mat4;

            component.materialCode = code4;

            component.lineNames = "高h1,基础h2,顶宽l1,底宽l2,";

            component.length_tuQiang = width_dieShuiKou + thickness_bianQiang * 2;

            component.high_tuQiang = high_tuQiangA;

            component.high_tuQiangJiChu = high_tuQiangJiChuA;

            component.width_tuQiangDing = width_tuQiangA;

            component.width_tuQiangJiChu = length_tuQiangA;

            float ratio = ((width_jingKou - width_dieShuiKou) / 2) / length_jingKou;

            angle_xiaoNengQ = 90 - (Mathf.Atan(ratio) * CommonUtils.DU);

            // 180 - angle_xiaoNengQ works out to 90 + atan(ratio) × CommonUtils.DU.
            component.angleL = 180 - angle_xiaoNengQ;

            component.angleR = 180 - angle_xiaoNengQ;

            // Placed at the downstream end of the inlet, x = 3, with y = -(1 + 0.3) = -1.3 and z
            // at the outer face of the wall, -2 - 0.3 = -2.3. It is then mirrored along x.
            component.Generate(new Vector3(length_jingKou, -high_tuQiangA - thickness_jingKouDiBan, -width_dieShuiKou / 2 - thickness_bianQiang));

            component.transform.localScale = new Vector3(-1, 1, 1);

            //添加数据

            MaterialObject materialObj1 = new MaterialObject();

            MaterialObject materialObj2 = new MaterialObject();

            materialObj1.name = materialObj2.name = component.name;

            materialObj1.mat = materialObj2.mat = mat4;

            LstMaterials.Add(materialObj1);

            LstMats.Add(materialObj2);

            lstComponents.Add(component);

        }


        /// <summary>
        /// Builds one wall at each step between pools, which is layer - 1 walls (2 with the
        /// defaults).
        /// </summary>
        void SetToTuQiangB()

        {

            if (layer < 2)

            {

                return;

            }

            for (int i = 0; i < (layer - 1); i++)

            {

                DangTuQiangBComponent component = Instantiate(dangTuQiangBPrefabs);

                component.transform.SetParent(transform);

                component.name = "挡土墙B";

                component.material = component.mat_cache = mat12;

                component.materialCode = code12;

                component.width_tuQiang = width_dieShuiKou + thickness_bianQiang * 2;

                component.length_qiangDing = width_tuQiangB;

                component.high_qiang = high_tuQiangB;

                component.high_qiangWaiZhi = high_tuQiangWaiZhiB;

                component.length_waiZhi = length_tuQiangWaiZhiB;

                component.ratio_tuQiang1 = ratio_tuQiang1;

                component.ratio_tuQiang2 = ratio_tuQiang2;

                // x = 3 + 6 + 6i gives 9 and 15. y = -10(i + 1) - 1.1 - 0.3 gives -11.4 and -21.4,
                // which puts the wall below the slab of pool i.
                component.Generate(new Vector3(length_jingKou + lengthXiaoLiChi + lengthXiaoLiChi * i, -high_dieCha * (i + 1) - high_tuQiangB - thickness_chiDiBan, -width_dieShuiKou / 2 - thickness_bianQiang));

                length_tuQiangB = component.length_qiangDi;

                //添加数据

                MaterialObject materialObj1 = new MaterialObject();

                MaterialObject materialObj2 = new MaterialObject();

                materialObj1.name = materialObj2.name = component.name;

                materialObj1.mat = materialObj2.mat = mat12;

                LstMaterials.Add(materialObj1);

                LstMats.Add(materialObj2);

                lstComponents.Add(component);

            }


        }


        /// <summary>
        /// Builds one floor slab per pool, each spanning the outer width (4.6) and lengthXiaoLiChi
        /// along x.
        /// </summary>
        void SetToDiBan()

        {

            for (int i = 0; i < layer; i++)

            {

                diBan = Instantiate(liFangTiPrefabs);

                diBan.transform.SetParent(transform);

                diBan.name = "底板";

                diBan.material = diBan.mat_cache = mat5;

                diBan.materialCode = code5;

                diBan.lineNames = "长l,,厚d,";

                diBan.high = thickness_chiDiBan;

                diBan.width = width_dieShuiKou + thickness_bianQiang * 2;

                diBan.length = lengthXiaoLiChi;

                if (i == layer - 1)

                {

                    // The last slab is shortened by the end sill's top length: 6 - (1 - 0.3) =
                    // 5.3. It then runs from x = 15 to 20.3, which is exactly where
                    // SetToXiaoNengWeiKan places the end sill.
                    float bb = lengthXiaoLiChi - (length_weiKanDi - length_chiQiang2);

                    diBan.length = bb;

                }


                // The slab is lowered by its own thickness, so its top surface lies at the pool
                // level -high_dieCha × (i + 1).
                diBan.Generate(new Vector3(length_jingKou + lengthXiaoLiChi * i, -high_dieCha * (i + 1) - thickness_chiDiBan, -diBan.width / 2));

                //添加数据

                MaterialObject materialObj1 = new MaterialObject();

                MaterialObject materialObj2 = new MaterialObject();

                materialObj1.name = materialObj2.name = diBan.name;

                materialObj1.mat = materialObj2.mat = mat5;

                LstMaterials.Add(materialObj1);

                LstMats.Add(materialObj2);

                lstComponents.Add(diBan);

            }

        }



        /// <summary>
        /// Builds one sill per pool at its downstream end: x = 9, 15 and 21 with the defaults, at
        /// the pool level. The sills span only the clear width, between the walls.
        /// </summary>
        void SetToXiaoLiKan()

        {

            for (int i = 0; i < layer; i++)

            {

                WeiKanComponent component = Instantiate(weiKanPrefabs);

                component.transform.SetParent(transform);

                component.name = "消力坎";

                component.material = component.mat_cache = mat6;

                component.materialCode = code6;

                component.lineNames = "长l,,高h,坡比i";

                component.length = length_xiaoLiKan + high_xiaoLiKan * ratio_xiaoLiKan;

                component.high = high_xiaoLiKan;

                component.width = width_dieShuiKou;

                component.ratio = ratio_xiaoLiKan;

                component.Generate(new Vector3(length_jingKou + lengthXiaoLiChi * (i + 1), -high_dieCha * (i + 1), -width_dieShuiKou / 2));

                //添加数据

                MaterialObject materialObj1 = new MaterialObject();

                MaterialObject materialObj2 = new MaterialObject();

                materialObj1.name = materialObj2.name = component.name;

                materialObj1.mat = materialObj2.mat = mat6;

                LstMaterials.Add(materialObj1);

                LstMats.Add(materialObj2);

                lstComponents.Add(component);

            }

        }



        /// <summary>
        /// End sill at the foot of the outlet. Its angle reuses angle_xiaoNengH, so SetToChiQiang2
        /// must have run before it.
        /// </summary>
        void SetToXiaoNengWeiKan()

        {

            XiaonengDunComponent component = Instantiate(xiaoNengDunPrefabs);

            component.transform.SetParent(transform);

            component.name = "消能尾坎";

            component.material = component.mat_cache = mat7;

            component.materialCode = code7;

            component.width = width_dieShuiKou + thickness_bianQiang * 2;

            length_weikanDing = length_weiKanDi - length_chiQiang2;

            component.lengthDing = length_weikanDing;

            component.lengthDi = length_weiKanDi;

            component.highDing = high_weiKanJiChu;

            // 0.8 - 0.3 - 0.3 = 0.2 with the defaults.
            component.highJiChu = high_weikan - high_chiQiang2 - thickness_chuKouDiBan;

            component.angle = 90 + angle_xiaoNengH;


            // x = 24 - 3 - 0.7 = 20.3 and y = -30 - 0.4 = -30.4. z is the outer face of the wall
            // shifted 0.002 toward the centre.
            component.Generate(new Vector3(length_dieShui - length_chuKou - component.lengthDing, -high_dieCha * layer - high_weiKanJiChu, -width_dieShuiKou / 2 - thickness_bianQiang + 0.002f));

            //添加数据

            MaterialObject materialObj1 = new MaterialObject();

            MaterialObject materialObj2 = new MaterialObject();

            materialObj1.name = materialObj2.name = component.name;

            materialObj1.mat = materialObj2.mat = mat7;

            LstMaterials.Add(materialObj1);

            LstMats.Add(materialObj2);

            lstComponents.Add(component);

        }


        /// <summary>
        /// Builds two side walls per pool, one on each side, after first deriving the sloped
        /// lengths and front heights they share.
        /// </summary>
        void SetToBianQiang()

        {

            length_xiePoA = lengthXiaoLiChi - length_PingAQ - length_PingAH;

            length_xiePoB = lengthXiaoLiChi - length_PingBH;

            high_BianQiangQA = high_dieCha + high_jingKou;

            high_BianQiangQB = high_dieCha + high_BianQiangH;

            // i / 2 is integer division and gives the pool index. Even i builds on the -z side;
            // odd i builds on the +z side and is mirrored in z.
            for (int i = 0; i < layer * 2; i++)

            {

                DangQiangDieShuiComponent component = Instantiate(dangQiangPrefabs);

                component.transform.SetParent(transform);

                component.material = component.mat_cache = mat3;

                component.materialCode = code3;

                component.high_poHou = high_BianQiangH;

                component.thickness = thickness_bianQiang;

                // The first pair belongs to pool 0 and is type A, with a leading flat part and a
                // front height based on high_jingKou.
                if (i == 0 || i == 1)

                {

                    component.name = "边墙A";

                    component.lineNames = "墙厚e,高h1,高h2,长l1,长l2,长l3";

                    component.length_pingXing1 = length_PingAQ;

                    component.length_xiePo = length_xiePoA;

                    component.length_pingXing2 = length_PingAH;

                    component.high_poQian = high_BianQiangQA;

                    if (i == 0)

                    {

                        component.Generate(new Vector3(length_jingKou, -high_dieCha, -width_dieShuiKou / 2 - thickness_bianQiang));

                    }

                    else

                    {

                        component.Generate(new Vector3(length_jingKou, -high_dieCha, width_dieShuiKou / 2 + thickness_bianQiang));

                        component.transform.localScale = new Vector3(1, 1, -1);

                    }

                }

                else

                {

                    component.name = "边墙B";

                    component.lineNames = "墙厚e,高h1,高h2,长l1,长l2,长l3";

                    component.length_pingXing1 = 0;

                    component.length_xiePo = length_xiePoB;

                    component.length_pingXing2 = length_PingBH;

                    component.high_poQian = high_BianQiangQB;

                    if (i % 2 == 0)

                    {

                        // For example, i = 4 gives pool 2 with x = 3 + 12 = 15 and y = -30.
                        component.Generate(new Vector3(length_jingKou + lengthXiaoLiChi * (i / 2), -high_dieCha * ((i / 2) + 1), -width_dieShuiKou / 2 - thickness_bianQiang));

                    }

                    else

                    {

                        component.Generate(new Vector3(length_jingKou + lengthXiaoLiChi * (i / 2), -high_dieCha * ((i / 2) + 1), width_dieShuiKou / 2 + thickness_bianQiang));

                        component.transform.localScale = new Vector3(1, 1, -1);

                    }

                }



                //添加数据

                MaterialObject materialObj1 = new MaterialObject();

                MaterialObject materialObj2 = new MaterialObject();

                materialObj1.name = materialObj2.name = component.name;

                materialObj1.mat = materialObj2.mat = mat3;

                LstMaterials.Add(materialObj1);

                LstMats.Add(materialObj2);

                lstComponents.Add(component);

            }

        }


        /// <summary>
        /// Pipes are built at the first layer - 1 sills. Unlike the other parts, they set only
        /// material, not mat_cache, and are added to neither lstComponents nor the material lists.
        /// </summary>
        void SetToPaiShuiGuan()

        {
            if(distance<=0) return;
           
            for (int i = 0; i < layer - 1; i++)

            {

                ShenGuanMeiHuaComponent component = Instantiate(shenGuanPrefabs);

                component.transform.SetParent(transform);

                component.name = "排水管";

                component.material = mat8;

                component.materialCode = code8;

                // The sill length plus 0.04: 0.39 + 0.04 = 0.43 with the defaults.
                component.high = length_xiaoLiKan + high_xiaoLiKan * ratio_xiaoLiKan + 0.04f;

                component.diameter = diameter;

                component.distance = distance;

                component.startZ = distance;

                component.width_total = width_dieShuiKou;

                component.length_total = high_weikan / 2;

                // At the same x as the matching sill (9 and 15), lifted 0.02 above the pool level.
                component.Generate(new Vector3(length_jingKou + lengthXiaoLiChi * (i + 1), -high_dieCha * (i + 1) + diameter / 2 / 1000, -width_dieShuiKou / 2));

                // Rotated 90 degrees about z after Generate.
                component.transform.localRotation = Quaternion.Euler(0, 0, 90);

                // Adds up the number_shenKong of every pipe row built.
                number_guan += component.number_shenKong;

            }

        }




        #endregion

        /// <summary>

        /// 陡水生成

        /// </summary>
        public override void Generate(Vector3 uIPosition)

        {


            // Init runs first, then the three lists are emptied, so they hold only the parts of
            // this build.
            Init();

            complete = false;

            lstComponents.Clear();

            LstMaterials.Clear();

            LstMats.Clear();

            ModelType = ModelType.BUILD;

            // 6 × 3 + 3 + 3 = 24 with the defaults.
            length_dieShui = lengthXiaoLiChi * layer + length_chuKou + length_jingKou;

            // Falls back to the whole drop when layer is 0, which keeps the division from hitting
            // zero; otherwise it is 30 / 3 = 10.
            high_dieCha = high_dieShui;

            if (layer != 0)

            {

                high_dieCha = high_dieShui / layer;

            }


            // 2 - (0.8 - 0.4) = 1.6 with the defaults. It must be computed before the outlet check
            // below.
            high_chuKou = high_BianQiangH - (high_weikan - high_weiKanJiChu);


            #region 建底生成

            // Both flags start true each build and are cleared only by the checks that follow, so
            // a previous build's result never carries over.
            isJingKouDuan = isChuKouDuan= true;

            if (length_jingKou == 0 || width_jingKou == 0 || high_jingKou == 0 || thickness_jingKouDiBan == 0 ||

                thickness_jingKouBianQiang == 0)

            {

                isJingKouDuan = false;

            }


            if (length_chuKou == 0 || width_chuKou == 0 || high_chuKou <= 0 || thickness_chuKouDiBan == 0 ||

                      thickness_chuKouBianQiang == 0)

            {

                isChuKouDuan = false;

            }


            SetToJingKouJianBianDuan();

            SetToChuKouJianBianDuan();


            // SetToChiQiang1 and SetToTuQiangA each compute angle_xiaoNengQ from the inlet
            // dimensions.
            SetToChiQiang1();


            // Must run before SetToChiQiang3 and SetToXiaoNengWeiKan, which read the
            // angle_xiaoNengH it writes.
            SetToChiQiang2();


            SetToChiQiang3();


            SetToTuQiangA();


            SetToTuQiangB();

            // Leaves diBan pointing at the last slab, which LateUpdate checks.
            SetToDiBan();

            SetToXiaoLiKan();

            SetToXiaoNengWeiKan();

            SetToBianQiang();

            SetToPaiShuiGuan();


            #endregion



            // Set only after every builder has returned.
            complete = true;

            cameraDistance = 70f;
            #region 标注绘制
            // Dimension lines: total length above the model, total drop at x = 24, one step drop
            // at x = 3, the opening width across z at x = 3, a pool length between x = 9 and 15 at
            // level -20, and the elevation marker.
            CreateLineObject(DrawlineStyleEnum.slopeLine, new Vector3(0, 0, 0), new Vector3(length_dieShui, 0, 0), new Vector3(0, 1, 0), "总长:" + length_dieShui + "m");

            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length_dieShui, 0, 0), new Vector3(length_dieShui, -high_dieShui, 0), new Vector3(1, 0, 0), "总跌差H:" + high_dieShui + "m");

            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length_jingKou, 0, 0), new Vector3(length_jingKou, -high_dieCha, 0), new Vector3(1, 0, 0), "跌差:" + high_dieCha + "m");

            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length_jingKou, 0, -width_dieShuiKou / 2), new Vector3(length_jingKou, 0, width_dieShuiKou / 2), new Vector3(0, high_dieCha + 1, 0), "跌水口宽B:" + width_dieShuiKou + "m");

            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length_jingKou + lengthXiaoLiChi, -high_dieCha * 2, 0), new Vector3(length_jingKou + lengthXiaoLiChi * 2, -high_dieCha * 2, 0), new Vector3(0, high_dieCha, 0), "消力池长LK:" + lengthXiaoLiChi + "m");

            CreateLineObject(DrawlineStyleEnum.altitudeLine, new Vector3(-1, 0, 0), new Vector3(0, 1, 0), new Vector3(0, 0, 0), "▽" + designElevation + "");
            #endregion
            // Runs last, after every part and annotation has been created under this object.
            SetToPositionRotation(uIPosition);




        }



        /// <summary>
        /// Does nothing until Generate has finished and diBan is set, then calls DestroyModelLine
        /// every frame while the main camera has a ModelCamera.
        /// </summary>
        private void LateUpdate()

        {
            if (complete == false || diBan == null) return;
            // When the main camera has no ModelCamera, it logs a message and leaves the lines in
            // place.
            if (Camera.main.GetComponent<ModelCamera>() == null)
            {
                Debug.Log("主摄像头未找到");
                return;
            }
            DestroyModelLine();

        }

    }
}
