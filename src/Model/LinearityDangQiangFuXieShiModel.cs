/*
 * Builds an inclined retaining wall along a polyline from up to four prefab components: a coping
 * on top, the sloped wall body, a base slab and a key beneath the base. Generate rejects routes of
 * fewer than three points, and a wall height or top width that is not positive. It then derives
 * the wall bottom width and base width and resets the shared lists. Next it computes the offset
 * route, corner radius and heading, then calls the four builders in order. Each builder clones the
 * same prefab, hands it the shared route, radius and heading, generates it at its own height, and
 * records two material entries plus the component. Base and key are skipped when their guard
 * conditions fail. LateUpdate calls DestroyModelLine every frame once complete is set, a wall body
 * exists and the main camera has a ModelCamera.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Bim.Model
{
    /// <summary>
    /// 折线挡墙(连续型)绘制俯斜式
    /// </summary>
    public class LinearityDangQiangFuXieShiModel : BaseModel
    {
        [Range(5, 8)]
        [Header("拐弯半径系数")]
        public float ratioRadius = 5;

        [Header("压顶高")]
        public float highYaDing = 0.3f;

        [Header("墙顶宽")]
        public float widthQiangDing = 1;

        [Header("墙体高顶")]
        public float highQiangU = 0.5f;

        [Header("墙体高")]
        public float highQiang = 2f;

        /// <summary>
        /// Wall face slope. Its absolute value widens the wall bottom in Generate, while its
        /// negated signed value becomes the body's ratioRight, so the sign changes only the latter.
        /// </summary>
        [Header("墙体坡比")]
        public float ratioQiang = 0.2f;

        [Header("基础前趾宽")]
        public float widthQianZhi = 1;

        [Header("基础后趾宽")]
        public float widthHouZhi = 1;

        [Header("基础高")]
        public float highJiChu = 0.5f;

        [Header("齿墙宽")]
        public float widthChiQiang = 0.5f;

        [Header("齿墙高")]
        public float highChiQiang = 0.5f;

        [Header("齿墙坡比")]
        public float ratioChiQiang = 0.5f;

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

        [Header("齿墙")]
        public Material mat3;

        [Header("压顶")]
        public Material mat4;
        public string code1;
        public string code2;
        public string code3;
        public string code4;
        private bool complete = false;
        public Bim.Component.TiMianLinearityComponent TiMianLinearityPrefabs;

        public Bim.Component.TiMianLinearityComponent qiangTi;

        /// <summary>
        /// Offset route built in Generate and assigned unchanged to every component.
        /// </summary>
        List<List<Vector3>> lstThreePositions;//折线路由
        private float angleLine;
        /// <summary>
        /// Top width plus height times the absolute slope: 1 + 2 × 0.2 = 1.4 with the defaults. It
        /// is also the basis of radiusCorner.
        /// </summary>
        private float widthQiangDi;//墙底宽
        /// <summary>
        /// Wall bottom plus both toes: 1.4 + 1 + 1 = 3.4 with the defaults. A value of zero or less
        /// makes SetToJiChu skip the base; the elevation label also uses it.
        /// </summary>
        private float widthJiChu;//基础宽

        //绘制压顶
        private void SetToYaDing()
        {
            Bim.Component.TiMianLinearityComponent yaDing = Instantiate(TiMianLinearityPrefabs);
            yaDing.transform.SetParent(transform);

            yaDing.name = "压顶";
            yaDing.material = yaDing.mat_cache = mat4;
            yaDing.materialCode = code1;
            yaDing.lineNames = "高h,,,,,,,";
            yaDing.lstThreePositions = lstThreePositions;
            yaDing.radiusCorner = radiusCorner;
            yaDing.high = highYaDing;
            yaDing.length = widthQiangDing;
            yaDing.scaleX = scaleX;
            yaDing.offsetX = 0;
            yaDing.angleLine = angleLine;
            // The coping sits above both wall heights, y = 2 + 0.5 = 2.5 with the defaults, spans
            // only the top width and has no sideways offset.
            yaDing.Generate(new Vector3(0, highQiang + highQiangU, 0));
            MaterialObject materialObject = new MaterialObject();
            MaterialObject materialObject2 = new MaterialObject();
            materialObject.name = materialObject2.name = yaDing.name;
            materialObject.mat = materialObject2.mat = mat4;
            LstMaterials.Add(materialObject);
            LstMats.Add(materialObject2);
            lstComponents.Add(yaDing);
        }

        //绘制墙体
        private void SetToQuDao()
        {
            // Kept in a field rather than a local, because LateUpdate uses it to tell whether a
            // body has been built.
            qiangTi = Instantiate(TiMianLinearityPrefabs);
            qiangTi.transform.SetParent(transform);
            qiangTi.name = "墙体";
            qiangTi.material = qiangTi.mat_cache = mat1;
            qiangTi.materialCode = code1;
            qiangTi.lineNames = "高h1,高h2,顶宽b,,,坡比i,,";
            qiangTi.lstThreePositions = lstThreePositions;
            qiangTi.radiusCorner = radiusCorner;
            qiangTi.high = highQiang;
            qiangTi.highU = highQiangU;
            // Length is set to the bottom width and widthDing to the top width: 1.4 and 1 with the
            // defaults.
            qiangTi.length = widthQiangDi;
            // Negated here, so a positive wall slope reaches the component as a negative
            // right-hand ratio.
            qiangTi.ratioRight = -ratioQiang;
            qiangTi.scaleX = scaleX;
            qiangTi.offsetX = 0;
            qiangTi.angleLine = angleLine;
            qiangTi.widthDing = widthQiangDing;
            qiangTi.Generate(new Vector3(0, 0, 0));
            MaterialObject materialObject = new MaterialObject();
            MaterialObject materialObject2 = new MaterialObject();
            materialObject.name = materialObject2.name = qiangTi.name;
            materialObject.mat = materialObject2.mat = mat1;
            LstMaterials.Add(materialObject);
            LstMats.Add(materialObject2);
            lstComponents.Add(qiangTi);
        }

        //绘制基础
        private void SetToJiChu()
        {
            // When either value is not positive, no base component and no material entries are
            // added.
            if (widthJiChu <= 0 || highJiChu <= 0)
            {
                return;
            }
            Bim.Component.TiMianLinearityComponent jiChu = Instantiate(TiMianLinearityPrefabs);
            jiChu.transform.SetParent(transform);

            jiChu.name = "基础";
            jiChu.material = jiChu.mat_cache = mat2;
            jiChu.materialCode = code2;

            jiChu.lineNames = "高h,,,,,,前趾宽l1,后趾宽l2";
            jiChu.lstThreePositions = lstThreePositions;
            jiChu.radiusCorner = radiusCorner;
            jiChu.high = highJiChu;
            jiChu.length = widthJiChu;
            jiChu.scaleX = scaleX;
            // Offset by minus the rear toe width, -1 with the defaults; the key uses the same
            // offset.
            jiChu.offsetX = -widthHouZhi;
            jiChu.angleLine = angleLine;
            jiChu.widthQianZhi = widthQianZhi;
            jiChu.widthHouZhi = widthHouZhi;
            jiChu.Generate(new Vector3(0, -highJiChu, 0));
            MaterialObject materialObject = new MaterialObject();
            MaterialObject materialObject2 = new MaterialObject();
            materialObject.name = materialObject2.name = jiChu.name;
            materialObject.mat = materialObject2.mat = mat2;
            LstMaterials.Add(materialObject);
            LstMats.Add(materialObject2);
            lstComponents.Add(jiChu);
        }

        //绘制齿墙
        private void SetToChiQiang()
        {
            if (widthChiQiang <= 0 || highJiChu <= 0)
            {
                return;
            }

            Bim.Component.TiMianLinearityComponent chiQiang = Instantiate(TiMianLinearityPrefabs);
            chiQiang.transform.SetParent(transform);
            chiQiang.name = "齿墙";
            chiQiang.material = chiQiang.mat_cache = mat3;
            chiQiang.materialCode = code3;
            chiQiang.lineNames = "高h,,,宽l,,坡比i,,";
            chiQiang.lstThreePositions = lstThreePositions;
            chiQiang.radiusCorner = radiusCorner;
            chiQiang.high = highChiQiang;
            chiQiang.length = widthChiQiang;
            chiQiang.ratioRight = ratioChiQiang;
            chiQiang.scaleX = scaleX;
            chiQiang.offsetX = -widthHouZhi;
            chiQiang.angleLine = angleLine;
            // The key is placed below the base: y = -0.5 - 0.5 = -1 with the defaults.
            chiQiang.Generate(new Vector3(0, -highJiChu - highChiQiang, 0));
            MaterialObject materialObject = new MaterialObject();
            MaterialObject materialObject2 = new MaterialObject();
            materialObject.name = materialObject2.name = chiQiang.name;
            materialObject.mat = materialObject2.mat = mat3;
            LstMaterials.Add(materialObject);
            LstMats.Add(materialObject2);
            lstComponents.Add(chiQiang);
        }

        public override void Generate(Vector3 uIPosition)
        {
            // Any failing check returns before Init, so earlier components and lists are left as
            // they were.
            if (lstPositions.Count < 3 || highQiang <= 0 || widthQiangDing <= 0)
            {
                //不绘制
                return;
            }
            widthQiangDi = widthQiangDing + highQiang * Mathf.Abs(ratioQiang);
            widthJiChu = widthQiangDi + widthQianZhi + widthHouZhi;
            Init();
            complete = false;
            lstComponents.Clear();
            LstMaterials.Clear();
            LstMats.Clear();
            ModelType = ModelType.LINEARITY;
            // Uses the wall bottom width: 1.4 × 5 = 7 with the defaults.
            radiusCorner = widthQiangDi * ratioRadius;
            lstThreePositions = CommonUtils.OffsetLstV3Position(lstPositions, true);
            angleLine = CommonUtils.GetLineAngle(lstPositions[0], lstPositions[1]);
            angleLine = 90 + angleLine;
            // Build order leaves the lists as coping, body, base, key. qiangTi is the body, which
            // LateUpdate uses as its readiness check.
            SetToYaDing();
            SetToQuDao();
            SetToJiChu();
            SetToChiQiang();
            complete = true;

            //绘制标高
            cameraDistance = 30;
            //高度
            float cosResult = Mathf.Cos(angleLine * CommonUtils.DEGREE);
            // Cosine and sine of the heading place the label start widthJiChu back along it, 3.4
            // with the defaults.
            float sinResult = Mathf.Sin(angleLine * CommonUtils.DEGREE);
            // The label rises 1.5 times the total wall height including highQiangU: 2.5 × 1.5 =
            // 3.75 with the defaults.
            CreateLineObject(DrawlineStyleEnum.altitudeLine, new Vector3(-widthJiChu * cosResult, 0, -widthJiChu * sinResult), new Vector3(0, (highQiang + highQiangU) * 1.5f, 0), new Vector3(0, 0, 0), "▽" + designElevation.ToString(), null);
            SetToPositionRotation(uIPosition, 0);
        }


        /// <summary>
        /// Does nothing until Generate has finished; after that, while the body exists and the main
        /// camera has a ModelCamera, it calls DestroyModelLine every frame.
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
