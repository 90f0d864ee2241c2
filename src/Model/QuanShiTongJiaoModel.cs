/*
 * Builds a parametric 3D model of a rock-filled pool with a cover slab, an access shaft, cutoff
 * walls, through-wall pipes and a layered fan-shaped filter bed, and exports plan and section
 * drawings of it to DXF. Generate gets the pool and sand-pit widths for the chosen volume from
 * QuanShiFactroy and derives the wall and filter offsets. It then calls the builders in a fixed
 * order; each builder clones a prefab, sets its sizes and material records, and calls the clone's
 * Generate with a local position, and most also append to lstComponents, LstMaterials and LstMats.
 * The builders share fields, and later ones read values that earlier ones write, such as
 * width_quanShiDi, high_tongFeng and the pipe heights, so the call order matters. LateUpdate makes
 * the pool wall transparent when the camera is close, and GenerateDxf reuses the wall, cutoff-wall
 * and cobble-layer meshes to draw three sheets.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Bim;
using Bim.Component;
using netDxf;
using netDxf.Header;
using netDxf.Objects;
using netDxf.Entities;
using netDxf.Tables;
using System;
namespace Bim.Model
{
    /// <summary>
    /// 透水管卷石模型 同侧进出水
    /// </summary>
    public class QuanShiTongJiaoModel : BaseModel
    {
        /// <summary>
        /// 体积
        /// </summary>
        public float volume = 10;
        /// <summary>
        /// 右挡墙张口角度
        /// </summary>
        [Header("右挡墙张口角度")]
        [Range(90, 180)]
        public float angle_dangQiang_R = 135;
        /// <summary>
        /// 左挡墙张口角度
        /// </summary>
        [Header("左挡墙张口角度")]
        [Range(90, 180)]
        public float angle_dangQiang_L = 135;
        /// <summary>
        /// 挡墙平行方向长度
        /// </summary>
        [Header("挡墙平行方向长度")]
        [Range(0, 255)]
        public float length_dangQiangM = 3;
        /// <summary>
        /// 左挡墙垂直方向长度
        /// </summary>
        [Header("左挡墙垂直方向长度")]
        [Range(0, 255)]
        public float length_dangQiangYL = 10;
        /// <summary>
        /// 右挡墙垂直方向长度
        /// </summary>
        [Header("右挡墙垂直方向长度")]
        [Range(0, 255)]
        public float length_dangQiangYR = 10;
        /// <summary>
        /// 右挡墙张口角度
        /// </summary>
        private float angle_dangQiangR = 135;
        /// <summary>
        /// 左挡墙张口角度
        /// </summary>
        private float angle_dangQiangL = 135;
        /// <summary>
        /// 池深
        /// </summary>
        public float depth = 2.3f;
        /// <summary>
        /// 覆土层厚度
        /// </summary>
        float high_fuTu = 1;
        /// <summary>
        /// 厚度
        /// </summary>
        float thickness = 0.2f;
        /// <summary>
        /// 沉沙池深
        /// </summary>
        float high_chenShaChi = 0.8f;
        /// <summary>
        /// 顶盖厚度
        /// </summary>
        float thickness_dingGai = 0.02f;
        /// <summary>
        /// 孔内径
        /// </summary>
        float diameter_kong = 800;
        /// <summary>
        /// 孔洞厚度
        /// </summary>
        float thickness_kong = 0.08f;
        /// <summary>
        /// 孔洞半径
        /// </summary>
        float radius_kong = 400 * 0.001f;
        /// <summary>
        /// 通风管直径
        /// </summary>
        float diameter_tongFeng = 200;
        /// <summary>
        /// 挡墙总高
        /// </summary>
        float high_dangQiang = 2.5f;
        /// <summary>
        /// 挡墙顶部宽度
        /// </summary>
        float width_dangQiangDing = 0.4f;
        /// <summary>
        /// 比值
        /// </summary>
        float ratio_dangQiang = 0.4f;
        /// <summary>
        /// 挡墙基础高度
        /// </summary>
        float high_dangQiangJiChu = 0.7f;
        /// <summary>
        /// 滤料宽度
        /// </summary>
        float widthShanUp = 5.9f;
        /// <summary>
        /// 滤料开挖比例
        /// </summary>
        float ratio_lvLiaoKaiWa = 1;
        /// <summary>
        /// 滤料半径
        /// </summary>
        float radius_lvLiaoUp = 12.8f;
        /// <summary>
        /// 滤料厚度
        /// </summary>
        float thickness_lvLiao = 0.3f;
        /// <summary>
        /// 块石厚度
        /// </summary>
        float thickness_kuaiShi = 1.7f;
        /// <summary>
        /// 地面厚
        /// </summary>
        float thickness_diTai = 0.3f;
        /// <summary>
        /// 黏土厚度
        /// </summary>
        float thickness_nianTu = 0.05f;
        /// <summary>
        /// 水管直径
        /// </summary>
        float diameter_lv = 32;
        /// <summary>
        /// Steel and PE pipe diameters. They are passed as text to the material-standard lookups
        /// and divided by 1000 wherever they enter a position or a drawn width, so 80 becomes 0.08
        /// in model units.
        /// </summary>
        float diameter_yi = 80;
        float diameter_chu = 40;
        float diameter_chong = 80;
        /// <summary>
        /// diameterPE_chu is the hose side of the outlet joint, and it is half of the x shift that
        /// the overflow and flushing pipes share.
        /// </summary>
        float diameterPE_chu = 40;
        float diameterPE_yi = 75;
        float diameterPE_chong = 75;
        /// <summary>
        /// 水管长
        /// </summary>
        float length_yi = 1;
        /// <summary>
        /// Steel pipe lengths. Each pipe's joint, bend or PE run is attached at local x equal to
        /// this length, which is the pipe's far end.
        /// </summary>
        float length_chu = 1;
        float length_chong = 1;
        /// <summary>
        /// lengthPE_yi is overwritten in SetToShuiGuan with the sum of the bend's legs (3.74 with
        /// the defaults). lengthPE_chong is read there and extended by 2, so the PE flushing run is
        /// 3 long.
        /// </summary>
        float lengthPE_yi = 1;
        float lengthPE_chong = 1;

        /// <summary>
        /// 闸阀远距
        /// </summary>
        float distance_zhaFa = 1f;
        /// <summary>
        /// 顶盖
        /// </summary>
        [Header("顶盖")]
        public Material dingGaiMat;
        /// <summary>
        /// Holds the condition string that GetMatConditions returns for the lid material; the other
        /// ...Cond fields are filled the same way as each part is built.
        /// </summary>
        string dingGaiCond;
        /// <summary>
        /// 池壁
        /// </summary>
        [Header("池壁")]
        public Material chiBiMat;
        /// <summary>
        /// 截水墙
        /// </summary>
        [Header("截水墙")]
        public Material jieShuiQiangMat;
        /// <summary>
        /// 底板
        /// </summary>
        [Header("底板")]
        public Material diBanMat;
        /// <summary>
        /// 卵石
        /// </summary>
        [Header("卵石")]
        public Material luanShiMat;
        /// <summary>
        /// 黏土
        /// </summary>
        [Header("黏土")]
        public Material NianTuMat;
        /// <summary>
        ///  混砂
        /// </summary>
        [Header("混砂")]
        public Material hunShaMat;
        /// <summary>
        /// 粗砂
        /// </summary>
        [Header("粗砂")]
        public Material cuShaMat;
        /// <summary>
        /// 砾石
        /// </summary>
        [Header("砾石")]
        public Material liShiMat;
        /// <summary>
        /// 块石
        /// </summary>
        [Header("块石")]
        public Material kuanShiMat;
        /// <summary>
        /// 透明
        /// </summary>
        [Header("透明")]
        public Material touMingMat;
        /// <summary>
        /// 孔盖
        /// </summary>
        [Header("孔盖")]
        public Material kongGaiMat;
        /// <summary>
        /// 进人孔
        /// </summary>
        [Header("进人孔")]
        public Material jinRenKongMat;
        /// <summary>
        /// 沉沙池
        /// </summary>
        [Header("沉沙池")]
        public Material chenShaChiMat;
        /// <summary>
        /// PE管
        /// </summary>
        [Header("PE管")]
        public Material PEMat;
        /// <summary>
        /// PVC管
        /// </summary>
        [Header("PVC管")]
        public Material PVCMat;
        /// <summary>
        /// 钢筋
        /// </summary>
        [Header("钢筋")]
        public Material gangJingMat;
        /// <summary>
        /// 钢管
        /// </summary>
        [Header("钢管")]
        public Material gangGuanMat;
        public string gangTiMat;
        public string tongFengGuanMat;
        string gangTiName = "铝合金爬梯";
        string tongFengGuanName = "通风管DN100";
        string tongFengMaoName = "通风帽DN150";
        /// <summary>
        /// 材料名
        /// </summary>
        public string lvShuiGuanMat, yiShuiGuanMat, gongShuiGuanMat, chongShaGuanMat, yiShuiGuanPEMat, chongShaGuanPEMat;
        /// <summary>
        /// 标准件材质
        /// </summary>
        public string yiShuiTaoGuanMat, chuShuiTaoGuanMat, chongShaTaoGuanMat, yiShuiJieTouMat, gongShuiJieTouMat, chongShaJieTouMat, zhaFaMat, wanTouMat, sanTongMat;
        /// <summary>
        /// 连接方式
        /// </summary>
        public string lvShuiGuanConnect, yiShuiGuanConnect, gongShuiGuanConnect, chongShaGuanConnect, yiShuiGuanPEConnect, chongShaGuanPEConnect;
        string chiBiCond;
        string diBanCond;
        string jieShuiQiangCond;
        string kongGaiCond;
        string jinRenKongCond;
        string chenShaChiCond;
        string lvShuiGuanCond, yiShuiGuanCond, gongShuiGuanCond, chongShaGuanCond, yiShuiGuanPECond, chongShaGuanPECond;
        /// <summary>
        /// These are inputs to GetMatConditions, and for the filter pipe also to the standard
        /// lookup; the matching ...Cond fields hold the results.
        /// </summary>
        string lvShuiGuanConditions, yiShuiGuanConditions, gongShuiGuanConditions, chongShaGuanConditions, yiShuiGuanPEConditions, chongShaGuanPEConditions;
        /// <summary>
        /// Impervious (W) and freezing (F) grades copied into each part's MaterialsObj. The manhole
        /// shaft uses fixed strings instead of its pair.
        /// </summary>
        string dingGaiW, dingGaiF, chiBiW, chiBiF, diBanW, diBanF, kongGaiW, kongGaiF, jinRenKongW, jinRenKongF, chenShaChiW, chenShaChiF;
        /// <summary>
        /// These names and codes are filled during SetToShuiGuan and SetToLvGuan from
        /// CommonUtils.materialsStandardFactory.GetComponentMats. The code and the detail of each
        /// item come from two calls with the same arguments.
        /// </summary>
        string lvShuiGuanName, yiShuiGuanName, gongShuiGuanName, chongShaGuanName, yiShuiJieTouName, gongShuiJieTouName, chongShaJieTouName, yiShuiGuanPEName, chongShaGuanPEName;
        string yiShuiTaoGuanName, chuShuiTaoGuanName, chongShaTaoGuanName, zhaFaName, wanTouName, sanTongName;
        string lvShuiGuanCode, yiShuiGuanCode, gongShuiGuanCode, chongShaGuanCode, yiShuiJieTouCode, gongShuiJieTouCode, chongShaJieTouCode, gongShuiGuanPECode, yiShuiGuanPECode, chongShaGuanPECode;
        string yiShuiTaoGuanCode, chuShuiTaoGuanCode, chongShaTaoGuanCode, zhaFaCode, wanTouCode, sanTongCode;
        public string codeKaiWa, codeHuiTian;
        string renGongWaTuCode, yuanTuHuiTianCode, zhuKengCode;
        /// <summary>
        /// Fixed material codes given to parts. chiBiCode starts as a pair, but SetToShiBi replaces
        /// it with a single code chosen by wall thickness before any part reads it.
        /// </summary>
        string jingAnZhiZuoCode = "40358", tieJianJiaGongCode = "40358", dingGaiCode = "40295", chiBiCode = "40293,40294", diBanCode = "40289", kongGaiCode = "40572";
        string jinRenKongCode = "40656", jieShuiQiangCode = "30023", tongFengGuanCode = "TFG0001", tongFengMaoCode = "TQM0001";
        string luanShiCode = "30016", lvLiaoCengCode = "30005", nianTuCode = "10951", gangTiCode = "40358";
        /// <summary>
        /// 地基应力
        /// </summary>
        public float diJiYingLi;
        /// <summary>
        /// 池宽
        /// </summary>
        float width_quanShi;
        /// <summary>
        /// 沉砂池宽
        /// </summary>
        float width_chenShaChi;
        /// <summary>
        /// 池底宽
        /// </summary>
        float width_quanShiDi;
        /// <summary>
        /// 人工挖土
        /// </summary>
        public float volume_KaiWa;
        /// <summary>
        /// 原状土回填
        /// </summary>
        public float volume_HuiTian;
        public float volume_zhuKeng;
        /// <summary>
        /// 孔盖高度
        /// </summary>
        float high_kong;
        /// <summary>
        /// 孔盖直径
        /// </summary>
        float diameter_kongGai;
        /// <summary>
        /// 通风管高度
        /// </summary>
        public float high_tongFeng;
        /// <summary>
        /// 爬梯重量
        /// </summary>
        float weight_paTi;
        /// <summary>
        /// 挡墙底宽
        /// </summary>
        float width_dangQiangDi;
        /// <summary>
        /// 砾石层顶宽
        /// </summary>
        float widthShanUpLiShi;
        /// <summary>
        /// 粗砂层顶宽
        /// </summary>
        float widthShanUpCuSha;
        /// <summary>
        /// 地台坡比
        /// </summary>
        float ratioDiTai;
        /// <summary>
        /// 竖管水孔长度
        /// </summary>
        float length_lv;
        /// <summary>
        /// 竖管长
        /// </summary>
        float length_lvGuanTotal;
        /// <summary>
        /// 冲砂管缠pe圈半径
        /// </summary>
        float radius_chongShaGuan;
        /// <summary>
        /// 供水管缠pe圈半径
        /// </summary>
        float radius_gongShuiGuan;
        /// <summary>
        /// 溢水管缠pe圈半径
        /// </summary>
        float radius_yiShuiGuan;
        /// <summary>
        /// 淘管1缠pe圈半径
        /// </summary>
        float radius_taoGuan1;
        /// <summary>
        /// 淘管2缠pe圈半径
        /// </summary>
        float radius_taoGuan2;
        /// <summary>
        /// 束状水管半径
        /// </summary>
        float radius_lvGuan;
        /// <summary>
        /// 挡墙张口角度
        /// </summary>
        float angle_dangQiang;
        /// <summary>
        /// 挡墙左侧偏移量
        /// </summary>
        float off_lvLiaoL;
        /// <summary>
        /// 挡墙右侧偏移量
        /// </summary>
        float off_lvLiaoR;
        float off_caoPiL;
        float off_caoPiR;
        /// <summary>
        /// 溢水管道Y坐标
        /// </summary>
        float pos_yi;
        /// <summary>
        /// 出水管道Y坐标
        /// </summary>
        float pos_chu;
        /// <summary>
        /// 冲砂管道Y坐标
        /// </summary>
        float pos_chong;

        /// <summary>
        /// Prefab templates that the builders clone with Instantiate. chiBi, dangQiang and
        /// luanShiCeng instead hold the live clones, which LateUpdate and the DXF export read after
        /// Generate.
        /// </summary>
        public Component.HuiXingTiComponent chiBiPrefabs;
        public Component.HuiXingTiComponent chenShaChiPrefabs;
        public Component.HuiXingTiComponent chiBi;
        public Component.TongFengMaoComponent tongFengGuanPrefabs;
        public Component.DangQiangQuanShiComponent dangQiangPrefabs;
        public Component.DangQiangQuanShiComponent dangQiang;
        public Component.DingBanQuanShiComponent dingBanPrefabs;
        public Component.ShuiGuanComponent shuiGuanPrefabs;
        public Component.FangShuiTaoGuanComponent fangShuiTaoGuanPrefabs;
        public Component.DiBanQuanShi2Component diBanPrefabs;
        public Component.LvLiaoQuanShiComponent LvLiaoCengPrefabs;
        public Component.LvLiaoQuanShiComponent luanShiCeng;
        public Component.YuanZhuTiComponent yuanZhuTiPrefabs;
        public Component.TaBuComponent PaTiPrefabs;
        public Component.YuanTong2Component zhiZuoPrefabs;
        public Component.ShenGuanMeiHuaComponent ShenGuanPrefabs;
        public Component.JieTouComponent jieTouPrefabs;
        public Component.ZhaFaJieZhiComponent zhaFaPrefabs;
        public Component.WanTouComponent wanTouPrefabs;
        public Component.WanGuanComponent wanGuanPrefabs;
        public Component.SanTongComponent sanTongPrefabs;
        /// <summary>
        /// Supplies the parameter table for an integer volume; parmeter keeps the last table that
        /// Generate fetched.
        /// </summary>
        QuanShiFactroy quanShiFactory = new QuanShiFactroy();
        List<QuanShiFactroy.QuanShiPar> parmeter;
        /// <summary>
        /// World vertices of the pool wall mesh in DXF coordinates. GenerateDxf sets them, and the
        /// sheet builders index into them.
        /// </summary>
        Vector3[] vertices;

        /// <summary>
        /// Sets length_chu to 1, the same value as its field initializer.
        /// </summary>
        public QuanShiTongJiaoModel()
        {
            length_chu = 1f;
        }

        /// <summary>
        /// Finds a parameter by name. Find picks the first entry whose Name matches, and IndexOf
        /// turns it back into a position so the bounds check can catch a miss. A missing name
        /// yields 0 instead of an exception, and every size derived from it then becomes zero.
        /// </summary>
        float GetValue(List<QuanShiFactroy.QuanShiPar> parmeter, string name)
        {
            int index = parmeter.IndexOf(parmeter.Find(a => a.Name == name));
            if (index < 0 || index >= parmeter.Count)
            {
                return 0;
            }
            return parmeter[index].Value;
        }

        /// <summary>
        /// Copies the four table values this model uses: "length" becomes the pool width,
        /// "width_chi" the sand-pit width, and the two volume entries the excavation and backfill
        /// quantities. It must run before any builder, because they all size their parts from
        /// width_quanShi.
        /// </summary>
        void GetValue(List<QuanShiFactroy.QuanShiPar> parmeter)
        {
            width_quanShi = GetValue(parmeter, "length");
            width_chenShaChi = GetValue(parmeter, "width_chi");
            volume_KaiWa = GetValue(parmeter, "volumeKaiWa");
            volume_HuiTian = GetValue(parmeter, "volumeHuiTian");
        }

        /// <summary>
        /// Places two vent pipes on either side of z = width_quanShi / 2, each one wall thickness
        /// away from it, near the +x edge. For a 3 m pool they land at x 1.2 and z 1.7 and 1.3.
        /// Their height is 1 + 0.7 + 0.2 = 1.9 with the defaults, and it is kept in high_tongFeng
        /// because SetToGangTi reads it for the ladder. The vents are added to none of the part or
        /// material lists, so they do not shift the index that touMingId takes.
        /// </summary>
        void SetToTongFengGuan()
        {
            high_tongFeng = (high_fuTu + 0.7f) + thickness;

            for (int i = 0; i < 2; i++)
            {
                var tongFengGuan = UnityEngine.Object.Instantiate(tongFengGuanPrefabs);
                tongFengGuan.transform.SetParent(transform);
                tongFengGuan.name = "通风管";
                tongFengGuan.material = gangJingMat;
                 tongFengGuan.radius_mao = 0.075f;
                tongFengGuan.radius_guan = 0.05f;
                tongFengGuan.high = high_tongFeng;
                tongFengGuan.thickness = 0.005f;
                if (i == 0)
                {
                    tongFengGuan.Generate(new Vector3(width_quanShi / 2 - 0.3f, 0, width_quanShi / 2 + thickness));
                }
                else
                {
                    tongFengGuan.Generate(new Vector3(width_quanShi / 2 - 0.3f, 0, width_quanShi / 2 - thickness));
                }
            }
        }

        /// <summary>
        /// Builds the round cover over the access opening. Its diameter is radius_kong plus 0.1 on
        /// each side: (0.4 + 0.1) * 2 = 1.0. It sits at y 1.7, which with the default cover-soil
        /// depth equals high_kong, the height of the shaft SetToErQiTong puts at the same x and z.
        /// It adds one record to each of the three lists.
        /// </summary>
        void SetToKongGai()
        {
            diameter_kongGai = 1000;
            Component.YuanZhuTiComponent kongGai = UnityEngine.Object.Instantiate(yuanZhuTiPrefabs);
            kongGai.transform.SetParent(transform);
            kongGai.name = "孔盖";
            kongGai.high = thickness_dingGai;
            kongGai.diameter = (radius_kong + 0.1f) * 2;
            MaterialsObj yuanZhuTi = new MaterialsObj();
            yuanZhuTi.Mat = kongGaiMat;
            yuanZhuTi.Name = kongGaiMat.name;
            yuanZhuTi.Code = kongGaiCode;

            yuanZhuTi.Impervious = kongGaiW;
            yuanZhuTi.Freezing = kongGaiF;
            kongGai.materialsObj = yuanZhuTi;
            kongGai.material = kongGai.mat_cache = kongGaiMat;
            kongGai.materialCode = kongGaiCode;
            // Only the material name is given here; the pipe builders also pass a conditions
            // string.
            kongGaiCond = GetMatConditions(kongGaiMat.name);
            // x = -width/2 + 0.4 and z = width + thickness - 0.4 put the centre one radius in from
            // a corner. The lid's hole, the manhole shaft and the ladder's z use the same corner
            // offset.
            kongGai.Generate(new Vector3(-width_quanShi / 2 + radius_kong, 1.7f, width_quanShi + thickness - radius_kong));
            // Two separate MaterialObject records with the same name and material are created so
            // that LstMaterials and LstMats each get their own entry. Every builder that registers
            // a part follows this pattern.
            MaterialObject kongGaiMat1 = new MaterialObject();
            MaterialObject kongGaiMat2 = new MaterialObject();
            kongGaiMat1.name = kongGaiMat2.name = kongGai.name;
            kongGaiMat1.mat = kongGaiMat2.mat = kongGaiMat;
            LstMaterials.Add(kongGaiMat1);
            LstMats.Add(kongGaiMat2);
            lstComponents.Add(kongGai);
        }
        //进人孔
        void SetToErQiTong()
        {
            // The shaft height is the cover-soil depth plus 0.7, which is 1.7 with the defaults.
            // SetToZhuShiTu reads high_kong for the A-A section, so Generate must run before the
            // DXF export.
            high_kong = high_fuTu + 0.7f;
            Component.YuanTong2Component erQiTong = UnityEngine.Object.Instantiate(zhiZuoPrefabs);
            erQiTong.transform.SetParent(transform);
            erQiTong.name = "进人孔";

            // diameter_kong (800) and thickness_kong (0.08) are passed to the component unchanged;
            // the drawing code divides diameter_kong by 1000 when it needs model units.
            erQiTong.diameter1 = erQiTong.diameter2 = diameter_kong;
            erQiTong.thickness1 = erQiTong.thickness2 = thickness_kong;
            erQiTong.high1 = high_kong;
            erQiTong.high2 = 0;
            MaterialsObj erQiTongMat = new MaterialsObj();
            erQiTongMat.Mat = jinRenKongMat;
            erQiTongMat.Name = jinRenKongMat.name;
            erQiTongMat.Code = jinRenKongCode;
            // The freezing and impervious grades here are literals, not jinRenKongF and
            // jinRenKongW.
            erQiTongMat.Freezing = "F200";
            erQiTongMat.Impervious = "W4";
            erQiTong.materialsObj = erQiTongMat;
            erQiTong.material = erQiTong.mat_cache = jinRenKongMat;
            erQiTong.materialCode = jinRenKongCode;
            jinRenKongCond = GetMatConditions(jinRenKongMat.name);
            erQiTong.Generate(new Vector3(-width_quanShi / 2 + radius_kong, 1.7f, width_quanShi + thickness - radius_kong));
            MaterialObject erQiTKongMat1 = new MaterialObject();
            MaterialObject erQiTKongMat2 = new MaterialObject();
            erQiTKongMat1.name = erQiTKongMat2.name = erQiTong.name;
            erQiTKongMat1.mat = erQiTKongMat2.mat = jinRenKongMat;
            LstMaterials.Add(erQiTKongMat1);
            LstMats.Add(erQiTKongMat2);
            lstComponents.Add(erQiTong);
        }


        /// <summary>
        /// Builds a square slab with sides of width + 2 * thickness (3.4 for a 3 m pool), covering
        /// the pool and its walls, with a hole of diameter 2 * radius_kong = 0.8. positionN is
        /// measured from the slab's own corner, so thickness + radius_kong maps to world x =
        /// -width/2 + 0.4, the same centre the cover and shaft use.
        /// </summary>
        void SetToDingGai()
        {
            Component.DingBanQuanShiComponent dingGai = UnityEngine.Object.Instantiate(dingBanPrefabs);
            dingGai.transform.SetParent(transform);
            dingGai.name = "顶盖";
            dingGai.length = dingGai.width = width_quanShi + thickness * 2;
            dingGai.thickness = thickness;
            dingGai.diameter = radius_kong * 2;
            dingGai.positionN = new Vector2(thickness + radius_kong, width_quanShi + thickness - radius_kong);
            MaterialsObj dingGaiMat1 = new MaterialsObj();
            dingGaiMat1.Mat = dingGaiMat;
            dingGaiMat1.Name = dingGaiMat.name;
            dingGaiMat1.Code = dingGaiCode;
            dingGaiMat1.Impervious = dingGaiW;
            dingGaiMat1.Freezing = dingGaiF;
            dingGai.materialsObj = dingGaiMat1;
            dingGai.material = dingGai.mat_cache = dingGaiMat;
            dingGai.materialCode = dingGaiCode;
            dingGaiCond = GetMatConditions(dingGaiMat.name);
            // Shifting by half the slab length centres the slab on x = 0.
            dingGai.Generate(new Vector3(-dingGai.length / 2, 0, 0));
            MaterialObject dingGaiMat2 = new MaterialObject();
            MaterialObject dingGaiMat3 = new MaterialObject();
            dingGaiMat2.name = dingGaiMat3.name = dingGai.name;
            dingGaiMat2.mat = dingGaiMat3.mat = dingGaiMat;
            LstMaterials.Add(dingGaiMat2);
            LstMats.Add(dingGaiMat3);
            lstComponents.Add(dingGai);
        }

        /// <summary>
        /// Builds the cutoff walls. It passes in the pool's outer span (width + 2 * thickness) as
        /// distance, the straight run, the left and right wing lengths, the opening angles and the
        /// section sizes. The component gets the raw public angles; the clamped copies from
        /// Generate are used only by the filter layers and the plan's angle labels.
        /// width_dangQiangDi must already be set by Generate.
        /// </summary>
        void SetToDangQiang()
        {
            dangQiang = UnityEngine.Object.Instantiate(dangQiangPrefabs);
            dangQiang.transform.SetParent(transform);
            dangQiang.name = "截水墙";

            dangQiang.distance = width_quanShi + thickness * 2;
            dangQiang.high_dangQiang = high_dangQiang;
            dangQiang.high_dangQiangJiChu = high_dangQiangJiChu;
            dangQiang.length_dangQiangX = length_dangQiangM;
            dangQiang.length_dangQiangYL = length_dangQiangYL;
            dangQiang.length_dangQiangYR = length_dangQiangYR;
            dangQiang.angle_dangQiang_L = angle_dangQiang_L;
            dangQiang.angle_dangQiang_R = angle_dangQiang_R;
            dangQiang.width_dangQiangDing = width_dangQiangDing;
            dangQiang.ratio_dangQiang = ratio_dangQiang;
            dangQiang.angleQuanShiQiang = 90;
            MaterialsObj dangQiangMat = new MaterialsObj();
            dangQiangMat.Mat = jieShuiQiangMat;
            dangQiangMat.Name = jieShuiQiangMat.name;
            dangQiangMat.Code = jieShuiQiangCode;
            dangQiang.materialsObj = dangQiangMat;
            dangQiang.material = dangQiang.mat_cache = jieShuiQiangMat;
            dangQiang.materialCode = jieShuiQiangCode;
            jieShuiQiangCond = GetMatConditions(jieShuiQiangMat.name);
            // The wall is placed high_dangQiang below zero, at z = outer span - base width. Adding
            // the base width brings it back to the pool's far outer face: for a 3 m pool, 3.4 -
            // 1.12 = 2.28.
            dangQiang.Generate(new Vector3(0, -high_dangQiang, width_quanShi + thickness * 2 - width_dangQiangDi));
            MaterialObject dangQiangMat1 = new MaterialObject();
            MaterialObject dangQiangMat2 = new MaterialObject();
            dangQiangMat1.name = dangQiangMat2.name = dangQiang.name;
            dangQiangMat1.mat = dangQiangMat2.mat = jieShuiQiangMat;
            LstMaterials.Add(dangQiangMat1);
            LstMats.Add(dangQiangMat2);
            lstComponents.Add(dangQiang);
        }

        /// <summary>
        /// Builds the pool wall ring: width_quanShi on each side, depth high, walls of thickness
        /// and no bottom, since the floor slab is a separate part. It first stores the flat floor
        /// width, width_quanShiDi = width_quanShi - width_chenShaChi. SetChenShaChi recovers the
        /// sand-pit width from that value, so this builder must run first.
        /// </summary>
        void SetToShiBi()
        {
            width_quanShiDi = width_quanShi - width_chenShaChi;
            chiBi = UnityEngine.Object.Instantiate(chiBiPrefabs);
            chiBi.transform.SetParent(transform);
            chiBi.name = "池壁";
            chiBi.length = chiBi.width = width_quanShi;
            chiBi.high = depth;
            chiBi.thickness_bian = thickness;
            chiBi.thickness_di = 0;
            // A wall thinner than 0.15 takes one code and anything else takes the other. With the
            // default 0.2 the second one applies, and SetChenShaChi reuses whichever was chosen.
            if (thickness < 0.15f)
            {
                chiBiCode = "40293";
            }
            else
            {
                chiBiCode = "40294";
            }
            MaterialsObj chiBiMat1 = new MaterialsObj();
            chiBiMat1.Mat = chiBiMat;
            chiBiMat1.Name = chiBiMat.name;
            chiBiMat1.Code = chiBiCode;
            chiBiMat1.Impervious = chiBiW;
            chiBiMat1.Freezing = chiBiF;
            chiBi.materialsObj = chiBiMat1;
            chiBi.material = chiBi.mat_cache = chiBiMat;
            chiBi.materialCode = chiBiCode;
            chiBiCond = GetMatConditions(chiBiMat.name);
            chiBi.Generate(new Vector3(-width_quanShi / 2 - thickness, -depth - thickness, 0));
            MaterialObject chiBiMat2 = new MaterialObject();
            MaterialObject chiBiMat3 = new MaterialObject();
            chiBiMat2.name = chiBiMat3.name = chiBi.name;
            chiBiMat2.mat = chiBiMat3.mat = chiBiMat;
            LstMaterials.Add(chiBiMat2);
            LstMats.Add(chiBiMat3);
            lstComponents.Add(chiBi);
            // LateUpdate uses touMingId to index lstComponents, but the value comes from
            // LstMats.Count. The builders have added one record to each list per registered part,
            // so after the cover, lid and wall the count is 3 and index 2 points at this wall. A
            // builder before this point that appended to only one of the lists would misalign it.
            touMingId = LstMats.Count - 1;
        }

        /// <summary>
        /// Builds the stepped floor slab. Its length is the outer span; widthChi is the sand-pit
        /// width plus both wall thicknesses; widthDi is the flat part, width_quanShi -
        /// width_chenShaChi; depth is the sand-pit drop.
        /// </summary>
        void SetToDiBan()
        {
            Component.DiBanQuanShi2Component diBan = UnityEngine.Object.Instantiate(diBanPrefabs);
            diBan.transform.SetParent(transform);
            diBan.name = "底板";
            diBan.length = width_quanShi + thickness * 2;
            diBan.widthChi = width_chenShaChi + thickness * 2;
            diBan.widthDi = width_quanShi - width_chenShaChi;
            diBan.thickness = thickness;
            diBan.depth = high_chenShaChi;
            MaterialsObj diBanMat1 = new MaterialsObj();
            diBanMat1.Mat = diBanMat;
            diBanMat1.Name = diBanMat.name;
            diBanMat1.Code = diBanCode;
            diBanMat1.Impervious = diBanW;
            diBanMat1.Freezing = diBanF;
            diBan.materialsObj = diBanMat1;
            diBan.material = diBan.mat_cache = diBanMat;
            diBan.materialCode = diBanCode;
            diBanCond = GetMatConditions(diBanMat.name);
            // y = -depth - high_chenShaChi - 2 * thickness = -2.3 - 0.8 - 0.4 = -3.5 with the
            // defaults. That is 0.2, one slab thickness, below the -3.3 where SetChenShaChi places
            // the pit.
            diBan.Generate(new Vector3(-width_quanShi / 2 - thickness, -depth - high_chenShaChi - thickness * 2, 0));
            MaterialObject diBanMat2 = new MaterialObject();
            MaterialObject diBanMat3 = new MaterialObject();
            diBanMat2.name = diBanMat3.name = diBan.name;
            diBanMat2.mat = diBanMat3.mat = diBanMat;
            LstMaterials.Add(diBanMat2);
            LstMats.Add(diBanMat3);
            lstComponents.Add(diBan);
        }
        /// <summary>
        /// Builds the sand-pit wall ring below the pool floor. width_chenShaChi = width_quanShi -
        /// width_quanShiDi gives back the value GetValue stored only if SetToShiBi has already run
        /// this pass; otherwise width_quanShiDi still holds a stale or default value and the pit
        /// takes a wrong width.
        /// </summary>
        void SetChenShaChi()
        {
            width_chenShaChi = width_quanShi - width_quanShiDi;
            Component.HuiXingTiComponent chenShaChi = UnityEngine.Object.Instantiate(chenShaChiPrefabs);
            chenShaChi.transform.SetParent(transform);
            chenShaChi.name = "沉砂池";
            chenShaChi.length = width_quanShi;
            chenShaChi.width = width_chenShaChi;
            chenShaChi.high = high_chenShaChi;
            chenShaChi.thickness_bian = thickness;
            chenShaChi.thickness_di = 0;
            // The MaterialsObj record reuses the pool wall's material, code and grades, while the
            // mesh is rendered with chenShaChiMat, so quantities are recorded under the wall
            // material.
            MaterialsObj chenShaChiMat1 = new MaterialsObj();
            chenShaChiMat1.Mat = chiBiMat;
            chenShaChiMat1.Name = chiBiMat.name;
            chenShaChiMat1.Code = chiBiCode;
            chenShaChiMat1.Impervious = chiBiW;
            chenShaChiMat1.Freezing = chiBiF;
            chenShaChi.materialsObj = chenShaChiMat1;
            chenShaChi.material = chenShaChi.mat_cache = chenShaChiMat;
            chenShaChi.materialCode = chiBiCode;
            chenShaChiCond = GetMatConditions(chenShaChiMat.name);
            // y = -thickness - depth - high_chenShaChi = -3.3 with the defaults.
            chenShaChi.Generate(new Vector3(-width_quanShi / 2 - thickness, -thickness - depth - high_chenShaChi, 0));
            MaterialObject chenShaChiMat2 = new MaterialObject();
            MaterialObject chenShaChiMat3 = new MaterialObject();
            chenShaChiMat2.name = chenShaChiMat3.name = chenShaChi.name;
            chenShaChiMat2.mat = chenShaChiMat3.mat = chenShaChiMat;
            LstMaterials.Add(chenShaChiMat2);
            LstMats.Add(chenShaChiMat3);
            lstComponents.Add(chenShaChi);
        }

        /// <summary>
        /// Builds three steel pipes through the wall. Each gets a waterproof sleeve and an end
        /// joint, and some get PE runs, a bend, a tee and a gate valve. It also sets pos_yi,
        /// pos_chu and pos_chong, which Generate's dimension lines and final placement read
        /// afterwards.
        /// </summary>
        void SetToShuiGuan()
        {
            // Heights are measured down from zero. Overflow: -0.02 - 0.5 = -0.52. Flushing:
            // sand-pit floor plus the pipe's radius, -0.2 - 2.3 - 0.8 + 0.04 = -3.26. Outlet: 0.3
            // higher plus its radius, -3.3 + 0.3 + 0.02 = -2.98.
            pos_yi = -thickness_dingGai - 0.5f;
            pos_chong = -thickness - depth - high_chenShaChi + diameter_chong / 1000 / 2;
            pos_chu = -thickness - depth - high_chenShaChi + 0.3f + diameter_chu / 1000 / 2;
            // Index 0 is the overflow pipe, 1 the supply/outlet pipe and 2 the flushing pipe. The
            // sleeve and joint after the if-chain are added to every pipe.
            for (int i = 0; i < 3; i++)
            {
                Component.ShuiGuanComponent guan = UnityEngine.Object.Instantiate(shuiGuanPrefabs);
                guan.transform.SetParent(transform);
                if (i == 0)
                {
                    guan.length = length_yi;
                    guan.diameter = diameter_yi;
                    guan.material = gangGuanMat;
                    guan.name = "溢水管";
                    guan.lineNames = "管径,";
                    string guanjing = diameter_yi.ToString();
                    // Each standard lookup takes a material, an optional type or condition, and a
                    // size array. For pipes the array is the diameter as text plus the connection
                    // method; for sleeves it is the diameter and null.
                    yiShuiGuanCode = CommonUtils.materialsStandardFactory.GetComponentMats(yiShuiGuanMat, null, new string[] { guanjing, yiShuiGuanConnect }).code;
                    yiShuiGuanName = CommonUtils.materialsStandardFactory.GetComponentMats(yiShuiGuanMat, null, new string[] { guanjing, yiShuiGuanConnect }).detail;
                    yiShuiTaoGuanCode = CommonUtils.materialsStandardFactory.GetComponentMats(yiShuiTaoGuanMat, null, new string[] { guanjing, null }).code;
                    yiShuiTaoGuanName = CommonUtils.materialsStandardFactory.GetComponentMats(yiShuiTaoGuanMat, null, new string[] { guanjing, null }).detail;
                    yiShuiGuanCond = GetMatConditions(yiShuiGuanMat, yiShuiGuanConditions);
                    // The overflow and flushing pipes are shifted along x by half the overflow PE
                    // diameter plus half the outlet PE diameter: -0.0375 - 0.02 = -0.0575. The
                    // outlet pipe stays at x 0.
                    float x = -diameterPE_yi / 1000 / 2 - diameterPE_chu / 1000 / 2;
                    guan.Generate(new Vector3(x, pos_yi, thickness + 0.002f));
                    guan.transform.localRotation = Quaternion.Euler(0, 90, 0);
                    // The PE overflow bend is a child of the steel pipe and starts at its far end.
                    // Its legs are length1 0.3, length2 = distance_zhaFa - 0.3 = 0.7, high2 0.3,
                    // and high1 = |pos_chong - pos_yi| - 0.3 = 2.74 - 0.3 = 2.44. The horizontal
                    // legs therefore add up to distance_zhaFa, and the vertical legs to the height
                    // gap down to the flushing pipe.
                    Component.WanGuanComponent wanGuan = UnityEngine.Object.Instantiate(wanGuanPrefabs);
                    wanGuan.transform.SetParent(guan.transform);
                    wanGuan.name = "PE溢水管";
                    wanGuan.diameter = diameterPE_yi;
                    wanGuan.length1 = 0.3f;
                    wanGuan.length2 = distance_zhaFa - wanGuan.length1;
                    wanGuan.high2 = 0.3f;
                    wanGuan.high1 = Mathf.Abs(pos_chong - pos_yi) - wanGuan.high2;
                    wanGuan.material = PVCMat;
                    wanGuan.Generate(new Vector3(guan.length, 0, 0));
                    wanGuan.transform.localRotation = Quaternion.Euler(0, 0, 0);
                    // The PE overflow length is the sum of the four legs: 0.3 + 0.7 + 2.44 + 0.3 =
                    // 3.74 with the defaults.
                    lengthPE_yi = wanGuan.length1 + wanGuan.length2 + wanGuan.high1 + wanGuan.high2;
                    string guanjigPE = diameterPE_yi.ToString();
                    yiShuiGuanPECode = CommonUtils.materialsStandardFactory.GetComponentMats(yiShuiGuanPEMat, null, new string[] { guanjigPE, yiShuiGuanPEConnect }).code;
                    yiShuiGuanPEName = CommonUtils.materialsStandardFactory.GetComponentMats(yiShuiGuanPEMat, null, new string[] { guanjigPE, yiShuiGuanPEConnect }).detail;
                    yiShuiGuanPECond = GetMatConditions(yiShuiGuanPEMat, yiShuiGuanPEConditions);
                    //弯头
                    string typewah = "弯头";
                    // The bend lookup passes the PE diameter twice, once for each end.
                    wanTouCode = CommonUtils.materialsStandardFactory.GetComponentMats(wanTouMat, typewah, new string[] { guanjigPE, guanjigPE }).code;
                    wanTouName = CommonUtils.materialsStandardFactory.GetComponentMats(wanTouMat, typewah, new string[] { guanjigPE, guanjigPE }).detail;
                }
                else if (i == 1)
                {
                    guan.length = length_chu;
                    guan.diameter = diameter_chu;
                    guan.material = gangGuanMat;
                    guan.materialCode = gongShuiGuanCode;
                    guan.name = "供水管";
                    guan.lineNames = "管径,";
                    string guanjing = diameter_chu.ToString();
                    gongShuiGuanCode = CommonUtils.materialsStandardFactory.GetComponentMats(gongShuiGuanMat, null, new string[] { guanjing, gongShuiGuanConnect }).code;
                    gongShuiGuanName = CommonUtils.materialsStandardFactory.GetComponentMats(gongShuiGuanMat, null, new string[] { guanjing, gongShuiGuanConnect }).detail;
                    chuShuiTaoGuanCode = CommonUtils.materialsStandardFactory.GetComponentMats(chuShuiTaoGuanMat, null, new string[] { guanjing, null }).code;
                    chuShuiTaoGuanName = CommonUtils.materialsStandardFactory.GetComponentMats(chuShuiTaoGuanMat, null, new string[] { guanjing, null }).detail;
                    gongShuiGuanCond = GetMatConditions(gongShuiGuanMat, gongShuiGuanConditions);
                    // The outlet pipe stays at x 0 and y pos_chu; Generate later uses pos_chu to
                    // set the model's height.
                    guan.Generate(new Vector3(0, pos_chu, thickness + 0.002f));
                    guan.transform.localRotation = Quaternion.Euler(0, 90, 0);
                }
                else if (i == 2)
                {
                    guan.length = length_chong;
                    guan.diameter = diameter_chong;
                    guan.material = gangGuanMat;
                    guan.materialCode = chongShaGuanCode;
                    guan.name = "冲砂管";
                    guan.lineNames = "管径,";
                    string guanjing = diameter_chong.ToString();
                    chongShaGuanCode = CommonUtils.materialsStandardFactory.GetComponentMats(chongShaGuanMat, null, new string[] { guanjing, chongShaGuanConnect }).code;
                    chongShaGuanName = CommonUtils.materialsStandardFactory.GetComponentMats(chongShaGuanMat, null, new string[] { guanjing, chongShaGuanConnect }).detail;
                    chongShaTaoGuanCode = CommonUtils.materialsStandardFactory.GetComponentMats(chongShaTaoGuanMat, null, new string[] { guanjing, null }).code;
                    chongShaTaoGuanName = CommonUtils.materialsStandardFactory.GetComponentMats(chongShaTaoGuanMat, null, new string[] { guanjing, null }).detail;
                    chongShaGuanCond = GetMatConditions(chongShaGuanMat, chongShaGuanConditions);
                    float x = -diameterPE_yi / 1000 / 2 - diameterPE_chu / 1000 / 2;
                    guan.Generate(new Vector3(x, pos_chong, thickness + 0.002f));
                    guan.transform.localRotation = Quaternion.Euler(0, 90, 0);
                    // The PE flushing run starts at the steel pipe's end and is lengthPE_chong + 2
                    // long. The tee and the valve are its children, so their x offsets are
                    // measured along this run.
                    Component.ShuiGuanComponent guanPE = UnityEngine.Object.Instantiate(shuiGuanPrefabs);
                    guanPE.transform.SetParent(guan.transform);
                    guanPE.diameter = diameterPE_chong;
                    guanPE.name = "PE冲砂管";
                    guanPE.length = lengthPE_chong + 2;
                    guanPE.material = PVCMat;
                    guanPE.Generate(new Vector3(guan.length, 0, 0));
                    guanPE.transform.localRotation = Quaternion.Euler(0, 0, 0);
                    string guanjigPE = diameterPE_chong.ToString();
                    chongShaGuanPECode = CommonUtils.materialsStandardFactory.GetComponentMats(chongShaGuanPEMat, null, new string[] { guanjigPE, chongShaGuanPEConnect }).code;
                    chongShaGuanPEName = CommonUtils.materialsStandardFactory.GetComponentMats(chongShaGuanPEMat, null, new string[] { guanjigPE, chongShaGuanPEConnect }).detail;
                    chongShaGuanPECond = GetMatConditions(chongShaGuanPEMat, chongShaGuanPEConditions);
                    //三通
                    SanTongComponent sanTong = UnityEngine.Object.Instantiate(sanTongPrefabs);
                    sanTong.transform.SetParent(guanPE.transform);
                    sanTong.name = "三通";
                    sanTong.diameter_G = diameterPE_chong;
                    sanTong.diameter_Z = diameterPE_yi;
                    // The tee sits distance_zhaFa along the run, the same distance the overflow
                    // bend's two horizontal legs add up to. Its main diameter is the flushing PE
                    // size and its branch the overflow PE size.
                    sanTong.Generate(new Vector3(distance_zhaFa, 0, 0));
                    sanTong.transform.localRotation = Quaternion.Euler(-90, 0, 0);
                    string guanjing2 = diameterPE_chong.ToString();
                    string guanjigPE2 = diameterPE_yi.ToString();
                    sanTongCode = CommonUtils.materialsStandardFactory.GetComponentMats("三通", sanTongMat, new string[] { guanjing2, guanjing2, guanjigPE2 }).code;
                    sanTongName = CommonUtils.materialsStandardFactory.GetComponentMats("三通", sanTongMat, new string[] { guanjing2, guanjing2, guanjigPE2 }).detail;
                    //闸阀
                    ZhaFaJieZhiComponent zhaFa = UnityEngine.Object.Instantiate(zhaFaPrefabs);
                    zhaFa.transform.SetParent(guanPE.transform);
                    zhaFa.name = "闸阀";
                    // The valve takes an integer diameter; the cast drops any fraction, and 75
                    // stays 75.
                    zhaFa.diameter = (int)diameterPE_chong;
                    // The valve sits two PE diameters before the tee: 1 - 0.075 * 2 = 0.85 along
                    // the run.
                    zhaFa.Generate(new Vector3(distance_zhaFa - (diameterPE_chong / 1000) * 2, 0, 0));
                    zhaFa.transform.localRotation = Quaternion.Euler(0, 0, 0);
                    zhaFaCode = CommonUtils.materialsStandardFactory.GetComponentMats(zhaFaMat, null, new string[] { guanjing2 }).code;
                    zhaFaName = CommonUtils.materialsStandardFactory.GetComponentMats(zhaFaMat, null, new string[] { guanjing2 }).detail;

                }
                //fangshui
                Component.FangShuiTaoGuanComponent fangShui = UnityEngine.Object.Instantiate(fangShuiTaoGuanPrefabs);
                fangShui.transform.SetParent(guan.transform);
                fangShui.name = "防水套管";
                fangShui.diameter = guan.diameter + 10;
                fangShui.Generate(new Vector3(0.002f, 0, 0));
                fangShui.transform.localRotation = Quaternion.Euler(0, 0, 0);
                //接头
                Component.JieTouComponent jieTou = UnityEngine.Object.Instantiate(jieTouPrefabs);
                jieTou.transform.SetParent(guan.transform);
                jieTou.name = "接头";
                jieTou.diameter_F = guan.diameter;
                if (i == 0)
                {
                    jieTou.diameter_H = diameterPE_yi;
                }
                else if (i == 1)
                {
                    jieTou.diameter_H = diameterPE_chu;
                }
                else
                {
                    jieTou.diameter_H = diameterPE_chong;
                }
                jieTou.Generate(new Vector3(guan.length, 0, 0));
                jieTou.transform.localRotation = Quaternion.Euler(0, 0, 0);

            }
            // After the loop, joint codes and names are looked up from the field values, keyed by
            // steel diameter then PE diameter for each of the three pipes.
            string jintouJing = diameter_yi.ToString();
            string jintouJigPE = diameterPE_yi.ToString();
            yiShuiJieTouCode = CommonUtils.materialsStandardFactory.GetComponentMats("接头", yiShuiJieTouMat, new string[] { jintouJing, jintouJigPE }).code;
            yiShuiJieTouName = CommonUtils.materialsStandardFactory.GetComponentMats("接头", yiShuiJieTouMat, new string[] { jintouJing, jintouJigPE }).detail;
            jintouJing = diameter_chu.ToString();
            jintouJigPE = diameterPE_chu.ToString();
            gongShuiJieTouCode = CommonUtils.materialsStandardFactory.GetComponentMats("接头", gongShuiJieTouMat, new string[] { jintouJing, jintouJigPE }).code;
            gongShuiJieTouName = CommonUtils.materialsStandardFactory.GetComponentMats("接头", gongShuiJieTouMat, new string[] { jintouJing, jintouJigPE }).detail;
            jintouJing = diameter_chong.ToString();
            jintouJigPE = diameterPE_chong.ToString();
            chongShaJieTouCode = CommonUtils.materialsStandardFactory.GetComponentMats("接头", chongShaJieTouMat, new string[] { jintouJing, jintouJigPE }).code;
            chongShaJieTouName = CommonUtils.materialsStandardFactory.GetComponentMats("接头", chongShaJieTouMat, new string[] { jintouJing, jintouJigPE }).detail;
        }

        /// <summary>
        /// 初始化竖管
        /// </summary>
        void SetToLvGuan()
        {
            // The filter-pipe bundle is as high as the wall is thick. It runs width_quanShi -
            // 0.25, starting 0.25 in, with a pipe every 0.25; the plan view draws the same 0.25
            // spacing.
            length_lv = thickness;
            Component.ShenGuanMeiHuaComponent lvGuan = UnityEngine.Object.Instantiate(ShenGuanPrefabs);
            lvGuan.transform.SetParent(transform);

            lvGuan.name = "滤水管";
            lvGuan.high = length_lv;
            lvGuan.diameter = diameter_lv;
            lvGuan.width_total = 1.7f;
            lvGuan.length_total = width_quanShi - 0.25f;
            lvGuan.startZ = 0.25f;
            lvGuan.distance = 0.25f;
            lvGuan.material = PEMat;

            string guanjing = diameter_lv.ToString();
            lvShuiGuanCode = CommonUtils.materialsStandardFactory.GetComponentMats(lvShuiGuanMat, lvShuiGuanConditions, new string[] { guanjing, lvShuiGuanConnect }).code;
            lvShuiGuanName = CommonUtils.materialsStandardFactory.GetComponentMats(lvShuiGuanMat, lvShuiGuanConditions, new string[] { guanjing, lvShuiGuanConnect }).detail;
            lvShuiGuanCond = GetMatConditions(lvShuiGuanMat, lvShuiGuanConditions);
            lvGuan.Generate(new Vector3(-width_quanShi / 2 + 0.25f, -depth - 0.2f, width_quanShi + thickness - 0.025f));
            // The -90° turn about x and the y scale of -1 are set after Generate, on the finished
            // object's transform.
            lvGuan.transform.localRotation = Quaternion.Euler(-90, 0, 0);
            lvGuan.transform.localScale = new Vector3(1, -1, 1);
            // length_lvGuanTotal adds the component's number_shenKong to length_lv as they stand.
            length_lvGuanTotal = lvGuan.number_shenKong + length_lv;
        }

        /// <summary>
        /// Builds six fan-shaped filter layers behind the cutoff wall from one prefab. Each layer
        /// has its own name, material, thickness, top and bottom fan widths, radius and height. The
        /// order matters: the gravel, coarse-sand and mixed-sand widths build on values that
        /// earlier iterations store. Every layer gets the clamped opening angles, half of
        /// shanMianChang as its edge length and the same excavation ratio, and sits at z = width +
        /// 2 * thickness, the pool's outer face.
        /// </summary>
        void SetToLvLiao()
        {
            // off_lvliao centres the fan between the left and right wall offsets; equal angles
            // give equal offsets and a value of 0.
            float off_caopi = (off_caoPiR - off_caoPiL) / 2;
            float off_lvliao = (off_lvLiaoR - off_lvLiaoL) / 2;
            // The horizontal growth of a sloped layer per step: 0.3 * tan(22.5°) ≈ 0.124.
            float thickness_lvLiao2 = thickness_lvLiao * Mathf.Tan((22.5f * CommonUtils.DEGREE));
            // Edge length = pool width + both wall thicknesses + both straight wall runs - the two
            // offsets from Generate. For a 3 m pool with 135° on both sides: 3 + (0.2 + 3) * 2 -
            // 0.928 ≈ 8.47, halved to about 4.24 per side.
            float shanMianChang = (width_quanShi + (thickness + length_dangQiangM) * 2 - (off_lvLiaoL + off_lvLiaoR));
            for (int i = 0; i < 6; i++)
            {
                var lvliaoceng = UnityEngine.Object.Instantiate(LvLiaoCengPrefabs);
                lvliaoceng.transform.SetParent(transform);
                lvliaoceng.angleR = angle_dangQiangR;
                lvliaoceng.angleL = angle_dangQiangL;
                lvliaoceng.lengthShanBin = (shanMianChang / 2);
                lvliaoceng.width_kong = 0;
                MaterialObject lvLiaoCengMats1 = new MaterialObject();
                MaterialObject lvLiaoCengMats2 = new MaterialObject();
                float widthShanDown = 0f;
                lvliaoceng.ratioKaiWa = ratio_lvLiaoKaiWa;
                if (i == 0)
                {
                    //卵石
                    widthShanDown = widthShanUp - thickness_lvLiao;
                    lvliaoceng.name = "卵石压顶";
                    lvliaoceng.lineNames = ", 扇面长,半径r,开挖坡比";
                    lvliaoceng.radius = radius_lvLiaoUp;
                    lvliaoceng.thickness = thickness_lvLiao;
                    lvliaoceng.widthShanUp = widthShanUp;
                    lvliaoceng.widthShanDown = widthShanDown;
                    MaterialsObj casingStoneMaterial = new MaterialsObj();
                    casingStoneMaterial.Mat = this.luanShiMat;
                    casingStoneMaterial.Name = this.luanShiMat.name;
                    casingStoneMaterial.Code = luanShiCode;
                    lvliaoceng.materialsObj = casingStoneMaterial;
                    lvliaoceng.material = lvliaoceng.mat_cache = this.luanShiMat;
                    lvliaoceng.materialCode = luanShiCode;
                    lvliaoceng.Generate(new Vector3(-off_caopi, 0, width_quanShi + thickness * 2));
                    lvLiaoCengMats1.name = lvLiaoCengMats2.name = lvliaoceng.name;
                    lvLiaoCengMats1.mat = lvLiaoCengMats2.mat = luanShiMat;
                    luanShiCeng = lvliaoceng;

                }
                else if (i == 1)
                {
                    //块石
                    lvliaoceng.name = "块石滤料";
                    lvliaoceng.lineNames = "厚,,,";
                    lvliaoceng.thickness = thickness_kuaiShi;
                    lvliaoceng.widthShanUp = 1;
                    lvliaoceng.widthShanDown = 2.7f;
                    // Block-stone layer: 1.7 thick with fixed fan widths of 1 and 2.7. Its radius
                    // drops by its width difference to the cap: 12.8 - (5.9 - 1) = 7.9.
                    lvliaoceng.radius = radius_lvLiaoUp - (widthShanUp - 1);
                    MaterialsObj kuaiShiMat = new MaterialsObj();
                    kuaiShiMat.Mat = kuanShiMat;
                    kuaiShiMat.Name = kuanShiMat.name;
                    kuaiShiMat.Code = lvLiaoCengCode;
                    lvliaoceng.materialsObj = kuaiShiMat;
                    lvliaoceng.material = lvliaoceng.mat_cache = kuanShiMat;
                    lvliaoceng.materialCode = lvLiaoCengCode;
                    lvLiaoCengMats1.name = lvLiaoCengMats2.name = lvliaoceng.name;
                    lvLiaoCengMats1.mat = lvLiaoCengMats2.mat = kuanShiMat;
                    lvliaoceng.Generate(new Vector3(-off_caopi, -0.9f, width_quanShi + thickness * 2));
                }
                else if (i == 2)
                {
                    lvliaoceng.name = "砾石滤料";
                    lvliaoceng.lineNames = "厚,,,";
                    lvliaoceng.thickness = thickness_lvLiao;
                    // Gravel layer: top width is the block-stone top width plus one slope step, 1
                    // + 0.124 ≈ 1.124, stored for the coarse-sand layer and the section view.
                    // Radius: 12.8 - (5.9 - 1.124) ≈ 8.02.
                    widthShanUpLiShi = 1 + thickness_lvLiao2;
                    lvliaoceng.widthShanUp = widthShanUpLiShi;
                    lvliaoceng.widthShanDown = 1;
                    lvliaoceng.radius = radius_lvLiaoUp - (widthShanUp - widthShanUpLiShi);
                    lvliaoceng.ratioYaBian = 1;
                    lvliaoceng.highPoW = 2;
                    lvliaoceng.highPoN = 1.7f;
                    MaterialsObj liShiMat1 = new MaterialsObj();
                    liShiMat1.Mat = liShiMat;
                    liShiMat1.Name = liShiMat.name;
                    liShiMat1.Code = lvLiaoCengCode;
                    lvliaoceng.materialsObj = liShiMat1;
                    lvliaoceng.material = lvliaoceng.mat_cache = liShiMat;
                    lvliaoceng.materialCode = lvLiaoCengCode;
                    lvLiaoCengMats1.name = lvLiaoCengMats2.name = lvliaoceng.name;
                    lvLiaoCengMats1.mat = lvLiaoCengMats2.mat = liShiMat;
                    lvliaoceng.Generate(new Vector3(-off_lvliao, -0.6f, width_quanShi + thickness * 2));
                }
                else if (i == 3)
                {
                    lvliaoceng.name = "粗砂滤料";
                    lvliaoceng.lineNames = "厚,,,";
                    lvliaoceng.thickness = thickness_lvLiao;
                    // Coarse sand adds another step, 1.124 + 0.124 ≈ 1.249, stored for the
                    // mixed-sand layer and the section view. Radius: about 8.15.
                    widthShanUpCuSha = widthShanUpLiShi + thickness_lvLiao2;
                    lvliaoceng.widthShanUp = widthShanUpCuSha;
                    lvliaoceng.widthShanDown = widthShanUpLiShi;
                    lvliaoceng.radius = radius_lvLiaoUp - (widthShanUp - widthShanUpCuSha);
                    lvliaoceng.ratioYaBian = 1;
                    lvliaoceng.highPoW = 2.3f;
                    lvliaoceng.highPoN = 2;
                    MaterialsObj cuShaMat1 = new MaterialsObj();
                    cuShaMat1.Mat = cuShaMat;
                    cuShaMat1.Name = cuShaMat.name;
                    cuShaMat1.Code = lvLiaoCengCode;
                    lvliaoceng.materialsObj = cuShaMat1;
                    lvliaoceng.material = lvliaoceng.mat_cache = cuShaMat;
                    lvliaoceng.materialCode = lvLiaoCengCode;
                    lvliaoceng.Generate(new Vector3(-off_lvliao, -0.3f, width_quanShi + thickness * 2));
                    lvLiaoCengMats1.name = lvLiaoCengMats2.name = lvliaoceng.name;
                    lvLiaoCengMats1.mat = lvLiaoCengMats2.mat = cuShaMat;
                }
                else if (i == 4)
                {
                    lvliaoceng.name = "黏土防渗";
                    lvliaoceng.lineNames = "厚,,,";
                    lvliaoceng.thickness = thickness_nianTu;
                    lvliaoceng.widthShanUp = 3.3f;
                    lvliaoceng.widthShanDown = 3.3f;
                    // Clay layer: 0.05 thick with both widths 3.3. Radius 12.8 - 2.6 = 10.2; it is
                    // placed at y -2.9 + 0.3 = -2.6.
                    lvliaoceng.radius = radius_lvLiaoUp - (widthShanUp - 3.3f);
                    MaterialsObj nianTuMat1 = new MaterialsObj();
                    nianTuMat1.Mat = NianTuMat;
                    nianTuMat1.Name = NianTuMat.name;
                    nianTuMat1.Code = nianTuCode;
                    lvliaoceng.materialsObj = nianTuMat1;
                    lvliaoceng.material = lvliaoceng.mat_cache = NianTuMat;
                    lvliaoceng.materialCode = nianTuCode;
                    lvliaoceng.Generate(new Vector3(-off_lvliao, -2.9f + 0.3f, width_quanShi + thickness * 2));
                    lvLiaoCengMats1.name = lvLiaoCengMats2.name = lvliaoceng.name;
                    lvLiaoCengMats1.mat = lvLiaoCengMats2.mat = NianTuMat;

                }
                else if (i == 5)
                {
                    lvliaoceng.name = "混砂滤料";
                    lvliaoceng.material = lvliaoceng.mat_cache = hunShaMat;
                    lvliaoceng.materialCode = lvLiaoCengCode;
                    lvliaoceng.lineNames = ",,,开挖坡比";
                    lvliaoceng.thickness = 0;
                    // Mixed sand has zero thickness. It spans from 5.6, the cap width less 0.3, at
                    // the top to the coarse-sand width at the bottom, with radius 12.5.
                    lvliaoceng.widthShanUp = widthShanUp - 0.3f;
                    lvliaoceng.widthShanDown = widthShanUpCuSha;
                    lvliaoceng.radius = radius_lvLiaoUp - 0.3f;
                    lvliaoceng.ratioYaBian = 1;
                    lvliaoceng.highPoW = 0;
                    lvliaoceng.highPoN = 2+0.3f;
                    MaterialsObj mMat = new MaterialsObj();
                    mMat.Mat = hunShaMat;
                    mMat.Name = hunShaMat.name;
                    mMat.Code = lvLiaoCengCode;
                    lvliaoceng.materialsObj = mMat;
                    lvliaoceng.material = lvliaoceng.mat_cache = hunShaMat;
                    lvliaoceng.materialCode = lvLiaoCengCode;
                    lvliaoceng.Generate(new Vector3(-off_lvliao, -0.3f, width_quanShi + thickness * 2));
                    lvLiaoCengMats1.name = lvLiaoCengMats2.name = lvliaoceng.name;
                    lvLiaoCengMats1.mat = lvLiaoCengMats2.mat = hunShaMat;
                }
                // Every layer, whichever branch ran, adds one record to each of the three lists.
                LstMaterials.Add(lvLiaoCengMats1);
                LstMats.Add(lvLiaoCengMats2);
                lstComponents.Add(lvliaoceng);
            }
        }

        /// <summary>
        /// The ladder is depth plus the vent height from SetToTongFengGuan tall: 2.3 + 1.9 = 4.2
        /// with the defaults. It starts at -depth in the access corner and is turned 180° about y.
        /// Its weight is kept in weight_paTi, and it is added to none of the part lists.
        /// </summary>
        void SetToGangTi()
        {
            Component.TaBuComponent paTi = UnityEngine.Object.Instantiate(PaTiPrefabs);
            paTi.name = "爬梯";
            paTi.transform.SetParent(transform);
            paTi.material = gangJingMat;
            paTi.materialCode = gangTiCode;
            paTi.high = depth + high_tongFeng;
            paTi.Generate(new Vector3(-width_quanShi / 2, -depth, width_quanShi + thickness - radius_kong));
            paTi.transform.localRotation = Quaternion.Euler(0, 180, 0);
            weight_paTi = paTi.weight;
        }
        /// <summary>
        /// Keeps LateUpdate idle: Generate sets it false while rebuilding and true only after every
        /// part exists.
        /// </summary>
        bool complete = false;
        /// <summary>
        /// A volume of 0 returns at once and leaves the parts and lists from the last build as they
        /// are. Otherwise the lists are cleared, the parameter table is fetched, derived sizes are
        /// computed, the builders run in their dependent order, and then the dimension lines are
        /// drawn and the model is placed.
        /// </summary>
        public override void Generate(Vector3 uIPosition)
        {
            if (volume == 0)
            {
                return ;
            }
            Init();

            complete = false;

            lstComponents.Clear();
            LstMaterials.Clear();
            LstMats.Clear();
            ModelType = ModelType.BUILD;

            this.parmeter = new List<QuanShiFactroy.QuanShiPar>();
            // Convert.ToInt32 rounds the float volume to the nearest integer, with halves going to
            // the even neighbour: 10.5 asks for 10 and 11.5 for 12.
            this.parmeter = quanShiFactory.ParFactroy(Convert.ToInt32(volume));

            // Base width = top width + (height above the foundation) * slope ratio: 0.4 + (2.5 -
            // 0.7) * 0.4 = 1.12. It is computed before the ratio is clamped below, so a ratio of 0
            // gives a base equal to the top width.
            width_dangQiangDi = width_dangQiangDing + ((high_dangQiang - high_dangQiangJiChu) * ratio_dangQiang);

            GetValue(this.parmeter);
            // The builders and drawings use private clamped copies, so the public angle values are
            // never rewritten. Anything at or below 90.1 becomes 90.1.
            angle_dangQiangL = angle_dangQiang_L;
            angle_dangQiangR = angle_dangQiang_R;
            if (angle_dangQiang_L <= 90.1f)
            {
                angle_dangQiangL = 90.1f;
            }
            if (angle_dangQiang_R <= 90.1f)
            {
                angle_dangQiangR = 90.1f;
            }
            // Unlike the angles, this clamp writes back to ratio_dangQiang itself, so 1 / ratio
            // stays finite on this run and every later one.
            if (ratio_dangQiang <= 0)
            {
                ratio_dangQiang = 0.0001f;
            }
            // With ratio 0.4, 1 / 0.4 = 2.5 and Atan(2.5) ≈ 1.19 radians, which is then multiplied
            // by CommonUtils.DU.
            angle_dangQiang = Mathf.Atan(1 / ratio_dangQiang) * CommonUtils.DU;
            // Each filter offset is the wall base width over the tangent of half the opening
            // angle: 1.12 / tan(67.5°) ≈ 0.464 at 135°, rising to 1.12 as the angle nears 90°.
            off_lvLiaoL = (width_dangQiangDi) / Mathf.Tan(angle_dangQiangL / 2 * CommonUtils.DEGREE);
            off_lvLiaoR = (width_dangQiangDi) / Mathf.Tan(angle_dangQiangR / 2 * CommonUtils.DEGREE);
            // Order matters: the vents set high_tongFeng for the ladder; the cover, lid and wall
            // must register in that order so touMingId lands on the wall; SetToShiBi must come
            // before SetChenShaChi; and SetToShuiGuan sets the pipe heights the lines below read.
            SetToTongFengGuan();
            SetToKongGai();
            SetToDingGai();
            SetToShiBi();
            SetToDiBan();
            SetChenShaChi();

            SetToShuiGuan();
            SetToLvGuan();

            SetToDangQiang();
            SetToLvLiao();
            SetToGangTi();
            SetToErQiTong();
            complete = true;
            // LateUpdate compares the camera distance with this 20 to decide when the wall turns
            // transparent.
            cameraDistance = 20;
            // Dimension lines show the pool width along the top, the depth down the +x side, the
            // sand-pit width on the floor, the elevation mark at the outlet height, and the three
            // pipe depths from zero. -pos_yi prints 0.52 with the defaults.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(-width_quanShi / 2, 0, 0), new Vector3(width_quanShi / 2, 0, 0), new Vector3(0f, 0.5f, 0), "池宽:" + width_quanShi + "m");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(width_quanShi / 2, -thickness, 0), new Vector3(width_quanShi / 2, -depth - thickness, 0), new Vector3(thickness + 0.2f, 0f, 0), "池深:" + depth + "m");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(-width_quanShi / 2 + thickness, -depth - thickness, thickness), new Vector3(-width_quanShi / 2 + thickness, -depth - thickness, thickness + width_chenShaChi), new Vector3(0, 0.5f, 0), "沉砂池宽:" + width_chenShaChi + "m");
            CreateLineObject(DrawlineStyleEnum.altitudeLine, new Vector3(0, pos_chu, -width_quanShi - thickness * 2 - 2), new Vector3(0, pos_chu + 1, -width_quanShi - thickness * 2), new Vector3(0, pos_chu, -width_quanShi - thickness * 2), "▽ " + designElevation);
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, 0, -0.2f), new Vector3(0, pos_yi, -0.2f), new Vector3(-0.4f, 0, 0), -pos_yi + "m");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, 0, -0.2f), new Vector3(0, pos_chu, -0.2f), new Vector3(0.4f, 0, 0), -pos_chu + "m");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, 0, 0), new Vector3(0, pos_chong, 0), new Vector3(0, 0, -2), -pos_chong + "m");
            float x = -diameterPE_yi / 1000 / 2 - diameterPE_chu / 1000 / 2;
            // The valve-distance line follows the flushing pipe's x offset at its height, running
            // from -(length_chong - thickness) out by distance_zhaFa: z -0.8 to -1.8 with the
            // defaults.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(x, pos_chong, -(length_chong - thickness)), new Vector3(x, pos_chong, -(length_chong - thickness + distance_zhaFa)), new Vector3(0, -0.5f, 0), "闸阀远距:" + distance_zhaFa + "m");
            // Raising the model by -pos_chu puts the outlet pipe at the requested height; with
            // pos_chu -2.98 the model goes up 2.98. The -90 is passed to SetToPositionRotation.
            SetToPositionRotation(new Vector3(uIPosition.x, uIPosition.y - pos_chu, uIPosition.z), -90);
        }

        void LateUpdate()
        {

    
            if (!complete)
            {
                return;
            }
            // chiBi stays null until SetToShiBi has run, so before the first build nothing here
            // happens.
            if (chiBi == null)
            {
                return;
            }
            // Needs a ModelCamera on the main camera; without one it logs and stops for this
            // frame.
            ModelCamera modelCamera = Camera.main.GetComponent<ModelCamera>();
            if (modelCamera == null)
            {
                Debug.Log("主摄像头未找到");
                return;
            }
            // Outside the component view, the wall turns transparent and its collider is switched
            // off when the camera is closer than cameraDistance (20), so the interior can be seen
            // and clicked. matIsChangeFlag makes this start only on the frame after the view is
            // left.
            if (CommonUtils.displayStatysEnum != DisplayStatusEnum.COMPONENT)
            {
                // Each frame outside component view first restores chiBiMat, then swaps in the
                // transparent material only if the distance test passes. Moving away therefore
                // restores the wall on the next frame. This relies on lstComponents[touMingId]
                // being chiBi.
                lstComponents[touMingId].meshRenderer.material = chiBiMat;
                if (matIsChangeFlag)
                {
                    if (modelCamera.GetDistance() < cameraDistance)
                    {
                        chiBi.meshRenderer.material = touMingMat;
                        chiBi.GetComponent<MeshCollider>().enabled = false;
                    }
                    else
                    {
                        lstComponents[touMingId].meshRenderer.material = chiBiMat;
                        chiBi.GetComponent<MeshCollider>().enabled = true;
                    }
                }
                matIsChangeFlag = true;
            }
            else
            {
                // On entering component view, the normal material and the collider are restored
                // once and the flag is cleared.
                if (matIsChangeFlag)
                {
                    lstComponents[touMingId].meshRenderer.material = chiBiMat;
                    chiBi.GetComponent<MeshCollider>().enabled = true;
                    matIsChangeFlag = false;
                }
            }
            // Called on every frame that gets this far, in either view mode.
            base.DestroyModelLine();
        }

        bool matIsChangeFlag = false;
        int touMingId;

        /// <summary>
        /// Only the pool wall and the cutoff wall, matched by the names their builders give them,
        /// return true; the sand pit, lid, floor and filter layers return false.
        /// </summary>
        public override bool CheckCombineComponents(Component.BaseMultiComponent component)
        {
            string componentName = component.gameObject.name;
            if (componentName == "池壁" || componentName == "截水墙")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets the coordinate frame before reading the wall's vertices through it, because all
        /// three sheet builders index vertices. chiBi, dangQiang and luanShiCeng must come from an
        /// earlier Generate.
        /// </summary>
        protected override void GenerateDxf()
        {
            SetToCoordinateMatrix();
            vertices = chiBi.GetWorldVertices(dxf_matrix);
            SetToFuShiTu();
            SetToZhuShiTu();
            SetToDangQiangTu();
        }
        /// <summary>
        /// The origin is the midpoint of the wall's first two world positions, and the axes are the
        /// model's own right, up and forward with a unit scale vector, so the drawings follow the
        /// model's rotation.
        /// </summary>
        void SetToCoordinateMatrix()
        {
            Vector3 famousPoint = chiBi.GetWorldPos(0);
            Vector3 runPoint = chiBi.GetWorldPos(1);
            Vector3 origin = (famousPoint + runPoint) * 0.5f;
            Vector3 X = this.transform.right;
            Vector3 Y = this.transform.up;
            Vector3 Z = this.transform.forward;
            Vector3 ss = new Vector3(1, 1, 1);
            dxf_matrix = GetCoordinateMatrix(origin, X, Y, Z, ss);
        }
        /// <summary>
        /// 初始化挡墙图
        /// </summary>
        void SetToDangQiangTu()
        {
            // Draws the B-B wall section from the wall corner vertices[25]: the base width, a
            // vertical foundation face on the right, a slope up to the top width, and a vertical
            // side back down. With the defaults the slope runs from (1.12, 0.7) to (0.4, 2.5),
            // 0.72 across for 1.8 up. That matches the fixed "1:0.4" label only while
            // ratio_dangQiang is 0.4.
            string layerName = "标题";
            DxfDocument dxf = GetDxfDocument("B-B剖面图");

            List<Vector3> faceVertices = new List<Vector3>();
            faceVertices.Add(vertices[25]);
            faceVertices.Add(vertices[25] + Vector3.right * width_dangQiangDi);
            faceVertices.Add(faceVertices[1] + Vector3.up * high_dangQiangJiChu);
            faceVertices.Add(vertices[25] + new Vector3(width_dangQiangDing, high_dangQiang, 0));
            faceVertices.Add(vertices[25] + Vector3.up * high_dangQiang);

            var te = GetDxfFace(DxfViewType.Front, "挡墙", true, faceVertices.ToArray());
            dxf.AddEntity(te);
            // A helper outline built 0.25 in from the corner is cloned as the boundary of the
            // masonry hatch.
            var ncr = GetDxfStandardShuiGuan(vertices[25] + new Vector3(0.25f, 0.25f, 0), DxfViewType.Front, 0.5, 0.5, "挡墙填充", 0);
            dxf.AddEntity(ncr);
            dxf.AddEntity(GetDxfHatch("acad2", "浆砌块石", 0, 1, "挡墙", ncr.Clone()));
            var titleSymbol = GetDxfTitle(faceVertices[3] + new Vector3(0, 1, 0), DxfViewType.Front, "B-B剖面图", "1：50", layerName, 2, 0.3, 0.2, 0.1, 0.1);
            dxf.AddEntity(titleSymbol);

            List<EntityObject> ab = GetDxfLeaderDimension(faceVertices[0] + new Vector3(0.1f, 0.1f, 0), faceVertices[0] + new Vector3(-0.2f, -0.2f, 0), faceVertices[0] + new Vector3(-0.4f, -0.2f, 0), DxfViewType.Front, "M7.5浆砌石", false, "挡墙", false);
            dxf.AddEntity(ab);
            layerName = "标注";
            // Dimension texts are the field values multiplied by 1000 and formatted as they come
            // out.
            var dfxv = GetDxfLinearDimension(faceVertices[0], faceVertices[1], DxfViewType.Front, 0.2f, 180, (width_dangQiangDi * 1000).ToString(), layerName);
            dxf.AddEntity(dfxv);
            dfxv = GetDxfLinearDimension(faceVertices[1], faceVertices[2], DxfViewType.Front, 0.2f, -90, (high_dangQiangJiChu * 1000).ToString(), layerName);
            dxf.AddEntity(dfxv);
            dxf.AddEntity(GetDxfLeaderDimension(faceVertices[4], faceVertices[3], faceVertices[2], DxfViewType.Front, "1:0.4", false, layerName));
            dfxv = GetDxfLinearDimension(faceVertices[3], faceVertices[4], DxfViewType.Front, 0.2f, 0, (width_dangQiangDing * 1000).ToString(), layerName);
            dxf.AddEntity(dfxv);
            dfxv = GetDxfLinearDimension(faceVertices[0], faceVertices[4], DxfViewType.Front, 0.2f, 90, (high_dangQiang * 1000).ToString(), layerName);
            dxf.AddEntity(dfxv);
        }
        /// <summary>
        /// 初始化俯视图
        /// </summary>
        void SetToFuShiTu()
        {
            // Draws the plan sheet from three meshes in DXF coordinates: the pool wall (vertices),
            // the cutoff wall (vsDang) and the cobble cap (vsLuanShi). Fixed vertex indices pick
            // the outline corners, so they depend on each component's mesh layout, and a change to
            // those meshes means checking these indices again.
            DxfDocument dxf = GetDxfDocument("平面图");
            Vector3[] vsDang = dangQiang.GetWorldVertices(dxf_matrix);
            Vector3[] vsLuanShi = luanShiCeng.GetWorldVertices(dxf_matrix);
            string layerName = "标题";
            var titleSymbol = GetDxfTitle(vsLuanShi[7] + new Vector3(0.5f, 0, 2), DxfViewType.Top, "平面图", "1：100", layerName, 2, 0.3, 0.2, 0.1, 0.1);
            dxf.AddEntity(titleSymbol);
            //层名
            layerName = "池壁";
            string labelLayerName = "标注";
            // The outer and inner outlines of the wall ring are hatched together, so the fill lies
            // between them.
            LwPolyline shiBi1 = GetDxfFace(vertices, DxfViewType.Top, layerName, true, new int[] { 1, 5, 11, 17 });
            LwPolyline shiBi2 = GetDxfFace(vertices, DxfViewType.Top, layerName, true, new int[] { 24, 26, 32, 38 });
            dxf.AddEntity(shiBi1);
            dxf.AddEntity(shiBi2);
            dxf.AddEntity(GetDxfHatch("acadiso", "SACNCR", 0, 0.05, layerName, shiBi1.Clone(), shiBi2.Clone()));
            layerName = "沉砂池";
            dxf.AddEntity(GetDxfLinearDimension(vertices[24], vertices[26], DxfViewType.Top, width_chenShaChi, 0, ".", layerName, false, false, -1));
            //进人孔
            layerName = "进人孔";
            // In plan the opening's radius is 800 / 1000 / 2 = 0.4, and its centre is one radius
            // in from vertices[38] on both axes.
            float r = diameter_kong / 1000 / 2;
            Vector3 centerPos1 = vertices[38] + new Vector3(r, 0, -r);
            dxf.AddEntity(GetDxfCircle(centerPos1, r, DxfViewType.Top, layerName));
            //钢梯
            List<Vector3> ladder = new List<Vector3>();
            // A 0.1 by 0.2 rectangle marks the ladder at the opening's edge, starting r - 0.1 back
            // from vertices[38].
            ladder.Add(vertices[38] + Vector3.back * (r - 0.1f));
            ladder.Add(ladder[0] + Vector3.right * 0.1f);
            ladder.Add(ladder[1] + Vector3.back * 0.2f);
            ladder.Add(ladder[2] + Vector3.left * 0.1f);
            dxf.AddEntity(GetDxfFace(DxfViewType.Top, "钢梯", false, ladder.ToArray()));
            // The radius label prints half the stored diameter, R400.
            dxf.AddEntity(GetDxfLinearDimension(centerPos1, centerPos1 + Vector3.right * r, DxfViewType.Top, 0.001f, 0, "R" + diameter_kong / 2, labelLayerName, false, true, -1));
            List<EntityObject> le = GetDxfLeaderDimension(centerPos1, centerPos1 + new Vector3(r / 2, 0, -r / 2), centerPos1 + new Vector3(r / 2 + 0.2f, 0, -r / 2), DxfViewType.Top, "进人孔", false, "进人孔", false);
            dxf.AddEntity(le);

            //通风管气
            layerName = "通风管";
            r = diameter_tongFeng / 1000 / 2;
            // The vents go a third and two thirds across from vertices[24] and (width - 0.8) / 2
            // in: for a 3 m pool, x 1 and 2 at z 1.1. These plan positions are computed here, not
            // read from the 3D vents.
            float pian = (width_quanShi - diameter_kong / 1000) / 2;
            float pian2 = width_quanShi / 3;
            List<Vector3> circleVertices = new List<Vector3>();
            circleVertices.Add(vertices[24] + new Vector3(pian2, 0, pian));
            circleVertices.Add(vertices[24] + new Vector3(pian2 * 2, 0, pian));
            for (int i = 0; i < 2; i++)
            {
                dxf.AddEntity(GetDxfCircle(circleVertices[i], r, DxfViewType.Top, layerName));
            }
            string strs = "φ" + diameter_tongFeng + "通风管";
            le = GetDxfLeaderDimension(circleVertices[0], circleVertices[0] + new Vector3(r - 0.05f, 0, -r * 2), circleVertices[0] + new Vector3(r, 0, -r * 2), DxfViewType.Top, strs, false, layerName, false);
            dxf.AddEntity(le);
            le = GetDxfLeaderDimension(circleVertices[1], circleVertices[1] + new Vector3(-r + 0.05f, 0, -r * 2), circleVertices[1] + new Vector3(-r, 0, -r * 2), DxfViewType.Top, ".", false, layerName, false);
            dxf.AddEntity(le);

            //截水墙
            layerName = "截水墙";
            // Each wing pair is drawn as a closed six-point outline plus an open three-point inner
            // line. The slope labels go at the midpoints of the open lines' segments, rotated by 0
            // and by the raw opening angle less 180 or 90.
            List<Vector3> shape1 = new List<Vector3>();
            shape1.Add(vsDang[89]);
            shape1.Add(vsDang[87]);
            shape1.Add(vsDang[128]);
            shape1.Add(vsDang[127]);
            shape1.Add(vsDang[102]);
            shape1.Add(vsDang[105]);
            List<Vector3> shape2 = new List<Vector3>();
            shape2.Add(vsDang[88]);
            shape2.Add(vsDang[84]);
            shape2.Add(vsDang[126]);
            LwPolyline lp = GetDxfFace(DxfViewType.Top, layerName, true, shape1.ToArray());
            dxf.AddEntity(lp);
            lp = GetDxfFace(DxfViewType.Top, layerName, false, shape2.ToArray());
            dxf.AddEntity(lp);

            List<Vector3> shapeD1 = new List<Vector3>();
            shapeD1.Add(vsDang[8]);
            shapeD1.Add(vsDang[5]);
            shapeD1.Add(vsDang[209]);
            shapeD1.Add(vsDang[225]);
            shapeD1.Add(vsDang[0]);
            shapeD1.Add(vsDang[7]);
            List<Vector3> shapeD2 = new List<Vector3>();
            shapeD2.Add(vsDang[6]);
            shapeD2.Add(vsDang[1]);
            shapeD2.Add(vsDang[208]);
            lp = GetDxfFace(DxfViewType.Top, layerName, true, shapeD1.ToArray());
            dxf.AddEntity(lp);
            lp = GetDxfFace(DxfViewType.Top, layerName, false, shapeD2.ToArray());
            dxf.AddEntity(lp);

            List<EntityObject> eos = GetDxfSlopeDimension((shape2[0] + shape2[1]) / 2, DxfViewType.Top, 0, "1:0.4", layerName);
            dxf.AddEntity(eos);
            eos = GetDxfSlopeDimension((shape2[1] + shape2[2]) / 2, DxfViewType.Top, dangQiang.angle_dangQiang_L - 180, "1:0.4", layerName);
            dxf.AddEntity(eos);

            eos = GetDxfSlopeDimension((shapeD2[0] + shapeD2[1]) / 2, DxfViewType.Top, 0, "1:0.4", layerName);
            dxf.AddEntity(eos);
            eos = GetDxfSlopeDimension((shapeD2[1] + shapeD2[2]) / 2, DxfViewType.Top, dangQiang.angle_dangQiang_R - 90, "1:0.4", layerName);
            dxf.AddEntity(eos);
            le = GetDxfLeaderDimension(shapeD2[2], shapeD2[2] + new Vector3(0.2f, 0, 0.2f), shapeD2[2] + new Vector3(0.3f, 0, 0.2f), DxfViewType.Top, "M7.5浆砌石截水墙", false, layerName, false);
            dxf.AddEntity(le);


            //滤料
            layerName = "滤料";
            // The filter arc's centre comes from three points on the cobble cap, and the start and
            // end angles from Vec2.Angle in radians times 180 / π. The three arcs use
            // radius_lvLiaoUp, then +0.08 and +0.13, not the distance from the centre to those
            // points.
            Vec2 a1 = GetDxfPosition(vsLuanShi[1], DxfViewType.Top);
            Vec2 a2 = GetDxfPosition(vsLuanShi[25], DxfViewType.Top);
            Vec2 a3 = GetDxfPosition(vsLuanShi[12], DxfViewType.Top);
            Vec2 center1 = GetDxfCircleCenter(a1, a2, a3);
            double st1 = Vec2.Angle(a1 - center1) * 180 / Math.PI;
            double e1 = Vec2.Angle(a3 - center1) * 180 / Math.PI;
            dxf.AddEntity(GetDxfArc(center1, (double)radius_lvLiaoUp, st1, e1, layerName));
            dxf.AddEntity(GetDxfArc(center1, (double)(radius_lvLiaoUp + 0.08f), st1, e1, layerName));
            dxf.AddEntity(GetDxfArc(center1, (double)(radius_lvLiaoUp + 0.13f), st1, e1, layerName));

            // Section mark A runs from 0.5 behind the arc centre to 1 past the arc, along the
            // centreline drawn out to radius_lvLiaoUp.
            Vec2 a5 = center1 - Vec2.UnitY * 0.5f;
            Vec2 a6 = center1 + Vec2.UnitY * radius_lvLiaoUp;
            dxf.AddEntity(GetDxfLine(center1, a6, layerName));

            dxf.AddEntity(GetDxfSectionDimension(a5, a6 + Vec2.UnitY, 0.3f, "A", layerName));
            // Section mark B sits one fifth of the left wing's length from the wing's end and
            // spans the wall base width plus 1.
            Vector3 point1 = Vector3.Normalize(shape2[1] - shape2[2]) * (length_dangQiangYL * 0.2f) + shape2[2];
            dxf.AddEntity(GetDxfSectionDimension(point1, DxfViewType.Top, width_dangQiangDi + 1, angle_dangQiang_L - 90, 0.3f, "B", layerName));

            //渗管
            layerName = "渗管";
            // Filter pipes are drawn every 0.25: (int)(width / 0.25) truncates and the loop draws
            // one fewer, so a 3 m pool gives 12 and draws 11, at 0.25 to 2.75.
            int waiLiCount = (int)(width_quanShi / 0.25f);
            float daLv = diameter_lv / 1000;
            for (int i = 0; i < waiLiCount - 1; i++)
            {
                dxf.AddEntity(GetDxfStandardShuiGuan(vertices[38] + Vector3.forward * thickness / 2 + Vector3.right * ((i + 1) * 0.25f), DxfViewType.Top, daLv, thickness, layerName, 0));
            }
            // The radius label is placed from the arc centre toward a2 but prints radius_lvLiaoUp
            // * 1000.
            var d = GetDxfLinearDimension(center1, a2, 0.001f, "R" + radius_lvLiaoUp * 1000, "半径", true, true, -1);
            dxf.AddEntity(d);
            // Wall thickness and pool width are dimensioned along two sides: each thickness from a
            // corner outward by thickness, each width between two wall corners.
            d = GetDxfLinearDimension(vertices[24] + Vector3.left * thickness, vertices[24], DxfViewType.Top, thickness + 0.2f, 180, (thickness * 1000).ToString(), labelLayerName, true, true, -1);
            dxf.AddEntity(d);
            d = GetDxfLinearDimension(vertices[24], vertices[26], DxfViewType.Top, thickness + 0.2f, 180, (width_quanShi * 1000).ToString(), labelLayerName, true, true, -1);
            dxf.AddEntity(d);
            d = GetDxfLinearDimension(vertices[26] + Vector3.right * thickness, vertices[26], DxfViewType.Top, thickness + 0.2f, 180, (thickness * 1000).ToString(), labelLayerName, true, true, -1);
            dxf.AddEntity(d);
            d = GetDxfLinearDimension(vertices[26] + Vector3.back * thickness, vertices[26], DxfViewType.Top, thickness + 0.2f, -90, (thickness * 1000).ToString(), labelLayerName, true, true, -1);
            dxf.AddEntity(d);
            d = GetDxfLinearDimension(vertices[26], vertices[32], DxfViewType.Top, thickness + 0.2f, -90, (width_quanShi * 1000).ToString(), labelLayerName, true, true, -1);
            dxf.AddEntity(d);
            d = GetDxfLinearDimension(vertices[32] + Vector3.forward * thickness, vertices[32], DxfViewType.Top, thickness + 0.2f, -90, (thickness * 1000).ToString(), labelLayerName, true, true, -1);
            dxf.AddEntity(d);

            // The straight-run and wing-length dimensions print the field values, not the measured
            // point distances.
            d = GetDxfLinearDimension(vsDang[105], vsDang[102], DxfViewType.Top, 0.2f, 180, (length_dangQiangM * 1000).ToString(), labelLayerName, true, true, -1);
            dxf.AddEntity(d);
            d = GetDxfLinearDimension(vsDang[5], vsDang[209], DxfViewType.Top, 0.2f, angle_dangQiang_R + 90, (length_dangQiangYR * 1000).ToString(), labelLayerName, true, true, -1);
            dxf.AddEntity(d);
            d = GetDxfLinearDimension(vsDang[87], vsDang[128], DxfViewType.Top, 0.2f, angle_dangQiang_L, (length_dangQiangYL * 1000).ToString(), labelLayerName, true, true, -1);
            dxf.AddEntity(d);

            // The angle dimensions between the wing lines print the clamped angles
            // angle_dangQiangL and angle_dangQiangR.
            var line1 = GetDxfLine(shape1[1], shape1[0], DxfViewType.Top, "夹角");
            var line2 = GetDxfLine(shape1[1], shape1[2], DxfViewType.Top, "夹角");
            dxf.AddEntity(GetDxfAngular2LineDimension(line1, line2, 1, angle_dangQiangL + "°", labelLayerName));
            line1 = GetDxfLine(shapeD1[1], shapeD1[2], DxfViewType.Top, "夹角");
            line2 = GetDxfLine(shapeD1[1], shapeD1[0], DxfViewType.Top, "夹角");
            dxf.AddEntity(GetDxfAngular2LineDimension(line1, line2, 1, angle_dangQiangR + "°", labelLayerName));
        }
        /// <summary>
        /// 初始化主视图
        /// </summary>
        void SetToZhuShiTu()
        {
            // Draws the A-A section through the pool from the wall's DXF vertices: the wall and
            // slab outline, the access shaft, the vent, the pipes with sleeves, the filter layers,
            // the ground line and the dimensions. high_kong, widthShanUpLiShi and widthShanUpCuSha
            // come from the builders, so Generate must have run first.
            DxfDocument dxf = GetDxfDocument("A-A剖面图");
            string layerName = "池壁";
            string labelLayerName = "标注";
            // The title sits thickness + high_kong + 1 above vertices[1], 2.9 with the defaults,
            // which clears the shaft.
            float thicknessTotal = thickness + high_kong + 1;
            List<EntityObject> titleSymbol = GetDxfTitle(vertices[1] + Vector3.up * thicknessTotal, DxfViewType.Front, "A-A剖面图", "1：100", "标题", 2, 0.3, 0.2, 0.1, 0.1);
            var eos = titleSymbol;
            dxf.AddEntity(eos);


            // faceVertices traces the wall and slab section as one closed 14-point outline.
            // Entries 13 and 6 sit thickness and thickness + 0.8 right of the first point and mark
            // where the access opening passes through the top slab.
            List<Vector3> faceVertices = new List<Vector3>();
            faceVertices.Add(vertices[1] + Vector3.up * thickness);
            faceVertices.Add(vertices[0] + Vector3.down * thickness);
            faceVertices.Add(faceVertices[1] + Vector3.right * (width_quanShi - width_chenShaChi));
            faceVertices.Add(faceVertices[2] + Vector3.down * high_chenShaChi);
            faceVertices.Add(vertices[2] + Vector3.down * (high_chenShaChi + thickness));
            faceVertices.Add(vertices[5] + Vector3.up * thickness);

            faceVertices.Add(faceVertices[0] + Vector3.right * (diameter_kong / 1000 + thickness));
            faceVertices.Add(faceVertices[6] + Vector3.down * thickness);
            faceVertices.Add(vertices[26]);
            faceVertices.Add(vertices[29] + Vector3.down * high_chenShaChi);
            faceVertices.Add(faceVertices[9] + Vector3.left * (width_chenShaChi));
            faceVertices.Add(vertices[29] + Vector3.left * (width_chenShaChi));
            faceVertices.Add(vertices[25]);
            faceVertices.Add(faceVertices[0] + Vector3.right * thickness);

            var te = GetDxfFace(DxfViewType.Front, "池壁", true, faceVertices.ToArray());
            dxf.AddEntity(te);
            dxf.AddEntity(GetDxfHatch("acadiso", "SACNCR", 0, 0.05, "池壁", te.Clone()));
            dxf.AddEntity(GetDxfLinearDimension(vertices[24], vertices[26], DxfViewType.Front, 0.5f, 180, "▽正常水位线", "池壁", false, false, -1));

            //进人孔
            layerName = "进人孔";
            // Here r is the full opening width, 0.8, not a radius; the vent offset below uses it.
            float r = diameter_kong / 1000;
            List<Vector3> cave = new List<Vector3>();
            //0
            cave.Add(faceVertices[13] + Vector3.left * thickness_kong);
            //1
            cave.Add(faceVertices[13]);
            //2
            cave.Add(faceVertices[13] + Vector3.up * high_kong);
            //3
            cave.Add(cave[0] + Vector3.up * high_kong);
            List<Vector3> cave2 = new List<Vector3>();
            cave2.Add(faceVertices[6] + Vector3.right * thickness_kong);
            cave2.Add(faceVertices[6]);
            cave2.Add(faceVertices[6] + Vector3.up * high_kong);
            cave2.Add(cave2[0] + Vector3.up * high_kong);
            LwPolyline kongShiBi = GetDxfFace(DxfViewType.Front, layerName, true, cave.ToArray());
            LwPolyline kongShiBi2 = GetDxfFace(DxfViewType.Front, layerName, true, cave2.ToArray());
            dxf.AddEntity(kongShiBi);
            dxf.AddEntity(kongShiBi2);
            dxf.AddEntity(GetDxfHatch("acadiso", "SACNCR", 0, 0.05, layerName, kongShiBi.Clone()));
            dxf.AddEntity(GetDxfHatch("acadiso", "SACNCR", 0, 0.05, layerName, kongShiBi2.Clone()));
            List<EntityObject> le = GetDxfLeaderDimension(cave[2] + new Vector3(0.1f, -0.1f, 0), cave[2] + new Vector3(0, 0.1f, 0), cave[2] + new Vector3(-0.3f, 0.1f, 0), DxfViewType.Front, "进人孔", false, layerName, false);
            dxf.AddEntity(le);
            dxf.AddEntity(GetDxfFace(DxfViewType.Front, layerName, true, new Vector3(cave2[3].x + thickness_kong + 0.02f, cave2[3].y, cave2[3].z), new Vector3(cave2[3].x + thickness_kong + 0.02f, cave2[3].y + 0.02f, cave2[3].z), new Vector3(cave[3].x - thickness_kong - 0.02f, cave[3].y + 0.02f, cave[3].z), new Vector3(cave[3].x - thickness_kong - 0.02f, cave[3].y, cave[3].z)));

            //通风管
            layerName = "通风管";
            // The vent goes (width - 0.8) / 2 right of the slab underside point at the opening,
            // 1.1 for a 3 m pool, and is drawn high_tongFeng tall.
            float lengthPian = (width_quanShi - r) / 2;
            float ronjing = diameter_tongFeng / 1000;
            Vector3 pos = faceVertices[7] + Vector3.right * lengthPian;
            List<EntityObject> eos2 = GetDxfStandardTongFengGuan_Wan(pos, DxfViewType.Front, ronjing, high_tongFeng, layerName, false, false, 0);
            dxf.AddEntity(eos2);
            List<EntityObject> le2 = GetDxfLeaderDimension(pos + Vector3.up * high_tongFeng, pos + new Vector3(0.2f, high_tongFeng + 0.5f, 0), pos + new Vector3(0.4f, high_tongFeng + 0.5f, 0), DxfViewType.Front, $"{diameter_tongFeng}", false, layerName, false);
            dxf.AddEntity(le2);

            //进水管
            layerName = "水管";
            //溢水管 1
            Vector3 pos1 = vertices[25] + new Vector3(-thickness / 2, 1.3f, 0);
            //出水管 2
            Vector3 pos2 = vertices[29] + new Vector3(0.4f, 0, 0);
            Vector3 pos22 = vertices[29] + new Vector3(thickness / 2, 0, 0);
            //冲砂管 3
            Vector3 pos3 = vertices[26] + new Vector3(0.4f, -0.5f, 0);
            Vector3 pos33 = vertices[26] + new Vector3(thickness / 2, -0.5f, 0);
            //闸阀
            Vector3 pos4 = faceVertices[9] + new Vector3(0.4f, 0.05f, 0);
            Vector3 pos44 = faceVertices[9] + new Vector3(0.1f, 0.05f, 0);


            float r1, r2;


            // Four filter-pipe sections are stacked 0.25 apart below pos1, each as long as the
            // wall is thick.
            for (int i = 0; i < 4; i++)
            {
                dxf.AddEntity(GetDxfStandardShuiGuan(pos1 + Vector3.down * ((i + 1) * 0.25f), DxfViewType.Front, thickness, diameter_lv / 1000, layerName, 0));
            }
            r1 = diameter_chong / 1000;
            dxf.AddEntity(GetDxfStandardShuiGuan(pos4, DxfViewType.Front, 1, r1, layerName, 0));
            r = diameter_yi / 1000;
            LwPolyline lap = GetDxfStandardShuiGuan(pos3, DxfViewType.Front, 1, r, layerName, 0);
            dxf.AddEntity(lap);

            r2 = diameter_chu / 1000;
            LwPolyline lap2 = GetDxfStandardShuiGuan(pos2, DxfViewType.Front, 1, r2, layerName, 0);
            dxf.AddEntity(lap2);
            // Each sleeve is 0.8 of the wall thickness long and uses the diameter of the pipe
            // drawn at the same spot.
            kongShiBi = GetDxfStandardFangShuiTaoGuan(pos44, DxfViewType.Front, layerName, thickness * 0.8f, r1, 0.2f, 0.05);
            dxf.AddEntity(kongShiBi);
            kongShiBi = GetDxfStandardFangShuiTaoGuan(pos33, DxfViewType.Front, layerName, thickness * 0.8f, r, 0.2f, 0.05);
            dxf.AddEntity(kongShiBi);
            kongShiBi = GetDxfStandardFangShuiTaoGuan(pos22, DxfViewType.Front, layerName, thickness * 0.8f, r2, 0.2f, 0.05);
            dxf.AddEntity(kongShiBi);

            string xiaoShuDianHou2 = "DN" + diameter_chu.ToString() + "出水管";
            dxf.AddEntity(GetDxfLinearDimension(pos22, pos22 + Vector3.right, DxfViewType.Front, 0.01f, 0, xiaoShuDianHou2, labelLayerName, false, true, -1));
            xiaoShuDianHou2 = "DN" + diameter_chong.ToString() + "冲砂管";
            dxf.AddEntity(GetDxfLinearDimension(pos44, pos44 + Vector3.right, DxfViewType.Front, 0.01f, 0, xiaoShuDianHou2, labelLayerName, false, true, -1));
            xiaoShuDianHou2 = "DN" + diameter_yi.ToString() + "溢流管";
            dxf.AddEntity(GetDxfLinearDimension(pos33, pos33 + Vector3.right, DxfViewType.Front, 0.01f, 0, xiaoShuDianHou2, labelLayerName, false, true, -1));
            //滤料层
            layerName = "卵石";
            // The filter layers are rebuilt in 2D starting 0.35 below faceVertices[0]. The cobble
            // cap is 0.3 tall, widthShanUp wide at the top and 0.3 narrower at the bottom.
            List<Vector3> shape = new List<Vector3>();
            shape.Add(faceVertices[0] + Vector3.down * 0.35f);
            shape.Add(shape[0] + Vector3.up * 0.3f);
            shape.Add(shape[1] + Vector3.left * widthShanUp);
            shape.Add(shape[0] + Vector3.left * (widthShanUp - thickness_lvLiao));
            //卵石层
            LwPolyline shiCeng = GetDxfFace(DxfViewType.Front, layerName, true, shape.ToArray());
            dxf.AddEntity(shiCeng);
            dxf.AddEntity(GetDxfHatch("acad2", "卵石", 0, 1, layerName, shiCeng.Clone()));
            //块石层
            layerName = "块石";
            List<Vector3> shape2 = new List<Vector3>();
            // Block stone starts two layer thicknesses lower and is 1.7 tall, 1 wide at the top
            // and 2.7 at the bottom, matching the 3D layer.
            shape2.Add(shape[0] + Vector3.down * (thickness_lvLiao * 2 + 1.7f));
            shape2.Add(shape[0] + Vector3.down * (thickness_lvLiao * 2));
            shape2.Add(shape2[1] + Vector3.left * 1);
            shape2.Add(shape2[0] + Vector3.left * (2.7f));
            LwPolyline shiCeng2 = GetDxfFace(DxfViewType.Front, layerName, true, shape2.ToArray());
            dxf.AddEntity(shiCeng2);
            dxf.AddEntity(GetDxfHatch("acad2", "砂卵石及砂砾石", 0, 1, layerName, shiCeng2.Clone()));
            //砾石层
            layerName = "砾石层";
            List<Vector3> shape3 = new List<Vector3>();
            // wanDu is the layer thickness measured along a 45° slope: 0.3 / sin 45° ≈ 0.424. The
            // gravel and coarse-sand outlines each widen by it at the bottom, and its truncated
            // value times 1000, 424, labels those steps.
            float wanDu = thickness_lvLiao / Mathf.Sin(45 * CommonUtils.DEGREE);
            shape3.Add(shape2[1]);
            shape3.Add(shape3[0] + Vector3.up * 0.3f);
            shape3.Add(shape3[1] + Vector3.left * widthShanUpLiShi);
            shape3.Add(shape2[3] + Vector3.left * wanDu);
            shape3.Add(shape2[3]);
            shape3.Add(shape2[2]);
            LwPolyline shiCeng3 = GetDxfFace(DxfViewType.Front, layerName, true, shape3.ToArray());
            dxf.AddEntity(shiCeng3);
            dxf.AddEntity(GetDxfHatch("acad2", "六角蜂蛹状", 0, 0.02, layerName, shiCeng3.Clone()));
            //粗砂层
            layerName = "粗砂";
            List<Vector3> shape4 = new List<Vector3>();
            shape4.Add(shape3[1]);
            shape4.Add(shape4[0] + Vector3.up * 0.3f);
            shape4.Add(shape4[1] + Vector3.left * widthShanUpCuSha);
            shape4.Add(shape3[3] + Vector3.left * wanDu);
            shape4.Add(shape3[3]);
            shape4.Add(shape3[2]);
            LwPolyline shiCeng4 = GetDxfFace(DxfViewType.Front, layerName, true, shape4.ToArray());
            dxf.AddEntity(shiCeng4);
            dxf.AddEntity(GetDxfHatch("acad2", "随意点", 0, 0.01, layerName, shiCeng4.Clone()));
            //混砂层
            layerName = "混砂";
            List<Vector3> shape5 = new List<Vector3>();
            // The mixed-sand triangle spans the coarse sand's top left, the cobble's lower left
            // and the coarse sand's lower left, and gets two 1:1 slope leaders.
            shape5.Add(shape4[2]);
            shape5.Add(shape[3]);
            shape5.Add(shape4[3]);

            LwPolyline shiCeng5 = GetDxfFace(DxfViewType.Front, layerName, true, shape5.ToArray());
            dxf.AddEntity(shiCeng5);
            dxf.AddEntity(GetDxfHatch("acad2", "随意点", 0, 0.008f, layerName, shiCeng5.Clone()));
            dxf.AddEntity(GetDxfLeaderDimension(shape5[0], shape5[1], shape5[2], DxfViewType.Front, "1:1", false, layerName));
            dxf.AddEntity(GetDxfLeaderDimension(shape5[1], shape5[2], shape5[0], DxfViewType.Front, "1:1", false, layerName));
            //黏土层
            layerName = "黏土";
            List<Vector3> shape7 = new List<Vector3>();
            // The clay line sits 0.05 below the block stone's bottom and runs from that corner to
            // the coarse sand's lower left.
            shape7.Add(shape2[0] + Vector3.down * 0.05f);
            shape7.Add(shape2[0]);
            shape7.Add(shape4[3]);
            shape7.Add(shape4[3] + Vector3.down * 0.05f);
            LwPolyline shiCeng7 = GetDxfFace(DxfViewType.Front, layerName, true, shape7.ToArray());
            dxf.AddEntity(shiCeng7);
            List<EntityObject> leader = GetDxfLeaderDimension(shape[1] + new Vector3(-1.2f, -0.15f, 0), shape[1] + new Vector3(-1.2f, 0.6f, 0), shape[1] + new Vector3(-1.3f, 0.6f, 0), DxfViewType.Front, "卵石压顶30cm", false, layerName, false);
            dxf.AddEntity(leader);
            leader = GetDxfLeaderDimension(shape4[1] + new Vector3(-1f, -0.15f, 0), shape[1] + new Vector3(-1f, 0.8f, 0), shape[1] + new Vector3(-1.1f, 0.8f, 0), DxfViewType.Front, "粗砂(20-50mm)", false, layerName, false);
            dxf.AddEntity(leader);
            leader = GetDxfLeaderDimension(shape4[2] + new Vector3(-0.8f, -0.15f, 0), shape4[2] + new Vector3(-0.8f, thickness_lvLiao * 3, 0), shape4[2] + new Vector3(-0.9f, thickness_lvLiao * 3, 0), DxfViewType.Front, "混砂(2-20mm)", false, layerName, false);
            dxf.AddEntity(leader);
            leader = GetDxfLeaderDimension(shape3[1] + new Vector3(-0.8f, -0.15f, 0), shape[1] + new Vector3(-0.8f, 1, 0), shape[1] + new Vector3(-0.9f, 1, 0), DxfViewType.Front, "砾石(50-100mm)", false, layerName, false);
            dxf.AddEntity(leader);
            leader = GetDxfLeaderDimension(shape2[1] + new Vector3(-0.6f, -0.15f, 0), shape[1] + new Vector3(-0.6f, 1.2f, 0), shape[1] + new Vector3(-0.7f, 1.2f, 0), DxfViewType.Front, "块石(100-400mm)", false, layerName, false);
            dxf.AddEntity(leader);
            leader = GetDxfLeaderDimension(shape7[3] + new Vector3(0.05f, 0.025f, 0), shape7[3] + new Vector3(-0.2f, -0.2f, 0), shape7[3] + new Vector3(-0.3f, -0.2f, 0), DxfViewType.Front, "黏土层", false, layerName, false);
            dxf.AddEntity(leader);
            leader = GetDxfLeaderDimension(shape7[1], shape7[1], shape7[2] + Vector3.right * 2, DxfViewType.Front, "i=1/300", false, layerName, false);
            dxf.AddEntity(leader);
            //覆土高
            layerName = "覆土高";
            // The ground line runs from left of the cobble cap, up to high_fuTu above the pool
            // top, across to 1 past the right edge, and down to 0.1 below it.
            List<Vector3> ay = new List<Vector3>();
            ay.Add(shape[1] + Vector3.left * 0.5f);
            ay.Add(faceVertices[0] + new Vector3(-0.1f, high_fuTu, 0));
            ay.Add(faceVertices[5] + new Vector3(1f, high_fuTu, 0));
            ay.Add(faceVertices[5] + new Vector3(1.5f, -0.1f, 0));
            ay.Add(faceVertices[5] + new Vector3(1.8f, -0.1f, 0));
            dxf.AddEntity(GetDxfFace(DxfViewType.Front, layerName, false, ay.ToArray()));
            dxf.AddEntity(GetDxfFuTuDimension(ay[2] + Vector3.left * 0.7f, DxfViewType.Front, layerName, 0.05f, 0));
            leader = GetDxfLeaderDimension(ay[3], ay[3] + new Vector3(0.1f, 0.1f, 0), ay[4] + Vector3.up * 0.1f, DxfViewType.Front, "地面设计", false, layerName, false);
            dxf.AddEntity(leader);

            string xiaoShu;

            //标注
            layerName = "标注";
            // Most dimensions print field values times 1000. Texts such as "1700", "1000", "700"
            // and "500" are literals and do not follow the fields.
            xiaoShu = (widthShanUp * 1000).ToString();
            var dimen = GetDxfLinearDimension(shape[1], shape[2], DxfViewType.Front, 0.1f, 0, xiaoShu, layerName);
            dxf.AddEntity(dimen);
            xiaoShu = (high_kong * 1000).ToString();
            dimen = GetDxfLinearDimension(cave[0], cave[3], DxfViewType.Front, 0.1f, 90, xiaoShu, layerName);
            dxf.AddEntity(dimen);

            xiaoShu = (thickness_lvLiao * 1000).ToString();
            dimen = GetDxfLinearDimension(shape[0], shape[1], DxfViewType.Front, 0.1f, 90, xiaoShu, layerName);
            dxf.AddEntity(dimen);
            dimen = GetDxfLinearDimension(shape4[0], shape4[1], DxfViewType.Front, 0.1f, 90, xiaoShu, layerName);
            dxf.AddEntity(dimen);
            dimen = GetDxfLinearDimension(shape3[0], shape3[1], DxfViewType.Front, 0.1f, 90, xiaoShu, layerName);
            dxf.AddEntity(dimen);

            dimen = GetDxfLinearDimension(shape2[0], shape2[1], DxfViewType.Front, 0.1f, 90, "1700", layerName);
            dxf.AddEntity(dimen);

            xiaoShu = (thickness_nianTu * 1000).ToString();
            dimen = GetDxfLinearDimension(shape7[2], shape7[3], DxfViewType.Front, 0.0001f, 90, xiaoShu, layerName);
            dxf.AddEntity(dimen);
            dimen = GetDxfLinearDimension(shape2[0], shape2[0] + Vector3.left, DxfViewType.Front, 0.2f, 180, "1000", layerName);
            dxf.AddEntity(dimen);
            dimen = GetDxfLinearDimension(shape2[3], shape2[0] + Vector3.left, DxfViewType.Front, 0.2f, 180, "1700", layerName);
            dxf.AddEntity(dimen);
            xiaoShu = ((int)(wanDu * 1000)).ToString();
            dimen = GetDxfLinearDimension(shape3[3], shape3[4], DxfViewType.Front, 0.2f, 180, xiaoShu, layerName);
            dxf.AddEntity(dimen);
            dimen = GetDxfLinearDimension(shape4[3], shape4[4], DxfViewType.Front, 0.2f, 180, xiaoShu, layerName);
            dxf.AddEntity(dimen);

            dimen = GetDxfLinearDimension(vertices[25], faceVertices[11], DxfViewType.Front, 0.4f, 0, (width_quanShiDi * 1000).ToString(), layerName);
            dxf.AddEntity(dimen);
            dimen = GetDxfLinearDimension(vertices[29], faceVertices[11], DxfViewType.Front, 0.4f, 0, (width_chenShaChi * 1000).ToString(), layerName);
            dxf.AddEntity(dimen);

            dimen = GetDxfLinearDimension(faceVertices[11], faceVertices[10], DxfViewType.Front, 0.2f, -90, (high_chenShaChi * 1000).ToString(), layerName);
            dxf.AddEntity(dimen);
            dimen = GetDxfLinearDimension(faceVertices[10], faceVertices[10] + Vector3.down * thickness, DxfViewType.Front, 0.2f, -90, (thickness * 1000).ToString(), layerName);
            dxf.AddEntity(dimen);
            dimen = GetDxfLinearDimension(faceVertices[11], faceVertices[11] + Vector3.down * thickness, DxfViewType.Front, thickness, 90, (thickness * 1000).ToString(), layerName);
            dxf.AddEntity(dimen);
            dimen = GetDxfLinearDimension(faceVertices[3], faceVertices[3] + Vector3.right * thickness, DxfViewType.Front, thickness, 0, (thickness * 1000).ToString(), layerName);
            dxf.AddEntity(dimen);
            // The overall wall and width dimensions are offset by slab thickness + sand-pit depth
            // + 0.3, 1.3 with the defaults.
            float y = thickness + high_chenShaChi + 0.3f;
            dimen = GetDxfLinearDimension(vertices[0], vertices[25], DxfViewType.Front, y, 180, (thickness * 1000).ToString(), layerName);
            dxf.AddEntity(dimen);
            dimen = GetDxfLinearDimension(vertices[25], vertices[29], DxfViewType.Front, y, 180, (width_quanShi * 1000).ToString(), layerName);
            dxf.AddEntity(dimen);
            dimen = GetDxfLinearDimension(vertices[29], vertices[2], DxfViewType.Front, y, 180, (thickness * 1000).ToString(), layerName);
            dxf.AddEntity(dimen);
            dimen = GetDxfLinearDimension(faceVertices[4], vertices[2], DxfViewType.Front, 0.9f, -90, ((thickness + high_chenShaChi) * 1000).ToString(), layerName);
            dxf.AddEntity(dimen);
            dimen = GetDxfLinearDimension(vertices[5], vertices[2], DxfViewType.Front, 0.9f, -90, (depth * 1000).ToString(), layerName);
            dxf.AddEntity(dimen);
            dimen = GetDxfLinearDimension(vertices[5], faceVertices[5], DxfViewType.Front, 0.9f, -90, (thickness * 1000).ToString(), layerName);
            dxf.AddEntity(dimen);
            dimen = GetDxfLinearDimension(faceVertices[5], faceVertices[5] + Vector3.up * high_fuTu, DxfViewType.Front, 0.9f, -90, (high_fuTu * 1000).ToString(), layerName);
            dxf.AddEntity(dimen);
            // The span between high_fuTu and high_kong above the top face is labelled 700, the
            // constant that SetToErQiTong adds to the cover-soil depth.
            dimen = GetDxfLinearDimension(faceVertices[5] + Vector3.up * high_kong, faceVertices[5] + Vector3.up * high_fuTu, DxfViewType.Front, 0.9f, -90, "700", layerName);
            dxf.AddEntity(dimen);
            dimen = GetDxfLinearDimension(faceVertices[8], faceVertices[8] + Vector3.down * 0.5f, DxfViewType.Front, 0.2f, 90, "500", layerName);
            dxf.AddEntity(dimen);
            // The opening width prints diameter_kong as stored, 800, while the shaft wall prints
            // thickness_kong times 1000.
            dimen = GetDxfLinearDimension(cave[1], cave2[1], DxfViewType.Front, 0.4f, 0, diameter_kong.ToString(), layerName);
            dxf.AddEntity(dimen);
            dimen = GetDxfLinearDimension(cave2[1], cave2[0], DxfViewType.Front, 0.4f, 0, (thickness_kong * 1000).ToString(), layerName);
            dxf.AddEntity(dimen);

        }
    }
}
