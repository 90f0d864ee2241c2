/*
 * Builds a support-pier assembly. A saddle pier sits at the origin; below it are stacked a column,
 * a footing, a bedding pad and an optional replacement-base block, and a thin curved steel pad
 * lies in the saddle. The vertical stacking is carried in topDunY: SetToZhiDun sets it from the
 * saddle's arc, SetToLiZhu turns it into the column's bottom elevation, and the footing, bedding
 * and replacement base each measure downward from that value, so Generate must call them in this
 * order. GenerateCost attaches codes and grades to the generated parts and derives the steel pad's
 * weight from its volume. LateUpdate and CheckCombineComponents follow the same rules as the
 * rectangular model's.
 */
using UnityEngine;

namespace Bim.Model
{
    /// <summary>
    /// Uses BaseModel's Init, lists and GetMatConditions, and adds a radius/angle-driven saddle
    /// geometry to them.
    /// </summary>
    public class PaiJiaModel : BaseModel
    {
        #region 材料离散编码
        /// <summary>
        /// These code strings are copied unchanged into MaterialsObj.Code and each component's
        /// materialCode by the matching cost setter.
        /// </summary>
        private string zhiDunCode = "40271";
        private string liZhuCode = "40286";
        private string jiChuCode = "40279";
        private string dianCengCode = "40298";
        private string huanJiCode = "30002";
        /// <summary>
        /// 开挖3级
        /// </summary>
        public string kaiWai3JiCode = "10087";
        /// <summary>
        /// 回填灰土
        /// </summary>
        public string huiTianHangShiCode = "10891";
        /// <summary>
        /// 原基灰土
        /// </summary>
        public string yuanJiHangShiCode = "10885*3";
        /// <summary>
        /// 基坑内临时支支护 
        /// </summary>
        private string jinAnZhiZuoCode = "40358";
        private string moCaZhuangCode;
        /// <summary>
        /// Not set here; SetToGangDianBanCost fills it from the standard-material lookup.
        /// </summary>
        private string dianBanCode;
        #endregion

        #region 强度等级
        /// <summary>
        /// 等级
        /// </summary>
        private string zhiDunW = "W6";
        /// <summary>
        /// Each F value goes into MaterialsObj.Freezing and each W value into
        /// MaterialsObj.Impervious in the matching cost setter.
        /// </summary>
        private string zhiDunF = "F200";
        private string liZhuW = "W6";
        private string liZhuF = "F200";
        private string jiChuW = "W6";
        private string jiChuF = "F200";
        private string dianCengW = "W6";
        private string dianCengF = "F200";
        private string huanJiW = "W6";
        private string huanJiF = "F200";
        #endregion

        #region 配比条件
        /// <summary>
        /// 配比条件
        /// </summary>
        private string zhiDunCond;
        /// <summary>
        /// Each is filled by GetMatConditions from the part's material name when its cost setter
        /// runs.
        /// </summary>
        private string liZhuCond;
        private string jiChuCond;
        private string dianCengCond;
        private string huanJiCond;
        #endregion

        #region 模型参数
        /// <summary>
        /// 直径
        /// </summary>
        public float diameter = 1000f;
        /// <summary>
        /// 支墩宽
        /// </summary>
        public float width_zhiDun = 3f;
        /// <summary>
        /// 支墩长
        /// </summary>
        public float length_zhiDun = 3f;
        /// <summary>
        /// 支墩高
        /// </summary>
        public float high_zhiDun = 1f;
        /// <summary>
        /// 坡度
        /// </summary>
        public float angle = 120f;
        /// <summary>
        /// 底部阶梯高度
        /// </summary>
        public float highDiRen = 0.3f;
        /// <summary>
        /// 立柱宽
        /// </summary>
        public float width_liZhu = 0.6f;
        /// <summary>
        /// 立柱长
        /// </summary>
        public float length_liZhu = 0.8f;
        /// <summary>
        /// 立柱高
        /// </summary>
        public float high_liZhu = 2f;
        /// <summary>
        /// 基础宽
        /// </summary>
        public float width_jiChu = 1.8f;
        /// <summary>
        /// 基础长
        /// </summary>
        public float length_jiChu = 1.8f;
        /// <summary>
        /// 基础高
        /// </summary>
        public float high_juChu = 0.3f;
        /// <summary>
        /// 垫层边距
        /// </summary>
        public float edge_dianCeng = 0.2f;
        /// <summary>
        /// 垫层高度
        /// </summary>
        public float high_dianCeng = 0.1f;
        /// <summary>
        /// 换基边距
        /// </summary>
        public float edge_huanJi = 0.3f;
        /// <summary>
        /// 换基高度
        /// </summary>
        public float high_huanJi = 0.3f;
        /// <summary>
        /// 开挖比
        /// </summary>
        public float ratio_kaiWa = 0.75f;
        /// <summary>
        /// 是否需要换基
        /// </summary>
        public bool huanJiIsUse = true;
        #endregion

        #region 土方
        /// <summary>
        /// 开挖3级
        /// </summary>
        public float volume_kaiWai3Ji;
        /// <summary>
        /// 回填灰土
        /// </summary>
        public float volume_huiTianHangShi;
        /// <summary>
        /// 原基灰土
        /// </summary>
        public float volume_yuanJiHangShi;
        #endregion

        #region 措施项
        /// <summary>
        /// 志坑内临时支支护 
        /// </summary>
        private float weight_jinAn;
        /// <summary>
        /// 垫板重量
        /// </summary>
        private float weight_dianBan;
        #endregion

        #region 材料参数
        /// <summary>
        /// 支墩材料
        /// </summary>
        [Header("支墩")]
        public Material zhiDunMat;
        /// <summary>
        /// 立柱材料
        /// </summary>
        [Header("立柱")]
        public Material liZhuMat;
        /// <summary>
        /// 基础材料
        /// </summary>
        [Header("基础")]
        public Material jiChuMat;
        /// <summary>
        /// 垫层材料
        /// </summary>
        [Header("垫层")]
        public Material dianCengMat;
        /// <summary>
        /// 换基材料
        /// </summary>
        [Header("换基")]
        public Material huanJiMat;
        /// <summary>
        /// 垫板材料
        /// </summary>
        [Header("垫板")]
        public Material dianBanMat;
        /// <summary>
        /// 摩擦桩材料
        /// </summary>
        [Header("摩擦桩")]
        public Material moCaZhuangMat;
        #endregion

        #region 组件
        /// <summary>
        /// 支墩预制体
        /// </summary>
        public Component.ZhiDunComponent zhiDunPrefabs;
        /// <summary>
        /// 支墩组件
        /// </summary>
        public Component.ZhiDunComponent zhiDun;
        /// <summary>
        /// 立柱预制体
        /// </summary>
        public Component.LiFangTiComponent liZhuPrefabs;
        /// <summary>
        /// 立柱组件
        /// </summary>
        public Component.LiFangTiComponent liZhu;
        /// <summary>
        /// 基础预制体
        /// </summary>
        public Component.LiFangTiComponent jiChuPrefabs;
        /// <summary>
        /// 基础组件
        /// </summary>
        public Component.LiFangTiComponent jiChu;
        /// <summary>
        /// 垫层预制体
        /// </summary>
        public Component.LiFangTiComponent dianCengPrefabs;
        /// <summary>
        /// 垫层组件
        /// </summary>
        public Component.LiFangTiComponent dianCeng;
        /// <summary>
        /// 换基预制体
        /// </summary>
        public Component.LiFangTiComponent huanJiPrefabs;
        /// <summary>
        /// 换基组件
        /// </summary>
        public Component.LiFangTiComponent huanJi;
        /// <summary>
        /// 垫板预制体
        /// </summary>
        public Component.HuXingTongComponent dianBanPrefabs;
        /// <summary>
        /// 垫板组件
        /// </summary>
        public Component.HuXingTongComponent dianBan;
        /// <summary>
        /// 空模型
        /// </summary>
        public Component.NullGameObjectComponent nullObj;
        /// <summary>
        /// 主杆完成
        /// </summary>
        private bool complete = false;
        /// <summary>
        /// This is the running elevation shared by the build steps. It starts as the saddle's arc
        /// height and then becomes the column's bottom y, from which the lower layers are placed.
        /// </summary>
        private float topDunY;
        /// <summary>
        /// Derived in SetToZhiDun as diameter / 2000, which halves the diameter and scales it by
        /// 1/1000. The default 1000 gives 0.5. It also sets the steel pad's radii.
        /// </summary>
        private float radius;
        #endregion


        private void SetToZhiDunCost()
        {
            // Each call builds a fresh MaterialsObj. The code is also written to materialCode on
            // the component.
            MaterialsObj materialsObj = new MaterialsObj();
            materialsObj.Mat = this.zhiDunMat;
            // Reads zhiDunMat.name, so the material must be assigned, and zhiDun must already
            // exist from Generate.
            materialsObj.Name = this.zhiDunMat.name;
            materialsObj.Code = zhiDunCode;
            materialsObj.Freezing = this.zhiDunF;
            materialsObj.Impervious = this.zhiDunW;
            this.zhiDun.materialsObj = materialsObj;
            this.zhiDun.materialCode = zhiDunCode;
            this.zhiDunCond = this.GetMatConditions(this.zhiDunMat.name, "");
        }

        private void SetToLiZhuCost()
        {
            MaterialsObj materialsObj = new MaterialsObj();
            materialsObj.Mat = this.liZhuMat;
            materialsObj.Name = this.liZhuMat.name;
            materialsObj.Code = liZhuCode;
            materialsObj.Freezing = this.liZhuF;
            materialsObj.Impervious = this.liZhuW;
            this.liZhu.materialsObj = materialsObj;
            this.liZhu.materialCode = liZhuCode;
            this.liZhuCond = this.GetMatConditions(this.liZhuMat.name, "");
        }

        private void SetToJiChuCost()
        {
            MaterialsObj materialsObj = new MaterialsObj();
            materialsObj.Mat = this.jiChuMat;
            materialsObj.Name = this.jiChuMat.name;
            materialsObj.Code = jiChuCode;
            materialsObj.Freezing = this.jiChuF;
            materialsObj.Impervious = this.jiChuW;
            this.jiChu.materialsObj = materialsObj;
            this.jiChu.materialCode = jiChuCode;
            this.jiChuCond = this.GetMatConditions(this.jiChuMat.name, "");
        }

        private void SetToDianCengCost()
        {
            MaterialsObj materialsObj = new MaterialsObj();
            materialsObj.Mat = this.dianCengMat;
            materialsObj.Name = this.dianCengMat.name;
            materialsObj.Code = dianCengCode;
            materialsObj.Freezing = this.dianCengF;
            materialsObj.Impervious = this.dianCengW;
            this.dianCeng.materialsObj = materialsObj;
            this.dianCeng.materialCode = dianCengCode;
            this.dianCengCond = this.GetMatConditions(this.dianCengMat.name, "");
        }

        private void SetToHuanJiCost()
        {
            // When the replacement base is off, SetToHuanJi creates only a placeholder and leaves
            // huanJi untouched. The flag is therefore checked first, so a huanJi left over from an
            // earlier build is not costed.
            if (!this.huanJiIsUse || this.huanJi == null)
            {
                return;
            }
            MaterialsObj materialsObj = new MaterialsObj();
            materialsObj.Mat = this.huanJiMat;
            materialsObj.Name = this.huanJiMat.name;
            materialsObj.Code = huanJiCode;
            materialsObj.Freezing = this.huanJiF;
            materialsObj.Impervious = this.huanJiW;
            this.huanJi.materialsObj = materialsObj;
            this.huanJi.materialCode = huanJiCode;
            this.huanJiCond = this.GetMatConditions(this.huanJiMat.name, "");
        }

        private void SetToGangDianBanCost()
        {
            // The pad's weight is its generated volume times CommonUtils.metalDensity, so the pad
            // must already be generated.
            weight_dianBan = this.dianBan.GetVolume() * CommonUtils.metalDensity;
            // The code is looked up from the standard-material factory by the fixed names "钢垫板"
            // and "钢", not taken from a field of this class.
            MatInfo materialsStandardItem = CommonUtils.materialsStandardFactory.GetComponentMats("钢垫板", "钢");
            dianBanCode = materialsStandardItem.code;
        }
        private void SetToMoCaZhuangCost()
        {
        }

        public override void GenerateCost()
        {
            // The pier, column, footing and bedding setters dereference their components
            // unconditionally, so Generate must run first. The pad setter also needs dianBan's
            // generated volume.
            this.SetToZhiDunCost();
            this.SetToLiZhuCost();
            this.SetToJiChuCost();
            this.SetToDianCengCost();
            this.SetToHuanJiCost();
            this.SetToMoCaZhuangCost();
            this.SetToGangDianBanCost();
        }


        /// <summary>
        /// 设置支墩
        /// </summary>
        private void SetToZhiDun()
        {
            this.zhiDun = Instantiate<Component.ZhiDunComponent>(this.zhiDunPrefabs);
            this.zhiDun.transform.SetParent(base.transform);
            this.zhiDun.name = "支墩";
            this.zhiDun.material = this.zhiDun.mat_cache = this.zhiDunMat;         
            // The saddle takes the arc angle and pipe diameter, and its bottom step width
            // (widthDiRen) is set to the column width so the step matches the column beneath.
            this.zhiDun.angle = this.angle;  
            this.zhiDun.diameter = this.diameter;           
            this.zhiDun.length = this.length_zhiDun;
            this.zhiDun.width = this.width_zhiDun;
            this.zhiDun.high = this.high_zhiDun;
            this.zhiDun.highDiRen = this.highDiRen;
            this.zhiDun.widthDiRen = this.width_liZhu;
            // 生成组件
            this.zhiDun.Generate(new Vector3(0f, 0f, 0f));
            // With the default diameter of 1000, this gives radius = 0.5.
            radius = diameter / 2000f;
            // This is the arc's height term, r × sin((180 − angle) / 2). With angle 120 it is 0.5
            // × sin 30° = 0.25. SetToLiZhu overwrites it, so the order of those two calls matters.
            topDunY = radius * Mathf.Sin((180 - angle) / 2 * Mathf.Deg2Rad);
            MaterialObject materialsObj2 = new MaterialObject();
            MaterialObject materialObject = new MaterialObject();
            materialsObj2.name = (materialObject.name = this.zhiDun.name);
            materialsObj2.mat = (materialObject.mat = this.zhiDunMat);
            this.LstMaterials.Add(materialsObj2);
            this.LstMats.Add(materialObject);
            // 列表添加组件
            this.lstComponents.Add(this.zhiDun);
        }

        /// <summary>
        /// 设置立柱
        /// </summary>
        private void SetToLiZhu()
        {
            this.liZhu = Instantiate<Component.LiFangTiComponent>(this.liZhuPrefabs);
            this.liZhu.transform.SetParent(base.transform);
            this.liZhu.name = "立柱";
            this.liZhu.material = this.liZhu.mat_cache = this.liZhuMat;
            this.liZhu.length = this.length_liZhu;
            this.liZhu.width = this.width_liZhu;
            this.liZhu.high = this.high_liZhu;

            // Reuses topDunY as the column's bottom elevation. With the defaults it is −0.25 − 1 −
            // 0.3 − 2 = −3.55, found by subtracting the arc term, pier height, step height and
            // column height.
            topDunY = -topDunY - high_zhiDun - highDiRen - high_liZhu;
            // The column is centred on x and z by offsetting half its length and width: (−0.4,
            // −3.55, −0.3) with the defaults.
            this.liZhu.Generate(new Vector3(-length_liZhu / 2, topDunY, -width_liZhu / 2));
           MaterialObject materialsObj2 = new MaterialObject();
            MaterialObject materialObject = new MaterialObject();
            materialsObj2.name = (materialObject.name = this.liZhu.name);
            materialsObj2.mat = (materialObject.mat = this.liZhuMat);
            this.LstMaterials.Add(materialsObj2);
            this.LstMats.Add(materialObject);
            this.lstComponents.Add(this.liZhu);
        }
        /// <summary>
        /// 设置基础
        /// </summary>
        private void SetToJiChu()
        {
            this.jiChu = Instantiate<Component.LiFangTiComponent>(this.jiChuPrefabs);
            this.jiChu.transform.SetParent(base.transform);
            this.jiChu.name = "基础";
            this.jiChu.material = this.jiChu.mat_cache = this.jiChuMat;
            this.jiChu.length = this.length_jiChu;
            this.jiChu.width = this.width_jiChu;
            this.jiChu.high = this.high_juChu;
            // The footing sits directly under the column bottom. With the defaults its origin is
            // (−0.9, −3.55 − 0.3 = −3.85, −0.9), centred under the column.
            this.jiChu.Generate(new Vector3(-length_jiChu / 2, (topDunY - high_juChu), -width_jiChu / 2));
        }
        /// <summary>
        /// 设置垫层
        /// </summary>
        private void SetToDianCeng()
        {
            this.dianCeng = Instantiate<Component.LiFangTiComponent>(this.dianCengPrefabs);
            this.dianCeng.transform.SetParent(base.transform);
            this.dianCeng.name = "垫层";
            this.dianCeng.material = this.dianCeng.mat_cache = this.dianCengMat;
            // The bedding extends one margin past the footing on every side: 1.8 + 0.2 × 2 = 2.2.
            this.dianCeng.length = this.length_jiChu + edge_dianCeng * 2;
            this.dianCeng.width = this.width_jiChu + edge_dianCeng * 2;
            this.dianCeng.high = this.high_dianCeng;
            // It lies directly under the footing at y = −3.85 − 0.1 = −3.95 with the defaults.
            this.dianCeng.Generate(new Vector3(-length_jiChu / 2 - edge_dianCeng, (topDunY - high_juChu - high_dianCeng), -width_jiChu / 2 - edge_dianCeng));
        }
        /// <summary>
        /// 设置换基
        /// </summary>
        private void SetToHuanJi()
        {
            // When the replacement base is off, an empty placeholder named "换基" is created at the
            // origin instead, and huanJi keeps whatever it already held.
            if (!huanJiIsUse)
            {
                Component.NullGameObjectComponent nullGameObject = Instantiate<Component.NullGameObjectComponent>(this.nullObj);
                nullGameObject.transform.SetParent(base.transform);
                nullGameObject.name = "换基";
                nullGameObject.Generate(Vector3.zero);
                return;
            }
            this.huanJi = Instantiate<Component.LiFangTiComponent>(this.huanJiPrefabs);
            this.huanJi.transform.SetParent(base.transform);
            this.huanJi.name = "换基";
            this.huanJi.material = this.huanJi.mat_cache = this.huanJiMat;
            // The block extends past the footing by both the bedding and replacement margins on
            // each side: 1.8 + (0.2 + 0.3) × 2 = 2.8.
            this.huanJi.length = this.length_jiChu + (this.edge_dianCeng + edge_huanJi) * 2;
            this.huanJi.width = this.width_jiChu + (this.edge_dianCeng + edge_huanJi) * 2;
            this.huanJi.high = this.high_huanJi;
            // The side angle is 90 plus the excavation slope angle in degrees. For ratio 0.75 that
            // is about 90 + 36.87 = 126.87, and it is applied to all four sides.
            float angle = 90 + Mathf.Atan(ratio_kaiWa) * CommonUtils.DU;
            this.huanJi.angle1 = huanJi.angle2 = huanJi.angle3 = huanJi.angle4 = angle;
            // The block sits under the bedding at y = −3.95 − 0.3 = −4.25 with the defaults,
            // centred like the layers above.
            this.huanJi.Generate(new Vector3(-length_jiChu / 2 - edge_dianCeng - edge_huanJi, topDunY - high_juChu - high_dianCeng - high_huanJi, -width_jiChu / 2 - edge_dianCeng - edge_huanJi));
        }
        private void SetToMoCaZhuang()
        {
        }
        /// <summary>
        /// 设置垫板
        /// </summary>
        private void SetToGangDianBan()
        {
            this.dianBan = Instantiate<Component.HuXingTongComponent>(this.dianBanPrefabs);
            this.dianBan.transform.SetParent(base.transform);
            this.dianBan.name = "垫板";
            // The pad's material is set here, and it is not added to the component or material
            // lists.
            this.dianBan.material = this.dianBanMat;
            // The pad runs the full pier length, and the generate offset of −length_zhiDun / 2
            // centres it along that length.
            dianBan.width = length_zhiDun;
            // The inner radius is 0.01 less than the outer, so the pad is 0.01 thick. With the
            // defaults it runs from 0.49 to 0.5.
            dianBan.radius_N = radius - 0.01f;
            dianBan.radius_W = radius;
            dianBan.angleUp_N = dianBan.angleUp_W = 0;
            // Both arc surfaces span from 0 up to the saddle angle.
            dianBan.angleDown_N = dianBan.angleDown_W = angle;
            this.dianBan.Generate(new Vector3(-length_zhiDun / 2, 0, 0));
            // The pad is turned 90° about y and tilted by −(180 − angle) / 2 about z, which is
            // −30° for the default angle of 120.
            this.dianBan.transform.localRotation = Quaternion.Euler(0, 90, -(180-angle)/2);
        }

        /// <summary>
        /// 模型生成方法
        /// </summary>
        /// <param name="uIPosition">世界坐标系下的位置</param>
        public override void Generate(Vector3 uIPosition)
        {
            // Init runs first, and the lists are cleared before any part is built, so a repeated
            // Generate does not keep entries from an earlier build.
            this.Init();
            this.complete = false;
            this.lstComponents.Clear();
            this.LstMaterials.Clear();
            this.LstMats.Clear();
            this.ModelType = ModelType.BUILD;
            // The order is required because topDunY is set by the pier, rewritten by the column,
            // and then read by the footing, bedding and replacement base.
            this.SetToZhiDun();
            this.SetToLiZhu();
            this.SetToJiChu();
            this.SetToDianCeng();
            this.SetToHuanJi();
            this.SetToMoCaZhuang();
            // The pad is built last; it uses radius and angle, not topDunY.
            this.SetToGangDianBan();
        }

        private void LateUpdate()
        {
            if (!this.complete)
            {
                return;
            }
            // Without a ModelCamera on the main camera, a message is logged and the frame is
            // skipped.
            if (Camera.main.GetComponent<ModelCamera>() == null)
            {
                Debug.Log("主摄像头未找到");
                return;
            }
            this.DestroyModelLine();
        }

        /// <summary>
        /// Returns true only for an exact match with one of the two names below; any other name
        /// gives false.
        /// </summary>
        public override bool CheckCombineComponents(Component.BaseMultiComponent component)
        {
            string b = component.gameObject.name;
            if (b == "池壁" || b == "截水墙")
            {
                return true;
            }
            return false;
        }
    }
}
