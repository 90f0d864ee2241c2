/*
 * Builds a JuXingComponent and a DuoBianTiXingTaiComponent from prefabs and sizes both from the
 * thickness, the widths, slope i and the left and right angles. Both are instantiated on the first
 * call and reused on later calls. They are neither merged nor destroyed, so they stay as separate
 * children.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace Bim.Component
{
    public class LvLiaoComponent : BaseMultiComponent
    {
        [Header("滤料的厚度")]
        [Range(0, 255)]
        public float thickness_lvLiao = 0.5f;
        [Header("滤料的顶宽")]
        [Range(0, 255)]
        public float width_lvLiao = 2f;
        [Header("滤料的高度")]
        [Range(0, 255)]
        public float high_lvLiao = 2f;
        [Header("滤料矩形的长度")]
        [Range(0, 255)]
        public float length_lvLiao = 1.5f;

        [Header("滤料矩形的长度1")]
        [Range(0, 255)]
        public float length1_lvLiao;

        [Header("滤料的宽度1")]
        [Range(0, 255)]
        public float width1_lvLiao = 2f;
        [Header("滤料的宽度2")]
        [Range(0, 255)]
        public float width2_lvLiao = 2f;
        [Header("滤料边坡i")]
        [Range(0, 255)]
        public float i_lvLiao = 2f;
        [Header("滤料角度1")]
        [Range(0, 360)]
        public float angleL_lvLiao = 60;
        [Header("滤料角度2")]
        [Range(0, 360)]
        public float angleR_lvLiao = 60;

        /// <summary>
        /// These prefabs are copied only when the private fields below are still null. Later calls
        /// just resize the existing copies.
        /// </summary>
        public JuXingComponent juXingPrefabs;
        public DuoBianTiXingTaiComponent duoBiTiXingTaiPrefabs;

        private JuXingComponent juXing;
        private DuoBianTiXingTaiComponent duoBian;

        public override void Generate(Vector3 position)
        {
            Init();
            if (juXing == null)
            {
                juXing = Instantiate(juXingPrefabs);
                juXing.transform.SetParent(transform);
            }

            // The slope i becomes an angle through its arctangent over a run of 1. tan_c and tan_e
            // use the complements of the left and right angles, so a 90 angle gives tangent 0 and
            // adds no extra length.
            var angleCount = Mathf.Atan(i_lvLiao / 1) * CommonUtils.DU;
            var tan_angleCount = Mathf.Tan(angleCount * CommonUtils.DEGREE);
            var tan_c = Mathf.Tan((90 - angleL_lvLiao) * CommonUtils.DEGREE);
            var tan_e = Mathf.Tan((90 - angleR_lvLiao) * CommonUtils.DEGREE);
            var width = width_lvLiao - length_lvLiao;

            juXing.width = thickness_lvLiao;//	    厚度
            juXing.length1 = width1_lvLiao + length_lvLiao * tan_c;//        长
            juXing.length2 = width2_lvLiao;//       宽
            juXing.length3 = length_lvLiao * tan_e;
            juXing.high1 = length_lvLiao;//         高 
            juXing.high3 = length_lvLiao;

            juXing.high2 = length1_lvLiao;
            juXing.highBase = width;

            juXing.angleL = angleL_lvLiao;
            juXing.angleR = angleR_lvLiao;
            juXing.angleBottom = 90 + angleCount;

            juXing.Generate(new Vector3(0, 0, 0));//设置相对于父类的坐标
            // Rotation and the mirroring negative z scale are applied after Generate and are reset
            // on every call.
            juXing.transform.localRotation = Quaternion.Euler(-90, 0, -90);
            juXing.transform.localScale = new Vector3(1, 1, -1);

            if (duoBian == null)
            {
                duoBian = Instantiate(duoBiTiXingTaiPrefabs);
                duoBian.transform.SetParent(transform);
            }
            // This is the thickness measured along the slope: dividing by the cosine stretches it,
            // and i = 0 leaves it equal to thickness_lvLiao.
            duoBian.length = thickness_lvLiao / Mathf.Cos(angleCount * CommonUtils.DEGREE);
            var widthT = width_lvLiao + thickness_lvLiao * tan_angleCount - thickness_lvLiao / Mathf.Cos(angleCount * CommonUtils.DEGREE);
            // The total width adds the widened run on both angled sides to the two base widths.
            // With both angles at 90 it is width1_lvLiao + width2_lvLiao, 4 with the defaults.
            duoBian.width = widthT * tan_c + widthT * tan_e + width1_lvLiao + width2_lvLiao;
            duoBian.high = high_lvLiao;

            duoBian.angle3 = 90 - angleCount;
            duoBian.angle4 = 90 + angleCount;
            duoBian.angle5 = 180 - angleL_lvLiao;
            duoBian.angle6 = 180 - angleR_lvLiao;

            // Here the scale is set before Generate, whereas the JuXing part is rotated and scaled
            // after its Generate.
            duoBian.transform.localScale = new Vector3(-1, -1, 1);
            var final_width = width + thickness_lvLiao * tan_angleCount - thickness_lvLiao / Mathf.Cos(angleCount * CommonUtils.DEGREE);

            duoBian.Generate(new Vector3(-final_width, -thickness_lvLiao, -final_width * tan_c));//设置相对于父类的坐标
            this.transform.localPosition = position;

        }
    }
}
