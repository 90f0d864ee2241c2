/*
 * Builds a rectangular open channel from two pieces on the offset path. The side walls come from a
 * JuXingLinearityComponent with its own bottom thickness set to zero, and the bottom slab is a
 * separate TiMianLinearityComponent. Generate sets the bend radius and heading, builds the walls
 * and then the slab, and registers both with the component and material lists. It then adds an
 * elevation marker and a channel-width dimension.
 */
using Bim.Component;
using System.Collections.Generic;
using UnityEngine;

namespace Bim.Model
{
    public class LinearityJuXingModel : BaseModel
    {
        public float width = 1f;
        [Header("拐弯半径系数")]
        [Range(5, 8)]
        public float ratioRadius = 5f;
        [Header("渠高")]
        [Range(0f, 255)]
        public float high = 2f;
        public float chuShuiLiang;
        public float diJiYingLi;
        [Header("底厚")]
        [Range(0f, 255)]
        public float thicknessDi = 0.5f;
        [Header("边厚")]
        [Range(0f, 255)]
        public float thicknessBian = 0.5f;
        public float depth;

        public float chaoGao;
        float radiusCorner;
        [Header("立板")]
        public Material mat1;
        [Header("底板")]
        public Material mat2;
        /// <summary>
        /// Material codes for the side walls and the bottom slab, respectively.
        /// </summary>
        public string code1, code2;
        bool complete = false;
        float angleLine;
        public JuXingLinearityComponent juXingLinearityPrefabs;
        public JuXingLinearityComponent quDao;

        public TiMianLinearityComponent tiMianLinearityPrefabs;

        List<List<Vector3>> lstThreePositions;

        void SetToQuDao()
        {
            quDao = Instantiate(juXingLinearityPrefabs);
            quDao.transform.SetParent(this.transform);
            quDao.name = "立板";
            quDao.material =quDao.mat_cache= mat1;
            quDao.materialCode = code1;
            quDao.lineNames = "";
            quDao.lstThreePositions = lstThreePositions;
            quDao.radiusCorner = radiusCorner;
            quDao.high = high;
            quDao.width = width;
            // The bottom thickness is zeroed because SetToQuDi builds the floor as its own slab
            // with its own material and code.
            quDao.thicknessDi = 0;
            quDao.thicknessBian = thicknessBian;
            quDao.angle = 90;
            quDao.angleLine = angleLine;

            quDao.Generate(new Vector3(0, 0, 0));

            MaterialObject mo = new MaterialObject();
            MaterialObject mo2 = new MaterialObject();
            mo.name = mo2.name = quDao.name;
            mo.mat = mo2.mat = mat1;
            LstMaterials.Add(mo);
            LstMats.Add(mo2);
            lstComponents.Add(quDao);
        }


        /// <summary>
        /// The slab spans the clear width plus both walls: 1 + 2 × 0.5 = 2.0 with defaults. An
        /// offsetX of minus half that (-1.0) centres it on the path.
        /// </summary>
        void SetToQuDi()
        {
            var q = Instantiate(tiMianLinearityPrefabs);
            q.transform.SetParent(this.transform);
            float widthTemp = width + 2 * thicknessBian;

            q.name = "底板";
            q.material = q.mat_cache= mat2;
            q.materialCode = code2;
            q.lineNames = "底厚d,,,,,,,";
            q.lstThreePositions = lstThreePositions;
            q.radiusCorner = radiusCorner;
            q.high = thicknessDi;
            q.length = widthTemp;
            q.offsetX = -widthTemp / 2;
            q.angleLine = angleLine;
            // Placed thicknessDi below the origin but raised by 0.002, e.g. at y -0.498 for the
            // default thickness of 0.5.
            q.Generate(new Vector3(0, -thicknessDi + 0.002f, 0));

            MaterialObject mo = new MaterialObject();
            MaterialObject mo2 = new MaterialObject();
            mo.name = mo2.name = q.name;
            mo.mat = mo2.mat = mat2;
            LstMaterials.Add(mo);
            LstMats.Add(mo2);
            lstComponents.Add(q);
        }


        public override void Generate(Vector3 uIPosition)
        {
            if (lstPositions.Count < 3)
                return;

            Init();
            complete = false;
            lstComponents.Clear();
            LstMaterials.Clear();
            LstMats.Clear();
            ModelType = ModelType.LINEARITY;
            // The bend radius uses only the clear width: 1 × 5 = 5 with defaults.
            radiusCorner = width * ratioRadius;//拐弯半径
            lstThreePositions = CommonUtils.OffsetLstV3Position(lstPositions, true);
            angleLine = CommonUtils.GetLineAngle(lstPositions[0], lstPositions[1]);
            angleLine = 90 + angleLine;
            SetToQuDao();
            SetToQuDi();

            complete = true;
            cameraDistance = 30;

            float cosAngle = Mathf.Cos(angleLine * CommonUtils.DEGREE);
            float sinAngle = Mathf.Sin(angleLine * CommonUtils.DEGREE);



            // The elevation marker sits two channel widths out along the turned heading and rises
            // to twice the channel height (4 with defaults).
            CreateLineObject(DrawlineStyleEnum.altitudeLine, new Vector3(width * 2* cosAngle, 0, width * 2* sinAngle), new Vector3(0, high * 2, 0), new Vector3(0, 0, 0), "▽" + designElevation, null);
            // The width dimension runs from +width/2 to -width/2 along the heading, across the
            // channel. It is drawn at the channel height and labelled with the width in metres.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(width / 2* cosAngle, 0, width / 2* sinAngle), new Vector3(-width / 2* cosAngle, 0, -width / 2* sinAngle), new Vector3(0, high, 0),  "渠宽B:" + width + "m", null);

            SetToPositionRotation(uIPosition, 0);
        }

        /// <summary>
        /// Once a build is complete, each frame calls DestroyModelLine when the main camera carries
        /// a ModelCamera, and otherwise logs a message.
        /// </summary>
        private void LateUpdate()
        {
            if (!complete || quDao == null) return;
            if (Camera.main.GetComponent<ModelCamera>() == null)
            {
                Debug.Log("主摄像头未找到");
                return;
            }
            DestroyModelLine();
        }
    }
}
