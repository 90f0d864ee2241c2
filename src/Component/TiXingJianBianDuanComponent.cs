/*
 * Builds a mirrored two-half transition-section solid and labels its dimensions. Generate creates
 * two TiXingJianBianComponent children, gives each half of the front and back widths, and flips
 * the second one across local X. It then calls DoCombine, moves this object to the requested
 * position and destroys the children. Last, it draws labelled dimension lines, taking the label
 * text from lineNames or from built-in defaults.
 */
using Bim.Component;
using UnityEngine;

namespace Bim.Component
{
    /// <summary>
    /// 梯形渐变段组合
    /// </summary>
    public class TiXingJianBianDuanComponent : BaseMultiComponent
    {
        /// <summary>
        /// 前高
        /// </summary>
        public float highBefore = 1.5f;
        /// <summary>
        /// 后高
        /// </summary>
        public float highBack = 1f;

        /// <summary>
        /// 底板厚
        /// </summary>
        public float thickness_diBan = 0.5f;
        /// <summary>
        /// 长度
        /// </summary>
        public float length = 2f;

        /// <summary>
        /// 角度
        /// </summary>
        public float angleBefore = 135f;
        /// <summary>
        /// 角度
        /// </summary>
        public float angleBack = 135f;

        /// <summary>
        /// 宽度
        /// </summary>
        public float widthBefore = 3f;
        /// <summary>
        /// 宽度
        /// </summary>
        public float widthBack = 2f;
        /// <summary>
        /// 边坡厚
        /// </summary>
        public float thicknessBianQiang = 0.5f;
        /// <summary>
        /// 偏移量
        /// </summary>
        public float offset = 0f;
        public override void Generate(Vector3 position)
        {
            Init();
            // Both halves get the same parameters except offset, and each is handed half of the
            // full width. For example, widthBefore 3 gives each half 1.5, so the two mirrored
            // halves span 3 in total.
            TiXingJianBianComponent tiXingJianBian = new GameObject().AddComponent<TiXingJianBianComponent>();
            tiXingJianBian.transform.SetParent(transform);
            tiXingJianBian.highBack = highBack;
            tiXingJianBian.highBefore = highBefore;
            tiXingJianBian.widthBack = (widthBack) / 2f;
            tiXingJianBian.widthBefore = (widthBefore) / 2f;
            tiXingJianBian.angleBack = angleBack;
            tiXingJianBian.angleBefore = angleBefore;
            tiXingJianBian.thickness_diBan = thickness_diBan;
            tiXingJianBian.length = length;
            tiXingJianBian.thicknessBianQiang = thicknessBianQiang;
            tiXingJianBian.offset = offset;


            // Each half is generated at this object's local origin, so the X mirror applied below
            // reflects the second half about the shared centre line.
            tiXingJianBian.Generate(new Vector3(0, 0, 0));

            TiXingJianBianComponent tiXingJianBian2 = new GameObject().AddComponent<TiXingJianBianComponent>();
            tiXingJianBian2.transform.SetParent(transform);
            tiXingJianBian2.highBack = highBack;
            tiXingJianBian2.highBefore = highBefore;
            tiXingJianBian2.widthBack = (widthBack) / 2f;
            tiXingJianBian2.widthBefore = (widthBefore) / 2f;
            tiXingJianBian2.angleBefore = angleBefore;
            tiXingJianBian2.angleBack = angleBack;
            tiXingJianBian2.thickness_diBan = thickness_diBan;
            tiXingJianBian2.length = length;
            tiXingJianBian2.thicknessBianQiang = thicknessBianQiang;
            // Only this half gets the negated offset; it is paired with the X mirror set after its
            // Generate call.
            tiXingJianBian2.offset = -offset;

            tiXingJianBian2.Generate(new Vector3(0, 0, 0));
            // The scale is set after Generate, so the second half is built exactly like the first
            // and only then reflected.
            tiXingJianBian2.transform.localScale = new Vector3(-1, 1, 1);

            // DoCombine runs only after both halves exist, and the position is applied after
            // combining.
            DoCombine();
            transform.localPosition = position;

            // Children are destroyed only after combining. Object.Destroy is deferred to the end
            // of the frame, so enumerating the transform while destroying does not skip children.
            foreach (Transform item in transform)
            {
                Object.Destroy(item.gameObject);
            }


            // A custom lineNames must hold at least seven comma-separated entries, because indices
            // 0 to 6 are read. An empty entry suppresses that label.
            string[] lines = new string[] { "底厚", "前宽", "后宽", "高", "长", "△x", "边厚" };
            if (lineNames != "")
            {
                lines = lineNames.Split(',');
            }

            //底厚
            if (lines[0] != "")
            {
                // Drawn downward at the far end (z = length) from y 0 to -thickness_diBan. The
                // value is converted to millimetres by ×1000, so 0.5 gives "500mm".
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, 0, length), new Vector3(0, -thickness_diBan, length), new Vector3(0, 0, 0.5f), lines[0] + ":" + (thickness_diBan * 1000).ToString() + "mm");
            }

            //前宽
            if (lines[1] != "")
            {
                // Spans the front opening at z 0 from -widthBefore/2 to +widthBefore/2, at height
                // highBefore - thickness_diBan. The defaults give -1.5 to 1.5 at y 1.0.
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(-widthBefore / 2f, highBefore - thickness_diBan, 0), new Vector3(widthBefore / 2f, highBefore - thickness_diBan, 0), new Vector3(0, 0, 2), lines[1] + ":" + (widthBefore * 1000).ToString() + "mm");
            }
            //后宽
            if (lines[2] != "")
            {
                // Sits at the far end and is centred on offset rather than on zero, so the
                // back-width line follows the shifted back opening.
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(-widthBack / 2f + offset, highBefore - thickness_diBan, length), new Vector3(widthBack / 2f + offset, highBefore - thickness_diBan, length), new Vector3(0, 2, 0), lines[2] + ":" + (widthBack * 1000).ToString() + "mm");
            }
            //高
            if (lines[3] != "")
            {
                // The labelled height is highBefore minus thickness_diBan, not highBefore itself.
                // The defaults give (1.5 - 0.5) × 1000 = "1000mm".
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(widthBefore / 2f, 0, 0), new Vector3(widthBefore / 2f, highBefore - thickness_diBan, 0), new Vector3(0, 0, -.5f), lines[3] + ":" + ((highBefore - thickness_diBan) * 1000).ToString() + "mm");
            }
            //长
            if (lines[4] != "")
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, 0, 0), new Vector3(0, 0, length), new Vector3(0, highBefore / 2f, 0), lines[4] + ":" + (length * 1000).ToString() + "mm");
                // The offset line is nested inside the length check, so it appears only when the
                // length label is enabled and offset is non-zero. Its value is printed raw,
                // without the millimetre conversion.
                if (lines[5] != "" && offset != 0)
                {
                    CreateLineObject(DrawlineStyleEnum.offsetLine, new Vector3(0, 0, length), new Vector3(0, 0, 0), new Vector3(0, highBefore / 2f, 0), lines[5] + ":" + offset.ToString());
                }
            }
            //边厚
            if (lines[6] != "")
            {
                // Runs outward from the left front edge. With the defaults it goes from x -1.5 to
                // -2.0 at y 1.0.
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(-widthBefore / 2f, highBefore - thickness_diBan, 0), new Vector3(-widthBefore / 2f - thicknessBianQiang, highBefore - thickness_diBan, 0), new Vector3(0, .5f, 0), lines[6] + ":" + (thicknessBianQiang * 1000).ToString() + "mm");
            }
        }
    }
}
