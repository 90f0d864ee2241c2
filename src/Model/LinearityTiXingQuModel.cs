/*
 * Builds a linear channel along the polyline in lstPositions. Generate derives a corner radius and
 * a cross-channel angle. SetToQuDao and SetToQuDi then each instantiate a component from a prefab
 * and give it the same offset point lists, radius and angle, so the wall piece and the bottom slab
 * follow one path. Each builder records its material twice, in LstMaterials and LstMats, and adds
 * its component to lstComponents. Generate then draws elevation, width and slope annotation lines
 * and places the model, and LateUpdate acts only after complete is set.
 */
using Bim.Component;
using System.Collections.Generic;
using UnityEngine;
namespace Bim.Model
{
    public class LinearityTiXingQuModel : BaseModel
    {
        public float width = 1;
        public float ratioPo = 1;
        [Header("拐弯半径系数")]
        [Range(5, 8)]
        public float ratioRadius = 5;
        [Header("渠高")]
        [Range(0, 255)]
        public float high = 2f;
        [Header("底厚")]
        [Range(0, 255)]
        public float thicknessDi = 0.5f;
        [Header("边厚")]
        [Range(0, 255)]
        public float thicknessBian = 0.5f;
        public float chuShuiLiang;
        public float diJiYingLi;
        public float depth;
        public float chaoGao;
        public float ratio;
        //额外的材料参数
        [Header("立板")]
        public Material mat1;
        [Header("底板")]
        public Material mat2;
        public string code1;
        public string code2;

        private float radiusCorner;
        private float anglePo = 90;
        private float angleLine;
        private bool complete = false;
        public JuXingLinearityComponent juXingLinearityPrefabs;
        public JuXingLinearityComponent quDao;
        public TiMianLinearityComponent tiMianLinearityPrefabs;
        private List<List<Vector3>> lstThreePositions = new List<List<Vector3>>();
        void SetToQuDao()
        {
            if (ratioPo != 0)
            {
                // When ratioPo is 0 the guard keeps whatever anglePo already holds, which is 90 on
                // first use. Otherwise the wall angle is the arctangent of 1/ratioPo, scaled by
                // CommonUtils.DU, plus 90.
                anglePo = (Mathf.Atan(1f / ratioPo) * CommonUtils.DU) + 90;
            }
            quDao = GameObject.Instantiate(juXingLinearityPrefabs);
            quDao.transform.SetParent(transform);
            quDao.name = "立板";
            quDao.material = quDao.mat_cache = mat1;
            quDao.materialCode = code1;
            quDao.lineNames = "";
            quDao.lstThreePositions = lstThreePositions;
            quDao.radiusCorner = radiusCorner;

            quDao.high = high;
            quDao.width = width;
            // Bottom thickness is passed as 0 because SetToQuDi builds the bottom as a separate
            // slab.
            quDao.thicknessDi = 0;
            quDao.thicknessBian = thicknessBian;
            quDao.angle = anglePo;
            quDao.angleLine = angleLine;
            quDao.Generate(new Vector3(0, 0, 0));

            // Two distinct MaterialObject instances with the same name and material go into
            // LstMaterials and LstMats, so the two lists start out alike but share no entries.
            MaterialObject mo = new MaterialObject();
            MaterialObject mo_cache = new MaterialObject();
            mo.name = mo_cache.name = quDao.name;
            mo.mat = mo_cache.mat = mat1;
            LstMaterials.Add(mo);
            LstMats.Add(mo_cache);
            lstComponents.Add(quDao);
        }
        void SetToQuDi()
        {
            TiMianLinearityComponent quDi = GameObject.Instantiate(tiMianLinearityPrefabs);
            quDi.transform.SetParent(transform);
            // Slab length covers the inner width plus both wall thicknesses, less the slope run
            // over the bottom thickness on each side. With width 1, thicknessBian 0.5, ratioPo 1
            // and thicknessDi 0.5 it is 2 − 1 = 1, and the negative half-length offset centres it
            // on the path.
            float length = width + 2 * thicknessBian;
            if (ratioPo != 0)
            {
                length = length - 2 * ratioPo * thicknessDi;
            }
            quDi.name = "底板";
            quDi.material = quDi.mat_cache = mat2;
            quDi.materialCode = code2;
            quDi.lineNames = "底厚d,,,,,,,";
            quDi.lstThreePositions = lstThreePositions;
            quDi.radiusCorner = radiusCorner;
            quDi.high = thicknessDi;
            quDi.length = length;
            quDi.ratioRight = ratioPo;
            quDi.ratioLeft = ratioPo;
            quDi.offsetX = -length / 2.0f;
            quDi.angleLine = angleLine;
            // The slab starts one bottom thickness below the origin, lifted by 0.002.
            quDi.Generate(new Vector3(0, -thicknessDi + 0.002f, 0));
            MaterialObject mo = new MaterialObject();
            MaterialObject mo_cache = new MaterialObject();
            mo.name = mo_cache.name = quDi.name;
            mo.mat = mo_cache.mat = mat2;
            LstMaterials.Add(mo);
            LstMats.Add(mo_cache);
            lstComponents.Add(quDi);
        }

        public override void Generate(Vector3 uIPosition)
        {
            // Fewer than three path points returns before Init and leaves any earlier components,
            // lists and the complete flag as they were.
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
            // Corner radius scales with width; for example, width 1 and ratioRadius 5 give 5.
            radiusCorner = width * ratioRadius;
            lstThreePositions = CommonUtils.OffsetLstV3Position(lstPositions, true);
            // The first segment's angle plus 90 gives the cross-channel direction. It is passed to
            // both components and drives the cos/sin offsets of the annotation lines.
            angleLine = CommonUtils.GetLineAngle(lstPositions[0], lstPositions[1]);
            angleLine = 90 + angleLine;
            SetToQuDao();
            SetToQuDi();
            // Raised only after both components exist, so LateUpdate ignores a half-built model.
            complete = true;
            cameraDistance = 30;
            float cos = Mathf.Cos(angleLine * CommonUtils.DEGREE);
            float sin = Mathf.Sin(angleLine * CommonUtils.DEGREE);
            CreateLineObject(DrawlineStyleEnum.altitudeLine, new Vector3(width * 2 * cos, 0, width * 2 * sin), new Vector3(0, high * 2, 0), new Vector3(0, 0, 0), "▽" + designElevation, null);
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(width / 2 * cos, 0, width / 2 * sin), new Vector3(-width / 2 * cos, 0, -width / 2 * sin), new Vector3(0f, high * 1.5f, 0f), "渠宽B:" + width + "m", null);
            // Horizontal reach of the slope at half height is width/2 plus high/2 times ratioPo;
            // for example, width 1, high 2 and ratioPo 1 give 1.5.
            float temp = width / 2 + (high / 2 * ratioPo);
            CreateLineObject(DrawlineStyleEnum.ratioLine, new Vector3(0, high, 0), new Vector3(-temp * cos, high / 2, -temp * sin), new Vector3(-(width / 2f) * cos, high, -(width / 2f) * sin), "边坡比i:" + ratioPo, null);
            SetToPositionRotation(uIPosition, 0);
        }
        /// <summary>
        /// After a finished Generate with a live wall component, this calls DestroyModelLine every
        /// frame. If the main camera has no ModelCamera, it logs a message and skips instead.
        /// </summary>
        void LateUpdate()
        {
            if (!complete)
            {
                return;
            }
            if (quDao == null)
            {
                return;
            }
            //判断摄像头是否存在
            if (Camera.main.GetComponent<ModelCamera>() == null)
            {
                Debug.Log("主摄像头未找到");
                return;
            }
            DestroyModelLine();
        }

    }
}
