/*
 * Builds a stepped retaining wall along a polyline. Generate needs at least three route points. It
 * derives the corner radius, the offset route and a heading turned 90 degrees from the first
 * segment. SetToQuDao then stacks one prefab component per layer, and SetToJiChu adds a wider base
 * beneath them. Every component receives the same route, radius and heading, and each registers
 * two material entries plus itself in the shared lists. An elevation label is drawn and the model
 * is placed at the requested position. Once complete is set, LateUpdate calls DestroyModelLine
 * every frame while a wall layer exists and the main camera has a ModelCamera.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Bim.Model
{
    /// <summary>
    /// 挡墙(连续型)折线绘制拼装式挡墙模型
    /// </summary>
    public class LinearityDangQiangBingXiangShiModel : BaseModel
    {
        /// <summary>
        /// Multiplied by the base toe width in Generate to give radiusCorner; the Range attribute
        /// only limits the Inspector slider to 5–8.
        /// </summary>
        [Range(5, 8)]
        [Header("拐弯半径系数")]
        public float ratioRadius = 5;

        [Header("墙顶宽")]
        public float widthQiangDing = 1;

        [Header("墙层高")]
        public float highQiangCeng = 1;

        [Header("墙趾宽")]
        public float widthQiangZhi = 1;

        /// <summary>
        /// Compared with the int loop index in SetToQuDao, so a whole number gives one pass per
        /// layer, and the pass where i equals layer - 1 is the top layer.
        /// </summary>
        [Header("层数")]
        public float layer = 3;

        [Header("基础高")]
        public float highJiChu = 0.5f;

        [Header("基础趾宽")]
        public float widthJiChuZhi = 0.5f;

        [Header("scaleX")]
        public bool scaleX = true;

        public float chuShuiLiang;//出水量
        public float diJiYingLi;//地基应力
        public float lineShuiMian;//水面线
        public float lineQiangJiao;//墙脚线
        public float chaoGao;//超高
        public float radiusCorner;

        [Header("墙体")]
        public Material mat1;

        [Header("基础")]
        public Material mat2;

        public string code1;
        public string code2;

        /// <summary>
        /// Heading in degrees, 90 plus the angle of the first route segment; every component gets
        /// it, and the elevation label offset uses it.
        /// </summary>
        private float angleLine;
        private float widthJiChu;
        private bool complete = false;
        /// <summary>
        /// The one prefab cloned for every layer and for the base.
        /// </summary>
        public Bim.Component.TiMianLinearityComponent TiMianLinearityPrefabs;

        /// <summary>
        /// Holds the most recently built layer, which is the top one after SetToQuDao; LateUpdate
        /// only checks it for null.
        /// </summary>
        public Bim.Component.TiMianLinearityComponent qiangTi;

        /// <summary>
        /// Offset route produced in Generate by CommonUtils.OffsetLstV3Position and assigned
        /// unchanged to every component.
        /// </summary>
        List<List<Vector3>> lstThreePositions;//折线路由

        //绘制墙体
        private void SetToQuDao()
        {
            for (int i = 0; i < layer; i++)
            {
                qiangTi = Instantiate(TiMianLinearityPrefabs);
                qiangTi.transform.SetParent(transform);
                qiangTi.name = "墙体";
                qiangTi.material = qiangTi.mat_cache = mat1;
                qiangTi.materialCode = code1;

                // Only the top layer gets widthDing and the top-width label set; every lower layer
                // gets the toe label set instead.
                if (i == (layer - 1))
                {
                    qiangTi.lineNames = "层高h,,顶宽l1,,,,,";
                    qiangTi.widthDing = widthQiangDing;
                }
                else
                {
                    qiangTi.lineNames = "层高h,,,,,,,趾宽l2";
                }


                qiangTi.widthHouZhi = widthQiangZhi;

                qiangTi.lstThreePositions = lstThreePositions;
                qiangTi.radiusCorner = radiusCorner;
                qiangTi.high = highQiangCeng;

                // Each lower layer is one toe width wider: with the defaults (top 1, toe 1, three
                // layers), lengths are 3, 2 and 1 for i = 0, 1, 2, so the bottom layer is widest.
                qiangTi.length = widthQiangDing + widthQiangZhi * (layer - 1 - i);
                qiangTi.angleLine = angleLine;
                qiangTi.scaleX = scaleX;
                // Layers stack at multiples of the layer height; each component is one layer
                // height tall.
                qiangTi.Generate(new Vector3(0, highQiangCeng * i, 0));

                // Two separate MaterialObject instances carry the same name and material, so
                // LstMaterials and LstMats never hold the same object.
                MaterialObject materialObject = new MaterialObject();
                MaterialObject materialObject2 = new MaterialObject();
                materialObject.name = materialObject2.name = qiangTi.name;
                materialObject.mat = materialObject2.mat = mat1;
                LstMaterials.Add(materialObject);
                LstMats.Add(materialObject2);
                lstComponents.Add(qiangTi);
            }
        }


        //绘制基础
        private void SetToJiChu()
        {
            Bim.Component.TiMianLinearityComponent jiChu = Instantiate(TiMianLinearityPrefabs);
            jiChu.transform.SetParent(transform);
            // The base spans the bottom layer plus its own toe: 1 + 1 × 2 + 0.5 = 3.5 with the
            // defaults. It is kept in a field because Generate reuses it for the elevation label.
            widthJiChu = widthQiangDing + widthQiangZhi * (layer - 1) + widthJiChuZhi;
            jiChu.name = "基础";
            jiChu.material = jiChu.mat_cache = mat2;
            jiChu.materialCode = code2;

            jiChu.lineNames = "高h,,,,,,,趾宽l";
            jiChu.lstThreePositions = lstThreePositions;
            jiChu.radiusCorner = radiusCorner;
            jiChu.high = highJiChu;
            jiChu.length = widthJiChu;
            jiChu.angleLine = angleLine;
            jiChu.scaleX = scaleX;
            jiChu.widthHouZhi = widthJiChuZhi;
            // Offset down by the base height, y = -0.5 with the defaults, while the first wall
            // layer starts at y = 0.
            jiChu.Generate(new Vector3(0, -highJiChu, 0));
            MaterialObject materialObject = new MaterialObject();
            MaterialObject materialObject2 = new MaterialObject();
            materialObject.name = materialObject2.name = jiChu.name;
            materialObject.mat = materialObject2.mat = mat2;
            LstMaterials.Add(materialObject);
            LstMats.Add(materialObject2);
            lstComponents.Add(jiChu);

        }

        public override void Generate(Vector3 uIPosition)
        {
            // Fewer than three route points returns before Init, so the lists are not cleared and
            // nothing is rebuilt.
            if (lstPositions.Count < 3)
            {
                return;
            }
            Init();
            complete = false;
            lstComponents.Clear();
            LstMaterials.Clear();
            LstMats.Clear();
            ModelType = ModelType.LINEARITY;
            // 0.5 × 5 = 2.5 with the defaults.
            radiusCorner = widthJiChuZhi * ratioRadius;
            lstThreePositions = CommonUtils.OffsetLstV3Position(lstPositions, true);
            angleLine = CommonUtils.GetLineAngle(lstPositions[0], lstPositions[1]);
            angleLine = 90 + angleLine;

            // Walls are built before the base, so qiangTi ends as the top layer, and the lists run
            // from the bottom layer to the top layer, then the base.
            SetToQuDao();
            SetToJiChu();
            complete = true;

            //绘制标高
            cameraDistance = 30;
            float cosResult = Mathf.Cos(angleLine * CommonUtils.DEGREE);
            float sinResult = Mathf.Sin(angleLine * CommonUtils.DEGREE);
            // The label starts widthJiChu back along the heading and rises 1.5 times the total
            // wall height: 1 × 3 × 1.5 = 4.5 with the defaults.
            CreateLineObject(DrawlineStyleEnum.altitudeLine, new Vector3(-widthJiChu * cosResult, 0, -widthJiChu * sinResult), new Vector3(0, highQiangCeng * layer * 1.5f, 0), new Vector3(0, 0, 0), "▽" + designElevation.ToString(), null);
            SetToPositionRotation(uIPosition, 0);
        }


        /// <summary>
        /// Does nothing until a Generate run has finished; after that, with a ModelCamera on the
        /// main camera, it calls DestroyModelLine on every frame.
        /// </summary>
        private void LateUpdate()
        {
            if (complete == false)
            {
                return;
            }
            if (qiangTi == null)
            {
                return;
            }

            if (Camera.main.GetComponent<ModelCamera>() == null)
            {
                Debug.Log("主摄像头未找到");
                return;
            }

            DestroyModelLine();
        }
    }
}
