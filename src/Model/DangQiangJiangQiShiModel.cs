/*
 * Builds one wall piece from a single prefab, copying this model's three lengths, two heights,
 * base height, top width and two ratios onto it, then adds a length label and places the model. It
 * adds nothing to lstComponents or the material lists.
 */
using Bim.Component;
using UnityEngine;

namespace Bim.Model
{
    public class DangQiangJiangQiShiModel : BaseModel
    {
        /// <summary>
        /// 墙体
        /// </summary>
        [Header("墙体")]
        public Material mat;

        public JiangQiShiDangQiangComponent dangQiangPrefabs;

        public float lengthQian;
        public float lengthZhong = 1f;
        public float lengthHou = 1f;
        public float highQian = 2f;
        public float highHou = 1f;
        public float highBase;

        public float widthTop = 0.5f;
        public float ratioPo;
        public float ratioQiang;

        private int touMingId;

        private LineObject lineObj;
        public override void Generate(Vector3 uIPosition)
        {
            Init();

            ModelType = Bim.ModelType.BUILD;

            var dangQiang = GameObject.Instantiate(dangQiangPrefabs);
            dangQiang.transform.SetParent(transform);
            dangQiang.name = "挡墙";
            dangQiang.material = mat;
            dangQiang.high1 = highQian;
            dangQiang.high2 = highHou;
            dangQiang.highBase = highBase;
            dangQiang.length1 = lengthQian;
            dangQiang.length2 = lengthZhong;
            dangQiang.length3 = lengthHou;
            dangQiang.ratioPo = ratioPo;
            dangQiang.ratio1 = ratioQiang;
            dangQiang.widthTop = widthTop;
            dangQiang.Generate(Vector3.zero);


            // The label length is the sum of the three lengths: 0 + 1 + 1 = 2 by default, giving
            // 墙长:2m at height highBase + highHou = 1.
            float x = lengthQian + lengthZhong + lengthHou;
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0f, highBase + highHou, 0f), new Vector3(x, highBase + highHou, 0f), new Vector3(0f, highQian - highHou, 0f), "墙长:" + x.ToString() + "m", null);
            SetToPositionRotation(uIPosition, 0f);
        }


        /// <summary>
        /// There is no complete flag here, so from the first frame, even before Generate, each
        /// frame checks for a ModelCamera and then calls DestroyModelLine.
        /// </summary>
        private void LateUpdate()
        {
            if (Camera.main.GetComponent<ModelCamera>() == null)
            {
                Debug.Log("主摄像头未找到");
                return;
            }
            DestroyModelLine();
        }

    }

}
