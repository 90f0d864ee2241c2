/*
 * Copies all eleven of its size and angle fields into a new LvLiaoLangDaoBaseComponent child,
 * which generates at the origin. The result is merged, the child destroyed, the object turned 90
 * degrees about y, and thickness, top-width and slope labels added.
 */
using UnityEngine;

namespace Bim.Component
{
    public class LvLiaoLangDaoComponent : BaseMultiComponent
    {
        [Header("左角")]
        [Range(0, 255)]
        public float angleL = 90;
        [Header("右角")]
        [Range(0, 255)]
        public float angleR = 90;
        [Header("上坡角")]
        [Range(0, 255)]
        public float angleU = 135;
        /// <summary>
        /// angleD has no initializer, so it is 0 unless set in the Inspector. It is only passed
        /// through to the base component.
        /// </summary>
        [Header("下坡角")]
        [Range(0, 255)]
        public float angleD;
        [Header("厚度")]
        [Range(0, 255)]
        public float thickness = 0.5f;
        [Header("长度")]
        [Range(0, 255)]
        public float length = 4f;
        [Header("顶宽")]
        [Range(0, 255)]
        public float widthDing = 2.1f;
        [Header("底宽")]
        [Range(0, 255)]
        public float widthDi = 1.7f;
        [Header("滤料底高")]
        [Range(0, 255)]
        public float high = 0.5f;

        [Header("孔长")]
        [Range(0, 255)]
        public float lengthKong = 1f;
        [Header("孔宽")]
        [Range(0, 255)]
        public float widthKong = 0.5f;

        /// <summary>
        /// 画图生成
        /// </summary>
        /// <param name="position">设置坐标</param>
        public override void Generate(Vector3 position)
        {
            Init();
            // A new child is created on every call. Any field added here must also be copied
            // below, or the base component keeps its own value.
            LvLiaoLangDaoBaseComponent base1 = new GameObject().AddComponent<LvLiaoLangDaoBaseComponent>();
            base1.transform.SetParent(this.transform);

            base1.angleL = angleL;
            base1.angleR = angleR;
            base1.angleU = angleU;
            base1.angleD = angleD;
            base1.thickness = thickness;
            base1.length = length;
            base1.widthDing = widthDing;
            base1.widthDi = widthDi;
            base1.high = high;
            base1.lengthKong = lengthKong;
            base1.widthKong = widthKong;

            base1.Generate(new Vector3(0, 0, 0));

            // The child must still be alive for merging. Destroy then removes it at the end of the
            // frame, which keeps the loop from skipping children.
            DoCombine();
            this.transform.localPosition = position;
            this.transform.localRotation = Quaternion.Euler(0, 90f, 0);

            foreach (Transform t in transform)
            {
                Destroy(t.gameObject);
            }


            //标注内容
            //标注1 厚度

            float tanAngleU = 1 / (Mathf.Tan(angleU * Mathf.Deg2Rad));

            // tanAngleU is 1 / tan(angleU), so the default 135 gives -1, and that value is printed
            // as the slope ratio.
            var style = (int)DrawlineStyleEnum.scaleLine;
            CreateLineObject(
               (DrawlineStyleEnum)style,
               new Vector3(0, 0, 0),
               new Vector3(0, thickness, 0),
               new Vector3(0, 0, -0.3f),
               "厚度:" + (thickness * 1000).ToString() + "mm");
            //标注2 宽度
            CreateLineObject(
                  (DrawlineStyleEnum)style,
                  new Vector3(0, thickness, 0),
                  new Vector3(0, thickness, widthDing),
                  new Vector3(0, 0.3f, 0),
                  (widthDing * 1000).ToString() + "mm");

            // The ratio line sits at half of high + thickness, (0.5 + 0.5) / 2 = 0.5 with the
            // defaults, shifted along z by that height × tanAngleU.
            var heightPH = (high + thickness) / 2;
            //标注3 坡比
            CreateLineObject(
                  (DrawlineStyleEnum)DrawlineStyleEnum.ratioLine,
                  new Vector3(0, -heightPH, heightPH * tanAngleU),
                  new Vector3(0, -heightPH + 0.3f, heightPH * tanAngleU + 0.3f),
                  new Vector3(0, -heightPH + 0.3f, heightPH * tanAngleU + 0.6f),
                  "坡比:" + tanAngleU);

        }
    }
}
