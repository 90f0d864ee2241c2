/*
 * Builds a wall body with a trapezoidal notch cut into its top, using one JuXingComponent.
 * Generate turns each slope ratio into a face angle and derives the top width and top length from
 * the base size, wall height and ratios. It fills the child's three-segment profile from these
 * values and generates it. After combining, placing at position and removing the child, it draws
 * the top lengths, the top width, the wall height and each non-zero slope ratio. When offset is
 * non-zero it also marks the axis offset.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Bim;

namespace Bim.Component
{
    /// <summary>
    /// 拱坊烟
    /// </summary>
    public class GuFangYanComponent : BaseMultiComponent
    {
        [Header("隘口长")]
        [Range(0,255)]
        public float length_yiKou = 2;
        [Header("隘口高")]
        [Range(0,255)]
        public float high_yiKou = 1;
        [Header("隘口边坡系数")]
        [Range(0,255)]
        public float ratio_yiKou = 0.5f;
        [Header("墙高")]
        [Range(0,255)]
        public float high_qiang = 2f;
        [Header("墙身左坡比")]
        [Range(0, 255)]
        public float ratio_leftPo=1f;
        [Header("墙身右坡比")]
        [Range(0, 255)]
        public float ratio_rightPo=1f;
        [Header("迎水面坡比")]
        [Range(0, 255)]
        public float ratio_yinShui=0.5f;
        [Header("背水面坡比")]
        [Range(0, 255)]
        public float ratio_beiShui=0.3f;
        [Header("墙身底长轴线偏移量△x")]
        [Range(0, 255)]
        public float offset=0;
        [Header("底长")]
        [Range(0,255)]
        public float length_di = 6f;
        [Header("底宽")]
        [Range(0,255)]
        public float width_di = 3f;


        public JuXingComponent guFangYan;

        //计算三角形夹角
        private float angle_yiKou;
        private float angle_leftPo;
        private float angle_rightPo;
        private float angle_yinShui;
        private float angle_beiShui;

        private float angle_gaiChiQiang;
        private float angle_taiChiQiang;

        public float length_qiang;
        /// <summary>
        /// Top lengths to the left and to the right of the notch opening, set in Generate and read
        /// by the top-length dimension lines.
        /// </summary>
        public float length_left;
        public float length_right;


        /// <summary>
        /// Top width, set in Generate as width_di minus the spread of both long faces.
        /// </summary>
        public float width_top;

        public override void Generate(Vector3 position)
        {
            Init();
            // Each ratio is horizontal run per unit of height, so the face angle is atan(1/ratio);
            // ratio 1 gives 45 and ratio 0.5 gives about 63.4. A ratio of zero or less is taken as
            // a vertical 90, which also keeps 1 / ratio from dividing by zero.
            if (ratio_yiKou<=0)
            {
                angle_yiKou = 90;
            }
            else
            {
                angle_yiKou = Mathf.Atan(1 / ratio_yiKou) * CommonUtils.DU;
            }

            if (ratio_leftPo<=0)
            {
                angle_leftPo = 90;
            }
            else
            {
                angle_leftPo = Mathf.Atan(1 / ratio_leftPo) * CommonUtils.DU;
            }

            if (ratio_rightPo<=0)
            {
                angle_rightPo = 90;
            }
            else
            {
                angle_rightPo = Mathf.Atan(1 / ratio_rightPo) * CommonUtils.DU;
            }

            if (ratio_beiShui <= 0)
            {
                angle_beiShui = 90;
            }
            else
            {
                angle_beiShui = Mathf.Atan(1 / ratio_beiShui) * CommonUtils.DU;
            }

            if (ratio_yinShui <= 0)
            {
                angle_yinShui = 90;
            }
            else
            {
                angle_yinShui = Mathf.Atan(1 / ratio_yinShui) * CommonUtils.DU;
            }

            // Both long faces lean inward, so the top is narrower; the defaults give 3 - 2 * (0.3
            // + 0.5) = 1.4.
            width_top = width_di - high_qiang * (ratio_beiShui + ratio_yinShui);

            // The end faces widen the top beyond the base; the defaults give 6 + 2 * (1 + 1) = 10.
            length_qiang = length_di + high_qiang * (ratio_leftPo + ratio_rightPo);

            {
              
                
               
                GameObject guFangYanObj = new GameObject();
                guFangYan = guFangYanObj.AddComponent<JuXingComponent>();
                guFangYan.transform.SetParent(this.transform);

              
                //迎水----------------
                float _length1 = (length_di / 2) - offset - length_yiKou / 2;
                // These are the base segment lengths on either side of the notch: half the base
                // minus half the notch length, shifted by offset in opposite directions. The
                // defaults give 3 - 1 = 2 each, and offset 0.5 makes them 1.5 and 2.5.
                float _length3 = (length_di / 2) + offset - length_yiKou / 2;
                guFangYan.width = width_di;
                guFangYan.length1 = _length1;
                guFangYan.length3 = _length3;
                guFangYan.length2 = length_yiKou;
                guFangYan.high3 = guFangYan.high1 = high_qiang;
                guFangYan.high2 = high_qiang - high_yiKou;
                guFangYan.angleH = angle_yinShui;
                guFangYan.angleQ = angle_beiShui;
                // End and notch angles are passed as 180 minus the face angle, so a vertical face
                // gives 90 and a 45 degree slope gives 135.
                guFangYan.angleL = 180 - angle_rightPo;
                guFangYan.angleR = 180 - angle_leftPo;
                guFangYan.angleM_R = guFangYan.angleM_L = 180 - angle_yiKou;
                // The notch opening at the top widens by high_yiKou * ratio_yiKou on each side;
                // the defaults give 2 + 1 * 0.5 * 2 = 3.
                _length1 = length_yiKou + high_yiKou * ratio_yiKou * 2;//洞口长拓宽长度
                // Top length left over at each end. For example, (10 - 3)/2 = 3.5, then shifted by
                // offset and by half the difference between the end widenings.
                _length1 = (length_qiang - _length1) / 2 - offset + high_qiang * (ratio_leftPo - ratio_rightPo) / 2;//左端头差距
                // The right length adds back twice the offset and the end-slope difference, so
                // left plus right plus the opening always equals length_qiang. The defaults give
                // 3.5 + 3.5 + 3 = 10.
                _length3 = _length1 + 2 * offset + high_qiang * (ratio_rightPo - ratio_leftPo);
                length_left = _length1;
length_right = _length3;
                guFangYan.Generate(new Vector3(0, 0, 0));
            }
            DoCombine();
            this.transform.localPosition = position;
            //如果叶子节点下面挂着节点，需要消除，要不然transform的position会随着组件一起改变。
            foreach (Transform t in this.transform)
            {
                Object.Destroy(t.gameObject);
            }

            // x2 and x3 are the x positions of the left and right top ends, pushed outward from
            // the base by each end slope. x1 is the z where the top begins on the back face.
            float x1 = ratio_beiShui * high_qiang;
            float x2 = -ratio_leftPo * high_qiang;
            float x3 = ratio_rightPo * high_qiang + length_di;


            CreateLineObject(DrawlineStyleEnum.scaleLine,
               new Vector3(x2, high_qiang, x1),
               new Vector3(x2 + length_left, high_qiang, x1),
               new Vector3(0f, 2f, 0),
               "左顶长:" + length_left * 1000 + "mm",
               null);

            CreateLineObject(DrawlineStyleEnum.scaleLine,
               new Vector3(x3, high_qiang, x1),
               new Vector3(x3 - length_right, high_qiang, x1),
               new Vector3(0f, 2f, 0),
               "右顶长:" + length_right * 1000 + "mm",
               null);
            CreateLineObject(DrawlineStyleEnum.scaleLine,
               new Vector3(x2, high_qiang, x1),
               new Vector3(x2, high_qiang, x1 + width_top),
               new Vector3(0, 1, 0),
               "顶宽:" + width_top * 1000 + "mm",
               null);

            //墙高
            CreateLineObject(DrawlineStyleEnum.scaleLine,
                new Vector3(length_di, 0, width_di / 2),
                new Vector3(length_di, high_qiang, width_di / 2),
               new Vector3(0f, 0, -width_di / 2 - 1f),
               "墙高:" + high_qiang * 1000 + "mm",
               null);


            //绘制边坡系数
            if (ratio_leftPo != 0)
            {
                // The marker sits at mid-height on the left end face, where x is -ratio_leftPo
                // times the height reached; the defaults give x = -1 at height 1.
                float x = -ratio_leftPo * (high_qiang/2);

                CreateLineObject(DrawlineStyleEnum.ratioLine,
                   new Vector3(x-1.5f, high_qiang/3, width_di/2),
                   new Vector3(x, high_qiang/2, width_di/2),
                   new Vector3(x-0.5f, high_qiang / 3, width_di/2),
                   "左坡比i2:" + ratio_leftPo.ToString(),
                   null);
            }

            if (ratio_rightPo != 0)
            {
                float x = length_di + ratio_rightPo * (high_qiang / 2);
                CreateLineObject(DrawlineStyleEnum.ratioLine,
                 new Vector3(x+1.5f, high_qiang / 3, width_di / 2),
                 new Vector3(x, high_qiang / 2, width_di / 2),
                 new Vector3(x +0.5f, high_qiang / 3, width_di / 2),
                   "右坡比i3:" + ratio_rightPo.ToString(),
                   null);
            }
            if (ratio_beiShui!=0)
            {
                float x = ratio_beiShui * (high_qiang / 2);
                CreateLineObject(DrawlineStyleEnum.ratioLine,
                 new Vector3(0, high_qiang * 0.75f, x -1.5f),
                 new Vector3(0, high_qiang / 2, x ),
                 new Vector3(0, high_qiang * 0.75f, x -0.5f),
                   "背水坡比i5:" + ratio_beiShui.ToString(),
                   null);
            }
            if (ratio_yinShui!=0)
            {
                // The front face is measured back from width_di, so its mid-height point lies at z
                // = width_di minus half its spread; the defaults give 3 - 0.5 = 2.5.
                float x = width_di- ratio_yinShui * (high_qiang / 2);
                CreateLineObject(DrawlineStyleEnum.ratioLine,
                new Vector3(0, high_qiang * 0.75f, x +1.5f),
                new Vector3(0, high_qiang / 2,x ),
                new Vector3(0, high_qiang * 0.75f, x + 0.5f),
                   "迎水坡比i4:" + ratio_yinShui.ToString(),
                   null);
            }
            //绘制轴线偏移量

            if (offset != 0)
            {
                // This block draws two guides just in front at z = -0.01: a vertical one on the
                // base axis, and one slanting from the top shifted by offset back to that axis. An
                // offset-style line then carries the value.
                CreateLineObject(DrawlineStyleEnum.scaleLine,
                   new Vector3(length_di / 2, high_qiang, -0.01f),
                   new Vector3(length_di / 2,0,-0.01f),
                   new Vector3(0, 0, 0),
                   ".",
                   null);

                CreateLineObject(DrawlineStyleEnum.scaleLine,
                  new Vector3(length_di / 2+offset, high_qiang,-0.01f),
                  new Vector3(length_di / 2, 0, -0.01f),
                  new Vector3(0, 0, 0),
                  ".",
                  null);
                CreateLineObject(DrawlineStyleEnum.offsetLine,
                   new Vector3(length_di / 2, high_qiang, -0.01f),
                   new Vector3(length_di / 2, 0, -0.02f),
                   new Vector3(0, 0, 0),
                   "△:"+offset.ToString(),
                   null);
            }
        }
       
    }
}
