/*
 * Builds a 3D model of a gallery-type water intake from editable dimensions, then exports it as
 * DXF drawings. Generate derives shared positions and calls the SetTo… builders in a fixed order:
 * the slab-top height positionY_dingBan and the gallery x-coordinates centerXL, centerXM and
 * centerXR. Each builder instantiates a component prefab, fills in its sizes and material record,
 * and appends it to the inherited lstComponents, LstMaterials and LstMats lists. Several builders
 * read fields that earlier builders write, so the call order cannot be changed freely. GenerateDxf
 * reads points back from the stored component references through dxf_matrix to draw one plan sheet
 * and five section sheets. LateUpdate switches the wall material by camera distance once building
 * is complete.
 */
using Bim;
using Bim.Component;
using netDxf;
using netDxf.Blocks;
using netDxf.Entities;
using netDxf.Tables;
using netDxf.Units;
using System.Collections.Generic;
using System.Linq;
using Vectrosity;
using UnityEngine;
using UnityEngine.UI;

namespace Bim.Model
{
    /// <summary>
    /// 结水廊道模型
    /// </summary>
    public class JieShuiLangDaoModel : BaseModel
    {
        #region 参数设置
        /// <summary>
        /// 廊道长
        /// </summary>
        [Header("廊道长L"),Range(0, 255f)]
        public float length_langDao = 20;
        /// <summary>
        /// 廊道宽
        /// </summary>
        [Header("廊道宽B"), Range(0, 255f)]
        public float width_langDao = 1.3f;
        /// <summary>
        /// 廊道高
        /// </summary>
        [Header("廊道高H"), Range(0, 255f)]
        public float high_langDao = 1.8f;
        /// <summary>
        /// 廊道厚度
        /// </summary>
        [Header("廊道厚度e1"), Range(0, 255f)]
        public float thickness_langDao = 0.2f;
        /// <summary>
        /// 开挖边坡坡比
        /// </summary>
        [Header("开挖边坡i"), Range(0, 10f)]
        public float ratio_kaiWa = 0.75f;
        /// <summary>
        /// 左墙长
        /// </summary>
        [Header("左墙长"), Range(0, 255f)]
        public float length_dangQiangL = 10f;
        /// <summary>
        /// 右墙长
        /// </summary>
        [Header("右墙长"), Range(0, 255f)]
        public float length_dangQiangR = 9f;
        /// <summary>
        /// 左墙夹角
        /// </summary>
        [Header("挡墙左夹角"), Range(90, 180f)]
        public float angle_dangQiangR = 90f;
        /// <summary>
        /// 右墙夹角
        /// </summary>
        [Header("挡墙右夹角"), Range(90, 180f)]
        public float angle_dangQiangL = 90f;
        /// <summary>
        /// 挡墙高
        /// </summary>
        [Header("挡墙高"), Range(0, 180f)]
        public float high_dangQiang = 4.7f;
        /// <summary>
        /// 基础高
        /// </summary>
        [Header("基础高"), Range(0, 180f)]
        public float high_dangQiangJiChu = 0.5f;
        /// <summary>
        /// 墙顶宽
        /// </summary>
        [Header("墙顶宽"), Range(0, 180f)]
        public float width_dangQiangDing = 0.2f;
        /// <summary>
        /// 刃脚高
        /// </summary>
        [Header("刃脚高"), Range(0, 10f)]
        public float high_renJiao = 0.2f;
        /// <summary>
        /// 刃脚宽
        /// </summary>
        [Header("刃脚宽"), Range(0, 10f)]
        public float width_renJiao = 0.2f;
        /// <summary>
        /// 滤水管长
        /// </summary>
        private float length_lv = 10f;
        /// <summary>
        /// 滤水管直径
        /// </summary>
        private float diameter_lv = 315f;
        /// <summary>
        /// 渗管根数
        /// </summary>
        private float number_shenGuan = 3f;
        /// <summary>
        /// 渗孔孔径
        /// </summary>
        private float diameter_shenKong = 50;
        /// <summary>
        /// 渗孔孔距
        /// </summary>
        private float distance_shenKong = 0.2f;
        /// <summary>
        /// 干砌石层厚
        /// </summary>
        private float thickness_ganQiShi = 0.3f;
        /// <summary>
        /// 滤料层厚
        /// </summary>
        private float thickness_lvLiao = 0.4f;
        /// <summary>
        /// 滤料层比例
        /// </summary>
        private float ratio_lvliao = 1f;
        /// <summary>
        /// 垫层厚
        /// </summary>
        private float thickness_dianCeng = 0.15f;
        /// <summary>
        /// 垫层边距
        /// </summary>
        private float edge_dianCeng = 0.1f;
        /// <summary>
        /// 卵石层顶宽
        /// </summary>
        private float width_luanShiDing = 2.1f;
        /// <summary>
        /// 拉杆间距
        /// </summary>
        private float distance_laGan = 2f;
        /// <summary>
        /// 拉杆宽
        /// </summary>
        private float width_laGan = 0.2f;
        /// <summary>
        /// 顶板长
        /// </summary>
        private float length_dingBan = 0.5f;
        /// <summary>
        /// 顶板厚
        /// </summary>
        private float thickness_dingBan = 0.15f;
        /// <summary>
        /// 进人孔宽
        /// </summary>
        private float width_kong = 0.8f;
        /// <summary>
        /// 进人孔长
        /// </summary>
        private float length_kong = 1.5f;
        /// <summary>
        /// 超高高
        /// </summary>
        private float high_chaoGao = 1.5f;
        /// <summary>
        /// 沉砂池深
        /// </summary>
        private float high_chenShaChi = 1f;
        /// <summary>
        /// 伸缩缝 间距
        /// </summary>
        private float distance_shenSuoFeng = 10f;
        /// <summary>
        /// 通风管是数量
        /// </summary>
        private float number_tongFeng = 2f;
        /// <summary>
        /// 通风管径
        /// </summary>
        private float diameter_tongFeng = 200f;
        /// <summary>
        /// 溢水管直径
        /// </summary>
        private float diameter_yi = 80;
        /// <summary>
        /// 冲砂管直径
        /// </summary>
        private float diameter_chong = 80;
        /// <summary>
        /// 出水管直径
        /// </summary>
        private float diameter_chu = 40;
        /// <summary>
        /// PE出水管直径
        /// </summary>
        private float diameterPE_chu = 40;
        /// <summary>
        /// PE溢水管直径
        /// </summary>
        private float diameterPE_yi = 75;
        /// <summary>
        /// PE冲砂管直径
        /// </summary>
        private float diameterPE_chong = 75;
        /// <summary>
        /// 溢水管长
        /// </summary>
        private float length_yi = 1f;
        /// <summary>
        /// 出水管长
        /// </summary>
        private float length_chu = 1f;
        /// <summary>
        /// 冲砂管长
        /// </summary>
        private float length_chong = 1f;
        /// <summary>
        /// PE溢水管长
        /// </summary>
        private float lengthPE_yi = 1f;
        /// <summary>
        /// PE冲砂管长
        /// </summary>
        private float lengthPE_chong = 1f;
        /// <summary>
        /// 水管长
        /// </summary>
        private float length_shuiGuan = 3f;
        /// <summary>
        /// 闸阀间距
        /// </summary>
        private float distance_zhaFa = 1f;
        #endregion

        #region 尺寸标注参数
        private Vector3 dimDingBanLeft;
        #endregion

        #region 计算变量
        public float diJiYingLi;
        /// <summary>
        /// Middle wall length. Generate sets it equal to length_langDao. The wall, the three filter
        /// layers, the riprap, the cushion and the middle expansion joints all take it as their
        /// length along the gallery.
        /// </summary>
        private float length_dangQiangM;
        private float width_dangQiangDi;
        /// <summary>
        /// Running total of filter pipe length. SetToLvGuan adds length_lv once for each pipe it
        /// creates.
        /// </summary>
        private float length_lvTotal;
        /// <summary>
        /// SetToChiBi writes this once per inlet-hole strip. Within each strip the second
        /// assignment replaces the first, so the value left at the end comes from the last strip.
        /// </summary>
        private float length_shenKongTotal;
        private float high_lvLiao;
        /// <summary>
        /// Face angle of the filter layers in degrees, set in SetToLvLiao. It is 90 when
        /// ratio_lvliao is 0; otherwise it is 90 plus the arctangent of 1/ratio_lvliao.
        /// </summary>
        private float angle_lvLiao;
        private float length_gaiBan;
        private float width_dianCeng;
        private float length_dianCeng;
        private float high_luanShi;
        private float width_liShiDing;
        private float high_liShi;
        /// <summary>
        /// Top width of the outermost (sand-gravel) filter layer. SetToDianCeng adds it into the
        /// cushion width, so SetToLvLiao must run first.
        /// </summary>
        private float width_shaLiShiDing;
        private float high_shaLiShi;
        /// <summary>
        /// Riprap width, equal to width_dianCeng plus high_dangQiang. It is set in SetToGanQiShi
        /// and used by the section sheets for titles and dimension text.
        /// </summary>
        private float width_ganQiShi;
        private float high_ganQiShi;
        /// <summary>
        /// Fractional tie-rod count from SetToLaGan. It is truncated to an int when handed to the
        /// component, so 8.4 with the defaults gives 8 rods.
        /// </summary>
        private float number_laGan;
        private float width_dingBan;
        /// <summary>
        /// Fractional slab count from SetToDingBan, e.g. 18.8 / 0.5 = 37.6. The whole part gives
        /// full slabs, and the fraction sizes one trailing short slab.
        /// </summary>
        private float number_dingBan;
        /// <summary>
        /// Height of the slab top relative to the model origin, set at the start of Generate. Vent
        /// pipes, slabs, tie rods, ladder, overflow pipe and filter pipes are all placed from it.
        /// </summary>
        private float positionY_dingBan;
        private float width_diBan;
        /// <summary>
        /// Manhole height above the gallery roof: high_chaoGao + high_dangQiang - high_langDao -
        /// thickness_langDao. SetToTongFengGuan computes it, and SetToJingRenKong and SetToTaBu
        /// read it afterwards.
        /// </summary>
        private float high_kong;
        private float high_tongFeng;
        /// <summary>
        /// Spacing between vent pipes along the gallery, computed in SetToTongFengGuan. The 1-1
        /// section reuses it to place the pipe symbols.
        /// </summary>
        private float distance_tongFeng;
        /// <summary>
        /// Index of the wall in LstMats, taken right after the wall is added. Every earlier builder
        /// that adds to these lists adds one entry to LstMats and one to lstComponents together.
        /// The same index therefore also finds the wall in lstComponents, which is how LateUpdate
        /// uses it.
        /// </summary>
        private int touMingId;
        /// <summary>
        /// LateUpdate state. It becomes true after the first frame spent outside component display
        /// mode. It is cleared when the wall is restored on returning to that mode.
        /// </summary>
        private bool matIsChangeFlag;
        /// <summary>
        /// x-coordinates along the gallery. centerXR is the manhole-side end (half the manhole
        /// width plus one wall), centerXL lies length_langDao further left, and centerXM is halfway
        /// between them. With the defaults these are 0.6, -19.4 and -9.4.
        /// </summary>
        private float centerXL;
        private float centerXR;
        private float centerXM;
        /// <summary>
        /// Set true when any wall leg is longer than distance_shenSuoFeng. SetToShenSuoFeng then
        /// fixes the joint and waterstop quantities.
        /// </summary>
        private bool shenSuoFengIsUse;
        private bool zhiShuiDaiIsUse;
        private float number_shenSuoFeng;
        private float number_zhiShuiDai;
        /// <summary>
        /// Heights of the overflow, outlet and flushing pipe centres, computed at the start of
        /// SetToShuiGuan. Generate reuses pos_chong and pos_chu for its annotation lines and final
        /// placement.
        /// </summary>
        private float pos_yi;
        private float pos_chu;
        private float pos_chong;
        private float pos_shuiGuanX;
        #endregion
       
        #region 固定变量
        #region 材料
        /// <summary>
        /// Unity materials assigned in the Inspector. Most builders read .name from their material,
        /// so an unassigned material stops Generate when it reaches that builder.
        /// </summary>
        [Header("顶板")]
        public Material dingBanMat;
        [Header("池壁")]
        public Material chiBiMat;
        [Header("拉杆")]
        public Material laGanMat;
        [Header("垫层")]
        public Material dianCengMat;
        [Header("挡墙")]
        public Material dangQiangMat;
        [Header("底板")]
        public Material diBanMat;
        [Header("进人孔")]
        public Material jinRenKongMat;
        [Header("沉沙池")]
        public Material chengShaChiMat;
        [Header("卵石")]
        public Material luanShiMat;
        [Header("砾石")]
        public Material liShiMat;
        [Header("砂砾石")]
        public Material shaLiShiMat;
        [Header("干砌石")]
        public Material ganQiShiMat;
        [Header("伸缩缝")]
        public Material liQingMat;
        [Header("透明")]
        public Material touMingMat;
        [Header("钢筋")]
        public Material gangJingMat;
        [Header("钢管")]
        public Material gangGuanMat;
        [Header("PE")]
        public Material PEMat;
        [Header("PVC")]
        public Material PVCMat;

        /// <summary>
        /// Lookup keys. Those read in this class go to
        /// CommonUtils.materialsStandardFactory.GetComponentMats or GetMatConditions, which fill in
        /// the code, name and condition fields for pipes and fittings.
        /// </summary>
        public string gangTiMat;
        public string tongFengGuanMat;
        public string yiShuiGuanMat;
        public string chuShuiGuanMat;
        public string chongShaGuanMat;
        public string yiShuiGuanPEMat;
        public string chongShaGuanPEMat;
        public string chuShuiTaoGuanMat;
        public string chongShaTaoGuanMat;
        public string yiShuiTaoGuanMat;
        public string jinShuiKongMat;
        public string lvShuiGuanMat;
        public string shenSuoFengMat;
        public string yiShuiJieTouMat;
        public string gongShuiJieTouMat;
        public string chongShaJieTouMat;
        public string zhaFaMat;
        public string wanTouMat;
        public string sanTongMat;

        /// <summary>
        /// Connection-type strings. Each is sent as the second lookup argument, next to the pipe
        /// diameter, when a pipe's code and name are fetched.
        /// </summary>
        public string jinShuiKongConnect;
        public string yiShuiGuanConnect;
        public string chuShuiGuanConnect;
        public string chongShaGuanConnect;
        public string lvShuiGuanConnect;
        public string shenKongConnect;
        public string yiShuiGuanPEConnect;
        public string chongShaGuanPEConnect;
        #endregion
        #region 材料 防冻 耐久性
        private string gangTiName = "铝合金爬梯";
        /// <summary>
        /// Impermeability (W) and freeze (F) grade strings. Each builder copies them into its
        /// component's MaterialsObj.Impervious and MaterialsObj.Freezing.
        /// </summary>
        private string dingBanW;
        private string chiBiW;
        private string laGanW;
        private string dianCengW;
        private string diBanW;
        private string jinRenKongW;
        private string chengShaChiW;
        private string dangQiangW;
        private string dingBanF;
        private string chiBiF;
        private string laGanF;
        private string dianCengF;
        private string diBanF;
        private string jinRenKongF;
        private string chengShaChiF;
        private string dangQiangF;

        /// <summary>
        /// Condition text that GetMatConditions returns while building. For pipe items, the public
        /// …Conditions strings are the second argument passed to it.
        /// </summary>
        public string dingBanCond;
        public string chiBiCond;
        public string laGanCond;
        public string dianCengCond;
        public string diBanCond;
        public string jinRenKongCond;
        public string chengShaChiCond;
        public string dangQiangCond;
        public string jinShuiKongCond;
        public string yiShuiGuanCond;
        public string chuShuiGuanCond;
        public string chongShaGuanCond;
        public string lvShuiGuanCond;
        public string shenKongCond;
        public string yiShuiGuanPECond;
        public string chongShaGuanPECond;
        public string jinShuiKongConditions;
        public string yiShuiGuanConditions;
        public string chuShuiGuanConditions;
        public string chongShaGuanConditions;
        public string lvShuiGuanConditions;
        public string shenKongConditions;
        public string yiShuiGuanPEConditions;
        public string chongShaGuanPEConditions;
        #endregion

        #region 名称
        /// <summary>
        /// Catalogue descriptions taken from the detail field of GetComponentMats results during
        /// building.
        /// </summary>
        private string jinShuiKongName;
        private string yiShuiGuanName;
        private string chuShuiGuanName;
        private string chongShaGuanName;
        private string tongFengGuanName = "通风管DN100";
        private string chuShuiTaoGuanName;
        private string chongShaTaoGuanName;
        private string yiShuiTaoGuanName;
        private string lvShuiGuanName;
        private string yiShuiJieTouName;
        private string gongShuiJieTouName;
        private string chongShaJieTouName;
        private string yiShuiGuanPEName;
        private string chongShaGuanPEName;
        private string zhaFaName;
        private string wanTouName;
        private string sanTongName;
        #endregion
        #region 编码
        /// <summary>
        /// Catalogue codes taken from the code field of the same lookups that fill the names above.
        /// </summary>
        private string chuShuiGuanCode;
        private string jinShuiKongCode;
        private string yiShuiGuanCode;
        private string chongShaGuanCode;
        private string yiShuiJieTouCode;
        private string gongShuiJieTouCode;
        private string chongShaJieTouCode;
        private string gongShuiGuanPECode;
        private string chongShaGuanPECode;
        private string yiShuiGuanPECode;
        private string chuShuiTaoGuanCode;
        private string chongShaTaoGuanCode;
        private string yiShuiTaoGuanCode;
        private string shenKongCode;
        private string lvShuiGuanCode;
        private string zhaFaCode;
        private string wanTouCode;
        private string sanTongCode;

        #region 工程量见费用
        /// <summary>
        /// Fixed item code strings for excavation, backfill and related work, paired with the
        /// volume fields below.
        /// </summary>
        private string jingAnZhiZuoCode = "40358";
        private string renGongKaiWaCode = "10003";
        private string huiTianCode = "10891";
        private string jiXieKaiWa4Code = "10088";
        private string jiXieKaiWa3Code = "10087";
        private string hangJiCode = "10885";

        /// <summary>
        /// Work quantities. Of these, only volume_hangJi is assigned in this class, in
        /// SetToChenShaChi.
        /// </summary>
        public float volume_renGongKaiWa;
        public float volume_huiTian;
        public float volume_jiXie3;
        public float volume_jiXie4;
        public float volume_hangJi;
        #endregion
        /// <summary>
        /// Fixed material codes handed to components through MaterialsObj.Code and materialCode.
        /// dangQiangCode starts empty and SetToDangQiang chooses it by wall height.
        /// </summary>
        private string dingBanCode = "40295";
        private string chiBiCode = "40294";
        private string laGanCode = "40303";
        private string dianCengCode = "40298";
        private string dangQiangCode = "";
        private string diBanCode = "40289";
        private string jinRenKongCode = "40294";
        private string chengShaChiCode = "40294";
        private string luanShiCode = "30016";
        private string lvLiaoCengCode = "30005";
        private string ganQiShiCode = "30009";
        private string liQingCode = "40349";
        private string zhiShuiDaiCode = "40324";

        private string tongFengGuanCode = "TFG0001";
        private string gangTiCode = "PT0001";
        #endregion
        #region 组件预制体
        /// <summary>
        /// Component prefabs assigned in the Inspector. Each SetTo… method instantiates the one it
        /// needs and parents it under this model or under another component.
        /// </summary>
        public DangQiangLangDaoComponent dangQaingPrefabs;
        public DangQiangLangDaoComponent chiBiPrefabs;
        public JinRenKongLangDaoComponent jinRenKongPrefabs;
        public HuiXingTiComponent huiXingTiPrefabs;
        public TaBuComponent taBuPrefabs;
        public TongFengGuanComponent tongFengGuanPrefabs;
        public ShuiGuanComponent shuiGuanPrefabs;
        public LiFangTiComponent LiFangTiPrefabs;
        public LaGanComponent laGanPrefabs;
        public LvLiaoLangDaoComponent lvLiaoPrefabs;
        public DianCengLangDaoComponent dianCengPrefabs;
        public ShenGuanMeiHuaComponent shenGuanPrefabs;
        public FangShuiTaoGuanComponent taoGuanPrefabs;
        public LangDaoShenSuoFengComponet shenSuoFengPrefabs;
        public JieTouComponent jieTouPrefabs;
        public ZhaFaJieZhiComponent zhaFaPrefabs;
        public WanTouComponent wanTouPrefabs;
        public WanGuanComponent wanGuanPrefabs;
        public SanTongComponent sanTongPrefabs;
        #endregion
        #region 组件对象
        /// <summary>
        /// Vent pipes created by SetToTongFengGuan go here instead of into lstComponents. Generate
        /// does not clear this list.
        /// </summary>
        private List<TongFengGuanComponent> tongFengGuanComponentList = new List<TongFengGuanComponent>();
        /// <summary>
        /// The wall instance built by SetToDangQiang. LateUpdate does nothing while it is null.
        /// SetToShenSuoFeng copies its heights and widths into the joints, so the wall must be
        /// built before the joints.
        /// </summary>
        public DangQiangLangDaoComponent dangQiang;
        /// <summary>
        ///  右偏移
        /// </summary>
        private float off_lvLiaoL;
        /// <summary>
        /// 左偏移
        /// </summary>
        private float off_lvLiaoR;
        /// <summary>
        /// False while Generate is building and true once all builders have run. LateUpdate checks
        /// it before touching components.
        /// </summary>
        private bool complete = false;
        /// <summary>
        /// 池壁
        /// </summary>
        private DangQiangLangDaoComponent chiBiComponent;
        /// <summary>
        /// 垫层
        /// </summary>
        private DianCengLangDaoComponent dianCengComponent;
        /// <summary>
        /// 沉砂池
        /// </summary>
        private HuiXingTiComponent chenShaChiComponent;
        /// <summary>
        /// 进人孔
        /// </summary>
        public JinRenKongLangDaoComponent jinRenKongComponent;
        /// <summary>
        /// 干砌石
        /// </summary>
        private DianCengLangDaoComponent ganQiShiComponent;
        /// <summary>
        /// 冲砂管
        /// </summary>
        private ShuiGuanComponent peChongShaGuanComponent;
        /// <summary>
        /// 拉杆
        /// </summary>
        private LaGanComponent laGanComponent;
        /// <summary>
        /// 底板
        /// </summary>
        private LiFangTiComponent diBanComponent;
        /// <summary>
        /// 卵石层
        /// </summary>
        private LvLiaoLangDaoComponent luanShiComponent;
        /// <summary>
        /// 砾石层
        /// </summary>
        private LvLiaoLangDaoComponent lishiComponent;
        /// <summary>
        /// 砂砾石层
        /// </summary>
        private LvLiaoLangDaoComponent shaLishiComponent;
        #endregion
        #endregion
        #region DXF图纸
        /// <summary>
        /// Sets the coordinate matrix first, because every GetWorldPos call on the sheets below
        /// converts through dxf_matrix. Each sheet opens its own DxfDocument by title and reads
        /// component references that Generate stored, so Generate must already have run.
        /// </summary>
        protected override void GenerateDxf()
        {
            //绘制坐标系
            SetToCoordinateMatrix();
            SetToFuShiTu();
            SetSection1();
            SetSection2();
            SetSection3();
            SetSection4();
            SetSection5();
        }
        /// <summary>
        /// 盖板滤孔大样
        /// </summary>
        private void SetSection5()
        {
            // Detail sheet of the cover slab, drawn as a plan with its seepage hole grid plus a
            // cross-section through the slab and wall tops.
            DxfDocument dxf = GetDxfDocument("盖板滤孔大样");
            string layerName = "标题";

            // Full slab width across both walls: 1.3 + 2 × 0.2 = 1.7 with the defaults. The title
            // is centred over it.
            float length = width_langDao + thickness_langDao * 2;
            //创建标题
            Vec2 titlePoint = ganQiShiComponent.GetWorldPos(1, dxf_matrix, DxfModel.DxfViewType.Side) + new Vec2(length / 2f, 0);
            dxf.AddEntity(GetDxfTitle(titlePoint + new Vec2(-length / 2f, 1), "盖板滤孔大样", "1：20", layerName, 2, 0.3, 0.2, 0.1, 0.1));
            //盖板俯视面
            List<Vec2> vec2s = new List<Vec2>();
            // Plan rectangle corners in order: right-top, left-top, left-bottom, right-bottom. Its
            // depth is one slab length, length_dingBan.
            vec2s.Add(titlePoint);
            vec2s.Add(titlePoint + new Vec2(-width_langDao - thickness_langDao * 2, 0));
            vec2s.Add(vec2s[1] + new Vec2(0, -length_dingBan));
            vec2s.Add(titlePoint + new Vec2(0, -length_dingBan));
            dxf.AddEntity(GetDxfFace("盖板俯视", true, vec2s.ToArray()));
            // Two lines inset by one wall thickness from each end. They mark where the slab bears
            // on the walls.
            dxf.AddEntity(GetDxfLine(vec2s[0] + new Vec2(-thickness_langDao, 0), vec2s[3] + new Vec2(-thickness_langDao, 0), "盖板俯视"));
            dxf.AddEntity(GetDxfLine(vec2s[1] + new Vec2(thickness_langDao, 0), vec2s[2] + new Vec2(thickness_langDao, 0), "盖板俯视"));

            //渗孔
            int numberRow = (int)(width_langDao / distance_shenKong) - 1;
            // Hole grid counts take the whole number of spacings that fit, minus one. With the
            // defaults, 1.3 / 0.2 = 6.5 gives 5 rows across the width, and 0.5 / 0.2 = 2.5 gives 1
            // hole per row along the slab.
            int numberLine = (int)(length_dingBan / distance_shenKong) - 1;
            // Margins that centre the grid. Here (0.5 - 0) / 2 = 0.25 along the slab and (1.3 - 4
            // × 0.2) / 2 = 0.25 across it.
            float offLine = (length_dingBan - (numberLine - 1) * distance_shenKong) / 2f;
            float offRow = (width_langDao - (numberRow - 1) * distance_shenKong) / 2f;
            // Only the odd rows use this, and only when the margin along the slab is no larger
            // than one spacing.
            float r = diameter_shenKong / 2000 + distance_shenKong;

            // Centre of the first hole: start at the inner face of the left wall, then step in by
            // the two margins.
            Vec2 pos = vec2s[1] + new Vec2(thickness_langDao + offRow, -offLine);
            for (int row = 0; row < numberRow; row++)
            {
                // Even rows hold numberLine holes, one spacing apart, moving down from pos.
                if (row % 2 == 0)
                {
                    for (int col = 0; col < numberLine; col++)
                    {
                        dxf.AddEntity(GetDxfCircle(pos + new Vec2((row) * distance_shenKong, -(col) * distance_shenKong), diameter_shenKong / 2000, "滤孔"));
                    }
                }
                // Odd rows are staggered. With the defaults the 0.25 margin exceeds the 0.2
                // spacing, so each odd row gets numberLine + 1 = 2 holes, starting half a spacing
                // (0.1) above pos. With a tighter margin it gets numberLine - 1 holes, shifted by
                // -r/2.
                if (row % 2 == 1)
                {
                    int len = 0;
                    float off = 0;
                    if (offLine > distance_shenKong)
                    {
                        len = numberLine + 1;
                        off = distance_shenKong / 2f;
                    }
                    else
                    {
                        len = numberLine - 1;
                        off = -r / 2f;
                    }
                    for (int col = 0; col < len; col++)
                    {
                        dxf.AddEntity(GetDxfCircle(pos + new Vec2((row) * distance_shenKong, off - (col) * distance_shenKong), diameter_shenKong / 2000, "滤孔"));
                    }
                }
            }
            #region 盖板侧视
            // Cross-section of the slab, drawn 2 units below the plan and hatched as concrete.
            List<Vec2> points = new List<Vec2>();
            points.Add(titlePoint + new Vec2(0, -2));
            points.Add(titlePoint + new Vec2(-width_langDao - thickness_langDao * 2, -2));
            points.Add(points[1] + new Vec2(0, -thickness_dingBan));
            points.Add(points[0] + new Vec2(0, -thickness_dingBan));
            dxf.AddEntity(GetDxfHatch("acadiso", "SACNCR", 0, 0.05, "盖板侧视", new object[] { GetDxfFace("盖板侧视", true, points.ToArray()) }));

            // Outline of the left wall top under the slab: a 0.5-deep stub with a small notch at
            // its foot, one wall thickness wide.
            List<Vec2> enterVecutList = new List<Vec2>();
            enterVecutList.Add(points[2]);
            enterVecutList.Add(enterVecutList[0] + new Vec2(0, -0.5));
            enterVecutList.Add(enterVecutList[1] + new Vec2(thickness_langDao / 2f, 0.1f));
            enterVecutList.Add(enterVecutList[1] + new Vec2(thickness_langDao, 0));
            enterVecutList.Add(enterVecutList[0] + new Vec2(thickness_langDao, 0));
            dxf.AddEntity(GetDxfHatch("acadiso", "SACNCR", 0, 0.05, "盖板侧视", new object[] { GetDxfFace("盖板侧视", true, enterVecutList.ToArray()) }));

            // Mirror image of the left stub for the right wall, built from the slab's right-hand
            // corner.
            List<Vec2> enterVec3List = new List<Vec2>();
            enterVec3List.Add(points[3]);
            enterVec3List.Add(enterVec3List[0] + new Vec2(0, -0.5));
            enterVec3List.Add(enterVec3List[1] + new Vec2(-thickness_langDao / 2f, 0.1f));
            enterVec3List.Add(enterVec3List[1] + new Vec2(-thickness_langDao, 0));
            enterVec3List.Add(enterVec3List[0] + new Vec2(-thickness_langDao, 0));
            dxf.AddEntity(GetDxfHatch("acadiso", "SACNCR", 0, 0.05, "盖板侧视", new object[] { GetDxfFace("盖板侧视", true, enterVec3List.ToArray()) }));
            #endregion
            //渗水管
            int num = (int)(width_langDao / distance_shenKong);
            float wid = diameter_shenKong / 1000f;
            // Pipe stubs through the slab section, one per spacing step. num is 1.3 / 0.2
            // truncated to 6, so the loop draws 5 stubs.
            for (int i = 0; i < num - 1; i++)
            {
                dxf.AddEntity(GetDxfStandardShuiGuan(enterVecutList[4] + new Vec2((i + 1) * distance_shenKong, thickness_dingBan / 2f), wid, thickness_dingBan, "渗管", 0));
            }

            #region 标注
            // Dimension text is left empty and passed through SetDimensionAutoValue. The
            // dimensions mark slab width, wall bearings, slab depth and hole spacing.
            string layerName1 = "标注";
            //顶板
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec2s[0], vec2s[1], 0.2, 0, "", layerName1,true,true), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec2s[3], vec2s[3] + new Vec2(-thickness_langDao, 0), 0.2, 180, "", layerName1, true, true), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec2s[2], vec2s[2] + new Vec2(thickness_langDao, 0), 0.2, 180, "", layerName1, true, true), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec2s[0], vec2s[3], 0.2, -90, "", layerName1, true, true), 0));

            //渗孔孔距
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(pos, pos + new Vec2(distance_shenKong,0),0.2,0, "",layerName1,true, true), 0));
            // Slab width dimension repeated on the cross-section, which sits 2 units lower.
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec2s[0] + new Vec2(0, -2), vec2s[1] + new Vec2(0, -2), 0.2, 0, "", layerName1,true,true), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(enterVecutList[1], enterVecutList[3], 0.2, 180, "", layerName1, true, true), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(enterVec3List[1], enterVec3List[3], 0.2, 180, "", layerName1, true, true), 0));
            #endregion
        }
        /// <summary>
        /// 4-4剖面图
        /// </summary>
        private void SetSection4()
        {
            // Cross-section 4-4 of the retaining wall, with ground-line symbols, backfill labels
            // and wall dimensions.
            DxfDocument dxf = GetDxfDocument("4-4剖面图");
            string layerName = "标题";
            // Same riprap anchor as the other sections. The title is centred over the wall top
            // width.
            Vec2 titlePoint = ganQiShiComponent.GetWorldPos(1, dxf_matrix, DxfModel.DxfViewType.Side);

            dxf.AddEntity(GetDxfTitle(titlePoint + new Vec2(-width_dangQiangDing / 2f, 1), "4-4剖面图", "1：50", layerName, 2, 0.3, 0.2, 0.1, 0.1));

            List<Vec2> vec2s = new List<Vec2>();
            // Wall outline, in order: top width, then down the face to the lining at chiBi points
            // 99 and 100, then across the base of width_dangQiangDi. The base height comes next,
            // and the toe is cut diagonally.
            vec2s.Add(titlePoint + new Vec2(width_dangQiangDing + 0, 0));
            vec2s.Add(titlePoint);
            //挡墙
            vec2s.Add(chiBiComponent.GetWorldPos(99, dxf_matrix, DxfModel.DxfViewType.Side) + new Vec2(thickness_langDao, 0));
            vec2s.Add(chiBiComponent.GetWorldPos(99, dxf_matrix, DxfModel.DxfViewType.Side));
            vec2s.Add(chiBiComponent.GetWorldPos(100, dxf_matrix, DxfModel.DxfViewType.Side) + new Vec2(0, -thickness_langDao));

            // width_dangQiangDi is top width + lining thickness + toe width, set in
            // SetToDangQiang: 0.2 + 0.2 + 0.2 = 0.6 with the defaults.
            vec2s.Add(vec2s[4] + new Vec2(width_dangQiangDi, 0));
            vec2s.Add(vec2s[5] + new Vec2(0, high_dangQiangJiChu));
            // The toe cut uses width_renJiao for both its horizontal and its vertical offset.
            vec2s.Add(vec2s[6] + new Vec2(-width_renJiao, width_renJiao));
            dxf.AddEntity(GetDxfHatch("acadiso", "SACNCR", 0, 0.05, "挡墙", new object[] { GetDxfFace("挡墙", true, vec2s.ToArray()) }));
            //绘制开挖线

            titlePoint = vec2s[0] + new Vec2(0.7f + high_dangQiang, 0);

            // Excavation-line leader from the wall base outwards, placed beside the wall by
            // high_dangQiang plus 0.7.
            dxf.AddEntity(GetDxfLeaderDimension(vec2s[4] + new Vec2(-4,0), vec2s[5] + new Vec2(0.5,0), titlePoint, "开挖线1：1", false, "开挖线", true));
            //绘制水平面
            double w = 0.6f;
            //绘制地面线
            Vec2 point = titlePoint + (Vec2.UnitX * w / 2);
            // The ground-line symbol block is scaled by w / block.width, so its drawn width
            // becomes 0.6 whatever its native size.
            DxfModel.BlockPrefab block = DxfUtils.LoadBlock("地面线");
            Insert ent = new Insert(block.block);
            ent.Layer = new Layer("地面线");
            ent.Position = new Vec3(point.X, point.Y, 0);
            ent.Scale = new Vec3(1, 1, 1) * w / block.width;
            dxf.AddEntity(ent);
            dxf.AddEntity(GetDxfLeaderDimension(titlePoint, titlePoint, titlePoint + new Vec2(0.2, 0), "地面线", false, "地面线"));

            //绘制地面线
            Vec2 point1 = vec2s[1] + new Vec2(-0.7f - high_dangQiang, 0);
            // The second ground-line symbol goes on the other side of the wall, mirrored about the
            // wall top.
            point = point1 - (Vec2.UnitX * w / 2);
            ent = new Insert(block.block);
            ent.Layer = new Layer("地面线");
            ent.Position = new Vec3(point.X, point.Y, 0);
            ent.Scale = new Vec3(1, 1, 1) * w / block.width;
            dxf.AddEntity(ent);
            dxf.AddEntity(GetDxfLeaderDimension(point1, point1, point1 + new Vec2(-0.2, 0), "地面线", false, "地面线"));

            //导引线
            dxf.AddEntity(GetDxfLine(titlePoint, point1, "地面线"));
            // Fill labels are placed relative to wall height: river sand on the outer side, filter
            // material on the inner side.
            dxf.AddEntity(GetDxfText(titlePoint + new Vec2(-high_dangQiang, -high_dangQiang / 2f), "河砂回填", "河砂回填", 0.2, 0));

            dxf.AddEntity(GetDxfText(point1 + new Vec2(high_dangQiang / 2f, -high_dangQiang / 2f), "滤料", "滤料", 0.2, 0));
            #region 标注
            string layerName1 = "标注";
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec2s[5] + new Vec2(0.5, 0), vec2s[5], 0.2, 180, "", layerName1, true, true), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec2s[5], vec2s[4], 0.2, 180, "", layerName1, true, true), 0));
            //墙顶宽
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec2s[1], vec2s[0], 0.2, 0, "", layerName1, true, true), 0));
            //墙厚
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec2s[2], vec2s[3], 0.2, 0, "", layerName1, true, true), 0));
            //刃脚宽
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec2s[6], vec2s[7], 0.2, 0, "", layerName1, true, true), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec2s[3], vec2s[4], 0.2, 90, "", layerName1, true, true), 0));
            //基础高
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec2s[5], vec2s[6], 0.2, -90, "", layerName1, true, true), 0));
            //刃脚高
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec2s[6], vec2s[7], 0.3, -90, "", layerName1, true, true), 0));
            //挡墙总高
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec2s[5], vec2s[0], 0.4, -90, "", layerName1, true, true), 0));
            #endregion
        }
        /// <summary>
        /// 3-3剖面图
        /// </summary>
        private void SetSection3()
        {
            // Cross-section 3-3 through the manhole and sediment basin. It shows the ladder,
            // cover, filter layers, cushion, backfill, pipes with their sleeves, and dimensions.
            DxfDocument dxf = GetDxfDocument("3-3剖面图");
            string layerName = "标题";
            //标题位置
            Vec2 titlePoint = ganQiShiComponent.GetWorldPos(1, dxf_matrix, DxfModel.DxfViewType.Side);

            // The title is centred over the riprap width above the riprap anchor point.
            dxf.AddEntity(GetDxfTitle(titlePoint + new Vec2(-width_ganQiShi / 2f, 1), "3-3剖面图", "1：50", layerName, 2, 0.3, 0.2, 0.1, 0.1));
            //进人孔
            List<Vec2> enterVec2List = new List<Vec2>();
            // Ten-point outline joining the manhole shaft and the basin below it. It mixes points
            // from both components, so it follows whatever shapes they generate.
            enterVec2List.Add(jinRenKongComponent.GetWorldPos(1, dxf_matrix, DxfModel.DxfViewType.Side));
            enterVec2List.Add(chenShaChiComponent.GetWorldPos(96, dxf_matrix, DxfModel.DxfViewType.Side) + new Vec2(thickness_langDao, 0));
            enterVec2List.Add(chenShaChiComponent.GetWorldPos(103, dxf_matrix, DxfModel.DxfViewType.Side));
            enterVec2List.Add(jinRenKongComponent.GetWorldPos(17, dxf_matrix, DxfModel.DxfViewType.Side));
            enterVec2List.Add(jinRenKongComponent.GetWorldPos(38, dxf_matrix, DxfModel.DxfViewType.Side));
            enterVec2List.Add(chenShaChiComponent.GetWorldPos(41, dxf_matrix, DxfModel.DxfViewType.Side));
            enterVec2List.Add(chenShaChiComponent.GetWorldPos(25, dxf_matrix, DxfModel.DxfViewType.Side));
            enterVec2List.Add(jinRenKongComponent.GetWorldPos(137, dxf_matrix, DxfModel.DxfViewType.Side) + new Vec2(-thickness_langDao, 0));
            enterVec2List.Add(enterVec2List[7] + new Vec2(thickness_langDao, 0));
            enterVec2List.Add(jinRenKongComponent.GetWorldPos(24, dxf_matrix, DxfModel.DxfViewType.Side));
            dxf.AddEntity(GetDxfHatch("acadiso", "SACNCR", 0, 0.05, "进人孔", new object[] { GetDxfFace("进人孔", true, enterVec2List.ToArray()) }));

            // Ladder rungs are spaced 0.3 apart over the wall height plus the freeboard. With the
            // defaults, 6.2 / 0.3 truncates to 20, and 19 rungs are drawn.
            int num = (int)((high_dangQiang + high_chaoGao) / 0.3f);
            // p is the midpoint between two shaft points, so the rungs and the cover sit centred
            // in the shaft.
            Vec2 p = (enterVec2List[4] + enterVec2List[9]) / 2d;
            for (int i = 0; i < num - 1; i++)
            {
                // Each rung is a 0.3 × 0.01 rectangle, drawn through the same helper that draws
                // pipe stubs elsewhere.
                dxf.AddEntity(GetDxfStandardShuiGuan(p + new Vec2(0, -(i + 1) * 0.3f), 0.3f, 0.01f, "钢梯"));
            }
            //孔盖
            dxf.AddEntity(GetDxfStandardShuiGuan(p + new Vec2(0, -0.05f), length_kong + 0.2f, 0.1f, "孔盖"));

            //卵石层
            layerName = "卵石层";
            // Pebble layer section. Its top-left corner is raised by one layer thickness from
            // pebble point 2.
            List<Vec2> vec2s = new List<Vec2>();
            vec2s.Add(luanShiComponent.GetWorldPos(2, dxf_matrix, DxfModel.DxfViewType.Side) + new Vec2(0, thickness_lvLiao));
            vec2s.Add(luanShiComponent.GetWorldPos(24, dxf_matrix, DxfModel.DxfViewType.Side));
            vec2s.Add(luanShiComponent.GetWorldPos(47, dxf_matrix, DxfModel.DxfViewType.Side));
            vec2s.Add(luanShiComponent.GetWorldPos(21, dxf_matrix, DxfModel.DxfViewType.Side));
            dxf.AddEntity(GetDxfHatch("acad2", "卵石", 0, 1, layerName, new object[] { GetDxfFace(layerName, true, vec2s.ToArray()) }));

            layerName = "砾石";
            // The gravel layer shares its inner edge with the pebble layer's first point and rises
            // another layer thickness. Moving the pebble outline moves this one too.
            List<Vec2> vec3s = new List<Vec2>();
            vec3s.Add(vec2s[0]);
            vec3s.Add(vec2s[0] + new Vec2(0, thickness_lvLiao));
            vec3s.Add(lishiComponent.GetWorldPos(24, dxf_matrix, DxfModel.DxfViewType.Side));
            vec3s.Add(lishiComponent.GetWorldPos(47, dxf_matrix, DxfModel.DxfViewType.Side));
            vec3s.Add(lishiComponent.GetWorldPos(21, dxf_matrix, DxfModel.DxfViewType.Side));
            vec3s.Add(lishiComponent.GetWorldPos(2, dxf_matrix, DxfModel.DxfViewType.Side));
            dxf.AddEntity(GetDxfHatch("acad2", "随意点", 0, 0.01, layerName, new object[] { GetDxfFace(layerName, true, vec3s.ToArray()) }));

            layerName = "砂砾石";
            // The sand-gravel layer stacks on the gravel layer the same way.
            List<Vec2> vec4s = new List<Vec2>();
            vec4s.Add(vec3s[1]);
            vec4s.Add(vec3s[1] + new Vec2(0, thickness_lvLiao));
            vec4s.Add(shaLishiComponent.GetWorldPos(24, dxf_matrix, DxfModel.DxfViewType.Side));
            vec4s.Add(shaLishiComponent.GetWorldPos(47, dxf_matrix, DxfModel.DxfViewType.Side));
            vec4s.Add(shaLishiComponent.GetWorldPos(21, dxf_matrix, DxfModel.DxfViewType.Side));
            vec4s.Add(shaLishiComponent.GetWorldPos(2, dxf_matrix, DxfModel.DxfViewType.Side));
            dxf.AddEntity(GetDxfHatch("acad2", "砂卵石及砂砾石", 0, 0.8, layerName, new object[] { GetDxfFace(layerName, true, vec4s.ToArray()) }));

            //干砌石
            layerName = "干砌石";
            // Riprap outline. Its inner corners sit below the manhole's point 17 by the freeboard
            // plus riprap thickness, and its outer corners come from the riprap component.
            List<Vec2> vec5s = new List<Vec2>();
            vec5s.Add(enterVec2List[3] + new Vec2(0, -(thickness_ganQiShi + high_chaoGao)));
            vec5s.Add(enterVec2List[3] + new Vec2(0, -high_chaoGao));
            vec5s.Add(ganQiShiComponent.GetWorldPos(5, dxf_matrix, DxfModel.DxfViewType.Side));
            vec5s.Add(ganQiShiComponent.GetWorldPos(2, dxf_matrix, DxfModel.DxfViewType.Side));
            dxf.AddEntity(GetDxfHatch("acad2", "三合土", 0, 1, layerName, new object[] { GetDxfFace(layerName, true, vec5s.ToArray()) }));

            //垫层
            List<Vec2> vec6s = new List<Vec2>();
            // The cushion runs under the basin and then steps out along the pebble layer's base,
            // offset down and out by the cushion thickness.
            vec6s.Add(enterVec2List[1] + new Vec2(0, -thickness_dianCeng));
            vec6s.Add(enterVec2List[1]);
            vec6s.Add(enterVec2List[2]);
            vec6s.Add(vec2s[3]);
            vec6s.Add(dianCengComponent.GetWorldPos(5, dxf_matrix, DxfModel.DxfViewType.Side));
            vec6s.Add(dianCengComponent.GetWorldPos(2, dxf_matrix, DxfModel.DxfViewType.Side));
            vec6s.Add(vec6s[3] + new Vec2(-thickness_dianCeng, -thickness_dianCeng));
            vec6s.Add(vec6s[2] + new Vec2(-thickness_dianCeng, -thickness_dianCeng));
            dxf.AddEntity(GetDxfHatch("acadiso", "AR-CONC", 0, 0.001, "垫层", new object[] { GetDxfFace("垫层", true, vec6s.ToArray()) }));

            //原土回填
            List<Vec2> tong1Vec2List = new List<Vec2>();
            // The backfill region reuses corners of the sand-gravel, riprap and cushion outlines,
            // so it closes the gap between them exactly.
            tong1Vec2List.Add(vec4s[1]);
            tong1Vec2List.Add(vec5s[0]);
            tong1Vec2List.Add(vec5s[3]);
            tong1Vec2List.Add(vec6s[4]);
            tong1Vec2List.Add(vec4s[3]);
            tong1Vec2List.Add(vec4s[2]);
            dxf.AddEntity(GetDxfHatch("acad2", "随意点", 0, 0.1, "原土回填", new object[] { GetDxfFace("原土回填", true, tong1Vec2List.ToArray()) }));

            //渗水管
            num = (int)(high_langDao / 0.25f);
            // Inlet-hole stubs through the lining, one every 0.25 of gallery height. 1.8 / 0.25
            // truncates to 7, so 6 are drawn, each one lining thickness long.
            float r = diameter_shenKong / 1000f;
            for (int i = 0; i < num - 1; i++)
            {
                dxf.AddEntity(GetDxfStandardShuiGuan(vec2s[3] + new Vec2(thickness_langDao / 2, (i + 1) * 0.25f), thickness_langDao, r, "渗管"));
            }

            #region 开挖线
            // Excavation leader from the riprap edge down to the cushion corner.
            dxf.AddEntity(GetDxfLeaderDimension(vec5s[3], vec5s[3], vec6s[4], "开挖线1：1", false, "开挖线", true));

            //绘制水平面
            double w = 0.6f;
            //绘制地面线
            Vec2 point = vec5s[2] - (Vec2.UnitX * w / 2);
            DxfModel.BlockPrefab block = DxfUtils.LoadBlock("地面线");
            Insert ent = new Insert(block.block);
            ent.Layer = new Layer("地面线");
            ent.Position = new Vec3(point.X, point.Y, 0);
            ent.Scale = new Vec3(1, 1, 1) * w / block.width;
            dxf.AddEntity(ent);
            dxf.AddEntity(GetDxfLeaderDimension(vec5s[2], vec5s[2], vec5s[2] + new Vec2(-0.2, 0), "地面线", false, "地面线"));

            //绘制地面线
            titlePoint = enterVec2List[0] + new Vec2(w / 2, -high_chaoGao);
            // The second ground line sits at the manhole's outer top, lowered by the freeboard and
            // shifted by half the symbol width.
            point = titlePoint;
            block = DxfUtils.LoadBlock("地面线");
            ent = new Insert(block.block);
            ent.Layer = new Layer("地面线");
            ent.Position = new Vec3(point.X, point.Y, 0);
            ent.Scale = new Vec3(1, 1, 1) * w / block.width;
            dxf.AddEntity(ent);
            dxf.AddEntity(GetDxfLeaderDimension(titlePoint, titlePoint, titlePoint + new Vec2(0.4, 0), "地面线", false, "地面线"));

            #endregion
            #region 引出标注
            // Three leaders label the filter layers, stacked 0.3 apart vertically above the pebble
            // outline.
            dxf.AddEntity(GetDxfLeaderDimension(vec2s[0] + new Vec2(-0.3,-0.2), vec2s[0] + new Vec2(-0.3, 2.5), vec2s[0] + new Vec2(-0.4, 2.5), "滤料,大于80mm卵石", false, "滤料标识"));
            dxf.AddEntity(GetDxfLeaderDimension(vec2s[0] + new Vec2(-0.3, 2), vec2s[0] + new Vec2(-0.3, 2.8), vec2s[0] + new Vec2(-0.4, 2.8), "滤料,50-80mm砾石", false, "滤料标识"));
            dxf.AddEntity(GetDxfLeaderDimension(vec2s[0] + new Vec2(-0.3, 2), vec2s[0] + new Vec2(-0.3, 3.1), vec2s[0] + new Vec2(-0.4, 3.1), "滤料,20-50mm砂砾石", false, "滤料标识"));

            dxf.AddEntity(GetDxfLeaderDimension(vec5s[1] + new Vec2(-2, -0.1), vec5s[1] + new Vec2(-2.2, 0.3), vec5s[1] + new Vec2(-2.3, 0.3), "干砌石", false, "滤料标识"));

            dxf.AddEntity(GetDxfText(vec3s[2] + new Vec2(-5, -1), "河砂回填", "河砂回填", 0.2, 0));
            #endregion

            #region 管件
            // Pipe group at the basin end. The overflow pipe hangs half a diameter below point 7
            // of the shaft outline, and diameters in millimetres are divided by 1000 to get
            // drawing units.
            Vec2 v2 = enterVec2List[7];
            //溢水管
            dxf.AddEntity(GetDxfStandardShuiGuan(v2 + new Vec2(0.5, -diameter_yi / 2000), 1, diameter_yi / 1000, "水管", 0));
            // The sleeve is 0.8 of the wall thickness long. It is centred 0.1 into the pipe run.
            dxf.AddEntity(GetDxfStandardFangShuiTaoGuan(v2 + new Vec2(0.1, -diameter_yi / 2000), "套管", thickness_langDao * 0.8f, diameter_yi / 1000, 0.2, 0.05, 0));
            string str = "DN" + diameter_yi + "溢流管";
            // A linear dimension with fixed text serves as the pipe label, e.g. "DN80溢流管" for an
            // 80 mm overflow pipe.
            dxf.AddEntity(GetDxfLinearDimension(v2, v2 + new Vec2(1.5, 0), diameter_yi / 2000, 0, str, "水向", false, true));

            // The outlet pipe is drawn from basin point 24 and the flushing pipe from basin point
            // 25. Each gets a sleeve and a label the same way.
            v2 = chenShaChiComponent.GetWorldPos(24, dxf_matrix, DxfModel.DxfViewType.Side);
            //出水管
            dxf.AddEntity(GetDxfStandardShuiGuan(v2 + new Vec2(0.5, 0), 1, diameter_chu / 1000, "水管", 0));
            dxf.AddEntity(GetDxfStandardFangShuiTaoGuan(v2 + new Vec2(0.1, 0), "套管", thickness_langDao * 0.8f, diameter_chu / 1000, 0.2, 0.05, 0));
            str = "DN" + diameter_chu + "出水管";
            dxf.AddEntity(GetDxfLinearDimension(v2, v2 + new Vec2(1.5, 0), 0.01, 0, str, "水向", false, true));

            //冲砂管
            v2 = chenShaChiComponent.GetWorldPos(25, dxf_matrix, DxfModel.DxfViewType.Side);
            dxf.AddEntity(GetDxfStandardShuiGuan(v2 + new Vec2(0.5, diameter_chong / 2000), 1, diameter_chong / 1000, "水管", 0));

            dxf.AddEntity(GetDxfStandardFangShuiTaoGuan(v2 + new Vec2(0.1, diameter_chong / 2000), "套管", thickness_langDao * 0.8f, diameter_chong / 1000, 0.2, 0.05, 0));
            str = "DN" + diameter_chong + "出水管";
            dxf.AddEntity(GetDxfLinearDimension(v2, v2 + new Vec2(1.5, 0), diameter_chong / 2000, 0, str, "水向", false, true));
            #endregion

            #region 标注
            string layerName1 = "标注";
            // The three dimensions across the shaft top cover wall, opening and wall. The two
            // below them carry fixed text "100".
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(enterVec2List[0], enterVec2List[9], 0.3, 0, "", layerName1, true, true), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(enterVec2List[9], enterVec2List[4], 0.3, 0, "", layerName1, true, true), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(enterVec2List[4], enterVec2List[3], 0.3, 0, "", layerName1, true, true), 0));
            dxf.AddEntity(GetDxfLinearDimension(enterVec2List[9], enterVec2List[9] + new Vec2(0.1, 0), 0.1, 0, "100", layerName1, true, true));
            dxf.AddEntity(GetDxfLinearDimension(enterVec2List[4], enterVec2List[4] + new Vec2(-0.1, 0), 0.1, 0, "100", layerName1, true, true));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(enterVec2List[4], enterVec2List[4] + new Vec2(0.9, -0.1), 0.1, -90, "", layerName1, true, true), 0));
            //干砌石
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec5s[2], vec5s[3], 0.1, 90, "", layerName1, true, true), 0));
            //砂砾石宽
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec4s[2], vec4s[1], 0.1, 0, "", layerName1, true, true), 0));
            //砾石宽
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec3s[2], vec3s[1], 0.1, 0, "", layerName1, true, true), 0));
            //卵石宽
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec2s[1], vec2s[0], 0.1, 0, "", layerName1, true, true), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec6s[1], enterVec2List[6] + new Vec2(0, -thickness_langDao), 0.3, 180, "", layerName1, true, true), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(enterVec2List[6] + new Vec2(0, -thickness_langDao), enterVec2List[5] + new Vec2(0, -thickness_langDao), 0.3, 180, "", layerName1, true, true), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(enterVec2List[5] + new Vec2(0, -thickness_langDao), enterVec2List[2], 0.3, 180, "", layerName1, true, true), 0));
            //垫层
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec6s[2], vec6s[7], 0.1, 180, "", layerName1, true, true), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec6s[0], vec6s[7], 0.4, 180, "", layerName1, true, true), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec2s[2], vec2s[3], 0.3, 180, "", layerName1, true, true), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec3s[3], vec3s[4], 0.3, 180, "", layerName1, true, true), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec4s[3], vec4s[4], 0.3, 180, "", layerName1, true, true), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec4s[3], vec6s[4], 0.3, 180, "", layerName1, true, true), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec6s[5], vec6s[4], 0.001, 90, "", layerName1, true, true), 0));
            // Rung-size dimensions are placed 1.2 below the shaft centre, 0.3 wide and 0.3 high.
            titlePoint = (enterVec2List[4] + enterVec2List[9]) / 2d + new Vec2(-0.15f, -1.2f);
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(titlePoint, titlePoint + new Vec2(0.3, 0), 0.1, 0, "", layerName1, true, true), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(titlePoint, titlePoint + new Vec2(0, -0.3), 0.001, 90, "", layerName1, true, true), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec6s[1], vec6s[0], 0.2, -90, "", layerName1, true, true), 0));
            //底板
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(enterVec2List[1], enterVec2List[1] + new Vec2(0, thickness_langDao), 0.2, -90, "", layerName1, true, true), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(enterVec2List[8], enterVec2List[9], 0.4, -90, "", layerName1, true, true), 0));

            // Vertical dimensions from the shaft point and the basin floor up to the outlet pipe
            // point.
            Vec2 v3 = chenShaChiComponent.GetWorldPos(24, dxf_matrix, DxfModel.DxfViewType.Side);
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(enterVec2List[7], v3, 0.6, -90, "", layerName1, true, true), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(enterVec2List[6], v3, 0.6, -90, "", layerName1, true, true), 0));
            #endregion
        }
        /// <summary>
        /// 2-2剖面图
        /// </summary>
        private void SetSection2()
        {
            // Cross-section 2-2 through the middle of the gallery. It shows roof slab, lining,
            // bottom slab, retaining wall, filter layers, riprap, cushion, backfill and fully
            // numbered dimensions.
            DxfDocument dxf = GetDxfDocument("2-2剖面图");
            string layerName = "标题";
            Vec2 titlePoint = ganQiShiComponent.GetWorldPos(1, dxf_matrix, DxfModel.DxfViewType.Side);
            dxf.AddEntity(GetDxfTitle(titlePoint + new Vec2(-width_ganQiShi / 2f, 1), "2-2剖面图", "1：50", layerName, 2, 0.3, 0.2, 0.1, 0.1));

            #region 顶板
            // Roof slab rectangle: thickness_dingBan deep, spanning clear width plus both walls,
            // built leftwards from chiBi point 99 shifted by one wall thickness.
            List<Vec2> vec2s = new List<Vec2>();
            vec2s.Add(chiBiComponent.GetWorldPos(99, dxf_matrix, DxfModel.DxfViewType.Side) + new Vec2(thickness_langDao, 0));
            vec2s.Add(vec2s[0] + Vec2.UnitY * thickness_dingBan);
            vec2s.Add(vec2s[1] - Vec2.UnitX * (width_langDao + thickness_langDao * 2));
            vec2s.Add(vec2s[2] - Vec2.UnitY * thickness_dingBan);
            dxf.AddEntity(GetDxfHatch("acadiso", "SACNCR", 0, 0.05, "顶板", new object[] { GetDxfFace("顶板", true, vec2s.ToArray()) }));
            #endregion

            #region 池壁
            layerName = "池壁";
            // Inner lining outline taken from four chiBi points.
            List<Vec2> vec3s = new List<Vec2>();
            vec3s.Add(chiBiComponent.GetWorldPos(107, dxf_matrix, DxfModel.DxfViewType.Side));
            vec3s.Add(chiBiComponent.GetWorldPos(105, dxf_matrix, DxfModel.DxfViewType.Side));
            vec3s.Add(chiBiComponent.GetWorldPos(102, dxf_matrix, DxfModel.DxfViewType.Side));
            vec3s.Add(chiBiComponent.GetWorldPos(106, dxf_matrix, DxfModel.DxfViewType.Side));
            dxf.AddEntity(GetDxfHatch("acadiso", "SACNCR", 0, 0.05, layerName, new object[] { GetDxfFace(layerName, true, vec3s.ToArray()) }));
            #endregion

            #region 渗管
            layerName = "渗管";
            //顶板渗管
            int num = (int)(width_langDao / 0.25f);
            // Roof seepage stubs every 0.25 across the width. 1.3 / 0.25 truncates to 5, so 4
            // stubs are drawn, each as tall as the slab is thick.
            float r = diameter_shenKong / 1000f;
            for (int i = 0; i < num - 1; i++)
            {
                dxf.AddEntity(GetDxfStandardShuiGuan(vec3s[1] + new Vec2((i + 1) * 0.25f, thickness_dingBan / 2), r, thickness_dingBan, layerName));
            }

            //池壁渗管
            num = (int)(high_langDao / 0.25f);
            // Wall inlet stubs every 0.25 up the height. 1.8 / 0.25 gives 7, so 6 stubs are drawn.
            for (int i = 0; i < num - 1; i++)
            {
                dxf.AddEntity(GetDxfStandardShuiGuan(vec3s[3] + new Vec2(thickness_langDao / 2, (i + 1) * 0.25f), thickness_langDao, r, layerName));
            }

            #endregion

            #region 拉杆
            layerName = "拉杆";
            // The tie rod is an open two-point polyline across the clear width, width_laGan below
            // the lining top.
            Vec2 v1 = vec3s[1] - Vec2.UnitY * width_laGan;
            Vec2 v2 = v1 + Vec2.UnitX * width_langDao;
            dxf.AddEntity(GetDxfFace(layerName, false, new Vec2[] { v1, v2 }));
            #endregion

            #region 底板
            layerName = "底板";
            // The bottom slab lies one wall thickness below the lining floor points 100 and 106.
            List<Vec2> vec4s = new List<Vec2>();
            vec4s.Add(chiBiComponent.GetWorldPos(100, dxf_matrix, DxfModel.DxfViewType.Side));
            vec4s.Add(chiBiComponent.GetWorldPos(106, dxf_matrix, DxfModel.DxfViewType.Side));
            vec4s.Add(vec4s[1] - Vec2.UnitY * thickness_langDao);
            vec4s.Add(vec4s[0] - Vec2.UnitY * thickness_langDao);
            dxf.AddEntity(GetDxfHatch("acadiso", "SACNCR", 0, 0.05, layerName, new object[] { GetDxfFace(layerName, true, vec4s.ToArray()) }));
            #endregion

            #region 挡墙
            layerName = "挡墙";
            // The retaining-wall polygon starts at the bottom slab's outer lower corner. It rises
            // the gallery height plus one thickness, crosses over to the slab, climbs to the wall
            // top, runs across the top width, and then drops to the toe.
            List<Vec2> vec5s = new List<Vec2>();
            vec5s.Add(vec4s[3]);
            vec5s.Add(vec4s[3] + Vec2.UnitY * (high_langDao + thickness_langDao));
            vec5s.Add(vec2s[0]);
            vec5s.Add(vec5s[0] + new Vec2(thickness_langDao, high_dangQiang));
            vec5s.Add(vec5s[3] + Vec2.UnitX * width_dangQiangDing);
            // The drop from the top stops width_renJiao + high_dangQiangJiChu above the base. The
            // toe diagonal then steps out and down by width_renJiao.
            vec5s.Add(vec5s[4] - Vec2.UnitY * (high_dangQiang - width_renJiao - high_dangQiangJiChu));
            vec5s.Add(vec5s[5] + new Vec2(width_renJiao, -width_renJiao));//刃脚
            vec5s.Add(vec5s[0] + Vec2.UnitX * width_dangQiangDi);

            dxf.AddEntity(GetDxfHatch("acadiso", "SACNCR", 0, 0.05, layerName, new object[] { GetDxfFace(layerName, true, vec5s.ToArray()) }));
            #endregion

            #region 垫层
            layerName = "垫层";
            // Cushion outline from four cushion component points. A clone of the polyline goes
            // into the hatch.
            List<Vec2> vec6s = new List<Vec2>();
            vec6s.Add(dianCengComponent.GetWorldPos(0, dxf_matrix, DxfModel.DxfViewType.Side));
            vec6s.Add(dianCengComponent.GetWorldPos(1, dxf_matrix, DxfModel.DxfViewType.Side));
            vec6s.Add(dianCengComponent.GetWorldPos(5, dxf_matrix, DxfModel.DxfViewType.Side));
            vec6s.Add(dianCengComponent.GetWorldPos(2, dxf_matrix, DxfModel.DxfViewType.Side));
            netDxf.Entities.LwPolyline line = GetDxfFace("垫层", true, vec6s.ToArray());
            dxf.AddEntity(GetDxfHatch("acadiso", "AR-CONC", 0, 0.001, layerName, new object[] { line.Clone() }));
            #endregion
            #region 卵石
            layerName = "卵石层";
            // Each filter layer is outlined from the same six point numbers of its component, so
            // the three layers share one shape pattern.
            List<Vec2> vec2List = new List<Vec2>();
            vec2List.Add(luanShiComponent.GetWorldPos(0, dxf_matrix, DxfModel.DxfViewType.Side));
            vec2List.Add(luanShiComponent.GetWorldPos(26, dxf_matrix, DxfModel.DxfViewType.Side));
            vec2List.Add(luanShiComponent.GetWorldPos(24, dxf_matrix, DxfModel.DxfViewType.Side));
            vec2List.Add(luanShiComponent.GetWorldPos(47, dxf_matrix, DxfModel.DxfViewType.Side));
            vec2List.Add(luanShiComponent.GetWorldPos(21, dxf_matrix, DxfModel.DxfViewType.Side));
            vec2List.Add(luanShiComponent.GetWorldPos(2, dxf_matrix, DxfModel.DxfViewType.Side));
            dxf.AddEntity(GetDxfHatch("acad2", "卵石", 0, 1, layerName, new object[] { GetDxfFace(layerName, true, vec2List.ToArray()) }));

            #endregion

            #region 砾石
            layerName = "砾石";
            List<Vec2> vec3List = new List<Vec2>();
            vec3List.Add(lishiComponent.GetWorldPos(0, dxf_matrix, DxfModel.DxfViewType.Side));
            vec3List.Add(lishiComponent.GetWorldPos(26, dxf_matrix, DxfModel.DxfViewType.Side));
            vec3List.Add(lishiComponent.GetWorldPos(24, dxf_matrix, DxfModel.DxfViewType.Side));
            vec3List.Add(lishiComponent.GetWorldPos(47, dxf_matrix, DxfModel.DxfViewType.Side));
            vec3List.Add(lishiComponent.GetWorldPos(21, dxf_matrix, DxfModel.DxfViewType.Side));
            vec3List.Add(lishiComponent.GetWorldPos(2, dxf_matrix, DxfModel.DxfViewType.Side));
            dxf.AddEntity(GetDxfHatch("acad2", "随意点", 0, 0.01, layerName, new object[] { GetDxfFace(layerName, true, vec3List.ToArray()) }));
            #endregion

            #region 砂砾石
            layerName = "砂砾石";
            List<Vec2> vec4List = new List<Vec2>();
            vec4List.Add(shaLishiComponent.GetWorldPos(0, dxf_matrix, DxfModel.DxfViewType.Side));
            vec4List.Add(shaLishiComponent.GetWorldPos(26, dxf_matrix, DxfModel.DxfViewType.Side));
            vec4List.Add(shaLishiComponent.GetWorldPos(24, dxf_matrix, DxfModel.DxfViewType.Side));
            vec4List.Add(shaLishiComponent.GetWorldPos(47, dxf_matrix, DxfModel.DxfViewType.Side));
            vec4List.Add(shaLishiComponent.GetWorldPos(21, dxf_matrix, DxfModel.DxfViewType.Side));
            vec4List.Add(shaLishiComponent.GetWorldPos(2, dxf_matrix, DxfModel.DxfViewType.Side));
            dxf.AddEntity(GetDxfHatch("acad2", "砂卵石及砂砾石", 0, 0.8, layerName, new object[] { GetDxfFace(layerName, true, vec4List.ToArray()) }));
            #endregion

            #region 干砌石
            layerName = "干砌石";
            List<Vec2> vec5List = new List<Vec2>();
            vec5List.Add(ganQiShiComponent.GetWorldPos(0, dxf_matrix, DxfModel.DxfViewType.Side));
            vec5List.Add(ganQiShiComponent.GetWorldPos(1, dxf_matrix, DxfModel.DxfViewType.Side));
            vec5List.Add(ganQiShiComponent.GetWorldPos(5, dxf_matrix, DxfModel.DxfViewType.Side));
            vec5List.Add(ganQiShiComponent.GetWorldPos(2, dxf_matrix, DxfModel.DxfViewType.Side));
            dxf.AddEntity(GetDxfHatch("acad2", "三合土", 0, 1, layerName, new object[] { GetDxfFace(layerName, true, vec5List.ToArray()) }));
            #endregion
            #region 原土回填
            // The backfill polygon joins the sand-gravel, riprap and cushion corners, as on the
            // 3-3 sheet.
            var list = new List<Vec2>();
            list.Add(vec4List[1]);
            list.Add(vec5List[0]);
            list.Add(vec5List[3]);
            list.Add(vec6s[2]);
            list.Add(vec4List[3]);
            list.Add(vec4List[2]);
            
            dxf.AddEntity(GetDxfHatch("acad2", "随意点", 0, 0.1, "原土回填", new object[] { GetDxfFace("原土回填", true, list.ToArray()) }));
            #endregion
            #region 开挖线
            // Two excavation leaders, left and right. The right one is a 2 × 2 diagonal from the
            // cushion corner.
            dxf.AddEntity(GetDxfLeaderDimension(vec5List[2], vec5List[3], vec6s[2], "开挖线1：1", false, "左开挖线", true));
            dxf.AddEntity(GetDxfLeaderDimension(vec6s[1], vec6s[1], vec6s[1] + new Vec2(2, 2), "开挖线1：1", false, "右开挖线",true));
            //绘制水平面
            double w = 0.6f;
            //绘制地面线
            Vec2 point = vec5List[2] - (Vec2.UnitX * w / 2);
            // The ground-line symbol is loaded, scaled to width 0.6 and placed at the riprap edge.
            // A second copy goes at the wall top further down.
            DxfModel.BlockPrefab block = DxfUtils.LoadBlock("地面线");
            Insert ent = new Insert(block.block);
            ent.Layer = new Layer("地面线");
            ent.Position = new Vec3(point.X, point.Y, 0);
            ent.Scale = new Vec3(1, 1, 1) * w / block.width;
            dxf.AddEntity(ent);
            //绘制地面线标注
            dxf.AddEntity(GetDxfLeaderDimension(vec5List[2], vec5List[2], vec5List[2] + new Vec2(-0.2, 0), "地面线", false, "地面线"));

            point = vec5s[4] + (Vec2.UnitX * w / 2);
            //绘制地面线
            block = DxfUtils.LoadBlock("地面线");
            ent = new Insert(block.block);
            ent.Layer = new Layer("地面线");
            ent.Position = new Vec3(point.X, point.Y, 0);
            ent.Scale = new Vec3(1, 1, 1) * w / block.width;
            dxf.AddEntity(ent);
            //绘制地面线标注
            dxf.AddEntity(GetDxfLeaderDimension(vec5s[4], vec5s[4], vec5s[4] + new Vec2(0.2, 0), "地面线", false, "地面线"));
            #endregion
            #region 引出标注
            // Filter layer leaders, stacked as on the 3-3 sheet but anchored at pebble point 26.
            dxf.AddEntity(GetDxfLeaderDimension(vec2List[1] + new Vec2(-0.3, -0.2), vec2List[1] + new Vec2(-0.3, 2.5), vec2List[1] + new Vec2(-0.2, 2.5), "滤料,大于80mm卵石", false, "滤料标识"));
            dxf.AddEntity(GetDxfLeaderDimension(vec2List[1] + new Vec2(-0.3, 2), vec2List[1] + new Vec2(-0.3, 2.8), vec2List[1] + new Vec2(-0.2, 2.8), "滤料,50-80mm砾石", false, "滤料标识"));
            dxf.AddEntity(GetDxfLeaderDimension(vec2List[1] + new Vec2(-0.3, 2), vec2List[1] + new Vec2(-0.3, 3.1), vec2List[1] + new Vec2(-0.2, 3.1), "滤料,20-50mm砂砾石", false, "滤料标识"));

            dxf.AddEntity(GetDxfLeaderDimension(vec5List[1] + new Vec2(-1, -0.1), vec5List[1] + new Vec2(-1.2, 0.3), vec5List[1] + new Vec2(-1.3, 0.3), "干砌石", false, "滤料标识"));

            dxf.AddEntity(GetDxfText(vec3List[2] - Vec2.UnitX * 3, "河砂回填", "河砂回填", 0.2, 0));
            #endregion
            #region 尺寸标注
            // Here the dimension text is written out: millimetres rounded from metres, e.g. 0.2 m
            // top width gives "200". The last argument, -1, is passed to every dimension on this
            // sheet.
            string layerName1 = "标注";
            dxf.AddEntity(GetDxfLinearDimension(vec5s[3], vec5s[4], 0.1, 0, System.Math.Round(width_dangQiangDing * 1000f).ToString(), layerName1, true, true, -1));
            dxf.AddEntity(GetDxfLinearDimension(vec5List[1], vec5List[2], 0.1, 0, System.Math.Round(width_ganQiShi * 1000f).ToString(), layerName1, true, true, -1));
            // Thickness values are multiplied by 1000 without rounding, so float noise could show
            // in the text, unlike the rounded widths above.
            dxf.AddEntity(GetDxfLinearDimension(vec5List[2], vec5List[3], 0.1, 90, (thickness_ganQiShi * 1000f).ToString(), layerName1, true, true, -1));

            dxf.AddEntity(GetDxfLinearDimension(vec4List[2], vec4List[1], 0.1, 0, System.Math.Round(width_shaLiShiDing * 1000f).ToString(), layerName1, true, true, -1));
            dxf.AddEntity(GetDxfLinearDimension(vec3List[2], vec3List[1], 0.1, 0, System.Math.Round(width_liShiDing * 1000f).ToString(), layerName1, true, true, -1));
            dxf.AddEntity(GetDxfLinearDimension(vec2List[2], vec2List[1], 0.1, 0, System.Math.Round(width_luanShiDing * 1000f).ToString(), layerName1, true, true, -1));
            dxf.AddEntity(GetDxfLinearDimension(vec6s[1] + new Vec2(0, -0.35f), vec5s[7] + new Vec2(0, -0.35), 0.1, 0, System.Math.Round(edge_dianCeng * 1000f).ToString(), layerName1, true, true, -1));

            dxf.AddEntity(GetDxfLinearDimension(vec5s[7], vec5s[0], 0.25, 180, System.Math.Round(width_dangQiangDi * 1000f).ToString(), layerName1, true, true, -1));
            dxf.AddEntity(GetDxfLinearDimension(vec5s[0], vec3s[0] + new Vec2(0, -thickness_langDao), 0.25, 180, System.Math.Round(width_langDao * 1000f).ToString(), layerName1, true, true, -1));
            dxf.AddEntity(GetDxfLinearDimension(vec3s[3] + new Vec2(0, -thickness_langDao), vec3s[0] + new Vec2(0, -thickness_langDao), 0.25, 180, System.Math.Round(thickness_langDao * 1000f).ToString(), layerName1, true, true, -1));
            dxf.AddEntity(GetDxfLinearDimension(vec3s[3] + new Vec2(0, -thickness_langDao), vec3s[0] + new Vec2(0, -thickness_langDao), 0.25, 180, System.Math.Round(thickness_langDao * 1000f).ToString(), layerName1, true, true, -1));

            // Each filter layer's slope width is measured from the x-distance between two of its
            // outline points and written in millimetres.
            float layerWidth = (float)(vec2List[4].X - vec2List[3].X);
            dxf.AddEntity(GetDxfLinearDimension(vec2List[3], vec2List[4], 0.25, 180, System.Math.Round(layerWidth * 1000f).ToString(), layerName1, true, true, -1));
            layerWidth = (float)(vec3List[4].X - vec3List[3].X);
            dxf.AddEntity(GetDxfLinearDimension(vec3List[3], vec3List[4], 0.25, 180, System.Math.Round(layerWidth * 1000f).ToString(), layerName1, true, true, -1));
            layerWidth = (float)(vec4List[4].X - vec4List[3].X);
            dxf.AddEntity(GetDxfLinearDimension(vec4List[3], vec4List[4], 0.25, 180, System.Math.Round(layerWidth * 1000f).ToString(), layerName1, true, true, -1));
            // Fixed text "500" between the sand-gravel base and the cushion corner.
            dxf.AddEntity(GetDxfLinearDimension(vec4List[3], vec6s[2], 0.25, 180, "500", layerName1, true, true, -1));

            // The cushion width is truncated with an int cast rather than rounded.
            dxf.AddEntity(GetDxfLinearDimension(vec6s[0], vec6s[3], 0.3, 180, ((int)(width_dianCeng * 1000f)).ToString(), layerName1, true, true, -1));
            dxf.AddEntity(GetDxfLinearDimension(vec6s[2], vec6s[3], 0.01, 90, (thickness_dianCeng * 1000f).ToString(), layerName1, true, true, -1));

            // Vertical dimensions for bottom slab, gallery height, roof slab, the three filter
            // layer thicknesses and the wall height.
            dxf.AddEntity(GetDxfLinearDimension(vec4s[3], vec4s[0], 0.8, -90, (thickness_langDao * 1000f).ToString(), layerName1, true, true, -1));
            dxf.AddEntity(GetDxfLinearDimension(vec4s[0], vec5s[1], 0.8, -90, (high_langDao * 1000f).ToString(), layerName1, true, true, -1));
            dxf.AddEntity(GetDxfLinearDimension(vec2s[0], vec2s[1], 0.4, -90, (thickness_dingBan * 1000f).ToString(), layerName1, true, true, -1));
            dxf.AddEntity(GetDxfLinearDimension(vec2List[0], vec2List[1], 0.6, -90, (thickness_lvLiao * 1000f).ToString(), layerName1, true, true, -1));
            dxf.AddEntity(GetDxfLinearDimension(vec3List[0], vec3List[1], 0.6, -90, (thickness_lvLiao * 1000f).ToString(), layerName1, true, true, -1));
            dxf.AddEntity(GetDxfLinearDimension(vec4List[0], vec4List[1], 0.6, -90, (thickness_lvLiao * 1000f).ToString(), layerName1, true, true, -1));
            dxf.AddEntity(GetDxfLinearDimension(vec5s[4], vec5s[7], 0.6, -90, (high_dangQiang * 1000f).ToString(), layerName1, true, true, -1));
            #endregion
        }
        /// <summary>
        /// 1-1剖面图
        /// </summary>
        private void SetSection1()
        {
            // Longitudinal section 1-1 along the gallery. It shows vent pipes, manhole, lining,
            // basin, cushion, slab joints, tie rods, filter layers, riprap, backfill, ladder, hole
            // grid and end walls.
            DxfDocument dxf = GetDxfDocument("1-1剖面图");
            string layerName = "标题";
            //标题
            Vec2 titlePoint = ganQiShiComponent.GetWorldPos(1, dxf_matrix, DxfModel.DxfViewType.Front);
            // The title sits 3.5 above the riprap anchor in the front view, shifted left by half
            // the gallery length.
            dxf.AddEntity(GetDxfTitle(titlePoint + new Vec2(-length_langDao / 2f, 3.5), "1-1剖面图", "1：50", layerName, 2, 0.3, 0.2, 0.1, 0.1));

            #region 通风管
            // The vent pipes start one spacing left of manhole point 137 and go leftwards,
            // matching their placement in SetToTongFengGuan.
            Vec2 v1 = jinRenKongComponent.GetWorldPos(137, dxf_matrix, DxfModel.DxfViewType.Front) + new Vec2(-distance_tongFeng, 0);
            // number_tongFeng is a float, so the loop runs while i is below it: 2 pipes with the
            // default.
            for (int i = 0; i < number_tongFeng; i++)
            {
                //通风管
                dxf.AddEntity(GetDxfStandardTongFengGuan_Wan(v1 + new Vec2(-distance_tongFeng * i, 0), diameter_tongFeng / 1000f, high_tongFeng, "通风管", false, false, 0));
            }
            #endregion
            // Manhole wall outline in the front view from four jinRenKong points.
            List<Vec2> enterVec2List = new List<Vec2>();
            enterVec2List.Add(jinRenKongComponent.GetWorldPos(1, dxf_matrix, DxfModel.DxfViewType.Front));
            enterVec2List.Add(jinRenKongComponent.GetWorldPos(137, dxf_matrix, DxfModel.DxfViewType.Front));
            enterVec2List.Add(jinRenKongComponent.GetWorldPos(131, dxf_matrix, DxfModel.DxfViewType.Front));
            enterVec2List.Add(jinRenKongComponent.GetWorldPos(24, dxf_matrix, DxfModel.DxfViewType.Front));
            dxf.AddEntity(GetDxfHatch("acadiso", "SACNCR", 0, 0.05, "进人孔", new object[] { GetDxfFace("进人孔", true, enterVec2List.ToArray()) }));

            // One combined outline for slab, lining, floor, basin and manhole, 14 points long, all
            // hatched alike.
            layerName = "顶板&池壁&底板&沉砂池&进人孔";
            List<Vec2> vec2s = new List<Vec2>();
            vec2s.Add(jinRenKongComponent.GetWorldPos(26, dxf_matrix, DxfModel.DxfViewType.Front));
            vec2s.Add(jinRenKongComponent.GetWorldPos(5, dxf_matrix, DxfModel.DxfViewType.Front));
            vec2s.Add(chenShaChiComponent.GetWorldPos(98, dxf_matrix, DxfModel.DxfViewType.Front));
            vec2s.Add(chenShaChiComponent.GetWorldPos(96, dxf_matrix, DxfModel.DxfViewType.Front));
            // The basin's side height is added to basin point 96 to reach its top edge.
            vec2s.Add(vec2s[3]+ new Vec2(0, high_chenShaChi));
            vec2s.Add(chiBiComponent.GetWorldPos(101, dxf_matrix, DxfModel.DxfViewType.Front) + new Vec2(0, - thickness_langDao));
            vec2s.Add(chiBiComponent.GetWorldPos(99, dxf_matrix, DxfModel.DxfViewType.Front) + new Vec2(0, thickness_dingBan));
            vec2s.Add(enterVec2List[1] + new Vec2(0, thickness_dingBan));
            vec2s.Add(enterVec2List[1]);
            vec2s.Add(chiBiComponent.GetWorldPos(96, dxf_matrix, DxfModel.DxfViewType.Front));
            vec2s.Add(chiBiComponent.GetWorldPos(100, dxf_matrix, DxfModel.DxfViewType.Front));
            vec2s.Add(chenShaChiComponent.GetWorldPos(24, dxf_matrix, DxfModel.DxfViewType.Front));
            vec2s.Add(chenShaChiComponent.GetWorldPos(25, dxf_matrix, DxfModel.DxfViewType.Front));
            vec2s.Add(chenShaChiComponent.GetWorldPos(29, dxf_matrix, DxfModel.DxfViewType.Front));
            dxf.AddEntity(GetDxfHatch("acadiso", "SACNCR", 0, 0.05, layerName, new object[] { GetDxfFace(layerName, true, vec2s.ToArray()) }));

            #region 孔盖
            // Cover plate 0.1 thick, running 0.1 past both shaft edges.
            List<Vec2> vec3s = new List<Vec2>();
            vec3s.Add(enterVec2List[3] + new Vec2(-0.1, 0));
            vec3s.Add(enterVec2List[3] + new Vec2(-0.1, -0.1f));
            vec3s.Add(vec2s[0]+new Vec2(0.1, -0.1f));
            vec3s.Add(vec2s[0]+new Vec2(0.1, 0));
            dxf.AddEntity(GetDxfFace("孔盖", true, vec3s.ToArray()));
            #endregion

            #region 垫层
            // The cushion follows the basin bottom and the gallery floor, set back edge_dianCeng
            // at the far end. Its lower edge is offset by the cushion thickness, with diagonal
            // corners.
            List<Vec2> vec4s = new List<Vec2>();
            vec4s.Add(vec2s[2]);
            vec4s.Add(vec2s[3]);
            vec4s.Add(vec2s[4]);
            vec4s.Add(vec2s[5] + new Vec2(-edge_dianCeng, 0));
            vec4s.Add(vec4s[3] + new Vec2(0, -thickness_dianCeng));
            vec4s.Add(vec4s[2] + new Vec2(-thickness_dianCeng, -thickness_dianCeng));
            vec4s.Add(vec4s[1] + new Vec2(-thickness_dianCeng, -thickness_dianCeng));
            vec4s.Add(vec4s[0] + new Vec2(0, -thickness_dianCeng));

            dxf.AddEntity(GetDxfHatch("acadiso", "AR-CONC", 0, 0.001, "垫层", new object[] { GetDxfFace("垫层", true, vec4s.ToArray()) }));
            // Slab joint marks every length_dingBan along the roof. The loop runs while i <
            // number_dingBan - 1, so 37.6 gives i from 0 to 36: 37 marks.
            for (int i = 0; i < number_dingBan-1; i++)
            {
                dxf.AddEntity(GetDxfLinearDimension(vec2s[9], vec2s[9] + new Vec2(0, thickness_dingBan), length_dingBan * (i + 1), -90, ".", "顶板", false, false, -1));
            }
            #endregion

            #region 拉杆
            // The first tie rod sits one tie-rod spacing in from point 9 of the outline, centred
            // half a rod width below it.
            Vec2 v2 = vec2s[9] + new Vec2(distance_laGan, -width_laGan / 2f);
            // number_laGan is fractional, so 8.4 draws 9 squares here, while the component was
            // given 8.
            for (int i = 0; i < number_laGan; i++)
            {
                dxf.AddEntity(GetDxfStandardShuiGuan(v2 + new Vec2(distance_laGan * i, 0), width_laGan, width_laGan, "拉杆"));
            }
            #endregion

            #region 卵石
            // Filter layers, riprap and sand backfill in the front view, each from four component
            // points.
            List<Vec2> vec2List = new List<Vec2>();
            vec2List.Add(luanShiComponent.GetWorldPos(0, dxf_matrix, DxfModel.DxfViewType.Front));
            vec2List.Add(luanShiComponent.GetWorldPos(1, dxf_matrix, DxfModel.DxfViewType.Front));
            vec2List.Add(luanShiComponent.GetWorldPos(25, dxf_matrix, DxfModel.DxfViewType.Front));
            vec2List.Add(luanShiComponent.GetWorldPos(26, dxf_matrix, DxfModel.DxfViewType.Front));
            dxf.AddEntity(GetDxfHatch("acad2", "卵石", 0, 1, "卵石层", new object[] { GetDxfFace("卵石层", true, vec2List.ToArray()) }));

            #endregion
            #region 砾石
            List<Vec2> vec3List = new List<Vec2>();
            vec3List.Add(lishiComponent.GetWorldPos(0, dxf_matrix, DxfModel.DxfViewType.Front));
            vec3List.Add(lishiComponent.GetWorldPos(1, dxf_matrix, DxfModel.DxfViewType.Front));
            vec3List.Add(lishiComponent.GetWorldPos(25, dxf_matrix, DxfModel.DxfViewType.Front));
            vec3List.Add(lishiComponent.GetWorldPos(26, dxf_matrix, DxfModel.DxfViewType.Front));
            dxf.AddEntity(GetDxfHatch("acad2", "随意点", 0, 0.01, "砾石", new object[] { GetDxfFace("砾石", true, vec3List.ToArray()) }));
            #endregion

            #region 砂砾石
            List<Vec2> vec4List = new List<Vec2>();
            vec4List.Add(shaLishiComponent.GetWorldPos(0, dxf_matrix, DxfModel.DxfViewType.Front));
            vec4List.Add(shaLishiComponent.GetWorldPos(1, dxf_matrix, DxfModel.DxfViewType.Front));
            vec4List.Add(shaLishiComponent.GetWorldPos(25, dxf_matrix, DxfModel.DxfViewType.Front));
            vec4List.Add(shaLishiComponent.GetWorldPos(26, dxf_matrix, DxfModel.DxfViewType.Front));
            dxf.AddEntity(GetDxfHatch("acad2", "砂卵石及砂砾石", 0, 0.8, "砂砾石", new object[] { GetDxfFace("砂砾石", true, vec4List.ToArray()) }));
            #endregion
            #region 干砌石
            List<Vec2> vec5List = new List<Vec2>();
            vec5List.Add(ganQiShiComponent.GetWorldPos(14, dxf_matrix, DxfModel.DxfViewType.Front));
            vec5List.Add(ganQiShiComponent.GetWorldPos(41, dxf_matrix, DxfModel.DxfViewType.Front));
            vec5List.Add(ganQiShiComponent.GetWorldPos(38, dxf_matrix, DxfModel.DxfViewType.Front));
            vec5List.Add(ganQiShiComponent.GetWorldPos(17, dxf_matrix, DxfModel.DxfViewType.Front));
            dxf.AddEntity(GetDxfHatch("acad2", "三合土", 0, 1, "干砌石", new object[] { GetDxfFace("干砌石", true, vec5List.ToArray()) }));
            #endregion

            #region 河砂回填
            // The sand backfill fills between the sand-gravel layer's top edge and the riprap's
            // bottom edge.
            List<Vec2> vec6List = new List<Vec2>();
            vec6List.Add(vec4List[3]);
            vec6List.Add(vec4List[2]);
            vec6List.Add(vec5List[1]);
            vec6List.Add(vec5List[0]);
            dxf.AddEntity(GetDxfHatch("acad2", "随意点", 0, 0.01, "河砂回填", new object[] { GetDxfFace("河砂回填", true, vec6List.ToArray()) }));
            #endregion

            #region 爬梯
            // Ladder rungs drawn as 0.2-long lines on the shaft wall, 0.3 apart, using the same
            // count as on sheet 3-3.
            int numStep = (int)((high_dangQiang + high_chaoGao) / 0.3f);
            for (int i = 0; i < numStep - 1; i++)
            {
                dxf.AddEntity(GetDxfLine(vec2s[0] + new Vec2(0, -0.3f * (i + 1)), vec2s[0] + new Vec2(-0.2, -0.3f * (i + 1)), "爬梯"));
            }
            #endregion

            #region 渗孔
            // Seepage-hole grid along the lining. Rows are spaced distance_shenKong apart over the
            // gallery length less 1.5: (20 - 1.5) / 0.2 = 92.5 truncates to 92, giving 91 rows.
            int numRow = (int)((length_langDao - 1.5f) / distance_shenKong) - 1;
            int numLine = (int)(high_langDao / distance_shenKong) - 1;
            int num = 0;

            for (int row = 0; row < numRow; row++)
            {
                // The two rows at each end get a full column of holes. Every other row gets only
                // 2, the full grid shown only at the ends.
                if (row == 0 || row == 1 || row == numRow - 1 || row == numRow - 2)
                {
                    num = numLine;
                }
                else
                {
                    num = 2;
                }
                for (int col = 0; col < num; col++)
                {
                    // Holes start 1 unit in from outline point 10 and one spacing up. Their radius
                    // is the diameter in millimetres divided by 2000.
                    dxf.AddEntity(GetDxfCircle(vec2s[10] + new Vec2(1 + (distance_shenKong) * (row), (distance_shenKong) * (col+1)), diameter_shenKong / 2000, "滤孔"));
                }
            }
            #endregion

            #region 挡墙
            layerName = "挡墙";

            // The end walls in front view are rectangles dropped high_dangQiang from wall points
            // 47/53 and 158/288.
            List<Vec2> vec7s = new List<Vec2>();
            vec7s.Add(dangQiang.GetWorldPos(47, dxf_matrix, DxfModel.DxfViewType.Front));
            vec7s.Add(vec7s[0] + new Vec2(0, -high_dangQiang));
            vec7s.Add(dangQiang.GetWorldPos(53, dxf_matrix, DxfModel.DxfViewType.Front) + new Vec2(0, -high_dangQiang));
            vec7s.Add(dangQiang.GetWorldPos(53, dxf_matrix, DxfModel.DxfViewType.Front));
            dxf.AddEntity(GetDxfHatch("acadiso", "SACNCR", 0, 0.3f, layerName, new object[] { GetDxfFace(layerName, true, vec7s.ToArray()) }));

            List<Vec2> vec8s = new List<Vec2>();
            vec8s.Add(dangQiang.GetWorldPos(158, dxf_matrix, DxfModel.DxfViewType.Front));
            vec8s.Add(vec8s[0] + new Vec2(0, -high_dangQiang));
            vec8s.Add(dangQiang.GetWorldPos(288, dxf_matrix, DxfModel.DxfViewType.Front) + new Vec2(0, -high_dangQiang));
            vec8s.Add(dangQiang.GetWorldPos(288, dxf_matrix, DxfModel.DxfViewType.Front));
            dxf.AddEntity(GetDxfHatch("acadiso", "SACNCR", 0, 0.3f, layerName, new object[] { GetDxfFace(layerName, true, vec8s.ToArray()) }));
            #endregion


            #region 引出标注
            dxf.AddEntity(GetDxfLeaderDimension(vec2List[2] + new Vec2(-0.4, -0.2), vec2List[2] + new Vec2(-0.4, 2.5), vec2List[2] + new Vec2(-0.5, 2.5), "滤料,大于80mm卵石", false, "滤料标识"));
            dxf.AddEntity(GetDxfLeaderDimension(vec2List[2] + new Vec2(-0.4, 2), vec2List[2] + new Vec2(-0.4, 2.8), vec2List[2] + new Vec2(-0.5, 2.8), "滤料,50-80mm砾石", false, "滤料标识"));
            dxf.AddEntity(GetDxfLeaderDimension(vec2List[2] + new Vec2(-0.4, 2), vec2List[2] + new Vec2(-0.4, 3.1), vec2List[2] + new Vec2(-0.5, 3.1), "滤料,20-50mm砂砾石", false, "滤料标识"));

            dxf.AddEntity(GetDxfLeaderDimension(vec5List[2] + new Vec2(-1.3, -0.1), vec5List[2] + new Vec2(-1.4, 0.3), vec5List[2] + new Vec2(-1.5, 0.3), "干砌石", false, "滤料标识"));

            // Labels go at the average of the four corners of each region.
            dxf.AddEntity(GetDxfText((vec6List[0] + vec6List[1] + vec6List[2] + vec6List[3]) / 4, "河砂回填", "河砂回填", 0.2, 0));
            dxf.AddEntity(GetDxfText((vec7s[0] + vec7s[1] + vec7s[2] + vec7s[3]) / 4, "截水墙", "截水墙", 0.2, 0));
            dxf.AddEntity(GetDxfText((vec8s[0] + vec8s[1] + vec8s[2] + vec8s[3]) / 4, "截水墙", "截水墙", 0.2, 0));
            #endregion
            // Vent pipe leader near the first pipe's top. Its text is "φ" plus the diameter in
            // millimetres.
            dxf.AddEntity(GetDxfLeaderDimension(v1 + new Vec2(0, high_tongFeng), v1 + new Vec2(0.1, high_tongFeng + 0.1f), v1 + new Vec2(0.2, high_tongFeng + 0.1f), "φ" + diameter_tongFeng, false, "通风管"));
            // The ground line runs between the two end walls, extended 0.5 past each, with a text
            // and a symbol at both ends.
            Vec2 p = vec7s[3] + new Vec2(-0.5, 0);
            Vec2 p1 = vec8s[3] + new Vec2(0.5, 0);
            #region 地面线
            dxf.AddEntity(GetDxfLine(p, p1, "地面线"));
            dxf.AddEntity(GetDxfText(p, "地面线", "地面线", 0.2, 0));
            dxf.AddEntity(GetDxfText(p1, "地面线", "地面线", 0.2, 0));
            #endregion

            #region 绘制地面线1
            //绘制水平面
            double w = 0.6f;
            //绘制地面线
            Vec2 point = p - (Vec2.UnitX * w / 2);
            // Each ground-line symbol is scaled to width 0.6 and centred left of its end point by
            // half that width.
            DxfModel.BlockPrefab block = DxfUtils.LoadBlock("地面线");
            Insert ent = new Insert(block.block);
            ent.Layer = new Layer("地面线");
            ent.Position = new Vec3(point.X, point.Y, 0);
            ent.Scale = new Vec3(1, 1, 1) * w / block.width;
            dxf.AddEntity(ent);
            #endregion

            #region 绘制地面线2
            //绘制地面线
            point = p1 - (Vec2.UnitX * w / 2);
            block = DxfUtils.LoadBlock("地面线");
            ent = new Insert(block.block);
            ent.Layer = new Layer("地面线");
            ent.Position = new Vec3(point.X, point.Y, 0);
            ent.Scale = new Vec3(1, 1, 1) * w / block.width;
            dxf.AddEntity(ent);
            #endregion
            // The tie-rod leader text is the rod width in millimetres, e.g. "拉杆200".
            dxf.AddEntity(GetDxfLeaderDimension(v2, v2 + new Vec2(-0.1, -0.2), v2 + new Vec2(-0.2, -0.2), "拉杆" + width_laGan * 1000, false, "拉杆"));

            // The hole-note leader is placed three tie-rod spacings along and 0.3 above the
            // gallery floor.
            Vec2 t = v2 + new Vec2(distance_laGan * 3, -high_langDao+0.3f);
            dxf.AddEntity(GetDxfLeaderDimension(t, t + new Vec2(0, 0.9f), t + new Vec2(0.5, 0.9f), "", false, "渗孔"));
            // Hole notes: the diameter stays in millimetres, and the spacing is multiplied by 100
            // to give centimetres, e.g. 0.2 gives "20cm".
            dxf.AddEntity(GetDxfText(t + new Vec2(0, 0.7f), "孔径: "+diameter_shenKong+"mm", "渗孔", 0.05f, 0));
            dxf.AddEntity(GetDxfText(t + new Vec2(0, 0.6f), "孔距: " + distance_shenKong*100 + "cm", "渗孔", 0.05f, 0));

            #region 标注
            // Sheet dimensions, all auto-valued. Slab joints 9 to 12 are dimensioned as samples
            // instead of every slab.
            string layerName1 = "标注";
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec4s[5], vec4s[6], 0.1, 90, "", layerName1, true, true,-1), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec4s[0], vec4s[7], 0.1, -90, "", layerName1, true, true, -1), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec2s[12], vec2s[3] + new Vec2(thickness_langDao, 0), 0.2, -90, "", layerName1, true, true, -1), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec2s[12], vec2s[11], 0.2, -90, "", layerName1, true, true, -1), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec2s[11], enterVec2List[2], 0.2, -90, "", layerName1, true, true, -1), 0));


            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(enterVec2List[2], enterVec2List[2] + new Vec2(0, thickness_dingBan), 0.1, -90, "", layerName1, true, true, -1), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec2List[1], vec2List[2], thickness_langDao + 0.2f, -90, "", layerName1, true, true, -1), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec3List[1], vec3List[2], thickness_langDao + 0.2f, -90, "", layerName1, true, true, -1), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec4List[1], vec4List[2], thickness_langDao + 0.2f, -90, "", layerName1, true, true, -1), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec6List[1], vec6List[2], thickness_langDao + 0.2f, -90, "", layerName1, true, true, -1), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec5List[1], vec5List[2], thickness_langDao + 0.2f, -90, "", layerName1, true, true, -1), 0));

            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(enterVec2List[0], vec5List[2], thickness_langDao + 0.2f, -90, "", layerName1, true, true, -1), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec4s[7], vec2s[1], 0.2, -90, "", layerName1, true, true, -1), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec4s[7], vec4s[4], 1, 180, "", layerName1, true, true, -1), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec2s[1], vec2s[0], 0.3, 0, "", layerName1, true, true, -1), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec2s[0], enterVec2List[3], 0.3, 0, "", layerName1, true, true, -1), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(enterVec2List[0], enterVec2List[3], 0.3, 0, "", layerName1, true, true, -1), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec2s[0], vec2s[0]+new Vec2(0.1,0), 0.1, 0, "", layerName1, true, true, -1), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(enterVec2List[3], enterVec2List[3] + new Vec2(-0.1, 0), 0.1, 0, "", layerName1, true, true, -1), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(enterVec2List[3], enterVec2List[3] + new Vec2(0, -0.1), 0.5, -90, "", layerName1, true, true, -1), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(v2 + new Vec2(distance_laGan, 0), v2, 0.2, 180, "", layerName1, true, true, -1), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec2s[9] + new Vec2(length_dingBan * 9, 0), vec2s[9] + new Vec2(length_dingBan * 10, 0), 0.2, 180, "", layerName1, true, true, -1), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec2s[9] + new Vec2(length_dingBan * 10, 0), vec2s[9] + new Vec2(length_dingBan * 11, 0), 0.2, 180, "", layerName1, true, true, -1), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec2s[9] + new Vec2(length_dingBan * 11, 0), vec2s[9] + new Vec2(length_dingBan * 12, 0), 0.2, 180, "", layerName1, true, true, -1), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec2s[4]+new Vec2(0,thickness_langDao), vec2s[4], 0.001, 90, "", layerName1, true, true, -1), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec2s[4] + new Vec2(thickness_langDao, 0), vec2s[4], 0.001, 0, "", layerName1, true, true, -1), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec4s[4], vec4s[3], 0.1, 90, "", layerName1, true, true, -1), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec4s[4], vec4s[4] + new Vec2(edge_dianCeng, 0), 0.2, 180, "", layerName1, true, true, -1), 0));
            // The vertical dimension from the riprap top up by freeboard + 1 is offset by the vent
            // spacing plus 0.3.
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(vec5List[2] + new Vec2(0, high_chaoGao + 1f), vec5List[2], distance_tongFeng + 0.3f, 90, "", layerName1, true, true, -1), 0));
            #endregion
        }
        /// <summary>
        /// 取水口平面结构图
        /// </summary>
        private void SetToFuShiTu()
        {
            // Plan sheet of the intake: wall plan with both wings, lining ring, riprap outline,
            // manhole ring, slab strips, four section markers, dimensions and two wing angles.
            DxfDocument dxf = GetDxfDocument("取水口平面结构图");
            string layerName = "标题";
            //标题
            Vec2 titlePoint = ganQiShiComponent.GetWorldPos(14, dxf_matrix, DxfModel.DxfViewType.Top);
            // The title sits above riprap point 14 in the top view, lifted by the riprap width
            // plus 2, at scale 1:100.
            dxf.AddEntity(GetDxfTitle(titlePoint + new Vec2(length_langDao / 2f, width_ganQiShi + 2f), "取水口平面结构图", "1：100", layerName, 4, 0.3, 0.2, 0.1, 0.1));

            #region 挡墙
            List<Vec2> wallList = new List<Vec2>();
            // Outline of the whole wall plan built from eight wall points: right wing, front, left
            // wing. It is hatched as one region.
            wallList.Add(dangQiang.GetWorldPos(290, dxf_matrix, DxfModel.DxfViewType.Top));
            wallList.Add(dangQiang.GetWorldPos(288, dxf_matrix, DxfModel.DxfViewType.Top));
            wallList.Add(dangQiang.GetWorldPos(156, dxf_matrix, DxfModel.DxfViewType.Top));
            wallList.Add(dangQiang.GetWorldPos(52, dxf_matrix, DxfModel.DxfViewType.Top));
            wallList.Add(dangQiang.GetWorldPos(53, dxf_matrix, DxfModel.DxfViewType.Top));
            wallList.Add(dangQiang.GetWorldPos(46, dxf_matrix, DxfModel.DxfViewType.Top));
            wallList.Add(dangQiang.GetWorldPos(47, dxf_matrix, DxfModel.DxfViewType.Top));
            wallList.Add(dangQiang.GetWorldPos(158, dxf_matrix, DxfModel.DxfViewType.Top));
            dxf.AddEntity(GetDxfHatch("acadiso", "SACNCR", 0, 0.1, "挡墙", new object[] { GetDxfFace("挡墙", true, wallList.ToArray()) }));

            // Each wing end is hatched again from four points near its tip.
            List<Vec2> leftWallList = new List<Vec2>();
            leftWallList.Add(dangQiang.GetWorldPos(66, dxf_matrix, DxfModel.DxfViewType.Top));
            leftWallList.Add(dangQiang.GetWorldPos(47, dxf_matrix, DxfModel.DxfViewType.Top));
            leftWallList.Add(dangQiang.GetWorldPos(46, dxf_matrix, DxfModel.DxfViewType.Top));
            leftWallList.Add(dangQiang.GetWorldPos(69, dxf_matrix, DxfModel.DxfViewType.Top));
            dxf.AddEntity(GetDxfHatch("acadiso", "SACNCR", 0, 0.1, "挡墙", new object[] { GetDxfFace("挡墙", true, leftWallList.ToArray()) }));

            List<Vec2> rightWallList = new List<Vec2>();
            rightWallList.Add(dangQiang.GetWorldPos(139, dxf_matrix, DxfModel.DxfViewType.Top));
            rightWallList.Add(dangQiang.GetWorldPos(158, dxf_matrix, DxfModel.DxfViewType.Top));
            rightWallList.Add(dangQiang.GetWorldPos(290, dxf_matrix, DxfModel.DxfViewType.Top));
            rightWallList.Add(dangQiang.GetWorldPos(271, dxf_matrix, DxfModel.DxfViewType.Top));
            dxf.AddEntity(GetDxfHatch("acadiso", "SACNCR", 0, 0.1, "挡墙", new object[] { GetDxfFace("挡墙", true, rightWallList.ToArray()) }));
            #endregion

            #region 池壁
            // Outer and inner lining rectangles go into one hatch as two boundaries, so only the
            // ring between them is filled.
            List<Vec2> chiBiOutList = new List<Vec2>();
            chiBiOutList.Add(chiBiComponent.GetWorldPos(114, dxf_matrix, DxfModel.DxfViewType.Top));
            chiBiOutList.Add(chiBiComponent.GetWorldPos(222, dxf_matrix, DxfModel.DxfViewType.Top));
            chiBiOutList.Add(chiBiComponent.GetWorldPos(96, dxf_matrix, DxfModel.DxfViewType.Top));
            chiBiOutList.Add(chiBiComponent.GetWorldPos(105, dxf_matrix, DxfModel.DxfViewType.Top));
            netDxf.Entities.LwPolyline chiBiOut = GetDxfFace("池壁", true, chiBiOutList.ToArray());

            List<Vec2> chiBiInList = new List<Vec2>();
            chiBiInList.Add(chiBiComponent.GetWorldPos(116, dxf_matrix, DxfModel.DxfViewType.Top));
            // The inner corners are the outer ones moved in by one wall thickness in both
            // directions.
            chiBiInList.Add(chiBiOutList[1] + new Vec2(thickness_langDao, -thickness_langDao));
            chiBiInList.Add(chiBiOutList[2] + new Vec2(-thickness_langDao, -thickness_langDao));
            chiBiInList.Add(chiBiComponent.GetWorldPos(102, dxf_matrix, DxfModel.DxfViewType.Top));
            netDxf.Entities.LwPolyline chiBiIn = GetDxfFace("池壁", true, chiBiInList.ToArray());
            dxf.AddEntity(GetDxfHatch("acadiso", "SACNCR", 0, 0.05, "池壁", new object[] { chiBiOut.Clone(), chiBiIn.Clone() }));
            #endregion

            #region 干砌石
            // The riprap is outlined without hatching.
            List<Vec2> ganQiShiList = new List<Vec2>();
            ganQiShiList.Add(ganQiShiComponent.GetWorldPos(2, dxf_matrix, DxfModel.DxfViewType.Top));
            ganQiShiList.Add(ganQiShiComponent.GetWorldPos(0, dxf_matrix, DxfModel.DxfViewType.Top));
            ganQiShiList.Add(ganQiShiComponent.GetWorldPos(14, dxf_matrix, DxfModel.DxfViewType.Top));
            ganQiShiList.Add(ganQiShiComponent.GetWorldPos(8, dxf_matrix, DxfModel.DxfViewType.Top));
            dxf.AddEntity(GetDxfFace("干砌石", true, ganQiShiList.ToArray()));
            #endregion

            #region 进人孔
            // Manhole opening and outer rim, also hatched as a ring. The rim is two wall
            // thicknesses wider than the opening in each direction.
            List<Vec2> kongInList = new List<Vec2>();
            kongInList.Add(chiBiOutList[0]);
            kongInList.Add(kongInList[0] + new Vec2(0, -width_langDao - thickness_langDao));
            kongInList.Add(kongInList[1] + new Vec2(-width_kong, 0));
            kongInList.Add(kongInList[0] + new Vec2(-width_kong, 0));
            netDxf.Entities.LwPolyline kongIn = GetDxfFace("进人孔", true, kongInList.ToArray());

            List<Vec2> kongOutList = new List<Vec2>();
            kongOutList.Add(chiBiInList[0]);
            kongOutList.Add(kongOutList[0] + new Vec2(0, -width_langDao - thickness_langDao * 3f));
            kongOutList.Add(kongOutList[1] + new Vec2(-width_kong - thickness_langDao * 2f, 0));
            kongOutList.Add(kongOutList[0] + new Vec2(-width_kong - thickness_langDao * 2f, 0));
            netDxf.Entities.LwPolyline kongOut = GetDxfFace("进人孔", true, kongOutList.ToArray());
            dxf.AddEntity(GetDxfHatch("acadiso", "SACNCR", 0, 0.05, "进人孔", new object[] { kongIn.Clone(), kongOut.Clone() }));
            #endregion

            #region 顶板
            // Slab strips start half a strip in from the inner lining corner, because the helper
            // is given the strip's centre point.
            titlePoint = chiBiInList[2] + new Vec2(length_dingBan / 2f, width_dingBan / 2f);
            // The loop runs while i < number_dingBan, so 37.6 draws 38 strips, each a full
            // length_dingBan long.
            for (int i = 0; i < number_dingBan; i++)
            {
                dxf.AddEntity(GetDxfStandardShuiGuan(titlePoint + new Vec2(length_dingBan * i, 0), length_dingBan, width_dingBan, "顶板"));
            }
            #endregion

            #region 剖面线
            // Marker 1 runs along the lining centre, extended by three gallery widths. Markers 2
            // and 3 run across at the riprap centre and at the manhole centre line.
            titlePoint = (chiBiOutList[0] + chiBiOutList[1] + chiBiOutList[2] + chiBiOutList[3]) * 0.25;
            dxf.AddEntity(GetDxfSectionDimension(titlePoint, length_langDao + width_langDao * 3f, 0, 0.3f, "1", "剖面线1"));
            titlePoint = (ganQiShiList[0] + ganQiShiList[1] + ganQiShiList[2] + ganQiShiList[3]) * 0.25;
            dxf.AddEntity(GetDxfSectionDimension(titlePoint, width_ganQiShi + 1.7f, 90, 0.3f, "2", "剖面线2"));
            titlePoint = new Vec2(kongInList[1].X - width_kong / 2f, titlePoint.Y);
            dxf.AddEntity(GetDxfSectionDimension(titlePoint, width_ganQiShi + 1.7f, 90, 0.3f, "3", "剖面线3"));
            // Marker 4 sits 20% of the left wing length along the wing, turned by angle_dangQiangL
            // - 90.
            titlePoint = Vec2.Normalize(wallList[6] - wallList[5]) * (length_dangQiangL * 0.2f) + wallList[5];
            dxf.AddEntity(GetDxfSectionDimension(titlePoint, width_dangQiangDi + 1f, angle_dangQiangL - 90f, 0.3f, "4", "剖面线4"));
            #endregion

            #region 标注
            string layerName1 = "标注";
            // Wing length dimensions follow the wing angles. Manhole dimensions step across its
            // walls in thickness_langDao increments.
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(leftWallList[0], leftWallList[3], 0.2, angle_dangQiangL + 180f, "", layerName1, true, true, -1), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(chiBiInList[1], chiBiInList[2], 0.4, 180, "", layerName1, true, true, -1), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(rightWallList[0], rightWallList[3], 0.2, 180f - angle_dangQiangR, "", layerName1, true, true, -1), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(kongInList[1], kongInList[2], 0.4, 0, "", layerName1, true, true, -1), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(kongInList[3], kongInList[3] + new Vec2(0, thickness_langDao), 0.5, 90, "", layerName1, true, true, -1), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(kongInList[3], kongInList[2] + new Vec2(0, thickness_langDao), 0.5, 90, "", layerName1, true, true, -1), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(kongInList[2], kongInList[2] + new Vec2(0, thickness_langDao), 0.5, 90, "", layerName1, true, true, -1), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(kongInList[2], kongInList[2] + new Vec2(0, -thickness_langDao), 0.5, 90, "", layerName1, true, true, -1), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(kongInList[2], kongInList[3] + new Vec2(0, thickness_langDao), 0.3, 90, "", layerName1, true, true, -1), 0));
            // Slab strips 4 to 7 and 17 to 20 are dimensioned as samples.
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(chiBiInList[2] + new Vec2(length_dingBan * 4, 0), chiBiInList[2] + new Vec2(length_dingBan * 5, 0), 0.2, 180, "", layerName1, true, true, -1), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(chiBiInList[2] + new Vec2(length_dingBan * 5, 0), chiBiInList[2] + new Vec2(length_dingBan * 6, 0), 0.2, 180, "", layerName1, true, true, -1), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(chiBiInList[2] + new Vec2(length_dingBan * 6, 0), chiBiInList[2] + new Vec2(length_dingBan * 7, 0), 0.2, 180, "", layerName1, true, true, -1), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(chiBiInList[2] + new Vec2(length_dingBan * 17, 0), chiBiInList[2] + new Vec2(length_dingBan * 18, 0), 0.2, 180, "", layerName1, true, true, -1), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(chiBiInList[2] + new Vec2(length_dingBan * 18, 0), chiBiInList[2] + new Vec2(length_dingBan * 19, 0), 0.2, 180, "", layerName1, true, true, -1), 0));
            dxf.AddEntity(SetDimensionAutoValue(GetDxfLinearDimension(chiBiInList[2] + new Vec2(length_dingBan * 19, 0), chiBiInList[2] + new Vec2(length_dingBan * 20, 0), 0.2, 180, "", layerName1, true, true, -1), 0));

            //夹角
            Line line1 = GetDxfLine(wallList[3], wallList[2], "夹角");
            Line line2 = GetDxfLine(wallList[3], wallList[4], "夹角");
            // Each wing angle is marked between two wall edges meeting at a front corner. Its text
            // is the input angle, not a measured one.
            dxf.AddEntity(GetDxfAngular2LineDimension(line1, line2, 4, angle_dangQiangL + "°", layerName1));
            line1 = GetDxfLine(wallList[2], wallList[1], "夹角");
            line2 = GetDxfLine(wallList[2], wallList[3], "夹角");
            dxf.AddEntity(GetDxfAngular2LineDimension(line1, line2, 4, angle_dangQiangR + "°", layerName1));
            #endregion
        }
        /// <summary>
        /// 坐标矩阵
        /// </summary>
        private void SetToCoordinateMatrix()
        {
            //计算坐标系
            Vector3 origin = transform.position;
            // The axes come from the model transform's right, up and forward directions at unit
            // scale, so drawings follow the model's position and rotation.
            Vector3 xDir = transform.right;
            Vector3 yDir = transform.up;
            Vector3 zDir = transform.forward;
            dxf_matrix = base.GetCoordinateMatrix(origin, xDir, yDir, zDir, Vector3.one);
        }
        /// <summary>
        /// 通风管
        /// </summary>
        private void SetToTongFengGuan()
        {
            // Usable gallery length for vents: the length minus the manhole and two walls, 20 -
            // 0.8 - 0.4 = 18.8 with the defaults.
            float distance = length_langDao - width_kong - thickness_langDao* 2;
            // The pipes divide that length into number_tongFeng + 1 equal gaps: 18.8 / 3 ≈ 6.27.
            distance_tongFeng = distance / (number_tongFeng + 1);
            //取水口通风管
            high_kong = high_chaoGao + high_dangQiang - high_langDao - thickness_langDao;
            // high_kong is 1.5 + 4.7 - 1.8 - 0.2 = 4.2 with the defaults. The pipes are 1 taller,
            // at 5.2. Later builders read this high_kong, so this method must run first.
            high_tongFeng = high_kong + 1.0f;
            // Vent pipes are parented to the model but kept in their own list, not in
            // lstComponents or the material lists.
            for (int i = 0; i < number_tongFeng; i++)
            {
                TongFengGuanComponent tongFengGuan = Instantiate(tongFengGuanPrefabs);
                tongFengGuan.transform.SetParent(this.transform);
                tongFengGuan.name = "通风管";
                tongFengGuan.mat = gangGuanMat;
                tongFengGuan.radius_huan = 0.1f;
                tongFengGuan.diameter_guan = diameter_tongFeng;
                tongFengGuan.high = high_tongFeng;
                // Pipe i is placed (i + 1) spacings left of centerXR, 0.02 below the slab top,
                // across the gallery centre.
                tongFengGuan.Generate(new Vector3(-centerXR - distance_tongFeng * (i + 1), positionY_dingBan - 0.02f, width_langDao / 2));
                tongFengGuanComponentList.Add(tongFengGuan);
            }

        }
        /// <summary>
        /// 顶板
        /// </summary>
        private void SetToDingBan()
        {
            // Slab width spans clear width plus both walls: 1.7 with the defaults.
            width_dingBan = width_langDao + thickness_langDao*2;
            // Slab count over the same usable length as the vents: 18.8 / 0.5 = 37.6.
            number_dingBan = (length_langDao - width_kong - thickness_langDao * 2) / length_dingBan;
            // The fractional part sets the length of the trailing slab: 0.6 × 0.5 = 0.3.
            float len = (number_dingBan - (int)number_dingBan) * length_dingBan;

            // The loop runs one past the whole count, so 38 slabs are made, and only the last one
            // gets the shortened length.
            for (int i = 0; i < (int)number_dingBan + 1; i++)
            {
                LiFangTiComponent lifangti = Instantiate(LiFangTiPrefabs);
                lifangti.transform.SetParent(this.transform);
                lifangti.name = "顶板";
                lifangti.lineNames = "长l,,厚e";
                lifangti.width = width_dingBan;
                lifangti.high = thickness_dingBan;
                lifangti.length = length_dingBan;
                if (i == (int)number_dingBan)
                {
                    lifangti.length = len;
                }
                // Each slab gets its own MaterialsObj carrying material, name, code and the W/F
                // grades.
                MaterialsObj obj = new MaterialsObj();
                obj.Mat = dingBanMat;
                obj.Name = dingBanMat.name;
                obj.Code = dingBanCode;
                obj.Impervious = dingBanW;
                obj.Freezing = dingBanF;
                lifangti.materialsObj = obj;
                lifangti.material = lifangti.mat_cache = dingBanMat;
                lifangti.materialCode = dingBanCode;
                // dingBanCond is reassigned for every slab with the same inputs.
                dingBanCond = GetMatConditions(dingBanMat.name, "");
                // Slab i starts i slab lengths right of centerXL at the slab-top height.
                lifangti.Generate(new Vector3(centerXL + length_dingBan * i, positionY_dingBan, 0));
                // Two separate MaterialObject instances go to LstMaterials and LstMats, so editing
                // one list's entry does not alter the other's.
                MaterialObject materialObject = new MaterialObject();
                MaterialObject materialObject1 = new MaterialObject();
                materialObject.name = materialObject1.name = lifangti.name;
                materialObject.mat = materialObject1.mat = dingBanMat;
                LstMaterials.Add(materialObject);
                LstMats.Add(materialObject1);
                lstComponents.Add(lifangti);



                // A slab shorter than one hole spacing ends the whole method, so it gets no
                // seepage holes. With the defaults only the 0.3-long last slab could be that
                // short, and it is created last.
                if (lifangti.length < distance_shenKong)
                    return;
                // The seepage hole group is a child of its slab. It covers the slab length and the
                // slab width less one wall thickness, starting 0.05 in.
                ShenGuanMeiHuaComponent shenGuan = Instantiate(shenGuanPrefabs);
                shenGuan.transform.SetParent(lifangti.transform);
                shenGuan.ComponentType = ComponentType.StandardComponent;
                shenGuan.name = "渗孔";
                shenGuan.material = PEMat;
                shenGuan.high = thickness_langDao + 0.02f;
                shenGuan.diameter = diameter_shenKong;
                shenGuan.distance = distance_shenKong;
                shenGuan.width_total = lifangti.length;
                shenGuan.startZ = 0.05f;
                // The holes reach 0.02 beyond the wall thickness.
                shenGuan.length_total = width_dingBan - thickness_langDao;
                shenGuan.Generate(new Vector3(0, 0, thickness_langDao));
                // The hole group is turned -90° about y and mirrored in local z to lie along the
                // slab.
                shenGuan.transform.localRotation = Quaternion.Euler(0, -90, 0);
                shenGuan.transform.localScale = new Vector3(1, 1, -1);
            }
        }
        /// <summary>
        /// 拉杆
        /// </summary>
        private void SetToLaGan()
        {
            //拉杆
            number_laGan = (length_langDao - width_kong - thickness_langDao * 2) / distance_laGan - 1;
            // Tie-rod count over the usable length: 18.8 / 2 - 1 = 8.4, passed on as 8. This
            // method reads width_dingBan, so SetToDingBan must run first.
            LaGanComponent lagan = Instantiate(laGanPrefabs);
            lagan.transform.SetParent(this.transform);
            lagan.name = "拉杆";
            lagan.lineNames = "宽b,,,间距d";
            lagan.length = width_laGan;
            // The rod length across the gallery is 0.002 less than the slab width.
            lagan.width = width_dingBan - 0.002f;
            lagan.high = thickness_langDao;
            lagan.number = (int)number_laGan;
            lagan.distance = distance_laGan;
            MaterialsObj obj1 = new MaterialsObj();
            obj1.Mat = laGanMat;
            obj1.Name = laGanMat.name;
            obj1.Code = laGanCode;
            obj1.Impervious = laGanW;
            obj1.Freezing = laGanF;
            lagan.materialsObj = obj1;
            lagan.material = lagan.mat_cache = laGanMat;
            lagan.materialCode = laGanCode;
            laGanCond = GetMatConditions(laGanMat.name, "");
            // The first rod sits one wall thickness plus one spacing right of centerXL, one wall
            // thickness below the slab top.
            lagan.Generate(new Vector3(centerXL + thickness_langDao + distance_laGan, positionY_dingBan - thickness_langDao, 0.001f));
            MaterialObject materialObject = new MaterialObject();
            MaterialObject materialObject1 = new MaterialObject();
            materialObject.name = materialObject1.name = lagan.name;
            materialObject.mat = materialObject1.mat = laGanMat;
            LstMaterials.Add(materialObject);
            LstMats.Add(materialObject1);
            lstComponents.Add(lagan);
            laGanComponent = lagan;

        }
        /// <summary>
        /// 池壁
        /// </summary>
        private void SetToChiBi()
        {
            //廊道壁
            DangQiangLangDaoComponent chiBi = Instantiate(chiBiPrefabs);
            chiBi.transform.SetParent(this.transform);
            chiBi.name = "池壁";
            // Lining shape from the wall component: only the third height band is used (gallery
            // height), with only the first width (wall thickness). Both wings are as long as the
            // gallery width, at right angles.
            chiBi.high1 = chiBi.high2 = 0;
            chiBi.high3 = high_langDao;
            chiBi.width2 = chiBi.width3 = 0;
            chiBi.width1 = thickness_langDao;
            chiBi.lengthL = chiBi.lengthR = width_langDao;
            // Middle length excludes the two end walls: 20 - 0.4 = 19.6.
            chiBi.lengthM = length_langDao - thickness_langDao * 2;
            chiBi.angleL = chiBi.angleR = 90;
            MaterialsObj obj2 = new MaterialsObj();
            obj2.Mat = chiBiMat;
            obj2.Name = chiBiMat.name;
            obj2.Code = chiBiCode;
            obj2.Impervious = chiBiW;
            obj2.Freezing = chiBiF;
            chiBi.materialsObj = obj2;
            chiBi.material = chiBi.mat_cache = chiBiMat;
            chiBi.materialCode = chiBiCode;
            chiBiCond = GetMatConditions(chiBiMat.name, "");
            // Generated at the far-side z and mirrored in z by the scale set next, so the lining
            // faces back toward the gallery.
            chiBi.Generate(new Vector3(centerXL + thickness_langDao, -high_dangQiang + thickness_langDao, thickness_langDao + width_langDao));
            chiBi.transform.localScale = new Vector3(1, 1, -1);
            MaterialObject materialObject = new MaterialObject();
            MaterialObject materialObject1 = new MaterialObject();
            materialObject.name = materialObject1.name = chiBi.name;
            materialObject.mat = materialObject1.mat = chiBiMat;
            LstMaterials.Add(materialObject);
            LstMats.Add(materialObject1);
            lstComponents.Add(chiBi);
            chiBiComponent = chiBi;


            // Inlet holes are laid out in strips 3.8 long. 20 / 3.8 = 5.26, so there are 5 full
            // strips plus a last one of 0.26 × 3.8 ≈ 1.0.
            float num = length_langDao / 3.8f;
            float len = (num - (int)num) * 3.8f;
            for (int i = 0; i < (int)num + 1; i++)
            {
                ShenGuanMeiHuaComponent shenGuan = Instantiate(shenGuanPrefabs);
                shenGuan.transform.SetParent(chiBi.transform);
                shenGuan.ComponentType = ComponentType.StandardComponent;
                shenGuan.name = "进水孔";
                shenGuan.material = PEMat;
                shenGuan.high = thickness_langDao + 0.02f;
                shenGuan.diameter = diameter_shenKong;
                shenGuan.distance = distance_shenKong;
                shenGuan.width_total = high_langDao;
                shenGuan.startZ = 0.01f;
                shenGuan.length_total = 3.8f;
                // Only the final strip is shortened to the remainder.
                if (i == (int)num)
                {
                    shenGuan.length_total = len;
                }    
                string connect = jinShuiKongConnect;
                string wild = diameter_shenKong.ToString();
                // The same lookup runs twice, once for the code and once for the description.
                jinShuiKongCode = CommonUtils.materialsStandardFactory.GetComponentMats(jinShuiKongMat, null, new string[] { wild, connect }).code;
                jinShuiKongName = CommonUtils.materialsStandardFactory.GetComponentMats(jinShuiKongMat, null, new string[] { wild, connect }).detail;

                // Strip i starts at 3.8 × i + 0.1 along the lining and 0.1 up, in lining-local
                // coordinates.
                shenGuan.Generate(new Vector3(3.8f * i + 0.1f, 0.1f, 0f));
                shenKongCond = GetMatConditions("PE", shenKongConditions);
                // The total is computed twice, and the second assignment, hole count plus
                // length_lv, is the one kept.
                length_shenKongTotal = length_shuiGuan + shenGuan.number_shenKong * shenGuan.high;
                shenGuan.transform.localRotation = Quaternion.Euler(90, 0f, 0f);
                shenGuan.transform.localScale = new Vector3(1f, -1f, -1f);
                length_shenKongTotal = shenGuan.number_shenKong + length_lv;
            }
        }
        /// <summary>
        /// 底板
        /// </summary>
        private void SetToDiBan()
        {
            //底板
            LiFangTiComponent diban = Instantiate(LiFangTiPrefabs);
            // Bottom slab, one wall thickness deep. Its width is the clear width plus one wall
            // thickness, and its length is the usable length of 18.8.
            diban.transform.SetParent(this.transform);
            diban.name = "底板";
            diban.high = thickness_langDao;
            MaterialsObj obj3 = new MaterialsObj();
            obj3.Mat = diBanMat;
            obj3.Name = diBanMat.name;
            obj3.Code = diBanCode;
            obj3.Impervious = diBanW;
            obj3.Freezing = diBanF;
            diban.materialsObj = obj3;
            diban.material = diban.mat_cache = diBanMat;
            diban.materialCode = diBanCode;
            diban.gameObject.name = "底板";
            diban.lineNames = "长l,宽b,";
            diban.width = width_langDao + thickness_langDao;
            diban.length = length_langDao - width_kong - thickness_langDao * 2;
            diBanCond = GetMatConditions(diBanMat.name, "");
            // Placed at centerXL at the wall-base height, starting one wall thickness in along z.
            diban.Generate(new Vector3(centerXL, -high_dangQiang, thickness_langDao));
            MaterialObject materialObject = new MaterialObject();
            MaterialObject materialObject1 = new MaterialObject();
            materialObject.name = materialObject1.name = diban.name;
            materialObject.mat = materialObject1.mat = diBanMat;
            LstMaterials.Add(materialObject);
            LstMats.Add(materialObject1);
            lstComponents.Add(diban);
            diBanComponent = diban;
        }
        /// <summary>
        /// 进人孔
        /// </summary>
        private void SetToJingRenKong()
        {
            //进人孔
            JinRenKongLangDaoComponent jinRenKong = Instantiate(jinRenKongPrefabs);
            // The manhole's opening dimensions are crossed: length is width_kong and width is
            // length_kong.
            jinRenKong.transform.SetParent(transform);
            jinRenKong.name = "进人孔";
            jinRenKong.length = width_kong;
            jinRenKong.thickness = thickness_langDao;
            jinRenKong.width = length_kong;
            jinRenKong.high_hui = high_chaoGao;
            // The part of the shaft below the freeboard: 4.2 - 1.5 = 2.7 with the defaults.
            jinRenKong.high_ju = high_kong - high_chaoGao;
            MaterialsObj obj4 = new MaterialsObj();
            obj4.Mat = jinRenKongMat;
            obj4.Name = jinRenKongMat.name;
            obj4.Code = jinRenKongCode;
            obj4.Impervious = jinRenKongW;
            obj4.Freezing = jinRenKongF;
            jinRenKong.materialsObj = obj4;
            jinRenKong.material = jinRenKong.mat_cache = jinRenKongMat;
            jinRenKong.materialCode = jinRenKongCode;
            // The manhole's condition text is stored in jinShuiKongCond.
            jinShuiKongCond = GetMatConditions(jinRenKongMat.name, "");
            // The manhole is placed at -centerXR, high_chaoGao up, one wall thickness outside the
            // gallery in z.
            jinRenKong.Generate(new Vector3(-centerXR, high_chaoGao, -thickness_langDao));
            MaterialObject materialObject = new MaterialObject();
            MaterialObject materialObject1 = new MaterialObject();
            materialObject.name = materialObject1.name = jinRenKong.name;
            materialObject.mat = materialObject1.mat = jinRenKongMat;
            LstMaterials.Add(materialObject);
            LstMats.Add(materialObject1);
            lstComponents.Add(jinRenKong);
            jinRenKongComponent = jinRenKong;

        }
        /// <summary>
        /// 沉砂池
        /// </summary>
        private void SetToChenShaChi()
        {
            //沉砂池
            HuiXingTiComponent chenShaChi = Instantiate(huiXingTiPrefabs);
            // The sediment basin sits under the manhole: manhole width by gallery width, with
            // sides and floor one wall thickness thick.
            chenShaChi.transform.SetParent(transform);
            chenShaChi.name = "沉砂池";
            chenShaChi.lineNames = "池深d,,,,,";
            chenShaChi.length = width_kong;
            chenShaChi.width = width_langDao;
            chenShaChi.thickness_bian = thickness_langDao;
            chenShaChi.high = high_chenShaChi;
            chenShaChi.thickness_di = thickness_langDao;
            MaterialsObj obj5 = new MaterialsObj();
            obj5.Mat = chengShaChiMat;
            obj5.Name = chengShaChiMat.name;
            obj5.Code = chengShaChiCode;
            obj5.Impervious = chengShaChiW;
            obj5.Freezing = chengShaChiF;
            chenShaChi.materialsObj = obj5;
            chenShaChi.material = chenShaChi.mat_cache = chengShaChiMat;
            chenShaChi.materialCode = chengShaChiCode;
            chengShaChiCond = GetMatConditions(chengShaChiMat.name, "");
            // Its base is at -4.7 - 1 + 0.2 = -5.5 with the defaults. It is 0.001 further along x
            // than the manhole.
            chenShaChi.Generate(new Vector3(-centerXR-0.001f, -high_dangQiang - high_chenShaChi + thickness_langDao, 0));
            MaterialObject materialObject = new MaterialObject();
            MaterialObject materialObject1 = new MaterialObject();
            materialObject.name = materialObject1.name = chenShaChi.name;
            materialObject.mat = materialObject1.mat = chengShaChiMat;
            LstMaterials.Add(materialObject);
            LstMats.Add(materialObject1);
            lstComponents.Add(chenShaChi);

            //垫层
            LiFangTiComponent dianCeng = Instantiate(LiFangTiPrefabs);
            // The cushion under the basin is a child of it, two wall thicknesses longer and wider,
            // and sits below the basin floor.
            dianCeng.transform.SetParent(chenShaChi.transform);
            dianCeng.name = "垫层";
            dianCeng.material = dianCeng.mat_cache = dianCengMat;
            dianCeng.lineNames = ",,,";
            dianCeng.length = width_kong + thickness_langDao * 2;
            dianCeng.high = thickness_dianCeng;
            dianCeng.width = width_langDao + thickness_langDao * 2;
            dianCeng.Generate(new Vector3(0, -thickness_dianCeng - thickness_langDao, 0));
            MaterialObject materialObject2 = new MaterialObject();
            MaterialObject materialObject3 = new MaterialObject();
            materialObject2.name = materialObject3.name = dianCeng.name;
            materialObject2.mat = materialObject3.mat = dianCengMat;
            LstMaterials.Add(materialObject2);
            LstMats.Add(materialObject3);
            lstComponents.Add(dianCeng);
            // Dividing the cushion volume by its thickness gives its plan area, which is stored as
            // volume_hangJi.
            volume_hangJi = dianCeng.GetVolume() / thickness_dianCeng;
            chenShaChiComponent = chenShaChi;
        }
        /// <summary>
        /// 爬梯
        /// </summary>
        private void SetToTaBu()
        {
            // Ladder height covers the gallery, the shaft and the basin: 1.8 + 4.2 + 1 = 7.0 with
            // the defaults.
            float num = high_langDao + high_kong + high_chenShaChi;
            TaBuComponent taBu = Instantiate(taBuPrefabs);
            taBu.transform.SetParent(transform);
            taBu.name = "爬梯";
            taBu.material = gangJingMat;
            taBu.high = num;
            taBu.distance_qiang = 0.3f;
            taBu.distance_Y = 0.3f;
            taBu.width = 0.3f;
            // Its base is at the basin floor: slab top minus gallery height, wall thickness and
            // basin depth, -5.7 with the defaults.
            taBu.Generate(new Vector3(centerXR - thickness_langDao, positionY_dingBan - high_langDao - thickness_langDao-high_chenShaChi, thickness_langDao + width_langDao / 2));
        }
        /// <summary>
        /// 挡墙
        /// </summary>
        private void SetToDangQiang()
        {
            // The wall code is picked by height: up to 5 or up to 10. Above 10 it keeps its
            // previous value, which starts empty.
            if (high_dangQiang <= 5)
            {
                dangQiangCode = "40014";
            }
            else if (high_dangQiang <= 10)
            {
                dangQiangCode = "40015";
            }
            

            //挡墙 定义及底面线实际高度
            width_dangQiangDi = width_dangQiangDing + thickness_langDao + width_renJiao;
            // Wall heights split into three bands. With the defaults: 4.7 - 1.8 - 0.2 = 2.7 above
            // the gallery, 1.8 + 0.2 - 0.5 - 0.2 = 1.3 beside it, and a 0.5 footing. The base
            // width, 0.6, is already in width_dangQiangDi.
            dangQiang = Instantiate(dangQaingPrefabs);
            dangQiang.transform.SetParent(this.transform);
            dangQiang.name = "挡墙";
            dangQiang.high1 = high_dangQiang - high_langDao - thickness_langDao ;
            dangQiang.high2 = high_langDao + thickness_langDao - high_dangQiangJiChu - width_renJiao;
            dangQiang.high3 = high_dangQiangJiChu;

            dangQiang.width1 = width_dangQiangDing;
            dangQiang.width2 = thickness_langDao;
            dangQiang.width3 = width_renJiao;

            dangQiang.lengthM = length_dangQiangM;
            dangQiang.lengthL = length_dangQiangL;
            dangQiang.lengthR = length_dangQiangR;
            dangQiang.angleL = angle_dangQiangL;
            dangQiang.angleR = angle_dangQiangR;
            MaterialsObj obj6 = new MaterialsObj();
            obj6.Mat = dangQiangMat;
            obj6.Name = dangQiangMat.name;
            obj6.Code = dangQiangCode;
            obj6.Impervious = dangQiangW;
            obj6.Freezing = dangQiangF;
            dangQiang.materialsObj = obj6;
            dangQiang.material = dangQiang.mat_cache = dangQiangMat;
            dangQiang.materialCode = dangQiangCode;
            dangQiangCond = GetMatConditions(dangQiangMat.name, "");
            // Generated at centerXL at the wall-base height, one wall thickness in along z.
            dangQiang.Generate(new Vector3(centerXL, -high_dangQiang, thickness_langDao));
            dangQiang.transform.localRotation = Quaternion.Euler(0, 0, 0);
            MaterialObject materialObject = new MaterialObject();
            MaterialObject materialObject1 = new MaterialObject();
            materialObject.name = materialObject1.name = dangQiang.name;
            materialObject.mat = materialObject1.mat = dangQiangMat;
            LstMaterials.Add(materialObject);
            LstMats.Add(materialObject1);
            lstComponents.Add(dangQiang);
            // Read right after the wall is added, so touMingId is the wall's index in LstMats and
            // in lstComponents.
            touMingId = LstMats.Count - 1;
        }
        /// <summary>
        /// 伸缩缝
        /// </summary>
        private void SetToShenSuoFeng()
        {
            //伸缩缝
            //左侧伸缩缝
            if (length_dangQiangL > distance_shenSuoFeng)
            {
                // A wing gets joints only when longer than the joint spacing. The default left
                // wing of 10 against a spacing of 10 gets none.
                shenSuoFengIsUse = true;
                // The joints divide the wing into columnNum + 1 equal parts. A 25-long wing would
                // get 2 joints, 8.33 apart.
                int columnNum = (int)(length_dangQiangL / distance_shenSuoFeng);
                float distance = length_dangQiangL / (columnNum + 1);
                for (int i = 0; i < columnNum; i++)
                {
                    LangDaoShenSuoFengComponet shenSuoFeng = Instantiate(shenSuoFengPrefabs);
                    shenSuoFeng.transform.SetParent(transform);
                    shenSuoFeng.name = "左伸缩缝";
                    shenSuoFeng.material = liQingMat;
                    // Each joint copies the wall's band sizes, made very slightly larger at the
                    // top and top width. It is 0.02 thick.
                    shenSuoFeng.high1 = dangQiang.high1 + 0.0001f;
                    shenSuoFeng.high2 = dangQiang.high2;
                    shenSuoFeng.high3 = dangQiang.high3;
                    shenSuoFeng.width1 = dangQiang.width1 + 0.0001f;
                    shenSuoFeng.width2 = dangQiang.width2;
                    shenSuoFeng.width3 = dangQiang.width3;
                    shenSuoFeng.thickness = 0.02f;

                    float dis = distance * (i + 1);
                    float ang = 180 - angle_dangQiangL;
                    // Offset along the angled wing: with angle 120 the joint turns 60°, so at 8.33
                    // along, z_off = 8.33 × cos 60° ≈ 4.17 and x_off ≈ 7.22.
                    float z_off = dis * Mathf.Cos(ang * Mathf.Deg2Rad);
                    float x_off = dis * Mathf.Sin(ang * Mathf.Deg2Rad);
                    shenSuoFeng.Generate(new Vector3(centerXL - z_off, -high_dangQiang, x_off));
                    // Left joints are mirrored in x and turned to 90 - angle_dangQiangL to lie
                    // across the wing.
                    shenSuoFeng.transform.localScale= new Vector3(-1, 1, 1);
                    shenSuoFeng.transform.localRotation = Quaternion.Euler(0, 90- angle_dangQiangL, 0);
                }
            }

            //中间伸缩缝
            if (length_dangQiangM > distance_shenSuoFeng)
            {
                // The middle wall of 20 gets (int)(20 / 10) = 2 joints, 20 / 3 ≈ 6.67 apart, at
                // about -12.73 and -6.07 with the defaults.
                shenSuoFengIsUse = true;
                int columnNum = (int)(length_dangQiangM / distance_shenSuoFeng);
                float distance = length_dangQiangM / (columnNum + 1);
                for (int i = 0; i < columnNum; i++)
                {
                    LangDaoShenSuoFengComponet shenSuoFeng = Instantiate(shenSuoFengPrefabs);
                    shenSuoFeng.transform.SetParent(transform);
                    shenSuoFeng.name = "中伸缩缝";
                    shenSuoFeng.material = liQingMat;
                    shenSuoFeng.high1 = dangQiang.high1 + 0.0001f;
                    shenSuoFeng.high2 = dangQiang.high2;
                    shenSuoFeng.high3 = dangQiang.high3;
                    shenSuoFeng.width1 = dangQiang.width1 + 0.0001f;
                    shenSuoFeng.width2 = dangQiang.width2;
                    shenSuoFeng.width3 = dangQiang.width3;
                    shenSuoFeng.thickness = 0.02f;
                    shenSuoFeng.Generate(new Vector3(centerXL + distance * (i + 1), -high_dangQiang, 0));
                    shenSuoFeng.transform.localRotation = Quaternion.Euler(0, 90, 0);
                }
            }

            //右侧伸缩缝
            if (length_dangQiangR > distance_shenSuoFeng)
            {
                // The right wing mirrors the left: the offset is added to centerXR and the
                // rotation is angle_dangQiangR - 90.
                shenSuoFengIsUse = true;
                int columnNum = (int)(length_dangQiangR / distance_shenSuoFeng);
                float distance = length_dangQiangR / (columnNum + 1);
                for (int i = 0; i < columnNum; i++)
                {
                    LangDaoShenSuoFengComponet shenSuoFeng = Instantiate(shenSuoFengPrefabs);
                    shenSuoFeng.transform.SetParent(transform);
                    shenSuoFeng.name = "右伸缩缝";
                    shenSuoFeng.material = liQingMat;
                    // Right joints are enlarged by 0.001 instead of the 0.0001 used on the other
                    // sides.
                    shenSuoFeng.high1 = dangQiang.high1 + 0.001f;
                    shenSuoFeng.high2 = dangQiang.high2;
                    shenSuoFeng.high3 = dangQiang.high3;
                    shenSuoFeng.width1 = dangQiang.width1 + 0.001f;
                    shenSuoFeng.width2 = dangQiang.width2;
                    shenSuoFeng.width3 = dangQiang.width3;
                    shenSuoFeng.thickness = 0.02f;
                    float dis = distance * (i + 1);
                    float ang = 180 - angle_dangQiangR;
                    float z_off = dis * Mathf.Cos(ang * Mathf.Deg2Rad);
                    float x_off = dis * Mathf.Sin(ang * Mathf.Deg2Rad);
                    shenSuoFeng.Generate(new Vector3(centerXR + z_off, -high_dangQiang, x_off));
                    shenSuoFeng.transform.localRotation = Quaternion.Euler(0, angle_dangQiangR - 90, 0);
                }
            }
            // If any wing or the middle wall got joints, the joint and waterstop quantities are
            // set to the fixed values 12.5 and 3.
            if (shenSuoFengIsUse)
            {
                number_shenSuoFeng = 12.5f;
                number_zhiShuiDai = 3;
            }
        }
        /// <summary>
        /// 滤料
        /// </summary>
        private void SetToLvLiao()
        {

            // Taking CommonUtils.DU as the radian-to-degree factor, ratio 1 gives 90 + 45 = 135°.
            // A zero ratio keeps the angle at 90.
            angle_lvLiao = 90;
            if (ratio_lvliao != 0)
            {
                angle_lvLiao = 90 + Mathf.Atan(1 / ratio_lvliao) * CommonUtils.DU;
            }
            //滤料层离远端开挖边坡下边沿距离
            float off_lvLiaoL = thickness_lvLiao * Mathf.Tan((90 - angle_lvLiao / 2) * Mathf.Deg2Rad);

            // The step between layer widths is thickness × tan(90 - angle / 2). For 135° that is
            // 0.4 × tan 22.5° ≈ 0.166. It is held in a local, so the field off_lvLiaoL is not
            // changed here.
            for (int i = 0; i < 3; i++)
            {
                LvLiaoLangDaoComponent lvLiao = Instantiate(lvLiaoPrefabs);
                lvLiao.transform.SetParent(transform);
                lvLiao.angleL = angle_dangQiangL;
                lvLiao.angleR = angle_dangQiangR;
                lvLiao.angleU = angle_lvLiao;
                lvLiao.length = length_dangQiangM;
                lvLiao.thickness = thickness_lvLiao;
                lvLiao.widthKong = width_langDao + thickness_langDao * 2;
                lvLiao.lengthKong = width_kong + thickness_langDao * 2;
                if (i == 0)
                {
                    lvLiao.name = "卵石";
                    lvLiao.angleD = 90;
                    // The pebble layer height covers the gallery, one wall and the slab: 1.8 + 0.2
                    // + 0.15 = 2.15. Its base width is the full gallery width and its top width is
                    // width_luanShiDing.
                    high_luanShi = high_langDao + thickness_langDao + thickness_dingBan;
                    lvLiao.high = high_luanShi;
                    lvLiao.widthDi = width_langDao + thickness_langDao * 2;
                    lvLiao.widthDing = width_luanShiDing;
                    MaterialsObj obj7 = new MaterialsObj();
                    obj7.Mat = luanShiMat;
                    obj7.Name = luanShiMat.name;
                    obj7.Code = luanShiCode;
                    lvLiao.materialsObj = obj7;
                    lvLiao.material = lvLiao.mat_cache = luanShiMat;
                    lvLiao.materialCode = luanShiCode;
                    lvLiao.Generate(new Vector3(centerXM, -high_dangQiang + high_luanShi, 0));
                    MaterialObject materialObject = new MaterialObject();
                    MaterialObject materialObject1 = new MaterialObject();
                    materialObject.name = materialObject1.name = lvLiao.name;
                    materialObject.mat = materialObject1.mat = luanShiMat;
                    LstMaterials.Add(materialObject);
                    LstMats.Add(materialObject1);
                    lstComponents.Add(lvLiao);
                    luanShiComponent = lvLiao;
                }
                else if (i == 1)
                {
                    lvLiao.name = "砾石";
                    // Each next layer is one filter thickness taller and one width step wider:
                    // gravel is 2.55 high with a 2.27 top, then sand-gravel is 2.95 high with a
                    // 2.43 top.
                    lvLiao.high = high_luanShi + thickness_lvLiao;
                    high_liShi = lvLiao.high;
                    width_liShiDing = width_luanShiDing + off_lvLiaoL;
                    lvLiao.widthDi = width_luanShiDing;
                    lvLiao.widthDing = width_liShiDing;
                    MaterialsObj obj8 = new MaterialsObj();
                    obj8.Mat = liShiMat;
                    obj8.Name = liShiMat.name;
                    obj8.Code = lvLiaoCengCode;
                    lvLiao.materialsObj = obj8;
                    lvLiao.material = lvLiao.mat_cache = liShiMat;
                    lvLiao.materialCode = lvLiaoCengCode;
                    lvLiao.Generate(new Vector3(centerXM, -high_dangQiang + high_liShi, 0));
                    MaterialObject materialObject = new MaterialObject();
                    MaterialObject materialObject1 = new MaterialObject();
                    materialObject.name = materialObject1.name = lvLiao.name;
                    materialObject.mat = materialObject1.mat = liShiMat;
                    LstMaterials.Add(materialObject);
                    LstMats.Add(materialObject1);
                    lstComponents.Add(lvLiao);
                    lishiComponent = lvLiao;
                }
                else if (i == 2)
                {
                    lvLiao.name = "砂砾石";
                    lvLiao.high = high_liShi + thickness_lvLiao;
                    high_shaLiShi = lvLiao.high;
                    width_shaLiShiDing = width_liShiDing + off_lvLiaoL;
                    lvLiao.widthDi = width_liShiDing;
                    lvLiao.widthDing = width_shaLiShiDing;
                    MaterialsObj obj9 = new MaterialsObj();
                    obj9.Mat = shaLiShiMat;
                    obj9.Name = shaLiShiMat.name;
                    obj9.Code = lvLiaoCengCode;
                    lvLiao.materialsObj = obj9;
                    lvLiao.material = lvLiao.mat_cache = shaLiShiMat;
                    lvLiao.materialCode = lvLiaoCengCode;
                    lvLiao.Generate(new Vector3(centerXM, -high_dangQiang + high_shaLiShi, 0));
                    MaterialObject materialObject = new MaterialObject();
                    MaterialObject materialObject1 = new MaterialObject();
                    materialObject.name = materialObject1.name = lvLiao.name;
                    materialObject.mat = materialObject1.mat = shaLiShiMat;
                    LstMaterials.Add(materialObject);
                    LstMats.Add(materialObject1);
                    lstComponents.Add(lvLiao);
                    shaLishiComponent = lvLiao;
                }
                // All three layers reset their rotation to zero after generating. Each is placed
                // at centerXM with its top at its own height above the wall base.
                lvLiao.transform.localRotation = Quaternion.Euler(0, 0, 0);
            }
        }
        /// <summary>
        /// 干砌石
        /// </summary>
        private void SetToGanQiShi()
        {
            //干砌石
            width_ganQiShi = width_dianCeng + high_dangQiang;

            // Riprap width is the cushion width plus the wall height, 6.28 + 4.7 ≈ 10.98 with the
            // defaults, so SetToDianCeng must run first.
            DianCengLangDaoComponent ganQiShi = Instantiate(dianCengPrefabs);
            ganQiShi.transform.SetParent(transform);
            ganQiShi.name = "干砌石";
            ganQiShi.width = width_ganQiShi;
            ganQiShi.angleR = angle_dangQiangR;
            ganQiShi.angleL = angle_dangQiangL;
            ganQiShi.length = length_dangQiangM;
            ganQiShi.thickness = thickness_ganQiShi;
            ganQiShi.lengthKong = width_kong + thickness_langDao * 2;
            ganQiShi.widthKong = width_langDao + thickness_langDao * 2;
            // positionN locates the manhole cut-out: the usable gallery length along x, no offset
            // across.
            ganQiShi.positionN = new Vector2(length_langDao - width_kong - thickness_langDao * 2, 0);
            MaterialsObj obj9 = new MaterialsObj();
            obj9.Mat = ganQiShiMat;
            obj9.Name = ganQiShiMat.name;
            obj9.Code = ganQiShiCode;
            ganQiShi.materialsObj = obj9;
            ganQiShi.material = ganQiShi.mat_cache = ganQiShiMat;
            ganQiShi.materialCode = ganQiShiCode;
            // The riprap's top sits at zero height, starting at centerXL.
            ganQiShi.Generate(new Vector3(centerXL, -thickness_ganQiShi, 0));
            ganQiShi.transform.localRotation = Quaternion.Euler(0, 0, 0);
            MaterialObject materialObject = new MaterialObject();
            MaterialObject materialObject1 = new MaterialObject();
            materialObject.name = materialObject1.name = ganQiShi.name;
            materialObject.mat = materialObject1.mat = ganQiShiMat;
            LstMaterials.Add(materialObject);
            LstMats.Add(materialObject1);
            lstComponents.Add(ganQiShi);
            ganQiShiComponent = ganQiShi;
        }
        /// <summary>
        /// 垫层
        /// </summary>
        private void SetToDianCeng()
        {
            //垫层
            width_dianCeng = width_shaLiShiDing + high_shaLiShi + thickness_lvLiao + 0.5f;
            // Cushion width adds the sand-gravel top, its height, one filter thickness and 0.5:
            // about 2.43 + 2.95 + 0.4 + 0.5 ≈ 6.28. The side overhang offSetZ is 0.2 + 0.2 + 0.1 =
            // 0.5.
            float offSetZ = width_dangQiangDing + width_renJiao + edge_dianCeng;
            // The end extensions divide the overhang by the tangent of half the wing angle. At
            // 90°, tan 45° = 1, so each is 0.5.
            float offsetR = offSetZ / Mathf.Tan(angle_dangQiangL / 2 * CommonUtils.DEGREE);
            float offsetL = offSetZ / Mathf.Tan(angle_dangQiangL / 2 * CommonUtils.DEGREE);
            DianCengLangDaoComponent dianCeng = Instantiate(dianCengPrefabs);
            dianCeng.transform.SetParent(transform);
            dianCeng.name = "垫层";
            // The total width adds the edge, toe and wall top widths: about 6.78.
            dianCeng.width = width_dianCeng + edge_dianCeng + width_renJiao + width_dangQiangDing;
            dianCeng.angleR = angle_dangQiangR;
            dianCeng.angleL = angle_dangQiangL;
            // Length is the middle wall plus both end extensions, 21 with the defaults.
            dianCeng.length = length_dangQiangM + offsetR + offsetL;
            dianCeng.thickness = thickness_dianCeng;
            dianCeng.lengthKong = width_kong + thickness_langDao * 2;
            dianCeng.widthKong = width_langDao + thickness_langDao * 2;
            // The cut-out position is shifted by the extension and the overhang, because the
            // cushion itself starts offsetR before centerXL and offSetZ outside the wall.
            dianCeng.positionN = new Vector2(length_langDao - width_kong - thickness_langDao * 2 + offsetR, offSetZ);
            MaterialsObj obj10 = new MaterialsObj();
            obj10.Mat = dianCengMat;
            obj10.Name = dianCengMat.name;
            obj10.Code = dianCengCode;
            obj10.Impervious = dianCengW;
            obj10.Freezing = dianCengF;
            dianCeng.materialsObj = obj10;
            dianCeng.material = dianCeng.mat_cache = dianCengMat;
            dianCeng.materialCode = dianCengCode;
            dianCengCond = GetMatConditions(dianCengMat.name, "");
            // The cushion's top meets the wall base. Its start is pulled back by offsetR and out
            // by offSetZ.
            dianCeng.Generate(new Vector3(centerXL - offsetR, -high_dangQiang - thickness_dianCeng, -offSetZ));
            dianCeng.transform.localRotation = Quaternion.Euler(0, 0, 0);
            MaterialObject materialObject = new MaterialObject();
            MaterialObject materialObject1 = new MaterialObject();
            materialObject.name = materialObject1.name = dianCeng.name;
            materialObject.mat = materialObject1.mat = dianCengMat;
            LstMaterials.Add(materialObject);
            LstMats.Add(materialObject1);
            lstComponents.Add(dianCeng);
            dianCengComponent = dianCeng;
        }
        /// <summary>
        /// 水管
        /// </summary>
        private void SetToShuiGuan()
        {
            // With the defaults, the flushing pipe sits at -4.7 + 0.2 - 1 + 0.04 = -5.46, the
            // outlet 1 higher at -4.48, and the overflow just under the slab top at -2.74.
            pos_chong = -high_dangQiang + 0.2f - high_chenShaChi + diameter_chong / 2000f;
            pos_chu = -high_dangQiang + 0.2f - high_chenShaChi + 1 + diameter_chu / 2000;
            pos_yi = positionY_dingBan - (diameter_yi / 2000);

            // wild and wild1 hold diameters as text for the lookups. connect is assigned only in
            // the overflow branch.
            string wild, wild1, connect;
            //溢水管
            for (int i = 0; i < 3; i++)
            {
                // One pass per pipe. Pass 0 is overflow, pass 1 is outlet, pass 2 is flushing.
                // Each gets a sleeve and an adapter after its branch.
                ShuiGuanComponent shuiGuan = Instantiate(shuiGuanPrefabs);
                shuiGuan.transform.SetParent(this.transform);
                if (i == 0)
                {
                    shuiGuan.length = length_yi;
                    shuiGuan.name = "溢水管";
                    shuiGuan.material = gangGuanMat;
                    shuiGuan.diameter = diameter_yi;
                    // The overflow and flushing pipes are shifted sideways by half the PE overflow
                    // and outlet diameters combined: -(0.0375 + 0.02) = -0.0575.
                    float off = -(diameterPE_yi / 2000 + diameterPE_chu / 2000);
                    shuiGuan.Generate(new Vector3(off, pos_yi, thickness_langDao * 1.5f));
                    shuiGuan.transform.localRotation = Quaternion.Euler(0, 90, 0);
                    wild = diameter_yi.ToString();
                    connect = yiShuiGuanConnect;
                    // Each lookup runs twice, once for code and once for detail.
                    yiShuiGuanCode = CommonUtils.materialsStandardFactory.GetComponentMats(yiShuiGuanMat, null, new string[] { wild, connect }).code;
                    yiShuiGuanName = CommonUtils.materialsStandardFactory.GetComponentMats(yiShuiGuanMat, null, new string[] { wild, connect }).detail;
                    yiShuiTaoGuanCode = CommonUtils.materialsStandardFactory.GetComponentMats(yiShuiTaoGuanMat, null, new string[] { wild }).code;
                    yiShuiTaoGuanName = CommonUtils.materialsStandardFactory.GetComponentMats(yiShuiTaoGuanMat, null, new string[] { wild }).detail;

                    // The PE bend hangs from the overflow pipe's end and drops to the flushing
                    // pipe level. Its upper run is 0.3 plus distance_zhaFa - 0.3 sideways.
                    WanGuanComponent wan = Instantiate(wanGuanPrefabs);
                    wan.transform.SetParent(shuiGuan.transform);
                    wan.name = "PE溢水管";
                    wan.diameter = diameterPE_yi;
                    wan.length1 = 0.3f;
                    wan.length2 = distance_zhaFa - wan.length1;
                    wan.high2 = 0.3f;
                    // The vertical leg is the overflow-to-flushing height gap less the 0.3 lower
                    // leg: 2.72 - 0.3 = 2.42.
                    wan.high1 = Mathf.Abs(pos_chong - pos_yi) - wan.high2;
                    wan.material = PVCMat;
                    wan.Generate(new Vector3(shuiGuan.length, 0, 0));
                    wan.transform.localRotation = Quaternion.Euler(0, 0, 0);
                    // The PE overflow length is the sum of the four legs: 0.3 + 0.7 + 2.42 + 0.3 =
                    // 3.72.
                    lengthPE_yi = wan.length1 + wan.length2 + wan.high1 + wan.high2;

                    wild = diameterPE_yi.ToString();
                    yiShuiGuanPECode = CommonUtils.materialsStandardFactory.GetComponentMats(yiShuiGuanPEMat, null, new string[] { wild, yiShuiGuanPEConnect }).code;
                    yiShuiGuanPEName = CommonUtils.materialsStandardFactory.GetComponentMats(yiShuiGuanPEMat, null, new string[] { wild, yiShuiGuanPEConnect }).detail;
                    yiShuiGuanPECond = GetMatConditions(yiShuiGuanPEMat, yiShuiGuanPEConditions);

                    // The elbow is looked up with the PE overflow diameter given twice.
                    string wanTou = "弯头";
                    wanTouCode = CommonUtils.materialsStandardFactory.GetComponentMats(wanTouMat, wanTou, new string[] { wild, wild}).code;
                    wanTouName = CommonUtils.materialsStandardFactory.GetComponentMats(wanTouMat, wanTou, new string[] { wild, wild }).detail;
                }
                else if (i == 1)
                {
                    shuiGuan.length = length_chu;
                    shuiGuan.name = "出水管";
                    shuiGuan.material = gangGuanMat;
                    shuiGuan.diameter = diameter_chu;
                    // The outlet pipe is not shifted sideways.
                    shuiGuan.Generate(new Vector3(0, pos_chu, thickness_langDao * 1.5f));
                    shuiGuan.transform.localRotation = Quaternion.Euler(0, 90, 0);

                    wild = diameter_chu.ToString();
                    chuShuiGuanCode = CommonUtils.materialsStandardFactory.GetComponentMats(chuShuiGuanMat, null, new string[] { wild, chuShuiGuanConnect }).code;
                    chuShuiGuanName = CommonUtils.materialsStandardFactory.GetComponentMats(chuShuiGuanMat, null, new string[] { wild, chuShuiGuanConnect }).detail;
                    chuShuiTaoGuanCode = CommonUtils.materialsStandardFactory.GetComponentMats(chuShuiTaoGuanMat, null, new string[] { wild }).code;
                    chuShuiTaoGuanName = CommonUtils.materialsStandardFactory.GetComponentMats(chuShuiTaoGuanMat, null, new string[] { wild }).detail;
                }
                else
                {
                    shuiGuan.length = length_chong;
                    shuiGuan.name = "冲砂管";
                    shuiGuan.material = gangGuanMat;
                    shuiGuan.diameter = diameter_chong; 
                    float off =- (diameterPE_yi / 2000 + diameterPE_chu / 2000);
                    shuiGuan.Generate(new Vector3(off, pos_chong, thickness_langDao * 1.5f));
                    shuiGuan.transform.localRotation = Quaternion.Euler(0, 90, 0);
                    wild = diameter_chong.ToString();
                    chongShaGuanCode = CommonUtils.materialsStandardFactory.GetComponentMats(chongShaGuanMat, null, new string[] { wild, chongShaGuanConnect }).code;
                    chongShaGuanName = CommonUtils.materialsStandardFactory.GetComponentMats(chongShaGuanMat, null, new string[] { wild, chongShaGuanConnect }).detail;
                    chongShaTaoGuanCode = CommonUtils.materialsStandardFactory.GetComponentMats(chongShaTaoGuanMat, null, new string[] { wild }).code;
                    chongShaTaoGuanName = CommonUtils.materialsStandardFactory.GetComponentMats(chongShaTaoGuanMat, null, new string[] { wild }).detail;

                    // The flushing pipe continues as a PE pipe 2 longer than lengthPE_chong: 3
                    // with the defaults.
                    ShuiGuanComponent wan = Instantiate(shuiGuanPrefabs);
                    wan.transform.SetParent(shuiGuan.transform);
                    wan.diameter = diameterPE_chong;
                    wan.name = "PE冲砂管";
                    wan.length = lengthPE_chong+2;
                    wan.material = PVCMat;
                    wan.Generate(new Vector3(shuiGuan.length, 0, 0));
                    wan.transform.localRotation = Quaternion.Euler(0, 0, 0);

                    wild = diameterPE_chong.ToString();
                    chongShaGuanPECode = CommonUtils.materialsStandardFactory.GetComponentMats(chongShaGuanPEMat, null, new string[] { wild, chongShaGuanPEConnect }).code;
                    chongShaGuanPEName = CommonUtils.materialsStandardFactory.GetComponentMats(chongShaGuanPEMat, null, new string[] { wild, chongShaGuanPEConnect }).detail;
                    chongShaGuanPECond = GetMatConditions(chongShaGuanPEMat, chongShaGuanPEConditions);

                    //三通
                    SanTongComponent sanTong = Instantiate(sanTongPrefabs);
                    // The tee is placed distance_zhaFa along the PE pipe and turned -90° about x,
                    // so its branch can take the overflow line.
                    sanTong.transform.SetParent(wan.transform);
                    sanTong.name = "三通";
                    sanTong.diameter_G = diameterPE_chong;
                    sanTong.diameter_Z = diameterPE_yi;
                    sanTong.Generate(new Vector3(distance_zhaFa, 0, 0));
                    sanTong.transform.localRotation = Quaternion.Euler(-90, 0, 0);
                    wild1 = diameterPE_chong.ToString();
                    wild = diameterPE_yi.ToString();

                    // Argument order differs from the pipe lookups: the type name comes first and
                    // the material key second. The tee passes run, run and branch diameters.
                    sanTongCode = CommonUtils.materialsStandardFactory.GetComponentMats("三通", sanTongMat, new string[] { wild1, wild1, wild }).code;
                    sanTongName = CommonUtils.materialsStandardFactory.GetComponentMats("三通", sanTongMat, new string[] { wild1, wild1,wild }).detail;

                    //闸阀
                    ZhaFaJieZhiComponent zhaFa = Instantiate(zhaFaPrefabs);
                    zhaFa.transform.SetParent(wan.transform);
                    zhaFa.name = "闸阀";
                    zhaFa.diameter = (int)(diameterPE_chong);
                    // The valve sits two PE diameters before the tee: 1 - 2 × 0.075 = 0.85.
                    zhaFa.Generate(new Vector3(distance_zhaFa - diameterPE_chong / 1000 * 2, 0, 0));
                    zhaFa.transform.localRotation = Quaternion.Euler(0, 0, 0);

                    zhaFaCode = CommonUtils.materialsStandardFactory.GetComponentMats(zhaFaMat, null, new string[] { wild1}).code;
                    zhaFaName = CommonUtils.materialsStandardFactory.GetComponentMats(zhaFaMat, null, new string[] { wild1}).detail;

                }
                // Every pipe gets a wall sleeve 0.1 along it, sized to the steel pipe diameter.
                FangShuiTaoGuanComponent taoGuan = Instantiate(taoGuanPrefabs);
                taoGuan.transform.SetParent(shuiGuan.transform);
                taoGuan.name = "套管";
                shuiGuan.material = gangGuanMat;
                taoGuan.diameter = shuiGuan.diameter;
                taoGuan.Generate(new Vector3(0.1f, 0, 0));
                taoGuan.transform.localRotation = Quaternion.Euler(0, 0, 0);


                // Every pipe ends in an adapter from its steel diameter to the matching PE
                // diameter.
                JieTouComponent jieTou = Instantiate(jieTouPrefabs);
                jieTou.transform.SetParent(shuiGuan.transform);
                jieTou.name = "接头";
                jieTou.diameter_F = shuiGuan.diameter;
                if (i == 0)
                {
                    jieTou.diameter_H = diameterPE_yi;
                }
                else if(i == 1)
                {
                    jieTou.diameter_H = diameterPE_chu;
                }
                else
                {
                    jieTou.diameter_H = diameterPE_chong;
                }
                jieTou.Generate(new Vector3(shuiGuan.length, 0, 0));
                jieTou.transform.localRotation = Quaternion.Euler(0, 0, 0);
            }
            // Adapter codes are looked up once each after the loop, from the steel and PE diameter
            // pairs.
            wild = diameter_yi.ToString();
            wild1 = diameterPE_yi.ToString();
            yiShuiJieTouCode = CommonUtils.materialsStandardFactory.GetComponentMats("接头", yiShuiJieTouMat,new string[] {wild,wild1}).code;
            yiShuiJieTouName = CommonUtils.materialsStandardFactory.GetComponentMats("接头", yiShuiJieTouMat, new string[] { wild, wild1 }).detail;

            wild = diameter_chu.ToString();
            wild1 = diameterPE_chu.ToString();
            gongShuiJieTouCode = CommonUtils.materialsStandardFactory.GetComponentMats("接头", gongShuiJieTouMat, new string[] { wild, wild1 }).code;
            gongShuiJieTouName = CommonUtils.materialsStandardFactory.GetComponentMats("接头", gongShuiJieTouMat, new string[] { wild, wild1 }).detail;

            wild = diameter_chong.ToString();
            wild1 = diameterPE_chong.ToString();
            chongShaJieTouCode = CommonUtils.materialsStandardFactory.GetComponentMats("接头", chongShaJieTouMat, new string[] { wild, wild1 }).code;
            chongShaJieTouName = CommonUtils.materialsStandardFactory.GetComponentMats("接头", chongShaJieTouMat, new string[] { wild, wild1 }).detail;
        }
        /// <summary>
        /// 滤管
        /// </summary>
        private void SetToLvGuan()
        {
            //滤水管
            if (number_shenGuan <= 0)
            {
                // A zero or negative pipe count skips the filter pipes entirely.
                return;
            }
            // The filter pipes split the gallery length plus one wall and the manhole into count +
            // 1 gaps: 21 / 4 = 5.25. Pipes go at x ≈ -14.15, -8.9 and -3.65.
            float dis = (length_langDao + thickness_langDao + width_kong) / (number_shenGuan + 1);
            for (int i = 0; i < number_shenGuan; i++)
            {
                ShuiGuanComponent lv = Instantiate(shuiGuanPrefabs);
                lv.transform.SetParent(transform);
                lv.material = PEMat;
                lv.name = "滤水管";
                lv.diameter = diameter_lv;
                lv.length = length_lv;

                string wild = diameter_lv.ToString();
                lvShuiGuanCode = CommonUtils.materialsStandardFactory.GetComponentMats(lvShuiGuanMat, null, new string[] { wild, lvShuiGuanConnect }).code;
                lvShuiGuanName = CommonUtils.materialsStandardFactory.GetComponentMats(lvShuiGuanMat, null, new string[] { wild, lvShuiGuanConnect }).detail;

                // The pipes lie at floor level plus one wall thickness at the far side, turned
                // -90° about y to run across.
                lv.Generate(new Vector3(centerXL + dis * (i + 1), positionY_dingBan - high_langDao + thickness_langDao, width_langDao));
                lv.transform.localRotation = Quaternion.Euler(0, -90, 0);
                // length_lvTotal is accumulated per pipe, and Generate does not reset it.
                length_lvTotal += length_lv;
            }
        }
        /// <summary>
        /// 主方法
        /// </summary>
        /// <param name="uIPosition"></param>
        public override void Generate(Vector3 uIPosition)
        {
            // A zero gallery length, width or height leaves the current model as it is.
            if (length_langDao == 0 || width_langDao == 0 || high_langDao == 0)
            {
                return;
            }
            // Init runs before the component and material lists are cleared.
            Init();
            complete = false;
            lstComponents.Clear();
            LstMaterials.Clear();
            LstMats.Clear();

            ModelType = ModelType.BUILD;

            //顶板高
            positionY_dingBan = -high_dangQiang + thickness_langDao + high_langDao;
            // The slab-top height computed just above is -4.7 + 0.2 + 1.8 = -2.7 with the
            // defaults. The middle wall is set to the gallery length.
            length_dangQiangM = length_langDao;
            if (ratio_kaiWa == 0)
            {
                // A zero excavation ratio is replaced by 0.0001, and the replacement stays in the
                // field.
                ratio_kaiWa = 0.0001f;
            }


            // centerXR = 0.4 + 0.2 = 0.6, centerXL = -20 + 0.6 = -19.4, and centerXM = -10 + 0.6 =
            // -9.4.
            centerXR = width_kong / 2f + thickness_langDao;
            centerXL = -length_langDao + centerXR;
            centerXM = -length_langDao / 2 + centerXR;

            //通风管
            SetToTongFengGuan();
            //顶板
            SetToDingBan();
            //拉杆
            SetToLaGan();
            //池壁
            SetToChiBi();
            //底板
            SetToDiBan();
            //进人孔
            SetToJingRenKong();
            //沉砂池
            SetToChenShaChi();
            //爬梯
            SetToTaBu();
            //挡墙
            SetToDangQiang();
            //滤料
            SetToLvLiao();
            //垫层
            SetToDianCeng();
            //干砌石
            SetToGanQiShi();
            //水管
            SetToShuiGuan();
            //滤管
            SetToLvGuan();
            //伸缩缝
            SetToShenSuoFeng();

            // Set only after every builder has run, which lets LateUpdate start adjusting the
            // wall.
            complete = true;
            cameraDistance = 30;


            //最值线
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(centerXR, 0, 0), new Vector3(centerXL, 0, 0), new Vector3(0, high_chaoGao + 1, 0), "廊道长L:" + length_langDao + "m");
            //最值线
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(centerXR, positionY_dingBan, -(thickness_langDao)), new Vector3(centerXR, positionY_dingBan - high_langDao, -(thickness_langDao)), new Vector3(-1, 0, 0), "廊道高H:" + high_langDao + "m");
            // 最值线
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(centerXL + thickness_langDao, -high_kong + 0.01f, 0), new Vector3(centerXL + thickness_langDao, -high_kong + 0.01f, width_langDao), new Vector3(1, 0, 0), "廊道宽B:" + width_langDao + "m");
            //最值线
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(centerXR, 0, 0), new Vector3(centerXR, 1.5f, 0), new Vector3(0.3f, 0, 0), "出土高:1.5m");

            //最值线
            float off = -(diameterPE_yi / 2000 + diameterPE_chu / 2000);
            // The valve-distance annotation uses the same sideways offset as the pipes and marks
            // distance_zhaFa along z at the flushing pipe height.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(off, pos_chong, -(length_chong - thickness_langDao * 1.5f)), new Vector3(off, pos_chong, -(length_chong - thickness_langDao * 1.5f + distance_zhaFa)), new Vector3(0f, -0.5f, 0f), "闸阀远距:" + distance_zhaFa + "m");
            //基线线
            CreateLineObject(DrawlineStyleEnum.altitudeLine, new Vector3(2f, pos_chu, -thickness_langDao), new Vector3(0, pos_chu + 1, -thickness_langDao), new Vector3(0, pos_chu, -thickness_langDao), "▽ " + designElevation);
            // The model is placed at uIPosition shifted up by the negated outlet-pipe height, 4.48
            // with the defaults, and rotated -90.
            Vector3 v = new Vector3(0, -pos_chu, 0);
            SetToPositionRotation(uIPosition + v, -90);
        }
        void LateUpdate()
        {
            // Runs every frame once Generate has completed and the wall exists.
            if (!complete || dangQiang == null) return;
            // The camera component is fetched each frame. Without it the method logs and stops for
            // that frame.
            ModelCamera modelCamera = Camera.main.GetComponent<ModelCamera>();
            if (modelCamera == null)
            {
                Debug.Log("主摄像头未找到");
                return;
            }
            //材料
            if (CommonUtils.displayStatysEnum != DisplayStatusEnum.COMPONENT)
            {
                // Outside component display mode the wall gets its normal material each frame
                // before the distance check.
                lstComponents[touMingId].meshRenderer.material = dangQiangMat;
                // The first frame in this mode only sets the flag. From the next frame, a camera
                // closer than cameraDistance (30) makes the wall transparent and turns off its
                // collider, while a farther camera restores both.
                if (matIsChangeFlag)
                {
                    //材料颜色切换
                    if (modelCamera.GetDistance() < cameraDistance)
                    {
                        dangQiang.meshRenderer.material = touMingMat;
                        dangQiang.GetComponent<MeshCollider>().enabled = false;
                    }
                    else
                    {
                        lstComponents[touMingId].meshRenderer.material = dangQiangMat;
                        dangQiang.GetComponent<MeshCollider>().enabled = true;
                    }
                }
                matIsChangeFlag = true;
            }
            else
            {
                // Returning to component mode restores the wall's material and collider once, then
                // clears the flag.
                if (matIsChangeFlag)
                {
                    lstComponents[touMingId].meshRenderer.material = dangQiangMat;
                    dangQiang.GetComponent<MeshCollider>().enabled = true;
                    matIsChangeFlag = false;
                }
            }
            // DestroyModelLine is called every frame after completion, whatever the display mode.
            DestroyModelLine();
        }

        #endregion
        
    }
}
