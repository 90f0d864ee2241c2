/*
 * Builds a stilling-basin wall assembly from three DuoBianTiXingTaiComponent pieces and one
 * JuXingComponent with sloped sides. Two side walls are rotated about Z, one of them mirrored in
 * Z, and an end plate spans the inner width plus both walls. The JuXingComponent is placed at the
 * far end and rotated about Y. After DoCombine and positioning the children are destroyed, and
 * four fixed-text dimension lines are drawn.
 */
using Bim.Component;
using UnityEngine;

namespace Bim.Component
{
    /// <summary>
    /// 消力池边墙
    /// </summary>
    public class XiaoLiChiBianQiangComponent : BaseMultiComponent
    {
        /// <summary>
        /// 厚
        /// </summary>
        public float thickness = 0.25f;

        /// <summary>
        /// 总长
        /// </summary>
        public float length = 3f;
        /// <summary>
        /// 宽
        /// </summary>
        public float width = 1f;
        /// <summary>
        /// 高
        /// </summary>
        public float high = 1f;
        /// <summary>
        /// 侧墙宽度
        /// </summary>
        public float lengthKeng = 0.6f;
        /// <summary>
        /// 侧墙高度
        /// </summary>
        public float highKeng = 0.5f;
        /// <summary>
        /// 侧墙比例
        /// </summary>
        public float ratioKeng = 1f;
        /// <summary>
        /// 斜陡坡比例
        /// </summary>
        public float ratioOutput = 0.25f;

        public override void Generate(Vector3 position)
        {
            Init();
            for (int i = 0; i < 3; i++)
            {
                DuoBianTiXingTaiComponent xieBanDuoBian = new GameObject().AddComponent<DuoBianTiXingTaiComponent>();
                xieBanDuoBian.transform.SetParent(transform);
                // ratioKeng is turned into degrees with an explicit 180/π, so ratioKeng 1 gives
                // 45. Only the two side walls use it.
                float angle = Mathf.Atan(ratioKeng) * (180 / Mathf.PI);
                if (i == 0 || i == 1)
                {
                    xieBanDuoBian.width = thickness;
                    xieBanDuoBian.length = high + highKeng;
                    // The three side-wall segments add up to the total length. With the defaults,
                    // high = 0.5 × 1 = 0.5 and highTop = 3 - 0.6 - 0.5 = 1.9, so 0.5 + 0.6 + 1.9 =
                    // 3.
                    xieBanDuoBian.high = highKeng * ratioKeng;
                    xieBanDuoBian.highMiddle = lengthKeng;
                    xieBanDuoBian.highTop = length - lengthKeng - xieBanDuoBian.high;
                    xieBanDuoBian.angle4 = (90 - angle);
                    if (i == 0)
                    {
                        // The walls sit just outside the inner width, at z ±(width/2 + thickness),
                        // which is ±0.75 with the defaults.
                        xieBanDuoBian.Generate(new Vector3(thickness, 0, -width / 2f - thickness));
                    }
                    else
                    {
                        xieBanDuoBian.Generate(new Vector3(thickness, 0, width / 2f + thickness));
                        // The mirror is set after Generate, so this wall is built like the first
                        // and then reflected to face inward.
                        xieBanDuoBian.transform.localScale = new Vector3(1, 1, -1);
                    }
                    // Both walls are rotated only after they have been generated.
                    xieBanDuoBian.transform.localRotation = Quaternion.Euler(0, 0, -90);
                }
                else if (i == 2)
                {
                    // The end plate spans the inner width plus both wall thicknesses (1 + 0.5 =
                    // 1.5). Its height matches the walls' high + highKeng, and it is started one
                    // plate height below y 0.
                    xieBanDuoBian.width = width + thickness * 2;
                    xieBanDuoBian.length = thickness;
                    xieBanDuoBian.high = high + highKeng;
                    xieBanDuoBian.Generate(new Vector3(0, -xieBanDuoBian.high, -width / 2f - thickness));
                }
            }

            JuXingComponent zhiDouPo = new GameObject().AddComponent<JuXingComponent>();
            zhiDouPo.transform.SetParent(transform);
            zhiDouPo.width = thickness;
            zhiDouPo.high1 = zhiDouPo.high3 = high;
            zhiDouPo.high2 = 0;
            // The three plan segments fill the full outer width. With the defaults, length1 =
            // length3 = 0.25 + 1 × 0.25 = 0.5 and length2 = 1.5 - 1.0 = 0.5.
            zhiDouPo.length1 = zhiDouPo.length3 = thickness + high * (ratioOutput);
            zhiDouPo.length2 = (width + thickness * 2) - zhiDouPo.length1 * 2;
            float angle2 = Mathf.Atan(ratioOutput) * (180 / Mathf.PI);
            // Each side is tilted 90° plus the slope angle. With ratioOutput 0.25, atan(0.25) ≈
            // 14.04°, so the angles are about 104.04°.
            zhiDouPo.angleM_L = zhiDouPo.angleM_R = 90 + angle2;
            // Placed past the walls at x = length + 2×thickness (3.5 with the defaults). It is
            // rotated -90° about Y only after generation.
            zhiDouPo.Generate(new Vector3(length + thickness * 2, -high, -width / 2f - thickness));
            zhiDouPo.transform.localRotation = Quaternion.Euler(0, -90, 0);
            DoCombine();
            transform.localPosition = position;

            foreach (Transform item in transform)
            {
                Object.Destroy(item.gameObject);
            }

            // These labels concatenate float × 1000 directly, without lineNames, so thickness 0.25
            // prints "250mm".
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, 0, -width / 2f), new Vector3(thickness, 0, -width / 2f), new Vector3(0, .5f, 0), "壁厚:" + (thickness * 1000) + "mm");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(thickness, 0, -width / 2f), new Vector3(thickness + length, 0, -width / 2f), new Vector3(0, .5f, 0), "长:" + (length * 1000) + "mm");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(thickness, 0, width / 2f), new Vector3(thickness, 0, -width / 2f), new Vector3(0, .5f, 0), "宽:" + (width * 1000) + "mm");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(thickness * 2 + length, 0, -width / 2f), new Vector3(thickness * 2 + length, -high, -width / 2f), new Vector3(.5f, 0, 0), "高:" + (high * 1000) + "mm");

        }

    }
}
