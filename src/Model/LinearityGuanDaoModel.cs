/*
 * Builds a linear pipeline as a single GuanDaoLinearityComponent laid along the offset path, then
 * looks up the pipe's standard material code and description from its diameter and connection
 * type. Generate sets the bend radius and heading, builds the pipe, and adds up the segment
 * lengths into length_guanDao. LateUpdate then clears model lines once the build is complete.
 */
using Bim.Component;
using System.Collections.Generic;
using UnityEngine;

namespace Bim.Model
{
    public class LinearityGuanDaoModel : BaseModel
    {
        [Header("拐弯半径系数")]
        [Range(5, 8)]
        public float ratioRadius = 5f;
        public float chuShuiLiang;
        public float diJiYingLi;
        [Header("内径")]
        public float diameter = 1000f;
        [Header("壁厚")]
        public float thickness = 0.02f;
        public float depth;

        public float chaoGao;
        public float ratio;
        public float radiusCorner;

        float angleLine;

        [Header("渠道")]
        public Material mat1;
        bool complete = false;

        public GuanDaoLinearityComponent guanDaoLinearityPrefabs;
        public GuanDaoLinearityComponent quDao;
        List<List<Vector3>> lstThreePositions;


        string guanDaoMat, guanDaoConnect, guanDaoCond, guanDaoConditions, guanDaoName, guanDaoCode;

        string renGongKaiWaCode = "10026";
        string yuanTuHuiTianCode = "10889";
        string jiXieKaiWaⅢCode = "10087";

        float volume_renGongKaiWa, volume_HuiTian, volume_jiXieKaiWa, length_guanDao;
        /// <summary>
        /// Unlike the parts in the other linear models, the pipe is not added to lstComponents or
        /// to the material lists here.
        /// </summary>
        void SetToQuDao()
        {
            quDao = Instantiate(guanDaoLinearityPrefabs);
            quDao.transform.SetParent(this.transform);
            quDao.name = "管道";
            quDao.material = mat1;
            quDao.lineNames = "";
            quDao.lstThreePositions = lstThreePositions;
            quDao.diameter = diameter;
            quDao.thickness = thickness;
            quDao.angleLine = angleLine;
            quDao.radiusCorner = radiusCorner;

            quDao.Generate(new Vector3(0, 0, 0));




            // The diameter text and the connection type together select the catalogue entry. The
            // same lookup is made twice, once for the code and once for the detail text.
            var m = diameter.ToString();
            guanDaoCode = CommonUtils.materialsStandardFactory.GetComponentMats(guanDaoMat, null, new[] { m, guanDaoConnect }).code;
            guanDaoName = CommonUtils.materialsStandardFactory.GetComponentMats(guanDaoMat, null, new[] { m, guanDaoConnect }).detail;
            guanDaoCond = GetMatConditions(guanDaoMat, guanDaoConditions);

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
            // The diameter is divided by 1000 before scaling, so the default 1000 with ratio 5
            // gives a bend radius of 5.
            radiusCorner = (diameter / 1000) * ratioRadius;//拐弯半径
            lstThreePositions = CommonUtils.OffsetLstV3Position(lstPositions, true);
            angleLine = CommonUtils.GetLineAngle(lstPositions[0], lstPositions[1]);
            angleLine = 90 + angleLine;
            SetToQuDao();
            // Adds the distance between the first two points of each segment list. length_guanDao
            // is only ever added to in this loop.
            for (int i = 0; i < lstThreePositions.Count; i++)
            {
                length_guanDao += Vector3.Distance(lstThreePositions[i][0], lstThreePositions[i][1]);
            }

            complete = true;
            cameraDistance = 30;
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
