/*
 * Builds a retaining wall with a lower platform along a polyline from four prefab pieces:
 * platform, upper wall, sloped base and coping. Generate rejects routes of fewer than three
 * points, and an upper wall height or top width that is not positive. It then derives the upper
 * wall bottom width, platform bottom width and base width from the slope ratios before any piece
 * is built. SetToQuDao creates the platform and upper wall, SetToJiChu the base and SetToYaDing
 * the coping. Each clones one prefab and receives the shared route, corner radius and heading. If
 * lstPositionsLine has entries, Generate adds a text marker at each segment start after the first
 * and at the route end. It then draws the elevation label and positions the model. LateUpdate
 * calls DestroyModelLine each frame once ready.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Bim.Model
{
    /// <summary>
    /// 折线挡墙(连续型)绘制衡重式
    /// </summary>
    public class LinearityDangQiangHengZhongShiModel :BaseModel
    {
        [Range(5, 8)]
        [Header("拐弯半径系数")]
        public float ratioRadius = 5;

        [Header("压顶高")]
        public float highYaDing = 0.3f;

        [Header("墙顶宽")]
        public float widthQiangDing = 1;

        [Header("台顶宽")]
        public float widthTaiDing = 1;

        [Header("上墙高")]
        public float highQiang = 2f;

        [Header("台高")]
        public float highTai = 1;

        /// <summary>
        /// Water-side slope. It widens both the upper wall and platform bottoms, and shifts the
        /// upper wall and coping sideways.
        /// </summary>
        [Header("迎水坡比")]
        public float ratioYingShui = 0.2f;

        [Header("墙背水坡比")]
        public float ratioBeiShuiQiang = 0.2f;

        [Header("台背水坡比")]
        public float ratioBeiShuiTai = 0.2f;

        [Header("基础前趾宽")]
        public float widthQianZhi = 1;

        [Header("基础后趾宽")]
        public float widthHouZhi = 1;

        /// <summary>
        /// Base slope. The base height is widthJiChu divided by this value, and zero leaves that
        /// height at 0.
        /// </summary>
        [Header("基础坡比")]
        public float ratioJiChu = 0.5f;

        [Header("基础高")]
        public float highJiChu = 0.5f;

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
        [Header("压顶")]
        public Material mat3;
        public string code1;
        public string code2;
        public string code3;
        private bool complete = false;
        public Bim.Component.TiMianLinearityComponent TiMianLinearityPrefabs;

        /// <summary>
        /// After SetToQuDao this holds the upper wall, the second of its two pieces.
        /// </summary>
        public Bim.Component.TiMianLinearityComponent qiangTi;

        List<List<Vector3>> lstThreePositions;//折线路由
        /// <summary>
        /// Upper wall bottom width: 1 + 2 × (0.2 + 0.2) = 1.8 with the defaults. radiusCorner is
        /// derived from it.
        /// </summary>
        private float widthQiangDi;//墙底宽
        /// <summary>
        /// Platform bottom plus both toes: 1 + 1 + 1 = 3 with the defaults. A value of zero or less
        /// skips the base.
        /// </summary>
        private float widthJiChu;//基础宽
        /// <summary>
        /// widthTaiDing + highTai × (ratioYingShui - ratioBeiShuiTai). Equal slopes of 0.2 leave it
        /// at the top width, 1.
        /// </summary>
        private float widthTaiDi;//台底宽
        private float angleLine;

        //绘制压顶
        private void SetToYaDing()
        {
            Bim.Component.TiMianLinearityComponent yaDing = Instantiate(TiMianLinearityPrefabs);
            yaDing.transform.SetParent(transform);

            yaDing.name = "压顶";
            yaDing.material = yaDing.mat_cache = mat3;
            yaDing.materialCode = code1;
            yaDing.lineNames = "高h,,,,,,,";
            yaDing.lstThreePositions = lstThreePositions;
            yaDing.radiusCorner = radiusCorner;
            yaDing.high = highYaDing;
            yaDing.length = widthQiangDing;
            yaDing.scaleX = scaleX;
            // Shifted by the water-side slope over the full height below it: (2 + 1) × 0.2 = 0.6,
            // and placed at y = 3 with the defaults.
            yaDing.offsetX = (highQiang + highTai) * ratioYingShui;
            yaDing.angleLine = angleLine;
            yaDing.Generate(new Vector3(0, highQiang + highTai, 0));
            MaterialObject materialObject = new MaterialObject();
            MaterialObject materialObject2 = new MaterialObject();
            materialObject.name = materialObject2.name = yaDing.name;
            materialObject.mat = materialObject2.mat = mat3;
            LstMaterials.Add(materialObject);
            LstMats.Add(materialObject2);
            lstComponents.Add(yaDing);
        }

        //绘制墙体
        private void SetToQuDao()
        {

            // Pass 0 builds the platform from y = 0, and pass 1 builds the upper wall at y =
            // highTai. Both get the negated water-side slope on the left.
            for (int i = 0; i < 2; i++)
            {
                qiangTi = Instantiate(TiMianLinearityPrefabs);
                qiangTi.transform.SetParent(transform);
                qiangTi.name = "墙体";
                qiangTi.material = qiangTi.mat_cache = mat1;
                qiangTi.materialCode = code1;
                qiangTi.lstThreePositions = lstThreePositions;
                qiangTi.radiusCorner = radiusCorner;
                qiangTi.ratioLeft = -ratioYingShui;
                qiangTi.scaleX = scaleX;
                qiangTi.angleLine = angleLine;
                if (i == 0)
                {
                    qiangTi.lineNames = "台高h2,,台顶宽l2,,,背水坡比i2,,";
                    qiangTi.ratioRight = ratioBeiShuiTai;
                    qiangTi.length = widthTaiDi;
                    qiangTi.high = highTai;
                    qiangTi.offsetX = 0;
                    qiangTi.widthDing = widthTaiDing;
                    qiangTi.Generate(new Vector3(0, 0, 0));
                }
                else
                {
                    qiangTi.lineNames = "墙高h1,,墙顶宽l1,,迎水坡比i1,背水坡比i2,,";
                    // The back slope is negated for the upper wall but passed unchanged for the
                    // platform.
                    qiangTi.ratioRight = -ratioBeiShuiQiang;
                    qiangTi.length = widthQiangDi;
                    qiangTi.high = highQiang;
                    // Offset so the upper wall follows the water-side slope up the platform
                    // height: 0.2 × 1 = 0.2 with the defaults.
                    qiangTi.offsetX = ratioYingShui * highTai;
                    qiangTi.widthDing = widthQiangDing;
                    qiangTi.Generate(new Vector3(0, highTai, 0));
                }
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

            if (widthJiChu <= 0 || highJiChu <= 0)
            {
                //不绘制
                return;
            }
            Bim.Component.TiMianLinearityComponent jiChu = Instantiate(TiMianLinearityPrefabs);
            jiChu.transform.SetParent(transform);

            jiChu.name = "基础";
            jiChu.material = jiChu.mat_cache = mat2;
            jiChu.materialCode = code2;

            jiChu.lineNames = ",高h,,,坡比i,,前趾宽l1,后趾宽l2";
            jiChu.lstThreePositions = lstThreePositions;
            jiChu.radiusCorner = radiusCorner;
            jiChu.highU = highJiChu;
            // The height is the slope-derived depth: 3 / 0.5 = 6 with the defaults. A zero ratio
            // keeps it 0, so there is no division by zero.
            jiChu.high = 0;
            if (ratioJiChu != 0)
            {
                jiChu.high = widthJiChu / ratioJiChu;
            }
            jiChu.length = 0;
            jiChu.scaleX = scaleX;
            // 3 - 1 = 2 with the defaults; length is 0, so the size comes from the height and
            // ratioLeft.
            jiChu.offsetX = widthJiChu - widthHouZhi;
            jiChu.ratioLeft = ratioJiChu;
            jiChu.angleLine = angleLine;
            jiChu.widthQianZhi = widthQianZhi;
            jiChu.widthHouZhi = widthHouZhi;
            // Placed at y = -0.5 - 6 = -6.5 with the defaults, or at -0.5 when ratioJiChu is 0.
            jiChu.Generate(new Vector3(0, -highJiChu - jiChu.high, 0));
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
            // Any failing check returns before Init, so nothing is cleared or rebuilt.
            if (lstPositions.Count < 3 || highQiang <= 0 || widthQiangDing <= 0)
            {
                //不绘制
                return;
            }
            Init();
            complete = false;
            lstComponents.Clear();
            LstMaterials.Clear();
            LstMats.Clear();
            ModelType = ModelType.LINEARITY;
            // These widths must be set before the builders run, since SetToQuDao and SetToJiChu
            // read them.
            widthQiangDi = widthQiangDing + highQiang * (ratioYingShui + ratioBeiShuiQiang);
            widthTaiDi = widthTaiDing + highTai * (ratioYingShui - ratioBeiShuiTai);
            widthJiChu = widthTaiDi + widthQianZhi + widthHouZhi;
            radiusCorner = widthQiangDi * ratioRadius;
            lstThreePositions = CommonUtils.OffsetLstV3Position(lstPositions, true);
            angleLine = CommonUtils.GetLineAngle(lstPositions[0], lstPositions[1]);
            angleLine = 90 + angleLine;
            // Walls first, then base, then coping, so the lists end up as platform, upper wall,
            // base, coping.
            SetToQuDao();
            SetToJiChu();
            SetToYaDing();
            complete = true;
            cameraDistance = 30;

            //绘制标高(实线标高)
            float cosResult = Mathf.Cos(angleLine * CommonUtils.DEGREE);
            // The cosine and sine feed the elevation label drawn after the markers. It starts
            // widthJiChu back along the heading and rises highYaDing + 1.5 × highQiang = 3.3 with
            // the defaults.
            float sinResult = Mathf.Sin(angleLine * CommonUtils.DEGREE);
            Vector3 lineLast = lstThreePositions[0][0];
            // Markers read lstPositionsLine[i] for i from 1 up to lstThreePositions.Count, so the
            // list needs at least Count + 1 entries; entry 0 is never read.
            if (lstPositionsLine.Count != 0)
            {
                for (int i = 1; i < (lstThreePositions.Count + 1); i++)
                {
                    string txt = lstPositionsLine[i].ToString();
                    // Passes before the last mark the start of segment i, and the last pass marks
                    // the end of the final segment. A three-segment route gets markers at the
                    // start of segment 1, the start of segment 2 and the route end.
                    if (i < lstThreePositions.Count)
                    {
                        lineLast = lstThreePositions[i][0];
                    }
                    else if (i == lstThreePositions.Count)
                    {
                        lineLast = lstThreePositions[lstThreePositions.Count - 1][1];
                    }
                    // Each marker runs from 0.3 + 3 = 3.3 above the route point up to 0.3 + 3 ×
                    // 1.2 = 3.9 with the defaults.
                    CreateLineObject(DrawlineStyleEnum.positionPot, new Vector3(lineLast.x, lineLast.y + highYaDing + (highQiang + highTai), lineLast.z), new Vector3(lineLast.x, lineLast.y + highYaDing + (highQiang + highTai) * 1.2f, lineLast.z), lineLast, txt, null);
                }
            }

            //高度
            CreateLineObject(DrawlineStyleEnum.altitudeLine, new Vector3(-widthJiChu * cosResult, 0, -widthJiChu * sinResult), new Vector3(0, highYaDing + highQiang * 1.5f, 0), new Vector3(0, 0, 0), "▽" + designElevation.ToString(), null);
            SetToPositionRotation(uIPosition, 0);
        }
        /// <summary>
        /// Does nothing until Generate has finished; after that, while the upper wall exists and
        /// the main camera has a ModelCamera, it calls DestroyModelLine every frame.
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
