/*
 * Builds a thrust block model from three prefab instances under this transform: the block itself,
 * a bedding layer and a replaced-foundation layer. Generate clears the lists and builds them in a
 * fixed order. SetToZhenDun sets radius and depthInport. SetToDianCeng uses them to place the
 * bedding and leaves posHuanJiY at the bedding's underside, where SetToHuanJi places the replaced
 * foundation. GenerateCost is a separate call that attaches MaterialsObj records with codes and
 * durability grades to the three components, so Generate must have run first and all three
 * materials must be assigned.
 */
using UnityEngine;
using Bim.Component;

namespace Bim.Model
{
    /// <summary>
    /// 平入斜上式镇墩模型（镇墩+垫层+换基）: the pipe comes in level and leaves rising at angle; the
    /// block (ZhenDunZGYPComponent round ZhenDun1Component) stands on a bottom stepped down by
    /// dropBottom under the level side, with the bedding and the replaced foundation below it.
    /// </summary>
    public class ZhenDun1Model : BaseModel
    {

        private string zhenDunCond;         // 镇墩
        private string dianCengCond;        // 垫层
        /// <summary>
        /// The code the materials catalogue gives for 加劲环 of type 钢.
        /// </summary>
        private string zhiTuiHuanCode;      // 止锚环编码

        #region 材质/混凝土耐久性
        /// <summary>
        /// Copied into MaterialsObj as Impervious and Freezing for the block and the bedding; the
        /// replaced foundation gets neither.
        /// </summary>
        private string zhenDunW = "W6";
        private string zhenDunF = "F200";
        private string dianCengW = "W6";
        private string dianCengF = "F200";

        #endregion

        #region 编码/规格型号
        /// <summary>
        /// Passed to the components as MaterialsObj.Code.
        /// </summary>
        private string zhenDunCode = "40251";     // 自锚式镇墩
        private string dianCengCode = "40298";    // 垫层
        private string huanJiCode = "30002";    // 混凝土
        #endregion

        // 参数
        public float diameter = 1000f;              // 管径
        public float width = 3f;                    // 镇墩宽度
        public float length = 3f;                   // 镇墩长度
        public float angle = 30f;                   // 夹角
        public float distanceBottom = 0.6f;         // 距离底部距离
        public float distanceTop = 0.8f;            // 距离上部距离
        public float depth = 2f;                    // 镇墩深度
        /// <summary>
        /// Set by SetToZhenDun to depth - dropBottom, which is 1.4 with the defaults.
        /// </summary>
        private float depthInport;

        /// <summary>
        /// Also used as length4 of both layers, so the layers step with the block's bottom.
        /// </summary>
        public float dropBottom = 0.6f;             // 掉到底部距离
        public float thickness_dianCeng = 0.1f;     // 垫层厚度
        public float edge_dianCeng = 0.1f;          // 垫层边长
        public float thickness_huanJi = 0.3f;       // 换基厚度
        public float edge_huanJi = 0.5f;            // 换基边长
        /// <summary>
        /// When false, the layer is still instantiated and registered, but with zero thickness and
        /// edge.
        /// </summary>
        public bool dianCengIsUse = true;           // 垫层使用状态
        public bool huanJiIsUse = true;             // 换基使用状态


        /// <summary>  镇墩材质  </summary>
        [Header("镇墩")]
        public Material zhenDunMat;
        /// <summary>  垫层材质  </summary>
        [Header("垫层")]
        public Material dianCengMat;
        /// <summary>  换基材质  </summary>
        [Header("换基")]
        public Material huanJiMat;

        // 构件
        public ZhenDunZGYPComponent zhenDunPrefabs;
        public ZhenDunZGYPComponent zhenDun;
        public DianCengChiQiangComponent dianCengPrefabs;
        public DianCengChiQiangComponent dianCeng;
        public DianCengChiQiangComponent huanJiPrefabs;
        public DianCengChiQiangComponent huanJi;

        private bool complete = false;
        /// <summary>
        /// Starts as the bedding's y and is then lowered by the bedding thickness to become the
        /// replaced foundation's y.
        /// </summary>
        private float posHuanJiY;

        /// <summary>
        /// Pipe radius in m, set in SetToZhenDun: 1000 mm gives 0.5.
        /// </summary>
        private float radius;

        private void SetToZhenDunCost()
        {
            MaterialsObj mObj = new MaterialsObj();
            mObj.Mat = zhenDunMat;
            // zhenDunMat must be assigned, since its name is read here.
            mObj.Name = zhenDunMat.name;
            mObj.Code = zhenDunCode;
            mObj.Freezing = zhenDunF;
            mObj.Impervious = zhenDunW;
            zhenDun.materialsObj = mObj;

            zhenDunCond = GetMatConditions(zhenDunMat.name, "");
        }

        /// <summary>  设置垫层材料信息  </summary>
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

        /// <summary>  设置换基材料信息  </summary>
        private void SetToHuanJiCost()
        {
            MaterialsObj mObj = new MaterialsObj();
            mObj.Mat = huanJiMat;
            mObj.Name = huanJiMat.name;
            mObj.Code = huanJiCode;

            // Only the code is set; the replaced foundation carries no durability grades.
            huanJi.materialsObj = mObj;
        }

        /// <summary>  设置止推环编码  </summary>
        private void SetToZhiTuiHuanCost()
        {
            zhiTuiHuanCode = CommonUtils.materialsStandardFactory.GetComponentMats("加劲环", "钢").code;
        }

        /// <summary>  生成造价信息  </summary>
        public override void GenerateCost()
        {
            // Each setter writes into a component created by Generate.
            SetToZhenDunCost();
            SetToDiBanCost();
            SetToHuanJiCost();
            SetToZhiTuiHuanCost();
        }

        /// <summary>  生成镇墩并设置参数  </summary>
        private void SetToZhenDun()
        {
            // Converts the diameter from mm to a radius in m.
            radius = diameter * 0.5f / 1000f;

            zhenDun = Instantiate(zhenDunPrefabs);
            zhenDun.transform.SetParent(transform);
            zhenDun.name = "镇墩";

            zhenDun.material = zhenDun.mat_cache = zhenDunMat;

            zhenDun.diameter = diameter;
            zhenDun.depth = depth;
            zhenDun.width = width;
            zhenDun.length = length;
            zhenDun.distanceTop = distanceTop;
            zhenDun.distanceBottom = distanceBottom;
            zhenDun.dropBottom = dropBottom;
            zhenDun.angle = angle;

            // The block is generated at the origin, and diameter is passed to it in mm.
            zhenDun.Generate(new Vector3(0, 0, 0));

            // The raised part of the block's bottom lies depth - dropBottom below the pipe's
            // bottom clearance; the bedding starts there.
            depthInport = depth - dropBottom;

            // Separate instances go to LstMaterials and LstMats.
            MaterialObject mObj = new MaterialObject();
            MaterialObject mObj1 = new MaterialObject(); //统一工程量的数据结构
            mObj.name = mObj1.name = zhenDun.name;
            mObj.mat = mObj1.mat = zhenDunMat;
            LstMaterials.Add(mObj);
            LstMats.Add(mObj1);

            lstComponents.Add(zhenDun);
        }

        /// <summary>  生成垫层并设置参数  </summary>
        private void SetToDianCeng()
        {
            float H = thickness_dianCeng;
            float e = edge_dianCeng;

            if (!dianCengIsUse)
            {
                H = 0;
                e = 0;
            }

            dianCeng = Instantiate(dianCengPrefabs);
            dianCeng.transform.SetParent(transform);
            dianCeng.name = "垫层";

            dianCeng.material = dianCeng.mat_cache = dianCengMat;

            // The outline along x is length3, length4 and length5. With the defaults (e = 0.1)
            // that is 1.5 - 0.3 + 0.1 = 1.3, then 0.6, then 1.3, summing to 3.2 = length + 2e.
            dianCeng.length1 = dianCeng.length2 = 0f;
            dianCeng.length3 = dianCeng.length5 = length / 2 - dropBottom / 2 + e;
            dianCeng.length4 = dropBottom;
            dianCeng.width = width + e * 2;
            dianCeng.thickness = H;
            dianCeng.ratioR = 1;
            // With the defaults -0.5 - 0.6 - 1.4 = -2.5.
            posHuanJiY = -radius - distanceBottom - depthInport;
            // The corner at x = z = -1.6 with the defaults makes the layer overhang the block by e
            // on every side.
            dianCeng.Generate(new Vector3(-length / 2 - e, posHuanJiY, -width / 2 - e));
            // Gives -2.6 with the defaults. When the bedding is off, H is 0 and the replaced
            // foundation starts at -2.5.
            posHuanJiY -= H;
            MaterialObject mObj = new MaterialObject();
            MaterialObject mObj1 = new MaterialObject(); //统一工程量的数据结构
            mObj.name = mObj1.name = dianCeng.name;
            mObj.mat = mObj1.mat = dianCengMat;
            LstMaterials.Add(mObj);
            LstMats.Add(mObj1);

            lstComponents.Add(dianCeng);
        }

        /// <summary>  生成换基并设置参数  </summary>
        private void SetToHuanJi()
        {
            float H = thickness_huanJi;
            float e = edge_huanJi;

            if (!huanJiIsUse)
            {
                H = 0;
                e = 0;
            }

            huanJi = Instantiate(huanJiPrefabs);
            huanJi.transform.SetParent(transform);
            huanJi.name = "换基";

            huanJi.material = huanJi.mat_cache = huanJiMat;

            huanJi.length1 = huanJi.length2 = 0f;
            // With the defaults (e = 0.5), 1.5 - 0.3 + 0.5 = 1.7 on each side of the 0.6 step, and
            // the width is 4 m.
            huanJi.length3 = huanJi.length5 = length / 2 - dropBottom / 2 + e;
            huanJi.length4 = dropBottom;
            huanJi.width = width + e * 2;
            huanJi.thickness = H;
            huanJi.ratioR = 1;
            // Uses posHuanJiY left by SetToDianCeng, so this must run after it.
            huanJi.Generate(new Vector3(-length / 2 - e, posHuanJiY, -width / 2 - e));

            MaterialObject mObj = new MaterialObject();
            MaterialObject mObj1 = new MaterialObject(); //统一工程量的数据结构
            mObj.name = mObj1.name = huanJi.name;
            mObj.mat = mObj1.mat = huanJiMat;
            LstMaterials.Add(mObj);
            LstMats.Add(mObj1);

            lstComponents.Add(huanJi);
        }

        /// <summary>  生成模型  </summary>
        /// <param name="uIPosition">模型默认在视图中的位置</param>
        public override void Generate(Vector3 uIPosition)
        {
            Init();

            complete = false;
            lstComponents.Clear();
            LstMaterials.Clear();
            LstMats.Clear();
            ModelType = ModelType.BUILD;

            // 生成模型
            SetToZhenDun();
            SetToDianCeng();
            SetToHuanJi();

            complete = true;

            cameraDistance = 20;

            // The width line runs along z at x = length / 2 and y = radius + distanceTop, which is
            // 1.3 m with the defaults.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length / 2, diameter / 2000 + distanceTop, width / 2), new Vector3(length / 2, diameter / 2000 + distanceTop, -width / 2), new Vector3(0, 1, 0), "宽:" + width + "m");
            // The length line runs along x at y = 0 on the -z face.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length / 2, 0, -width / 2), new Vector3(-length / 2, 0, -width / 2), new Vector3(0, 0, -1), "长:" + length + "m");

            SetToPositionRotation(new Vector3(uIPosition.x, uIPosition.y, uIPosition.z), 0);

        }

        void LateUpdate()
        {
            if (!complete) { return; }

            if (Camera.main.GetComponent<ModelCamera>() == null) { Debug.Log("主摄像头未找到"); return; }

            DestroyModelLine();
        }

        /// <summary>  是否允许合并构建  </summary>
        public override bool CheckCombineComponents(BaseMultiComponent component)
        {
            // Matched by GameObject name, so it returns false for the 镇墩, 垫层 and 换基 parts built
            // here.
            string name = component.gameObject.name;
            if (name == "池壁" || name == "截水墙")
            {
                return true;
            }

            return false;
        }
    }
}
