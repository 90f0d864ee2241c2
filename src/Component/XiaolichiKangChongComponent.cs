/*
 * Builds a sloped apron in front of a basin floor from one DuoBianTiXingTaiComponent and labels
 * it. It first derives the slope angle, the slope depth, the left and right side angles from the
 * centre offset, and a helper k1 used to place labels. It writes those results into the public
 * angle and depth fields and sets the piece's angles. It then generates and rotates the piece,
 * combines, positions, destroys the children and draws dimension lines.
 */
using Bim.Component;
using UnityEngine;

namespace Bim.Component
{
    /// <summary>
    /// 消力池抗冲组合
    /// </summary>
    public class XiaolichiKangChongComponent : BaseMultiComponent
    {
        /// <summary>
        /// 陡坡宽
        /// </summary>
        [Header("陡坡宽"), Range(0f, 255f)]
        public float width_po = 4f;
        /// <summary>
        /// 陡坡中心偏移量
        /// </summary>
        [Header("陡坡中心偏移量△x"), Range(0f, 255f)]
        public float offset_po = .3f;
        /// <summary>
        /// 陡坡长
        /// </summary>
        [Header("陡坡长"), Range(0f, 255f)]
        public float length_po = 3f;
        /// <summary>
        /// 陡坡比
        /// </summary>
        [Header("陡坡比"), Range(0f, 255f)]
        public float ratio_po = 4f;

        /// <summary>
        /// 底板长
        /// </summary>
        [Header("底板长"), Range(0f, 255f)]
        public float length_diBan = 7f;
        /// <summary>
        /// 底板宽
        /// </summary>
        [Header("底板宽"), Range(0f, 255f)]
        public float width_diBan = 1f;
        /// <summary>
        /// 底板厚
        /// </summary>
        [Header("底板厚"), Range(0f, 255f)]
        public float thickness_diBan = 0.4f;
        /// <summary>
        /// 底板末梢角度
        /// </summary>
        [Header("底板末梢角度"), Range(0f, 255f)]
        public float angleHou = 45f;

        //陡坡角度
        public float angle_xiePo;
        //陡坡左边角度
        public float angle_leftPo;
        //陡坡右边角度
        public float angle_rightPo;
        //斜坡深度
        public float depth;

        /// <summary>
        /// k1 is -1/ratio_po, or 0 for a non-positive ratio. It is read only when placing the
        /// slope-width and ratio labels.
        /// </summary>
        private float k1;
        public override void Generate(Vector3 position)
        {
            Init();
            // A ratio of zero or below has no finite 1/ratio, so the angle falls back to
            // atan(10000), which is nearly vertical, and k1 to 0.
            if (ratio_po <= 0)
            {
                angle_xiePo = Mathf.Atan(10000) * CommonUtils.DU;
                k1 = 0;
            }
            else
            {
                // With ratio_po 4, the angle is atan(0.25) scaled by CommonUtils.DU and k1 is
                // -0.25.
                angle_xiePo = Mathf.Atan(1 / ratio_po) * CommonUtils.DU;
                k1 = -1 / ratio_po;
            }
            depth = 0;
            // Only zero is excluded, so a negative ratio yields a negative depth. With the
            // defaults, depth = 3/4 = 0.75.
            if (ratio_po != 0)
            {
                depth = length_po / ratio_po;
            }

            //避免角度为0
            if (angleHou == 0)
            {
                // The corrected value is written back into the field. It keeps the tangent used
                // for highBottom1 below from being zero.
                angleHou = 0.0001f;
            }
            // Each side angle comes from how far that slope edge sits outside the floor edge over
            // the slope length. Left: 2 + 0.3 - 0.5 = 1.8, giving atan(0.6) ≈ 30.96°. Right: 2 -
            // 0.3 - 0.5 = 1.2, giving atan(0.4) ≈ 21.8°.
            float offsetx = width_po / 2f + offset_po - width_diBan / 2f;
            angle_leftPo = Mathf.Atan(offsetx / length_po) * CommonUtils.DU;
            offsetx = width_po / 2f - offset_po - width_diBan / 2f;
            angle_rightPo = Mathf.Atan(offsetx / length_po) * CommonUtils.DU;
            GameObject xiePo = new GameObject();
            xiePo.transform.SetParent(transform);
            DuoBianTiXingTaiComponent xiePoDuoBian = xiePo.AddComponent<DuoBianTiXingTaiComponent>();
            xiePoDuoBian.length = thickness_diBan;
            xiePoDuoBian.width = width_diBan;
            xiePoDuoBian.high = length_po;
            // thickness_diBan is divided by the tangent of angleHou scaled by CommonUtils.DEGREE.
            xiePoDuoBian.highBottom1 = thickness_diBan / Mathf.Tan(angleHou * CommonUtils.DEGREE);
            xiePoDuoBian.highMiddle = length_diBan;
            xiePoDuoBian.angle1 = 90 + angle_leftPo;
            xiePoDuoBian.angle2 = 90 + angle_rightPo;
            // The two slope faces are set symmetrically at 90 minus and 90 plus the slope angle.
            xiePoDuoBian.angle3 = 90 - angle_xiePo;
            xiePoDuoBian.angle4 = 90 + angle_xiePo;
            xiePoDuoBian.angle1_3 = 90 - angleHou;

            xiePoDuoBian.Generate(new Vector3(length_diBan, -thickness_diBan, -width_diBan / 2f));
            // The piece is rotated 90° about Z after it is generated at the floor corner
            // (length_diBan, -thickness_diBan, -width_diBan/2).
            xiePoDuoBian.transform.localRotation = Quaternion.Euler(0, 0, 90);
            DoCombine();
            transform.localPosition = position;
            foreach (Transform item in transform)
            {
                Object.Destroy(item.gameObject);
            }


            // A custom lineNames must hold at least five entries, and a sixth when ratio_po is
            // non-zero, because line[5] is read only after that check.
            string[] line = new string[] { "厚", "底长", "坡长", "底宽", "坡宽", "坡比" };
            if (lineNames != "")
            {
                line = lineNames.Split(',');
            }
            //底厚
            if (line[0] != "")
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length_diBan, 0, -width_diBan / 2f), new Vector3(length_diBan, -thickness_diBan, -width_diBan / 2f), new Vector3(.5f, 0, 0), line[0] + ":" + (thickness_diBan * 1000).ToString() + "mm");
            }
            //底长
            if (line[1] != ""&& length_diBan!=0)
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, 0, 0), new Vector3(length_diBan, 0, 0), new Vector3(0, 1, 0), line[1] + ":" + (length_diBan * 1000).ToString() + "mm");
            }
            //坡长
            if (line[2] != ""&& length_po!=0)
            {
                // Runs along the slope from (-length_po, depth) down to the origin. With the
                // defaults that is (-3, 0.75) to (0, 0).
                CreateLineObject(DrawlineStyleEnum.slopeLine, new Vector3(-length_po, depth, 0), new Vector3(0, 0, 0), new Vector3(0, .5f, 0), line[2] + ":" + (length_po * 1000).ToString() + "mm");
                if(offset_po != 0)
                {
                    // This label always reads "△x" regardless of lineNames, and the offset is
                    // printed raw, without ×1000.
                    CreateLineObject(DrawlineStyleEnum.offsetLine, new Vector3(-length_po, depth, 0), new Vector3(0, 0, 0), new Vector3(0, .5f, 0),"△x" + ":" + (offset_po).ToString());
                }
            }
            //底宽
            if (line[3] != "")
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length_diBan, 0, -width_diBan / 2f), new Vector3(length_diBan, 0, width_diBan / 2f), new Vector3(0, 1, 0), line[3] + ":" + (width_diBan * 1000).ToString() + "mm");
            }
            //坡宽
            if (line[4] != "")
            {
                // Drawn across the slope's upper end at x -length_po and y -k1 +
                // 2×thickness_diBan, which is 0.25 + 0.8 = 1.05 with the defaults. It runs along z
                // from -offset_po - width_po/2 (-2.3) to 1.7.
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(-length_po, -k1 + thickness_diBan * 2, -offset_po - width_po / 2f), new Vector3(-length_po, -k1 + thickness_diBan * 2, -offset_po - width_po / 2f + width_po), new Vector3(-1, 0, 0), line[4] + ":" + (width_po * 1000).ToString() + "mm");
            }
            //坡比，需要求出坡长的中心点
            if (ratio_po != 0 && line[5] != "")
            {
                // The middle point (-length_po/2, length_po/2/ratio_po) is the slope midpoint;
                // with the defaults it is (-1.5, 0.375), halfway between (-3, 0.75) and the
                // origin. The ratio_po check above keeps this division defined.
                CreateLineObject(DrawlineStyleEnum.ratioLine, new Vector3(1, -k1 + thickness_diBan + .7f, -width_diBan / 3f), new Vector3(-length_po / 2, length_po / 2 / ratio_po, -width_diBan / 3f), new Vector3(0, -k1 + thickness_diBan + .7f, -width_diBan / 3f), line[5] + ":" + (ratio_po));
            }
        }
    }
}
