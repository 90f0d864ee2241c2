/*
 * Builds a U-shaped channel along the lstPositions polyline using a single component. Generate
 * derives the corner radius from the cross-section values and takes the first segment's angle.
 * SetToQuDao then instantiates the prefab, passes it the offset path, shape values and angles, and
 * registers its material and component. Finally, one elevation annotation line is drawn and the
 * model placed; LateUpdate acts only after complete is set.
 */
using Bim.Component;
using System.Collections.Generic;
using UnityEngine;
namespace Bim.Model
{
    public class LinearityUXingModel : BaseModel
    {
        [Header("渠道")]
        public Material mat1;
        [Header("拐弯半径系数")]
        [Range(5, 8)]
        public float ratioRadius = 5;
        [Header("渠深")]
        public float high = 0.6f;
        [Header("渠肩宽度")]
        public float widthQuJian = 0.12f;
        [Header("渠肩倒角高")]
        public float highQuJianDaoJiao = 0.02f;
        [Header("边坡仰角")]
        public float angleBianPo = 14f;
        [Header("底弧半径")]
        public float radiusQu = 500;
        [Header("厚度")]
        public float thickness = 0.06F;

        public float chuShuiLiang;
        public float diJiYingLi;
        public float depth;
        public float chaoGao;
        public float ratio;
        //额外的材料参数
        public string code1;
        /// <summary>
        /// This field is public, but Generate overwrites it on every run from radiusQu, high,
        /// thickness, highQuJianDaoJiao, angleBianPo and ratioRadius.
        /// </summary>
        public float radiusCorner;

        private bool complete = false;

        [Header("入口定位")]
        public Vector3 positionInput = Vector3.zero;
        [Header("出口定位")]
        public Vector3 positionOutput = Vector3.zero;
        [Header("入口角度")]
        public float angleInput = 90;
        [Header("出口角度")]
        public float angleOutput = 90;
        public UXingLinearityComponent UXingLinearityPrefabs;
        public UXingLinearityComponent quDao;
        private List<List<Vector3>> lstThreePositions = new List<List<Vector3>>();
        private float angleLine;
        void SetToQuDao()
        {
            quDao = GameObject.Instantiate(UXingLinearityPrefabs);
            quDao.transform.SetParent(transform);
            quDao.name = "渠道";
            quDao.material = quDao.mat_cache = mat1;
            quDao.materialCode = code1;
            quDao.lineNames = "";
            quDao.lstThreePositions = lstThreePositions;
            quDao.high = high;
            quDao.radius = radiusQu;
            quDao.thickness = thickness;
            quDao.angleBianPo = angleBianPo;
            quDao.widthQuJian = widthQuJian;
            quDao.highQuJianDaoJiao = highQuJianDaoJiao;
            quDao.angleInput = angleInput;
            quDao.angleOutput = angleOutput;
            quDao.angleLine = angleLine;
            quDao.radiusCorner = radiusCorner;
            quDao.Generate(new Vector3(0, 0, 0));

            MaterialObject mo = new MaterialObject();
            MaterialObject mo_cache = new MaterialObject();
            mo.name = mo_cache.name = quDao.name;
            mo.mat = mo_cache.mat = mat1;
            LstMaterials.Add(mo);
            LstMats.Add(mo_cache);
            lstComponents.Add(quDao);
        }

        public override void Generate(Vector3 uIPosition)
        {
            // Fewer than three path points returns before anything is cleared or rebuilt.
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
            // radiusQu is divided by 1000, so the default 500 becomes 0.5.
            float radiusA = radiusQu / 1000f;
            // Corner radius is twice the sum of the arc term and the slope run, times ratioRadius.
            // Treating angleBianPo as degrees, the defaults give 0.5·cos14° ≈ 0.485 and (0.6 − 0.5
            // − 0.06 − 0.02 + 0.6)·tan14° ≈ 0.62·0.249 ≈ 0.155, so (0.485 + 0.155)·2·5 ≈ 6.4.
            float lujing1 = radiusA * Mathf.Cos(angleBianPo * CommonUtils.DEGREE);
            float lujing2 = ((high - radiusA - thickness - highQuJianDaoJiao + high) * Mathf.Tan(angleBianPo * CommonUtils.DEGREE));
            radiusCorner = (lujing1 + lujing2) * 2 * ratioRadius;
            lstThreePositions = CommonUtils.OffsetLstV3Position(lstPositions, true);
            angleLine = CommonUtils.GetLineAngle(lstPositions[0], lstPositions[1]);
            // Turning the first segment's angle by 90 gives the cross-channel direction. It is
            // handed to the component and used for the annotation offset.
            angleLine = 90 + angleLine;
            SetToQuDao();
            // Set only after the component is built, so LateUpdate skips a half-built model.
            complete = true;
            cameraDistance = 30;
            float cos = Mathf.Cos(angleLine * CommonUtils.DEGREE);
            float sin = Mathf.Sin(angleLine * CommonUtils.DEGREE);
            // The elevation marker sits two channel depths out across the channel.
            CreateLineObject(DrawlineStyleEnum.altitudeLine, new Vector3(high * 2 * cos, 0, high * 2 * sin), new Vector3(0, high, 0), new Vector3(0, 0, 0), "▽" + designElevation, null);
            SetToPositionRotation(uIPosition, 0);
        }
        /// <summary>
        /// After a completed Generate with a live component, this calls DestroyModelLine each frame
        /// if the main camera has a ModelCamera; otherwise it logs and returns.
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
