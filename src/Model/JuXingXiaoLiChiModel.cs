/*
 * Builds a rectangular pit-style structure from four generated parts: a side wall, a base slab, a
 * bedding layer and a riprap block. Each part is cloned from a prefab, parented to this model and
 * placed relative to the model origin using the shared dimension fields. Generate clears the
 * component and material lists, builds the parts in the order wall, slab, bedding, riprap, draws
 * length, width and height dimension lines, and then positions the whole model. GenerateCost is
 * called separately and writes a MaterialsObj onto each part field, so it relies on those parts
 * already existing. LateUpdate calls DestroyModelLine only after a build has completed and while
 * the main camera carries a ModelCamera.
 */
using UnityEngine;

namespace Bim.Model
{
    /// <summary>
    /// Uses BaseModel's Init, component and material lists, GetMatConditions, CreateLineObject and
    /// SetToPositionRotation to build and cost the structure.
    /// </summary>
    public class JuXingXiaoLiChiModel : BaseModel
    {
        /// <summary>
        /// 编码
        /// </summary>
        private string bianQiangCode = "40143";
        /// <summary>
        /// These code strings are copied unchanged into MaterialsObj.Code by the matching cost
        /// setter and are not interpreted anywhere in this class.
        /// </summary>
        private string diBanCode = "40151";
        private string dianCengCode = "40298";
        private string paoShiCode = "30075";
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

        /// <summary>
        /// 等级
        /// </summary>
        private string bianQiangW = "W6";
        /// <summary>
        /// Each F value goes into MaterialsObj.Freezing and each W value into
        /// MaterialsObj.Impervious in the cost setter for the same part.
        /// </summary>
        private string bianQiangF = "F200";
        private string diBanW = "W6";
        private string diBanF = "F200";
        private string dianCengW = "W6";
        private string dianCengF = "F200";
        /// <summary>
        /// 边墙配比条件
        /// </summary>
        private string bianQiangCond;
        /// <summary>
        /// Filled by GetMatConditions from the part's material name when the matching cost setter
        /// runs.
        /// </summary>
        private string diBanCond;
        private string paoShiCond;
        private string dianCengCond;

        /// <summary>
        /// 宽
        /// </summary>
        public float width = 3f;
        /// <summary>
        /// 长
        /// </summary>
        public float length = 3f;
        /// <summary>
        /// 高
        /// </summary>
        public float high = 1f;
        /// <summary>
        /// 边墙厚度
        /// </summary>
        public float thickness_bian = 0.25f;
        /// <summary>
        /// 底板厚度
        /// </summary>
        public float thickness_di = 0.25f;
        /// <summary>
        /// 坑高
        /// </summary>
        public float high_keng = 0.5f;
        /// <summary>
        /// 坑长
        /// </summary>
        public float length_keng = 0.6f;
        /// <summary>
        /// 坑宽比（角度）
        /// </summary>
        public float ratio_keng = 1f;
        /// <summary>
        /// 抽水百分比
        /// </summary>
        public float ratio_output = 0.25f;
        /// <summary>
        /// 抛石高度
        /// </summary>
        public float high_paoShi = 0.3f;
        /// <summary>
        /// 垫层厚度
        /// </summary>
        public float thickness_dianCeng = 0.1f;
        /// <summary>
        /// 垫层边距
        /// </summary>
        public float edge_dianCeng = 0.1f;
        /// <summary>
        /// 是否使用垫层
        /// </summary>
        public bool dianCengIsUse = true;
        /// <summary>
        /// 是否使用抛石
        /// </summary>
        public bool paoShiIsUse = true;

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
        /// <summary>
        /// 志坑内临时支支护 
        /// </summary>
        private float weight_zhiTuiHuan;
        /// <summary>
        /// 基坑内临时支支护
        /// </summary>
        private float weight_jinAn;
        private int touMingId;
        private bool matIsChangeFlag;
        private float posHuanJiY;
        /// <summary>
        /// 边墙材料
        /// </summary>
        [Header("边墙")]
        public Material bianQiangMat;
        /// <summary>
        /// 垫层材料
        /// </summary>
        [Header("垫层")]
        public Material dianCengMat;
        /// <summary>
        /// 底板材料
        /// </summary>
        [Header("底板")]
        public Material diBanMat;
        /// <summary>
        /// 抛石材料
        /// </summary>
        [Header("抛石")]
        public Material paoShiMat;
        /// <summary>
        /// 边墙预制件
        /// </summary>
        public Component.XiaoLiChiBianQiangComponent bianQiangPrefabs;
        /// <summary>
        /// 边墙组件
        /// </summary>
        public Component.XiaoLiChiBianQiangComponent bianQiang;
        /// <summary>
        /// 底板预制件
        /// </summary>
        public Component.DianCengChiQiangComponent diBanPrefabs;
        /// <summary>
        /// 底板组件
        /// </summary>
        public Component.DianCengChiQiangComponent diBan;
        /// <summary>
        /// 垫层预制件
        /// </summary>
        public Component.DianCengChiQiangComponent dianCengPrefabs;
        /// <summary>
        /// 垫层组件
        /// </summary>
        public Component.DianCengChiQiangComponent dianCeng;
        /// <summary>
        /// 抛石预制件
        /// </summary>
       public Component.LiFangTiComponent paoShiPrefabs;
        /// <summary>
        /// 抛石组件
        /// </summary>
        public Component.LiFangTiComponent paoShi;
        /// <summary>
        /// 主杆完成
        /// </summary>
        private bool complete = false;
        private float radius;

        /// <summary>
        /// 边墙计价
        /// </summary>
        private void SetTobianQiangCost()
        {
            // Every call builds a fresh MaterialsObj, so running GenerateCost again replaces the
            // wall's cost data instead of editing the old object.
            MaterialsObj materialsObj = new MaterialsObj();
            materialsObj.Mat = this.bianQiangMat;
            // Reads bianQiangMat.name, so bianQiangMat must be assigned, and bianQiang must
            // already exist from Generate before this runs.
            materialsObj.Name = this.bianQiangMat.name;
            materialsObj.Code = bianQiangCode;
            materialsObj.Freezing = this.bianQiangF;
            materialsObj.Impervious = this.bianQiangW;
            this.bianQiang.materialsObj = materialsObj;
            // The condition lookup is keyed on the material's name, with an empty string as the
            // second argument.
            this.bianQiangCond = this.GetMatConditions(this.bianQiangMat.name, "");
        }

        private void SetToDianCengCost()
        {
            // Same pattern as the wall setter, but it writes to the bedding part and uses the
            // bedding code and grades.
            MaterialsObj materialsObj = new MaterialsObj();
            materialsObj.Mat = this.dianCengMat;
            materialsObj.Name = this.dianCengMat.name;
            materialsObj.Code = dianCengCode;
            materialsObj.Freezing = this.dianCengF;
            materialsObj.Impervious = this.dianCengW;
            this.dianCeng.materialsObj = materialsObj;
            this.dianCengCond = this.GetMatConditions(this.dianCengMat.name, "");
        }
        private void SetToDiBanCost()
        {
            // Same pattern as the wall setter, but it writes to the slab part and uses the slab
            // code and grades.
            MaterialsObj materialsObj = new MaterialsObj();
            materialsObj.Mat = this.diBanMat;
            materialsObj.Name = this.diBanMat.name;
            materialsObj.Code = diBanCode;
            materialsObj.Freezing = this.diBanF;
            materialsObj.Impervious = this.diBanW;
            this.diBan.materialsObj = materialsObj;
            this.diBanCond = this.GetMatConditions(this.diBanMat.name, "");
        }
        private void SetToPaoShiCost()
        {
            // The riprap gets only a material, a name and a code, with no Freezing or Impervious
            // grade and no condition lookup.
            MaterialsObj materialsObj = new MaterialsObj();
            materialsObj.Mat = this.paoShiMat;
            materialsObj.Name = this.paoShiMat.name;
            materialsObj.Code = paoShiCode;
            this.paoShi.materialsObj = materialsObj;
        }

        /// <summary>
        /// 生成计价
        /// </summary>
        public override void GenerateCost()
        {
            // The four setters are independent of one another; each needs only its own part and
            // material to be non-null.
            this.SetTobianQiangCost();
            this.SetToDiBanCost();
            this.SetToDianCengCost();
            this.SetToPaoShiCost();
        }

        /// <summary>
        /// 设置边墙
        /// </summary>
        private void SetToBianQiang()
        {
            // Each call clones the prefab again and points bianQiang at the new clone.
            this.bianQiang = Instantiate<Bim.Component.XiaoLiChiBianQiangComponent>(this.bianQiangPrefabs);
            // Parenting the clone to this model means the final SetToPositionRotation in Generate
            // moves it together with the other parts.
            this.bianQiang.transform.SetParent(base.transform);
            this.bianQiang.name = "边墙";
            // The wall's active material and mat_cache are set to the same material.
            this.bianQiang.material = this.bianQiang.mat_cache = this.bianQiangMat;
            this.bianQiang.high = this.high;
            this.bianQiang.length = this.length;
            this.bianQiang.width = this.width;
            this.bianQiang.thickness = this.thickness_bian;
            this.bianQiang.highKeng = this.high_keng;
            this.bianQiang.lengthKeng = this.length_keng;
            this.bianQiang.ratioKeng = this.ratio_keng;
            this.bianQiang.ratioOutput = ratio_output;
            // The wall is generated at the model's local origin, and the slab, bedding and riprap
            // offsets below are measured from the same origin.
            this.bianQiang.Generate(new Vector3(0f, 0f, 0f));
            // Two separate MaterialObject instances with the same name and material are built, so
            // LstMaterials and LstMats never share an entry object.
            MaterialObject materialsObj2 = new MaterialObject();
            MaterialObject materialObject = new MaterialObject();
            materialsObj2.name = (materialObject.name = this.bianQiang.name);
            materialsObj2.mat = (materialObject.mat = this.bianQiangMat);
            this.LstMaterials.Add(materialsObj2);
            this.LstMats.Add(materialObject);
            // Registering the wall in lstComponents lets the base model treat it as one of this
            // model's parts.
            this.lstComponents.Add(this.bianQiang);
        }

        /// <summary>
        /// 设置底板
        /// </summary>
        private void SetToDiBan()
        {
            this.diBan = Instantiate<Component.DianCengChiQiangComponent>(this.diBanPrefabs);
            this.diBan.transform.SetParent(base.transform);
            this.diBan.name = "底板";
            this.diBan.material = this.diBan.mat_cache = this.diBanMat;
            // The slab's first segment covers the pit length plus one wall thickness: 0.6 + 0.25 =
            // 0.85 with the defaults.
            float lengthKengDi = this.length_keng + this.thickness_bian;
            // This is the horizontal run of the pit slope, found as height times ratio: 0.5 × 1 =
            // 0.5 with the defaults.
            float lengthPo = this.high_keng * this.ratio_keng;
            this.diBan.length1 = lengthKengDi;
            this.diBan.length2 = lengthPo;
            // The last segment takes the rest of the length. With the defaults it is 3 − 0.6 − 0.5
            // + 0.25 = 2.15, so the three segments add to 0.85 + 0.5 + 2.15 = 3.5, which is the
            // inner length plus two wall thicknesses.
            this.diBan.length3 = this.length - this.length_keng - lengthPo + this.thickness_bian;
            // The slab spans the inner width plus the wall on both sides: 3 + 0.25 × 2 = 3.5.
            this.diBan.width = this.width + this.thickness_bian * 2f;
            this.diBan.thickness = this.thickness_di;
            // The two extra segments are zeroed, so only length1 to length3 shape this slab.
            this.diBan.length4 = (this.diBan.length5 = 0f);
            this.diBan.ratioL = this.ratio_keng;
            // The slab sits under the walls at y = −high. With the defaults its origin is (0.85 +
            // 0.5, −1, −1.5 − 0.25) = (1.35, −1, −1.75), which centres the 3.5 width on z = 0.
            this.diBan.Generate(new Vector3(lengthKengDi + lengthPo, -this.high, -this.width / 2f - this.thickness_bian));
            MaterialObject materialsObj2 = new MaterialObject();
            MaterialObject materialObject = new MaterialObject();
            materialsObj2.name = (materialObject.name = this.diBan.name);
            materialsObj2.mat = (materialObject.mat = this.diBanMat);
            this.LstMaterials.Add(materialsObj2);
            this.LstMats.Add(materialObject);
            this.lstComponents.Add(this.diBan);
        }
        /// <summary>
        /// 设置垫层
        /// </summary>
        private void SetToDianCeng()
        {
            // When the bedding is switched off, its margin and thickness become zero, so the layer
            // keeps the slab's footprint with no depth.
            float edge = this.edge_dianCeng;
            if (!this.dianCengIsUse)
            {
                edge = 0f;
            }
            this.dianCeng = Instantiate<Component.DianCengChiQiangComponent>(this.dianCengPrefabs);
            this.dianCeng.transform.SetParent(base.transform);
            this.dianCeng.name = "垫层";
            this.dianCeng.material = this.dianCeng.mat_cache = this.dianCengMat;
            // With the bedding on and the defaults, this gives 0.6 + 0.25 + 0.1 = 0.95, one margin
            // longer than the slab's first segment.
            float lengthKengDi = this.length_keng + this.thickness_bian + edge;
            float lengthPo = this.high_keng * this.ratio_keng;
            this.dianCeng.length1 = lengthKengDi;
            this.dianCeng.length2 = lengthPo;
            // Adding the margin to both end segments makes the bedding stick out past the slab at
            // each end. The width below adds it on both sides too: 3 + 0.5 + 0.2 = 3.7.
            this.dianCeng.length3 = this.length - this.length_keng - lengthPo + this.thickness_bian + edge;
            this.dianCeng.width = this.width + this.thickness_bian * 2f + edge * 2f;
            this.dianCeng.thickness = this.dianCengIsUse ? this.thickness_dianCeng : 0f;
            this.dianCeng.length4 = (this.dianCeng.length5 = 0f);
            this.dianCeng.ratioL = this.ratio_keng;
            // Subtracting edge keeps the x origin at 1.35, the same as the slab's. The y value
            // −high − thickness_di (−1.25 by default) puts the bedding right under the slab, and z
            // = −1.85 widens it by one margin on each side.
            this.dianCeng.Generate(new Vector3(lengthKengDi + lengthPo - edge, -this.high - this.thickness_di, -this.width / 2f - this.thickness_bian - edge));
            MaterialObject materialsObj2 = new MaterialObject();
            MaterialObject materialObject = new MaterialObject();
            materialsObj2.name = (materialObject.name = this.dianCeng.name);
            materialsObj2.mat = (materialObject.mat = this.dianCengMat);
            this.LstMaterials.Add(materialsObj2);
            this.LstMats.Add(materialObject);
            this.lstComponents.Add(this.dianCeng);
        }
        /// <summary>
        /// 设置抛石
        /// </summary>
        private void SetToPaiShi()
        {
            // When riprap is off, the block is still built but with zero width, so the part list
            // always holds four parts.
            float widthPaoShi = this.width;
            float offsetZ = 0f;
            if (!paoShiIsUse)
            {
                widthPaoShi = 0f;
                // The zero-width block is also shifted 0.001 further in −z than the enabled block.
                offsetZ = 0.001f;
            }
            this.paoShi = Instantiate<Component.LiFangTiComponent>(this.paoShiPrefabs);
            this.paoShi.transform.SetParent(base.transform);
            this.paoShi.name = "抛石";
            this.paoShi.material = this.paoShi.mat_cache = this.paoShiMat;
            // The riprap is as long as the pit and as tall as high_paoShi, and spans the inner
            // width when enabled.
            this.paoShi.length = this.length_keng;
            this.paoShi.width = widthPaoShi;
            this.paoShi.high = this.high_paoShi;
            // This is the complement of the slope angle in degrees, where CommonUtils.DU converts
            // radians to degrees. With ratio 1, 90 − 45 = 45, so angle4 becomes 135 and matches
            // the pit slope.
            float angle = 90f - Mathf.Atan(this.ratio_keng) * CommonUtils.DU;
            this.paoShi.angle4 = 180f - angle;
            // The riprap starts just inside the wall at x = thickness_bian, at the pit floor y =
            // −high − high_keng (−1.5 with the defaults), on the −z inner face.
            this.paoShi.Generate(new Vector3(this.thickness_bian, -this.high - this.high_keng, -this.width / 2f - offsetZ));
            MaterialObject materialsObj2 = new MaterialObject();
            MaterialObject materialObject = new MaterialObject();
            materialsObj2.name = (materialObject.name = this.paoShi.name);
            materialsObj2.mat = (materialObject.mat = this.paoShiMat);
            this.LstMaterials.Add(materialsObj2);
            this.LstMats.Add(materialObject);
            this.lstComponents.Add(this.paoShi);
        }

        /// <summary>
        /// 模型生成方法
        /// </summary>
        /// <param name="uIPosition">世界坐标系下的位置</param>
        public override void Generate(Vector3 uIPosition)
        {
            // Init runs before the lists are cleared, and the lists are cleared before any part is
            // added, so calling Generate again does not leave duplicate entries from an earlier
            // build.
            this.Init();
            // complete stays false until all four parts and the cost-free geometry exist;
            // LateUpdate does nothing while it is false.
            this.complete = false;
            this.lstComponents.Clear();
            this.LstMaterials.Clear();
            this.LstMats.Clear();
            this.ModelType = ModelType.BUILD;
            // The parts only read dimension fields, so this order mainly fixes their order in
            // lstComponents and the material lists.
            this.SetToBianQiang();
            this.SetToDiBan();
            this.SetToDianCeng();
            this.SetToPaiShi();
            this.complete = true;
            // cameraDistance is set to 20 after the parts are built and before the dimension lines
            // are drawn.
            this.cameraDistance = 20f;
            // The length line runs along the −z inner edge from x = thickness_bian to
            // thickness_bian + length at ground level, with its label offset 0.5 upward.
            this.CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(this.thickness_bian, 0f, -this.width / 2f), new Vector3(this.thickness_bian + this.length, 0f, -this.width / 2f), new Vector3(0f, 0.5f, 0f), "长:" + this.length.ToString() + "m", null);
            // The width line runs across the inner width at x = thickness_bian, from +z to −z.
            this.CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(this.thickness_bian, 0f, this.width / 2f), new Vector3(this.thickness_bian, 0f, -this.width / 2f), new Vector3(0f, 0.5f, 0f), "宽:" + this.width.ToString() + "m", null);
            // The height line stands at the outer far end, x = 2 × thickness_bian + length (3.5 by
            // default), drops from 0 to −high, and has its label offset 0.5 in +x.
            this.CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(this.thickness_bian * 2f + this.length, 0f, -this.width / 2f), new Vector3(this.thickness_bian * 2f + this.length, -this.high, -this.width / 2f), new Vector3(0.5f, 0f, 0f), "高:" + this.high.ToString() + "m", null);
            // Positioning comes last, so the requested world position applies to the fully
            // assembled model with zero rotation.
            this.SetToPositionRotation(new Vector3(uIPosition.x, uIPosition.y, uIPosition.z), 0f);
        }

        private void LateUpdate()
        {
            if (!this.complete)
            {
                return;
            }
            // The main camera must carry a ModelCamera component; otherwise a message is logged
            // and nothing else happens this frame.
            if (Camera.main.GetComponent<ModelCamera>() == null)
            {
                Debug.Log("主摄像头未找到");
                return;
            }
            // Once the checks pass, this runs on every LateUpdate, not just once after Generate.
            this.DestroyModelLine();
        }

        /// <summary>
        /// Returns true only when the component's GameObject name exactly matches one of the two
        /// names below; any other name, including an empty one, gives false.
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
