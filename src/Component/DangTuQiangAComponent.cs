/*
 * Builds a single-piece retaining wall from one DuoBianTiXingTaiComponent, using a foundation
 * height, top and base widths, and left and right end angles. It then combines the piece, removes
 * the temporary child, and draws up to five millimetre dimension labels whose captions can be
 * replaced through lineNames.
 */
using System;
using UnityEngine;

namespace Bim.Component
{
    /// <summary>
    /// 挡土墙体A
    /// </summary>
    public class DangTuQiangAComponent : BaseMultiComponent
    {
        /// <summary>
        /// 长
        /// </summary>
        [RangeAttribute(0, 255)]
        [HeaderAttribute("挡土墙长")]
        public float length_tuQiang = 0.3f;

        /// <summary>
        /// 顶宽
        /// </summary>
        [RangeAttribute(0, 255)]
        [HeaderAttribute("挡土墙顶宽")]
        public float width_tuQiangDing = 0.3f;

        /// <summary>
        /// 底宽
        /// </summary>
        [RangeAttribute(0, 255)]
        [HeaderAttribute("挡土墙底宽")]
        public float width_tuQiangJiChu = 1f;

        /// <summary>
        /// 高
        /// </summary>
        [RangeAttribute(0, 255)]
        [HeaderAttribute("挡土墙墙高")]
        public float high_tuQiang = 1f;

        /// <summary>
        /// 高
        /// </summary>
        [RangeAttribute(0, 255)]
        [HeaderAttribute("挡土墙基础高")]
        public float high_tuQiangJiChu = 0.3f;

        /// <summary>
        /// 角度
        /// </summary>
        [RangeAttribute(0, 255)]
        [HeaderAttribute("挡土墙偏移角左")]
        public float angleL = 90;

        /// <summary>
        /// 角度
        /// </summary>
        [RangeAttribute(0, 255)]
        [HeaderAttribute("挡土墙偏移角右")]
        public float angleR = 90;


        /// <summary>
        /// 函数-生成
        /// </summary>
        public override void Generate(Vector3 position)
        {
            Init();
            DuoBianTiXingTaiComponent go = new GameObject().AddComponent<DuoBianTiXingTaiComponent>();
            go.transform.SetParent(transform);
            // Atan of the body height over the width difference. Defaults give (1 - 0.3) / (1 -
            // 0.3) = 1, so Atan(1) = π/4 radians before scaling. Equal widths divide by float
            // zero, giving infinity and Atan = π/2; equal widths and heights give 0 / 0 = NaN.
            float angleM = Mathf.Atan((high_tuQiang - high_tuQiangJiChu) / (width_tuQiangJiChu - width_tuQiangDing)) * CommonUtils.DU;
            go.width = length_tuQiang;
            // The body height excludes the foundation, so high_tuQiangJiChu must not exceed
            // high_tuQiang.
            go.high = high_tuQiang - high_tuQiangJiChu;
            go.highMiddle = high_tuQiangJiChu;
            go.length = width_tuQiangJiChu;
            go.angle4 = angleM;
            // angleR feeds angle5 and angleL feeds angle6.
            go.angle5 = angleR;
            go.angle6 = angleL;
            go.Generate(new Vector3(0, 0, 0));
            // The child is destroyed only after DoCombine, and the final position is set in
            // between.
            DoCombine();
            transform.localPosition = position;
            foreach (Transform go1 in transform)
            {
                Destroy(go1.gameObject);
            }
            // Default captions, in order: wall height, foundation height, top width, base width,
            // length. A non-empty lineNames replaces all of them and must split into at least five
            // entries, since all five are indexed. An empty entry skips its label, so "a,,b,c,d"
            // omits the foundation height label.
            string[] _names = { "墙高", "基础高", "顶宽", "底宽", "长" };
            if (lineNames != "")
            {
                _names = lineNames.Split(',');
            }
            
            if(_names[0]!="")
            {
                // Values are shown in millimetres: the default height 1 reads 1000mm.
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, 0, 0), new Vector3(0, high_tuQiang, 0), new Vector3(-1, 0, 0), _names[0] + ":" + (high_tuQiang * 1000).ToString() + "mm");
            }
            if (_names[1] != "")
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(width_tuQiangJiChu, 0, 0), new Vector3(width_tuQiangJiChu, high_tuQiangJiChu, 0), new Vector3(1, 0, 0), _names[1] + ":" + (high_tuQiangJiChu * 1000).ToString() + "mm");
            }
            if (_names[2] != "")
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(width_tuQiangDing, high_tuQiang, 0), new Vector3(0, high_tuQiang, 0), new Vector3(0, 0.5f, 0), _names[2] + ":" + (width_tuQiangDing * 1000).ToString() + "mm");
            }
            if (_names[3] != "")
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(width_tuQiangJiChu, 0, 0), new Vector3(0, 0, 0), new Vector3(0, -1, 0), _names[3] + ":" + (width_tuQiangJiChu * 1000).ToString() + "mm");
            }

            if (_names[4] != "")
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, high_tuQiang, 0), new Vector3(0, high_tuQiang, length_tuQiang), new Vector3(0, 1, 0), _names[4] + ":" + (length_tuQiang * 1000).ToString() + "mm");
            }
        }
    }
}
