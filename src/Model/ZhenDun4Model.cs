/*
 * Builds a model from a main block and two layers beneath it, dianCeng and huanJi, each
 * instantiated from a prefab as a child of this object. Both layers are always created, and
 * turning one off only sets its thickness and edge to zero. So once Generate has run, GenerateCost
 * can write to all three parts without null checks. SetToZhenDun sets radius and high;
 * SetToDianCeng turns radius into posHuanJiY and lowers it by its own thickness; SetToHuanJi is
 * placed at the result. Generate then draws width, length and height lines, and LateUpdate removes
 * them once the build is complete.
 */
using UnityEngine;
using Bim.Component;
using Vectrosity;
using LitJson;

namespace Bim.Model
{
    public class ZhenDun4Model : BaseModel
    {
        //材料
        private string zhenDunW = "W6";
        /// <summary>
        /// The W and F values become the Impervious and Freezing entries of the main block and
        /// dianCeng cost records.
        /// </summary>
        private string zhenDunF = "F200";
        private string dianCengW = "W6";
        private string dianCengF = "F200";
        private string zhenDunCode = "40251";
        private string dianCengCode = "40298";
        private string huanJiCode = "30002";
        public string kaiWai3JiCode = "10087";
        public string huiTianHangShiCode = "10891";
        public string yuanJiHangShiCode = "10885*3";
        private string jinAnZhiZuoCode = "40358";
        /// <summary>
        /// Null until GenerateCost has run; each is filled from GetMatConditions by material name.
        /// </summary>
        private string zhenDunCond;
        private string dianCengCond;
        private string zhiTuiHuanCode;

        //成本计算
        public float volume_kaiWai3Ji;
        public float volume_huiTianHangShi;
        public float volume_yuanJiHangShi;
        private float weight_zhiTuiHuan;
        private float weight_jinAn;

		//组件生成
        public float diameter = 1000;
        /// <summary>
        /// diameter is divided by 1000 when combined with these sizes, so the default 1000 gives a
        /// radius of 0.5.
        /// </summary>
        public float width = 3;
        public float length = 3;

        public float distanceBottom = 0.6f;
        public float distanceTop = 0.8f;
        public float depth = 2;
        /// <summary>
        /// This is the width of the middle section of both layers along length; what remains of
        /// length is split evenly between the two outer sections.
        /// </summary>
        public float drop = 0.6f;
        public float thickness_huanJi = 0.6f;
        public float edge_huanJi = 0.5f;
        public float thickness_dianCeng = 0.1f;
        public float edge_dianCeng = 0.1f;
        /// <summary>
        /// Turning either flag off keeps the layer object but gives it zero thickness and zero
        /// edge.
        /// </summary>
        public bool dianCengIsUse = true;
        public bool huanJiIsUse = true;

        /// <summary>
        /// high is diameter / 1000 + distanceTop + distanceBottom + depth, 4.4 with defaults, and
        /// only the height label reads it.
        /// </summary>
        private float high;
        private float radius;
        //材质
        [HeaderAttribute("镇墩")]
        public Material zhenDunMat;
        [HeaderAttribute("垫层")]
        public Material dianCengMat;
        [HeaderAttribute("换基")]
        public Material huanJiMat;

        private int touMingId;
        private bool matIsChangeFlag = false;

        public ZhenDunPXJCLCComponent zhenDunPrefabs;
        public ZhenDunPXJCLCComponent zhenDun;

        public DianCengChiQiangComponent dianCengPrefabs;
        public DianCengChiQiangComponent dianCeng;

        public DianCengChiQiangComponent huanJiPrefabs;
        public DianCengChiQiangComponent huanJi;

        /// <summary>
        /// Set false at the start of Generate and true once all parts exist; LateUpdate does
        /// nothing while it is false.
        /// </summary>
        private bool complete = false;
        /// <summary>
        /// Written by SetToDianCeng and read by SetToHuanJi, so SetToDianCeng must run first.
        /// </summary>
        private float posHuanJiY;

        #region 成本计算
        private void SetToZhenDunCost()
        {
            MaterialsObj mObj = new MaterialsObj();
            mObj.Mat = zhenDunMat;
            mObj.Name = zhenDunMat.name;
            mObj.Code = zhenDunCode;
            mObj.Freezing = zhenDunF;
            mObj.Impervious = zhenDunW;
            // The record is attached to the live zhenDun, so Generate must have created it first.
            zhenDun.materialsObj = mObj;

            zhenDunCond = GetMatConditions(zhenDunMat.name,"");
        }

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
            // Generate always instantiates huanJi, so after Generate this assignment has a target
            // even when the layer is turned off.
            huanJi.materialsObj = mObj;
        }

        private void SetToZhiTuiHuanCost()
        {
            // This is the outer radius of a ring 15% of the diameter wide: 0.15 + 0.5 = 0.65 for
            // diameter 1000, giving an area term of PI * (0.4225 - 0.25) * 0.01, about 0.00542.
            float r = (diameter * 0.15f) / 1000 + radius;
            float s = Mathf.PI * (r * r - radius * radius) * 0.01f;
            weight_zhiTuiHuan = s * CommonUtils.metalDensity * 5;

            zhiTuiHuanCode = CommonUtils.materialsStandardFactory.GetComponentMats("加劲环", "钢").code;
        }

        /// <summary>
        /// Generate instantiates all three parts, so after it every write here has a target.
        /// </summary>
        public override void GenerateCost()
        {
            SetToZhenDunCost();
            SetToDiBanCost();
            SetToHuanJiCost();
            SetToZhiTuiHuanCost();
        }
        #endregion

        #region 创建组件
        private void SetToZhenDun()
        {
            // Both values are set before the layers are built, since SetToDianCeng reads radius.
            high = diameter / 1000 + distanceTop + distanceBottom + depth;
            radius = diameter / 2000;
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
			zhenDun.drop = drop;

			//生成实体
			zhenDun.Generate(new Vector3(0, 0, 0));

			// The main block was generated at the model origin. Separate MaterialObject instances
			// with the same name and material give each list its own entry.
			MaterialObject mOjb = new MaterialObject();
			MaterialObject mOjb2 = new MaterialObject();
			mOjb.name = mOjb2.name = zhenDun.name;
			mOjb.mat = mOjb2.mat = zhenDunMat;
			LstMaterials.Add(mOjb);
			LstMats.Add(mOjb2);

			lstComponents.Add(zhenDun);
        }

        private void SetToDianCeng()
        {
            float thickness = thickness_dianCeng;
            float dianCengEdge = edge_dianCeng;
            if (!dianCengIsUse)
            {
                // A turned-off layer is still built with zero thickness and no edge, so dianCeng
                // exists after this method either way.
                thickness = 0;
                dianCengEdge = 0;
            }
            dianCeng = Instantiate(dianCengPrefabs);
            dianCeng.transform.SetParent(transform);
            dianCeng.name = "垫层";
            dianCeng.material = dianCeng.mat_cache = dianCengMat;
            dianCeng.length1 = dianCeng.length2 = 0;
            // Each outer section gets half of what drop leaves plus the edge: (1.5 - 0.3) + 0.1 =
            // 1.3, and 1.3 + 0.6 + 1.3 = 3.2 equals length plus both edges.
            dianCeng.length3 = dianCeng.length5 = (length / 2 - drop / 2) + dianCengEdge;
            dianCeng.length4 = drop;
            dianCeng.width = width + dianCengEdge * 2;
            dianCeng.thickness = thickness;
            dianCeng.ratioR = 1;
            // The starting height below the pipe is -0.5 - 0.6 - 2 = -3.1 with defaults, and
            // dianCeng is generated there before the value is lowered.
            posHuanJiY = -radius - distanceBottom - depth;
            dianCeng.Generate(new Vector3(-length / 2 - dianCengEdge, posHuanJiY, -width / 2 - dianCengEdge));
            // huanJi is then placed lower by the dianCeng thickness: -3.1 - 0.1 = -3.2, or
            // unchanged when the layer is off.
            posHuanJiY -= thickness;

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
            float thickness = thickness_huanJi;
            float huanJiEdge = edge_huanJi;
            if (!huanJiIsUse)
            {
                thickness = 0;
                huanJiEdge = 0;
            }
            huanJi = Instantiate(huanJiPrefabs);
            huanJi.transform.SetParent(transform);
            huanJi.name = "换基";
            huanJi.material = huanJi.mat_cache = huanJiMat;  
            huanJi.length1 = huanJi.length2 = 0;
            // With an edge of 0.5: (1.5 - 0.3) + 0.5 = 1.7, so the sections total 1.7 + 0.6 + 1.7
            // = 4.0, and the width is 3 + 1 = 4.
            huanJi.length3 = huanJi.length5 = (length / 2 - drop / 2) + huanJiEdge;
            huanJi.length4 = drop;
            huanJi.width = width + huanJiEdge * 2;
            huanJi.thickness = thickness;
            huanJi.ratioR = 1;
            // The origin is moved back by the edge on x and z, so the widened footprint stays
            // centred under the block.
            huanJi.Generate(new Vector3(-length / 2 - huanJiEdge, posHuanJiY, -width / 2 - huanJiEdge));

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
            // radius + distanceTop is 1.3 with defaults; the height line starts there and runs
            // down by depth, while its label shows high.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length / 2, radius + distanceTop, width / 2),
                                        new Vector3(length / 2, radius + distanceTop, -width / 2), new Vector3(0, 1, 0), "宽:" + width + "m");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length / 2, 0, -width / 2), new Vector3(-length / 2, 0, -width / 2),
                new Vector3(0, 0, -1), "长:" + length + "m");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length / 2, distanceTop + radius, -width / 2),
          new Vector3(length / 2, distanceTop + radius - depth, -width / 2), new Vector3(0, 0, -1), "高:" + high + "m");

            SetToPositionRotation(new Vector3(uIPosition.x, uIPosition.y, uIPosition.z), 0);
        }

        private void LateUpdate()
        {
            if (!complete)
            {
                return;
            }
            // On each frame after a completed Generate, the dimension lines are removed if the
            // main camera carries a ModelCamera; otherwise a message is logged.
            ModelCamera modelCamera = Camera.main.GetComponent<ModelCamera>();
            if (modelCamera == null)
            {
                Debug.Log("主摄像头未找到");
                return;
            }
            DestroyModelLine();
        }

        public override bool CheckCombineComponents(BaseMultiComponent component)
        {
            // The match is exact and on the game object's name: only 池壁 or 截水墙 return true.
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
