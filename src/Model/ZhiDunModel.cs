/*
 * Builds a model from a main block made from zhiDunPrefabs, with two box layers, dianCeng and
 * huanJi, stacked beneath it, all instantiated as children of this object. SetToZhiDun works out
 * radius, hr and high from the diameter, angle, slope ratio and depths. SetToDianCeng turns these
 * into posHuanJiY, and SetToHuanJi sits its own thickness below that. Both layers are always
 * created, with zero thickness and edge when turned off, so GenerateCost can attach records to all
 * three parts after Generate. Generate also draws width and length lines, which LateUpdate removes
 * once the build is complete.
 */
using System;
using UnityEngine;
using Bim.Component;
using Vectrosity;
using LitJson;

namespace Bim.Model
{
    public class ZhiDunModel : BaseModel
    {
        #region 属性
        //材料
        private string zhiDunW = "W6";
        /// <summary>
        /// The W and F values become the Impervious and Freezing entries of the main block and
        /// dianCeng cost records.
        /// </summary>
        private string zhiDunF = "F200";
        private string dianCengW = "W6";
        private string dianCengF = "F200";

        private string zhiDunCode = "40251";
        private string dianCengCode = "40298";
        private string huanJiCode = "30002";
        public string kaiWai3JiCode = "10087";
        public string huiTianHangShiCode = "10891";
        public string yuanJiHangShiCode = "10885*3";
        private string jinAnZhiZuoCode = "40358";

        /// <summary>
        /// Null until GenerateCost has run; each is filled from GetMatConditions by material name.
        /// </summary>
        private string zhiDunCond;
        private string dianCengCond;

        //成本计算
        public float volume_kaiWai3Ji;
        public float volume_huiTianHangShi;
        public float volume_yuanJiHangShi;
        private float weight_jinAn;

        //组件生成
        [HeaderAttribute("管径")]
        [Range(0, 10000)]
        public float diameter = 1000;
        /// <summary>
        /// The Range attributes limit the Inspector sliders to 0 to 255 for these sizes, while
        /// diameter allows up to 10000 and is divided by 2000 to get radius, 0.5 for the default.
        /// </summary>
        [HeaderAttribute("宽度")]
        [Range(0, 255)]
        public float width = 3;
        [HeaderAttribute("长度")]
        [Range(0, 255)]
        public float length = 3;
        /// <summary>
        /// A ratio of 0 means no slope term; any other value adds length / 2 / ratio to the height,
        /// which is 0.75 for length 3 and ratio 2.
        /// </summary>
        [HeaderAttribute("坡比")]
        [Range(0, 255)]
        public float ratio = 0;
        [HeaderAttribute("埋深")]
        [Range(0, 255)]
        public float depth = 1;
        [HeaderAttribute("管距")]
        [Range(0, 255)]
        public float distance_bottom = 0.6f;
        /// <summary>
        /// The angle is in degrees: hr = radius * cos(angle / 2), so the default 120 gives cos 60
        /// degrees = 0.5 and hr = 0.25.
        /// </summary>
        [HeaderAttribute("拱角")]
        [Range(0, 255)]
        public float angle = 120;
        [HeaderAttribute("垫层高")]
        [Range(0, 255)]
        public float thickness_dianCeng = 0.3f;
        [HeaderAttribute("换基高")]
        [Range(0, 255)]
        public float thickness_huanJi = 0.3f;
        [HeaderAttribute("垫层延边")]
        [Range(0, 255)]
        public float edge_dianCeng = 0.1f;
        [HeaderAttribute("换基延边")]
        [Range(0, 255)]
        public float edge_huanJi = 0.3f;
        private float radius;
        private float high;
        /// <summary>
        /// hr is set in SetToZhiDun and also moves posHuanJiY down in SetToDianCeng.
        /// </summary>
        private float hr;
        /// <summary>
        /// Turning either flag off keeps the layer object but gives it zero thickness and zero
        /// edge.
        /// </summary>
        public bool dianCengIsUse = true;
        public bool huanJiIsUse = true;
        /// <summary>
        /// Written by SetToDianCeng and read by SetToHuanJi, so SetToDianCeng must run first.
        /// </summary>
        private float posHuanJiY;

        //材质
        [HeaderAttribute("支墩")]
        public Material zhiDunMat;
        [HeaderAttribute("垫层")]
        public Material dianCengMat;
        [HeaderAttribute("换基")]
        public Material huanJiMat;

        private int touMingId;
        private bool matIsChangeFlag = false;

        public ZhiDunComponent zhiDunPrefabs;
        public ZhiDunComponent zhiDun;

        public LiFangTiComponent dianCengPrefabs;
        public LiFangTiComponent dianCeng;

        public LiFangTiComponent huanJiPrefabs;
        public LiFangTiComponent huanJi;

        /// <summary>
        /// Set false at the start of Generate and true once all parts exist; LateUpdate does
        /// nothing while it is false.
        /// </summary>
        private bool complete = false;
        #endregion

        #region 成本计算
        private void SetToZhenDunCost()
        {
            MaterialsObj mObj = new MaterialsObj();
            mObj.Mat = zhiDunMat;
            mObj.Name = zhiDunMat.name;
            mObj.Code = zhiDunCode;
            mObj.Freezing = zhiDunF;
            mObj.Impervious = zhiDunW;
            // The record is attached to the live zhiDun, so Generate must have created it first.
            zhiDun.materialsObj = mObj;

            zhiDunCond = GetMatConditions(zhiDunMat.name, "");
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

        /// <summary>
        /// Generate instantiates all three parts, so after it every write here has a target.
        /// </summary>
        public override void GenerateCost()
        {
            SetToZhenDunCost();
            SetToDiBanCost();
            SetToHuanJiCost();
        }
        #endregion

        #region 创建组件
        private void SetToZhiDun()
        {
            radius = diameter / 2000;
            // angle / 2 is converted from degrees to radians before the cosine is taken.
            hr = radius * Mathf.Cos(angle / 2 * Mathf.PI / 180);

            zhiDun = Instantiate(zhiDunPrefabs);
            zhiDun.transform.SetParent(transform);
            zhiDun.name = "支墩";
            zhiDun.material = zhiDun.mat_cache = zhiDunMat;  //设置材质
          
            //设置尺寸等
            zhiDun.diameter = diameter;
            zhiDun.angle = angle;
            float h = 0;
            // The division is skipped when ratio is 0, which leaves h at 0.
            if (ratio != 0)
            {
                h = length / 2 / ratio;
            }
            // With defaults, high = 1 + 0.6 + 0 + (0.5 - 0.25) = 1.85, and it is passed to the
            // component as its height.
            high = depth + distance_bottom + h + (radius - hr);
            zhiDun.high = high;
            zhiDun.width = width;
            zhiDun.length = length;
            zhiDun.ratio = ratio;

            //生成实体
            zhiDun.Generate(new Vector3(0, 0, 0));

            // The main block was generated at the model origin. Separate MaterialObject instances
            // with the same name and material give each list its own entry.
            MaterialObject mOjb = new MaterialObject();
            MaterialObject mOjb2 = new MaterialObject();
            mOjb.name = mOjb2.name = zhiDun.name;
            mOjb.mat = mOjb2.mat = zhiDunMat;
            LstMaterials.Add(mOjb);
            LstMats.Add(mOjb2);

            lstComponents.Add(zhiDun);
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
            // The box footprint grows by the edge on each side: 3.2 by 3.2 with defaults.
            dianCeng.length = length + dianCengEdge * 2;
            dianCeng.width = width + dianCengEdge * 2;
            dianCeng.high = thickness;
            // The layer sits below the block by hr plus high plus its own thickness: -0.25 - 1.85
            // - 0.3 = -2.4 with defaults.
            posHuanJiY = -hr - high - thickness;
            // The origin is moved back by the edge on x and z, so the widened box stays centred
            // under the block.
            dianCeng.Generate(new Vector3(-length / 2 - dianCengEdge, posHuanJiY, -width / 2 - dianCengEdge));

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

            //设置尺寸等
            huanJi.length = length + huanJiEdge * 2;
            huanJi.width = width + huanJiEdge * 2;
            // huanJi is generated its own thickness below posHuanJiY: -2.4 - 0.3 = -2.7, with a
            // 3.6 by 3.6 footprint from the default edge of 0.3.
            huanJi.high = thickness;

            //生成实体
            huanJi.Generate(new Vector3(-length / 2 - huanJiEdge, posHuanJiY - thickness, -width / 2 - huanJiEdge));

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
            SetToZhiDun();
            SetToDianCeng();
            SetToHuanJi();
            complete = true;

            //显示支墩尺寸数据
            cameraDistance = 20;
            // Only width and length lines are drawn; the width line runs along z at x = length / 2
            // and at height radius.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length / 2, radius, width / 2),
                                        new Vector3(length / 2, radius, -width / 2), new Vector3(0, 1, 0), "宽:" + width + "m");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length / 2, 0, -width / 2), new Vector3(-length / 2, 0, -width / 2),
                new Vector3(0, 0, -1), "长:" + length + "m");

            SetToPositionRotation(new Vector3(uIPosition.x, uIPosition.y, uIPosition.z), 0);
        }

        /// <summary>
        /// On each frame after a completed Generate, the dimension lines are removed if the main
        /// camera carries a ModelCamera; otherwise a message is logged.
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
