/*
 * Builds a linear retaining wall as four stacked solids, each cloned from one
 * TiMianLinearityComponent prefab: the sloped wall body, a foundation slab under it, a cutoff wall
 * under the foundation and a coping on top. Generate first derives the wall base width, the
 * foundation width, the bend radius and the line heading from the inspector values and the
 * polyline. It then calls the four SetTo methods, and each copies those values into a fresh
 * component, builds it at its own height and registers it with the base class's component and
 * material lists. The complete flag gates LateUpdate, so model lines are cleared only after a
 * build has finished.
 */
using Bim.Component;
using System.Collections.Generic;
using UnityEngine;

namespace Bim.Model
{
    public class LinearityDangQiangYangXieShiModel : BaseModel
    {
        /// <summary>
        /// Generate multiplies this by the wall base width to get radiusCorner, the bend radius
        /// that every part receives.
        /// </summary>
        [Header("拐弯半径系数")]
        [Range(5, 8)]
        public float ratioRadius = 5f;
        public float chuShuiLiang;
        public float diJiYingLi;
        [Header("压顶高")]
        public float highYaDing = 0.3f;
        [Header("墙顶宽")]
        public float widthQiangDing = 1.0f;
        [Header("墙体高")]
        public float highQiang = 2f;
        [Header("迎水坡比")]
        public float ratioYingShui = 0.2f;
        [Header("背水坡比")]
        public float ratioBeiShui = 0.2f;
        public float lineShuiMian;
        public float lineQiangJiao;
        [Header("基础前趾宽")]
        public float widthQianZhi = 1.0f;
        [Header("基础后趾宽")]
        public float widthHouZhi = 1.0f;
        [Header("基础高")]
        public float highJiChu = 0.5f;
        [Header("齿墙宽")]
        public float widthChiQiang = 0.5f;
        [Header("齿墙高")]
        public float highChiQiang = 0.5f;
        [Header("齿墙坡比")]
        public float ratioChiQiang = 0.5f;
        public float chaoGao;

        public float radiusCorner;
        [Header("scaleX")]
        public bool scaleX = true;

        [Header("墙体")]
        public Material mat1;
        [Header("基础")]
        public Material mat2;
        [Header("齿墙")]
        public Material mat3;
        [Header("压顶")]
        public Material mat4;

        /// <summary>
        /// Material codes for the wall body, foundation, cutoff wall and coping, in that order,
        /// matching mat1 to mat4.
        /// </summary>
        public string code1, code2, code3, code4;
        /// <summary>
        /// False while Generate rebuilds the parts and true once they exist; LateUpdate does
        /// nothing until it is set.
        /// </summary>
        bool complete = false;

        //几何参数
        public List<Vector3> lstPositionsCache;



        public TiMianLinearityComponent TiMianLinearityPrefabs;
        /// <summary>
        /// Holds the wall body from the last Generate; LateUpdate also waits for this to be
        /// non-null.
        /// </summary>
        public TiMianLinearityComponent qiangTi;

        /// <summary>
        /// Path segments made by offsetting lstPositions; all four parts receive this same list, so
        /// they follow one alignment.
        /// </summary>
        List<List<Vector3>> lstThreePositions;

        /// <summary>
        /// Derived values that Generate sets before any part is built, because the SetTo methods
        /// read them.
        /// </summary>
        float widthQiangDi;
        float widthJiChu;
        float angleLine;


        /// <summary>
        /// Builds the coping at y = highQiang so it starts at the wall top; it is highYaDing tall
        /// and widthQiangDing long. offsetX is the run of the upstream slope over the wall height:
        /// with highQiang 2 and ratioYingShui 0.2 it is 0.4.
        /// </summary>
        void SetToYaDing()
        {
            var ding = Instantiate(TiMianLinearityPrefabs);
            ding.transform.SetParent(this.transform);
            ding.name = "压顶";
            ding.material = ding.mat_cache = mat4;
            ding.materialCode = code4;
            ding.lineNames = "高h,,,,,,,";
            ding.lstThreePositions = lstThreePositions;
            ding.radiusCorner = radiusCorner;
            ding.high = highYaDing;
            ding.length = widthQiangDing;
            ding.scaleX = scaleX;
            ding.offsetX = highQiang * ratioYingShui;
            ding.angleLine = angleLine;
            ding.Generate(new Vector3(0, 0 + highQiang, 0));

            // Two separate MaterialObject instances with the same name and material, one for
            // LstMaterials and one for LstMats; the component itself goes into lstComponents.
            MaterialObject mo = new MaterialObject();
            MaterialObject mo2 = new MaterialObject();
            mo.name = mo2.name = ding.name;
            mo.mat = mo2.mat = mat4;
            LstMaterials.Add(mo);
            LstMats.Add(mo2);
            lstComponents.Add(ding);
        }

        /// <summary>
        /// Builds the wall body from y 0 with the base width as its length and the crest width as
        /// widthDing; the upstream slope is passed negated as ratioLeft, the downstream slope as
        /// ratioRight, and there is no x offset.
        /// </summary>
        void SetToQuDao()
        {
            qiangTi = Instantiate(TiMianLinearityPrefabs);
            qiangTi.transform.SetParent(this.transform);
            qiangTi.name = "墙体";
            qiangTi.material = qiangTi.mat_cache = mat1;
            qiangTi.materialCode = code1;
            qiangTi.lineNames = "高h,,顶宽l,,迎水坡比i1,背水坡比i2,,";
            qiangTi.lstThreePositions = lstThreePositions;
            qiangTi.radiusCorner = radiusCorner;
            qiangTi.high = highQiang;
            qiangTi.length = widthQiangDi;
            qiangTi.ratioLeft = -ratioYingShui;
            qiangTi.ratioRight = ratioBeiShui;
            qiangTi.scaleX = scaleX;
            qiangTi.offsetX = 0f;
            qiangTi.angleLine = angleLine;
            qiangTi.widthDing = widthQiangDing;
            qiangTi.Generate(new Vector3(0, 0, 0));

            MaterialObject mo = new MaterialObject();
            MaterialObject mo2 = new MaterialObject();
            mo.name = mo2.name = qiangTi.name;
            mo.mat = mo2.mat = mat1;
            LstMaterials.Add(mo);
            LstMats.Add(mo2);
            lstComponents.Add(qiangTi);
        }

        /// <summary>
        /// Builds the foundation below the wall, from y -highJiChu, across the full foundation
        /// width. offsetX is minus the heel width (-1.0 with defaults), and both toe widths are
        /// passed on. It returns without building anything when the foundation width or height is
        /// zero or negative.
        /// </summary>
        void SetToJiChu()
        {
            if (widthJiChu <= 0 || highJiChu <= 0) return;
            var jiChu = Instantiate(TiMianLinearityPrefabs);
            jiChu.transform.SetParent(this.transform);
            jiChu.name = "基础";
            jiChu.material = jiChu.mat_cache = mat2;
            jiChu.materialCode = code2;
            jiChu.lineNames = "高h,,,,,,前趾宽l1,后趾宽l2";
            jiChu.lstThreePositions = lstThreePositions;
            jiChu.radiusCorner = radiusCorner;
            jiChu.high = highJiChu;
            jiChu.length = widthJiChu;
            jiChu.scaleX = scaleX;
            jiChu.offsetX = -widthHouZhi;
            jiChu.angleLine = angleLine;
            jiChu.widthQianZhi = widthQianZhi;
            jiChu.widthHouZhi = widthHouZhi;
            jiChu.Generate(new Vector3(0, -highJiChu, 0f));

            MaterialObject mo = new MaterialObject();
            MaterialObject mo2 = new MaterialObject();
            mo.name = mo2.name = jiChu.name;
            mo.mat = mo2.mat = mat2;
            LstMaterials.Add(mo);
            LstMats.Add(mo2);
            lstComponents.Add(jiChu);
        }


        /// <summary>
        /// Builds the cutoff wall directly under the foundation, from y -highJiChu - highChiQiang
        /// (-1.0 with defaults). It uses the same -widthHouZhi x offset as the foundation and
        /// ratioChiQiang as its right-side slope. It returns early when widthChiQiang or highJiChu
        /// is not positive.
        /// </summary>
        void SetToChiQiang()
        {
            if (widthChiQiang <= 0 || highJiChu <= 0) return;
            var chiQiang = Instantiate(TiMianLinearityPrefabs);
            chiQiang.transform.SetParent(this.transform);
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
            chiQiang.Generate(new Vector3(0, -highJiChu - highChiQiang, 0f));

            MaterialObject mo = new MaterialObject();
            MaterialObject mo2 = new MaterialObject();
            mo.name = mo2.name = chiQiang.name;
            mo.mat = mo2.mat = mat3;
            LstMaterials.Add(mo);
            LstMats.Add(mo2);
            lstComponents.Add(chiQiang);
        }

        public override void Generate(Vector3 uIPosition)
        {
            // Nothing is rebuilt unless the path has at least three points and both the wall
            // height and the crest width are positive.
            if (lstPositions.Count < 3 || highQiang <= 0 || widthQiangDing <= 0) return;
            // The base width is the crest width widened by the upstream slope run and narrowed by
            // the downstream one: 1.0 + 2 × (0.2 − 0.2) = 1.0 with defaults. The foundation width
            // then adds both toes, giving 3.0.
            widthQiangDi = widthQiangDing + highQiang * (ratioYingShui - ratioBeiShui);
            widthJiChu = widthQiangDi + widthQianZhi + widthHouZhi;
            Init();
            complete = false;
            // These lists are emptied so that each rebuild registers only the parts it creates
            // now.
            lstComponents.Clear();
            LstMaterials.Clear();
            LstMats.Clear();
            ModelType = ModelType.LINEARITY;
            // The bend radius scales with the base width: 1.0 × 5 = 5 with defaults.
            radiusCorner = widthQiangDi * ratioRadius;
            lstThreePositions = CommonUtils.OffsetLstV3Position(lstPositions, true);
            // The heading comes only from the first two path points, turned by 90 degrees; every
            // part and the elevation marker use it.
            angleLine = CommonUtils.GetLineAngle(lstPositions[0], lstPositions[1]);
            angleLine = 90 + angleLine;
            // The wall body is built first so that qiangTi is set; the other parts read only the
            // shared fields, not each other.
            SetToQuDao();
            SetToJiChu();
            SetToChiQiang();
            SetToYaDing();

            complete = true;
            cameraDistance = 30;

            float cosAngle = Mathf.Cos(angleLine * CommonUtils.DEGREE);
            float sinAngle = Mathf.Sin(angleLine * CommonUtils.DEGREE);


            // The elevation marker stands one foundation width back from the origin along the
            // turned heading, spans 1.5 times the wall height vertically, and is labelled with
            // designElevation.
            CreateLineObject(DrawlineStyleEnum.altitudeLine, new Vector3(-widthJiChu * cosAngle, 0, -widthJiChu * sinAngle), new Vector3(0, highQiang * 1.5f, 0), new Vector3(0, 0, 0), "▽" + designElevation, null);

            SetToPositionRotation(uIPosition, 0);
        }

        /// <summary>
        /// Once a build is complete, each frame calls DestroyModelLine when the main camera carries
        /// a ModelCamera, and logs a message instead when it does not.
        /// </summary>
        private void LateUpdate()
        {
            if (!complete || qiangTi == null) return;
            if (Camera.main.GetComponent<ModelCamera>() == null)
            {
                Debug.Log("主摄像头未找到");
                return;
            }
            DestroyModelLine();
        }
    }
}
