/*
 * Builds a model from three parts, each instantiated from a prefab as a child of this object: a
 * main block, an optional dianCeng layer and an optional huanJi layer. Generate calls the three
 * SetTo methods in a fixed order because each leaves a value for the next. SetToZhenDun sets
 * radius and high, SetToDianCeng turns radius into posHuanJiY, and SetToHuanJi is placed at
 * posHuanJiY. Each part that is built is recorded in lstComponents, and by name and material in
 * LstMaterials and LstMats. GenerateCost writes MaterialsObj records into those parts and reuses
 * radius, so it belongs after Generate.
 */
using UnityEngine;
using Bim.Component;
using Vectrosity;
using LitJson;

namespace Bim.Model
{
    public class ZhenDun3Model : BaseModel
    {
        /// <summary>
        /// The W and F strings become the Impervious and Freezing entries of the main block and
        /// dianCeng cost records built in the cost region.
        /// </summary>
        private string zhenDunW = "W6";
        private string zhenDunF = "F200";
        private string dianCengW = "W6";
        private string dianCengF = "F200";

        //材料
        private string zhenDunCode = "40251";
        private string dianCengCode = "40298";
        private string huanJiCode = "30002";
        public string kaiWai3JiCode = "10087";
        public string huiTianHangShiCode = "10891";
        public string yuanJiHangShiCode = "10885*3";
        private string jinAnZhiZuoCode = "40358";

        /// <summary>
        /// Null until GenerateCost has run; each is looked up through GetMatConditions by the
        /// material's name.
        /// </summary>
        private string zhenDunCond;
        private string dianCengCond;
        /// <summary>
        /// Set by SetToZhiTuiHuanCost to the code the material standard factory returns for the
        /// given component and material names.
        /// </summary>
        private string zhiTuiHuanCode;

        //成本计算
        public float volume_kaiWai3Ji;
        public float volume_huiTianHangShi;
        public float volume_yuanJiHangShi;
        /// <summary>
        /// Computed in SetToZhiTuiHuanCost from diameter and radius.
        /// </summary>
        private float weight_zhiTuiHuan;
        private float weight_jinAn;

        //组件生成
        public float diameter = 1000;
        /// <summary>
        /// diameter is divided by 1000 wherever it is combined with these sizes, so the default
        /// 1000 gives a radius of 0.5 next to a width and length of 3.
        /// </summary>
        public float width = 3;
        public float length = 3;
        public float distanceBottom = 0.6f;
        public float distanceTop = 0.8f;
        public float depth = 2;
        /// <summary>
        /// length_chiQiang and high_chiQiang are taken twice from length to size the middle of the
        /// dianCeng, so together they must stay at or below half of length for that middle to be
        /// non-negative.
        /// </summary>
        public float length_chiQiang = 0.6f;
        public float high_chiQiang = 0.3f;
        public float ratio_chiQiang = 1f;
        public float thickness_dianCeng = 0.3f;
        public float edge_dianCeng = 0.1f;
        public float thickness_huanJi = 0.3f;
        public float edge_huanJi = 0.5f;
        /// <summary>
        /// When a flag is false, an empty object with the layer's name is created instead, and that
        /// layer gets no cost record.
        /// </summary>
        public bool dianCengIsUse = true;
        public bool huanJiIsUse = true;
        /// <summary>
        /// Computed in SetToZhenDun as diameter / 1000 + distanceTop + distanceBottom + depth (1 +
        /// 0.8 + 0.6 + 2 = 4.4 with defaults); only the height label reads it.
        /// </summary>
        private float high;
        /// <summary>
        /// Written by SetToDianCeng and read by SetToHuanJi, so SetToDianCeng must run first.
        /// </summary>
        private float posHuanJiY;

        //材质
        [HeaderAttribute("镇墩")]
        public Material zhenDunMat;
        [HeaderAttribute("垫层")]
        public Material dianCengMat;
        [HeaderAttribute("换基")]
        public Material huanJiMat;

        private int touMingId;
        private bool matIsChangeFlag = false;

        /// <summary>
        /// Each prefab field is the template passed to Instantiate; the matching field below it
        /// holds the live copy made by Generate.
        /// </summary>
        public ZhenDunPXCQComponent zhenDunPrefabs;
        public ZhenDunPXCQComponent zhenDun;

        public LiFangTiComponent dianCengPrefabs;
        public LiFangTiComponent dianCeng;

        public DianCengChiQiangZhenDunComponent huanJiPrefabs;
        public DianCengChiQiangZhenDunComponent huanJi;

        /// <summary>
        /// These are instantiated in place of dianCeng and huanJi when those layers are turned off.
        /// </summary>
        public NullGameObjectComponent nullObj1;
        public NullGameObjectComponent nullObj2;

        /// <summary>
        /// Set false at the start of Generate and true once all parts exist; LateUpdate does
        /// nothing while it is false.
        /// </summary>
        private bool complete = false;

        /// <summary>
        /// diameter / 2000, set in SetToZhenDun and reused by the layer placement and the steel
        /// ring weight.
        /// </summary>
        private float radius;

        #region 成本计算
        private void SetToZhenDunCost()
        {
            // The record is attached to the live zhenDun, so Generate must have created it first.
            MaterialsObj mObj = new MaterialsObj();
            mObj.Mat = zhenDunMat;
            mObj.Name = zhenDunMat.name;
            mObj.Code = zhenDunCode;
            mObj.Freezing = zhenDunF;
            mObj.Impervious = zhenDunW;
            zhenDun.materialsObj = mObj;

            zhenDunCond = GetMatConditions(zhenDunMat.name,"");
        }

        /// <summary>
        /// When dianCengIsUse is false, dianCeng is never instantiated and may still be null. In
        /// that case GenerateCost skips this method, which would fail on dianCeng.materialsObj.
        /// </summary>
        private void SetToDiBanCost()
        {
            MaterialsObj mObj = new MaterialsObj();
            mObj.Mat = dianCengMat;
            mObj.Name = dianCengMat.name;
            mObj.Code = dianCengCode;
            mObj.Freezing = dianCengF;
            mObj.Impervious = dianCengW;
            dianCeng.materialsObj = mObj;

            dianCengCond = GetMatConditions(dianCengMat.name, "");
        }

        private void SetToHuanJiCost()
        {
            MaterialsObj mObj = new MaterialsObj();
            mObj.Mat = huanJiMat;
            mObj.Name = huanJiMat.name;
            mObj.Code = huanJiCode;
            // huanJi stays null when huanJiIsUse is false, in which case the record built above is
            // dropped.
            if (huanJi == null)
            {
                return;
            }
            huanJi.materialsObj = mObj;
        }

        private void SetToZhiTuiHuanCost()
        {
            // This is the outer radius of a ring whose width is 15% of the diameter: with diameter
            // 1000, r = 0.15 + 0.5 = 0.65.
            float r = (diameter * 0.15f) / 1000 + radius;
            // Ring area scaled by 0.01: PI * (0.4225 - 0.25) * 0.01 is about 0.00542 for the
            // default diameter, which is then multiplied by the metal density and by 5.
            float s = Mathf.PI * (r * r - radius * radius) * 0.01f;
            weight_zhiTuiHuan = s * CommonUtils.metalDensity * 5;

            zhiTuiHuanCode = CommonUtils.materialsStandardFactory.GetComponentMats("加劲环", "钢").code;
        }

        /// <summary>
        /// Must follow Generate, which creates the components and sets radius; the huanJi null case
        /// is handled inside SetToHuanJiCost rather than here.
        /// </summary>
        public override void GenerateCost()
        {
            SetToZhenDunCost();
            if (dianCeng != null)
            {
                SetToDiBanCost();
            }
            SetToHuanJiCost();
            SetToZhiTuiHuanCost();
        }
        #endregion

        #region 创建组件
        private void SetToZhenDun()
        {
            // Both values are computed before anything is built, because SetToDianCeng reads
            // radius and the height label reads high.
            radius = diameter / 2000;
            high = (diameter / 1000) + distanceTop + distanceBottom + depth;

            zhenDun = Instantiate(zhenDunPrefabs);
            zhenDun.transform.SetParent(transform);
            zhenDun.name = "镇墩";
            zhenDun.material = zhenDun.mat_cache = zhenDunMat;  //设置材质
                                                                //设置尺寸等
            zhenDun.diameter = diameter;
            zhenDun.length = length;
            zhenDun.width = width;
            zhenDun.distanceTop = distanceTop;
            zhenDun.distanceBottom = distanceBottom;
            zhenDun.depth = depth;
            zhenDun.high_chiQiang = high_chiQiang;
            zhenDun.length_chiQiang = length_chiQiang;
            zhenDun.ratio_chiQiang = ratio_chiQiang;

            //生成实体
            zhenDun.Generate(new Vector3(0, 0, 0));

            MaterialObject mOjb = new MaterialObject();
            MaterialObject mOjb2 = new MaterialObject();
            // The main block is generated at the model origin, and the layers are positioned from
            // it. Two separate MaterialObject instances with the same name and material give
            // LstMaterials and LstMats one entry each.
            mOjb.name = mOjb2.name = zhenDun.name;
            mOjb.mat = mOjb2.mat = zhenDunMat;
            LstMaterials.Add(mOjb);
            LstMats.Add(mOjb2);

            lstComponents.Add(zhenDun);
        }

        private void SetToDianCeng()
        {
            if (!dianCengIsUse)
            {
                // dianCeng stays null here and nothing is added to the lists; posHuanJiY drops
                // only by radius, distanceBottom and depth: -0.5 - 0.6 - 2 = -3.1 with defaults.
                NullGameObjectComponent obj = Instantiate(nullObj1);
                obj.transform.SetParent(transform);
                obj.name = "垫层";
                obj.Generate(Vector3.zero);
                posHuanJiY = -radius - distanceBottom - depth;
                return;
            }
            dianCeng = Instantiate(dianCengPrefabs);
            dianCeng.transform.SetParent(transform);
            dianCeng.name = "垫层";
            dianCeng.material = dianCeng.mat_cache = dianCengMat;

            dianCeng.length = thickness_dianCeng;
            // The layer is wider than the block by edge_dianCeng on each side: 3 + 2 * 0.1 = 3.2.
            dianCeng.width = width + edge_dianCeng * 2;
            dianCeng.highTop = dianCeng.highBottom2 = length_chiQiang + edge_dianCeng;
            dianCeng.highBottom1 = dianCeng.high = high_chiQiang;
            // The middle section is whatever length is left after two ends of length_chiQiang +
            // high_chiQiang: 3 - 2 * 0.9 = 1.2 with defaults.
            dianCeng.highMiddle = length - (length_chiQiang + high_chiQiang) * 2;
            dianCeng.angle1_4 = dianCeng.angle4 = 45;
            dianCeng.angle1_3 = dianCeng.angle3 = 135;
            // With the layer present, the height also drops by its thickness: -0.5 - 0.6 - 2 - 0.3
            // = -3.4, and huanJi is later placed at this same value.
            posHuanJiY = -radius - distanceBottom - depth - thickness_dianCeng;
            // x starts at length / 2 - length_chiQiang - high_chiQiang (0.6 with defaults) and z
            // at the widened edge (-1.6); the 90 degree turn about Z is applied after generation.
            dianCeng.Generate(new Vector3(length / 2 - length_chiQiang - high_chiQiang, posHuanJiY, -width / 2 - edge_dianCeng));
            dianCeng.transform.localRotation = Quaternion.Euler(0, 0, 90);

            MaterialObject mOjb = new MaterialObject();
            MaterialObject mOjb2 = new MaterialObject();
            mOjb.name = mOjb2.name = dianCeng.name;
            mOjb.mat = mOjb2.mat = dianCengMat;
            LstMaterials.Add(mOjb);
            LstMats.Add(mOjb2);

            lstComponents.Add(dianCeng);
        }

        private void SetToHuanJi()
        {
            if (!huanJiIsUse)
            {
                // As with dianCeng, a named empty object is created, and huanJi stays null;
                // SetToHuanJiCost checks for that.
                NullGameObjectComponent obj = Instantiate(nullObj2);
                obj.transform.SetParent(transform);
                obj.name = "换基";
                obj.Generate(Vector3.zero);
                return;
            }

            huanJi = Instantiate(huanJiPrefabs);
            huanJi.transform.SetParent(transform);
            huanJi.name = "换基";
            huanJi.material = huanJi.mat_cache = huanJiMat;  

            // The outer footprint grows by edge_huanJi on each side (3 + 1 = 4), while width_liang
            // uses edge_dianCeng and so matches the 3.2 dianCeng width.
            huanJi.length = length + edge_huanJi * 2;
            // length_liangDi removes both length_chiQiang ends: 3 - 1.2 = 1.8 with defaults.
            huanJi.length_liangDi = length - length_chiQiang * 2;
            huanJi.width = width + edge_huanJi * 2;
            huanJi.width_liang = width + edge_dianCeng * 2;
            huanJi.ratio_liang = ratio_chiQiang;
            huanJi.high_liang = high_chiQiang;
            // The layer is then generated at x and z zero and at posHuanJiY, so its height depends
            // on whether the dianCeng was built.
            huanJi.thickness = thickness_huanJi;

            //生成实体
            huanJi.Generate(new Vector3(0, posHuanJiY, 0));

            MaterialObject mOjb = new MaterialObject();
            MaterialObject mOjb2 = new MaterialObject();
            mOjb.name = mOjb2.name = huanJi.name;
            mOjb.mat = mOjb2.mat = huanJiMat;
            LstMaterials.Add(mOjb);
            LstMats.Add(mOjb2);
      
            lstComponents.Add(huanJi);
        }
        #endregion

        #region 组合
        public override void Generate(Vector3 uIPosition)
        {
            // The lists are emptied after Init so that each call collects only the parts made in
            // that call.
            Init();
            complete = false;
            lstComponents.Clear();
            LstMaterials.Clear();
            LstMats.Clear();
            ModelType = ModelType.BUILD;

            SetToZhenDun();
            SetToDianCeng();
            SetToHuanJi();
            complete = true;

            //显示镇墩尺寸数据
            cameraDistance = 20;
            // The width line runs along z at x = length / 2 and at height radius + distanceTop
            // (1.3 with defaults).
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length / 2, diameter / 2000 + distanceTop, width / 2),
                                        new Vector3(length / 2, diameter / 2000 + distanceTop, -width / 2), new Vector3(0, 1, 0), "宽:" + width + "m");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length / 2, 0, -width / 2), new Vector3(-length / 2, 0, -width / 2),
                new Vector3(0, 0, -1), "长:" + length + "m");
            // The height line starts at the same 1.3 and runs down by depth, while its label shows
            // high.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length / 2, distanceTop + diameter / 2000, -width / 2),
          new Vector3(length / 2, distanceTop + diameter / 2000 - depth, -width / 2), new Vector3(0, 0, -1), "高:" + high + "m");

            // Position and rotation are applied last, after all parts and lines exist.
            SetToPositionRotation(new Vector3(uIPosition.x, uIPosition.y, uIPosition.z), 0);
        }

        /// <summary>
        /// On each frame after a completed Generate, the dimension lines are removed if the main
        /// camera carries a ModelCamera; otherwise a message is logged and the lines are kept.
        /// </summary>
        private void LateUpdate()
        {
            if (!complete)
            {
                return;
            }
            ModelCamera modelCamera = Camera.main.GetComponent<ModelCamera>();
            if (modelCamera == null)
            {
                Debug.Log("主摄像头未找到");
                return;
            }
            DestroyModelLine();
        }

        /// <summary>
        /// The match is exact and on the game object's name: only 池壁 or 截水墙 return true.
        /// </summary>
        public override bool CheckCombineComponents(BaseMultiComponent component)
        {
            string compName = component.gameObject.name;
            if (compName == "池壁" || compName == "截水墙")
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}
