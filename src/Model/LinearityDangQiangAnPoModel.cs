/*
 * Builds a linear bank-slope model along the points in lstPositions. Generate needs at least three
 * points; it offsets them into lstThreePositions and takes the angle of the first segment plus 90
 * degrees. It then builds a coping strip on top, the slope itself and an optional foundation
 * below. All three parts share the same offset point lists, corner radius, scaleX and angle, and
 * each is recorded in lstComponents with matching LstMaterials and LstMats entries. An elevation
 * marker is drawn beside the foundation, and LateUpdate only clears model lines once the build is
 * complete.
 */
using System.Collections.Generic;
using UnityEngine;
using Bim.Component;

namespace Bim.Model
{
    /// <summary>
    /// 线性挡墙岸坡
    /// </summary>
    public class LinearityDangQiangAnPoModel : BaseModel
    {
        /// <summary>
        /// Multiplied by the coping width to give the corner radius, e.g. 0.3 × 5 = 1.5 m.
        /// </summary>
        [Header("拐弯半径系数")]
        [Range(5, 8)]
        public float ratioRadius = 5f;
        /// <summary>
        /// 流量
        /// </summary>
        public float chuShuiLiang;
        public float diJiYingLi;
        /// <summary>
        /// 临水面
        /// </summary>
        public float lineShuiMian;
        /// <summary>
        /// 临墙角
        /// </summary>
        public float lineQiangJiao;
        /// <summary>
        /// 超高
        /// </summary>
        public float chaoGao;

        [Header("压顶高")]
        public float highYaDing = 300.0f / 1000;
        [Header("压顶宽")]
        public float widthYaDing = 300.0f / 1000;

        /// <summary>
        /// Horizontal run per unit of height. It is used for both faces of the slope and to offset
        /// the coping, e.g. height 1 × 6 = 6 m.
        /// </summary>
        [Header("岸坡比")]
        public float ratioPo = 6.0f;
        [Header("坡厚")]
        public float thickinessPo = 1.0f;
        [Header("坡高")]
        public float highPo = 1f;

        /// <summary>
        /// A zero or negative width or height skips the foundation entirely.
        /// </summary>
        [Header("基础高")]
        public float highJiChu = 0.5f;
        [Header("基础宽")]
        public float widthJiChu = 0.5f;

        /// <summary>
        /// 矩形圆角半径
        /// </summary>
        public float radiusCorner;
        [Header("scaleX")]
        public bool scaleX = true;

        /// <summary>
        /// The coping sits at y = highPo and is shifted sideways by highPo × ratioPo, the
        /// horizontal run of the slope, so it lands on the slope top.
        /// </summary>
        private void SetToYaDing()
        {
            TiMianLinearityComponent yaDing = Instantiate(TiMianLinearityPrefabs);
            yaDing.transform.SetParent(this.transform);
            yaDing.name = "压顶";
            yaDing.material = yaDing.mat_cache = mat1;
            yaDing.materialCode = code1;
            yaDing.lineNames = "高h,,,,,,,";
            yaDing.lstThreePositions = lstThreePositions;
            yaDing.radiusCorner = radiusCorner;
            yaDing.high = highYaDing;
            yaDing.length = widthYaDing;
            yaDing.scaleX = scaleX;
            yaDing.offsetX = highPo * ratioPo;
            yaDing.angleLine = angleLine;
            yaDing.Generate(new Vector3(0, highPo, 0));

            MaterialObject temp1 = new MaterialObject();
            MaterialObject temp2 = new MaterialObject();
            temp1.name = temp2.name = yaDing.name;
            temp1.mat = temp2.mat = mat1;
            LstMaterials.Add(temp1);
            LstMats.Add(temp2);
            lstComponents.Add(yaDing);
        }

        /// <summary>
        /// Kept in anPo so LateUpdate can tell the build exists. The same ratio is used for the
        /// upper and lower faces.
        /// </summary>
        private void SetToAnPo()
        {
            anPo = Instantiate(anPoLinearityPrefabs);
            anPo.transform.SetParent(this.transform);
            anPo.name = "岸坡";
            anPo.material = anPo.mat_cache = mat2;
            anPo.materialCode = code1;
            anPo.lstThreePositions = lstThreePositions;
            anPo.radiusCorner = radiusCorner;
            anPo.high = highPo;
            anPo.ratioUp = ratioPo;
            anPo.ratioDown = ratioPo;
            anPo.thickiness = thickinessPo;
            anPo.scaleX = scaleX;
            anPo.offsetX = 0;
            anPo.angleLine = angleLine;
            anPo.Generate(new Vector3(0, 0, 0));

            MaterialObject temp1 = new MaterialObject();
            MaterialObject temp2 = new MaterialObject();
            temp1.name = temp2.name = anPo.name;
            temp1.mat = temp2.mat = mat2;
            LstMaterials.Add(temp1);
            LstMats.Add(temp2);
            lstComponents.Add(anPo);
        }

        /// <summary>
        /// Foundation below ground, starting at -highJiChu and shifted by -widthJiChu, the opposite
        /// sign from the coping offset.
        /// </summary>
        private void SetToJiChu()
        {
            if (widthJiChu <= 0 || highJiChu <= 0)
            {
                return;
            }

            TiMianLinearityComponent temp = Instantiate(TiMianLinearityPrefabs);
            temp.transform.SetParent(this.transform);
            temp.name = "基础";
            temp.material = temp.mat_cache = mat3;
            temp.materialCode = code2;
            temp.lineNames = "高h,,,宽l,,,,";
            temp.lstThreePositions = lstThreePositions;
            temp.radiusCorner = radiusCorner;
            temp.high = highJiChu;
            temp.length = widthJiChu;
            temp.scaleX = scaleX;
            temp.offsetX = -widthJiChu;
            temp.angleLine = angleLine;
            temp.Generate(new Vector3(0, -highJiChu, 0));

            MaterialObject temp1 = new MaterialObject();
            MaterialObject temp2 = new MaterialObject();
            temp1.name = temp2.name = temp.name;
            temp1.mat = temp2.mat = mat3;
            LstMaterials.Add(temp1);
            LstMats.Add(temp2);
            lstComponents.Add(temp);
        }

        public TiMianLinearityComponent TiMianLinearityPrefabs;
        public AnPoLinearityComponent anPoLinearityPrefabs;

        /// <summary>
        /// 岸坡线性
        /// </summary>
        public AnPoLinearityComponent anPo;

        [Header("压顶")]
        public Material mat1;
        [Header("岸坡")]
        public Material mat2;
        [Header("基础")]
        public Material mat3;

        public string code1;
        public string code2;
        public string code3;

        bool complete;

        /// <summary>
        /// The same list instance is handed to all three parts.
        /// </summary>
        private List<List<Vector3>> lstThreePositions;

        /// <summary>
        /// Angle in degrees, set in Generate.
        /// </summary>
        float angleLine;
        public override void Generate(Vector3 uIPosition)
        {
            // With fewer than three points, Generate returns before Init, leaving any previous
            // parts and state in place.
            if (lstPositions.Count < 3)
            {
                return;
            }
            Init();
            complete = false;
            lstComponents.Clear();
            LstMaterials.Clear();
            LstMats.Clear();
            this.ModelType = ModelType.LINEARITY;

            //矩形圆角半径
            radiusCorner = widthYaDing * ratioRadius;
            lstThreePositions = CommonUtils.OffsetLstV3Position(lstPositions, true);
            angleLine = CommonUtils.GetLineAngle(lstPositions[0], lstPositions[1]);
            // Adding 90 degrees gives the direction across the first segment.
            angleLine = 90 + angleLine;
            SetToYaDing();
            SetToAnPo();
            SetToJiChu();

            complete = true;
            cameraDistance = 30;

            // CommonUtils.DEGREE converts the degrees in angleLine for Mathf.Cos and Mathf.Sin,
            // which take radians.
            float a = Mathf.Cos(angleLine * CommonUtils.DEGREE);
            float b = Mathf.Sin(angleLine * CommonUtils.DEGREE);

            #region drawLine
            // The marker is placed widthJiChu along -(cos, sin) of angleLine. If GetLineAngle
            // returns 0, angleLine is 90 and the point is (0, 0, -widthJiChu), i.e. (0, 0, -0.5)
            // with the defaults.
            CreateLineObject(DrawlineStyleEnum.altitudeLine,
                             new Vector3(-widthJiChu * a, 0, -widthJiChu * b),
                             new Vector3(0, highJiChu*1.5f, 0), new Vector3(0, 0, 0), "▽" + designElevation, null);
            #endregion
            SetToPositionRotation(uIPosition, 0);
        }

        /// <summary>
        /// Clears model lines every frame once the build is complete, the slope exists and the main
        /// camera has a ModelCamera.
        /// </summary>
        private void LateUpdate()
        {
            if (complete == false)
            {
                return;
            }
            if (anPo == null)
            {
                return;
            }
            ModelCamera temp = Camera.main.GetComponent<ModelCamera>();
            if (temp == null)
            {
                Debug.Log("主摄像头未找到");
                return;
            }

            DestroyModelLine();
        }
    }
}
