/*
 * Builds a three-part wall: left, middle and right segments, each a DuoBianTiXingTaiComponent with
 * the same cross-section. The segments are rotated 90 - angleL (and mirrored on X), 90, and angleR
 * - 90 degrees about Y. The middle segment is shortened at each end by a setback derived from half
 * of angleL or angleR. After DoCombine and destroying the children, labels with fixed text are
 * added for overall height, top width, foundation height and both side lengths. lineNames is not
 * read here.
 */
using UnityEngine;
namespace Bim.Component
{
    /// <summary>
    /// 挡潜墙廊道
    /// </summary>
    public class DangQiangLangDaoComponent : BaseMultiComponent
    {
        [Header("中墙的长度")]
        [Range(0, 255)]
        public float lengthM = 5;
        [Header("左墙的长度")]
        [Range(0, 255)]
        public float lengthL = 5;
        [Header("右墙的长度")]
        [Range(0, 255)]
        public float lengthR = 5;
        [Header("截水墙的顶宽")]
        [Range(0, 255)]
        public float width1 = 0.25f;
        [Header("截水墙的棱台1")]
        [Range(0, 255)]
        public float width2 = 0.2f;
        [Header("截水墙的棱台2")]
        [Range(0, 255)]
        public float width3 = 0.2f;
        [Header("截水墙的高度1")]
        [Range(0, 255)]
        public float high1 = 1f;
        [Header("截水墙的高度2")]
        [Range(0, 255)]
        public float high2 = 1f;
        [Header("截水墙的高度3")]
        [Range(0, 255)]
        public float high3 = 2f;
        /// <summary>
        /// The upper bound below 180 keeps the half angle used in the tangent below 90 degrees.
        /// </summary>
        [Header("截水墙的角度1")]
        [Range(0, 179.999f)]
        public float angleL = 120f;
        [Header("截水墙的角度2")]
        [Range(0, 179.999f)]
        public float angleR = 120f;
        public override void Generate(Vector3 position)
        {
            Init();
            // Setback at each corner from the half angle: angleL 120 with width2 0.2 gives 0.2 /
            // tan(60) ≈ 0.115.
            float x1 = width2 / Mathf.Tan(angleL / 2 * CommonUtils.DEGREE);
            float x2 = width2 / Mathf.Tan(angleR / 2 * CommonUtils.DEGREE);
            for (int i = 0; i < 3; i++)
            {
                DuoBianTiXingTaiComponent childComponent = new GameObject().AddComponent<DuoBianTiXingTaiComponent>();
                childComponent.transform.SetParent(transform);
                childComponent.highTop = high1;
                // angle3 of 1 pairs with high = width3 * tan(1 degree), a near-flat face of about
                // 0.0035 when width3 is 0.2.
                childComponent.angle3 = 1;
                childComponent.high = width3 * Mathf.Tan(1 * CommonUtils.DEGREE);
                childComponent.length = width2 + width1;
                childComponent.highMiddle = high2;
                childComponent.highBottom1 = width3;
                childComponent.highBottom2 = high3;
                childComponent.angle1_4 = 135;
                if (i == 0)
                {
                    childComponent.width = lengthL;
                    childComponent.angle5 = 180 - angleL / 2;
                    childComponent.angle6 = angleL;
                    // The left segment is built at the left setback point, mirrored on X and
                    // turned 90 - angleL, which is -30 degrees for the default 120.
                    childComponent.Generate(new Vector3(x1, high3 + width3, 0));
                    childComponent.transform.localRotation = Quaternion.Euler(0, 90 - angleL, 0);
                    childComponent.transform.localScale = new Vector3(-1, 1, 1);
                }
                else if (i == 1)
                {
                    // The middle width subtracts both setbacks: 5 - 0.115 - 0.115 ≈ 4.77 with the
                    // defaults.
                    childComponent.width = lengthM - x1 - x2;
                    childComponent.angle5 = 180 - angleL / 2;
                    childComponent.angle6 = 180 - angleR / 2;
                    childComponent.Generate(new Vector3(x1, high3 + width3, 0));
                    childComponent.transform.localRotation = Quaternion.Euler(0, 90, 0);
                }
                else
                {
                    childComponent.width = lengthR;
                    childComponent.angle5 = 180 - angleR / 2;
                    childComponent.angle6 = angleR;
                    // The right segment starts at the right setback point, lengthM - x2, and turns
                    // angleR - 90.
                    childComponent.Generate(new Vector3(lengthM - x2, high3 + width3, 0));
                    childComponent.transform.localRotation = Quaternion.Euler(0, angleR - 90, 0);
                }
            }
            DoCombine();
            transform.localPosition = position;

            //删除子对象
            foreach (Transform item in transform)
            {
                Destroy(item.gameObject);
            }

            //墙高
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, 0, -(width1 + width2 + width3)), new Vector3(0, high1 + high2 + high3, -(width1 + width2 + width3)), new Vector3(0, 0, -1), "墙高h1:" + ((high1 + high2 + high3) * 1000) + "mm");
            // The top width is measured between z = -width2 and z = -(width2 + width1), at
            // mid-length of the middle segment.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(lengthM / 2, high1 + high2 + high3, -width2), new Vector3(lengthM / 2, high1 + high2 + high3, -(width2 + width1)), new Vector3(0, 1, 0), "墙顶宽b1:" + (width1 * 1000) + "mm");
            // high3 is the lowest layer, so the foundation label runs from y 0 to high3.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(lengthM / 2, 0, -(width1 + width2 + width3)), new Vector3(lengthM / 2, high3, -(width1 + width2 + width3)), new Vector3(0, 0, -1), "基础高h2:" + (high3 * 1000) + "mm");
            //墙长
            //左
            float x4 = lengthL * Mathf.Cos((180 - angleL) * CommonUtils.DEGREE);
            // The side wall's projection at 180 - angleL: with lengthL 5 and angleL 120, x4 is 2.5
            // and y4 ≈ 4.33. y4 is applied along Z in the label below.
            float y4 = lengthL * Mathf.Sin((180 - angleL) * CommonUtils.DEGREE);
            //右
            float x5 = lengthR * Mathf.Cos((180 - angleR) * CommonUtils.DEGREE);
            float y5 = lengthR * Mathf.Sin((180 - angleR) * CommonUtils.DEGREE);
            // Each side label starts at the outer end of its setback, -x1 or lengthM + x2, and
            // runs outward by the projected offsets.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0 - x1, high1 + high2 + high3, -width2), new Vector3(0 - x1 - x4, high1 + high2 + high3, -width2 + y4), new Vector3(0, 1, 0), "左墙长l1:" + (lengthL * 1000) + "mm");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(lengthM + x2, high1 + high2 + high3, -width2), new Vector3(lengthM + x2 + x5, high1 + high2 + high3, -width2 + y5), new Vector3(0, 1, 0), "右墙长l2:" + (lengthR * 1000) + "mm");
        }
    }
}
