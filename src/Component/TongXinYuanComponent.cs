/*
 * Builds a ring-shaped plate from one ZhuiTongComponent and labels its thickness, diameters and
 * hole position. The inner and outer radii are each set equal at top and bottom, the height is
 * thickness, and the hole centre comes from positionN. After Generate, DoCombine runs, the object
 * is moved to position and the children are destroyed. Dimension lines are then drawn, with extra
 * positioning lines only when the hole is off-centre.
 */
using Bim.Component;
using UnityEngine;

namespace Bim.Component
{
    /// <summary>
    /// 通心圆
    /// </summary>
    public class TongXinYuanComponent : BaseMultiComponent
    {
        /// <summary>
        /// 内直径
        /// </summary>
        [Range(0f, 255f)]
        [Header("内径")]
        public float diameterN = 1f;
        /// <summary>
        /// 外直径
        /// </summary>
        [Header("外径")]
        [Range(0f, 255f)]
        public float diameterW = 4f;
        /// <summary>
        /// 厚度
        /// </summary>
        [Header("厚度")]
        [Range(0f, 255f)]
        public float thickness = 0.4f;

        /// <summary>
        /// 位置属性
        /// </summary>
        public Vector2 positionN = new Vector2(0, 0);
        public override void Generate(Vector3 position)
        {
            Init();
            ZhuiTongComponent zhuiTongComponent = new GameObject().AddComponent<ZhuiTongComponent>();
            zhuiTongComponent.transform.SetParent(transform);
            // Diameters are halved into radii, so diameterN 1 gives 0.5. Each radius is set to the
            // same top and bottom value, so the inner and outer surfaces have a constant radius
            // through the height.
            zhuiTongComponent.radiusBottom_N = diameterN / 2f;
            zhuiTongComponent.radiusTop_N = diameterN / 2f;

            zhuiTongComponent.radiusBottom_W = diameterW / 2f;
            zhuiTongComponent.radiusTop_W = diameterW / 2f;

            // The Vector2 position is handed to the child unchanged. The labels below map its y
            // component onto world z.
            zhuiTongComponent.positionPot = positionN;
            zhuiTongComponent.high = thickness;
            zhuiTongComponent.Generate(new Vector3(0, 0, 0));

            DoCombine();
            // Positioning happens after DoCombine, and the children are destroyed only after that.
            transform.localPosition = position;

            foreach (Transform item in transform)
            {
                Object.Destroy(item.gameObject);
            }

            // A custom lineNames needs at least three entries, and five when positionN is
            // non-zero, because lines[3] and lines[4] are read only in that branch.
            string[] lines = new string[] { "厚", "内径", "外径", "定位x", "定位y" };
            if (lineNames != "")
            {
                lines = lineNames.Split(',');
            }

            // scaleWH sets how far the diameter labels are offset upward. With the defaults, 0.5 -
            // 0.8 = -0.3 is below 0.5, so scaleWH becomes 2. The inner label then sits at 1 and
            // the outer label at 2, keeping them apart.
            float scaleWH = diameterN;
            if (diameterN / 2 - thickness * 2 < 0.5f)
            {
                scaleWH = diameterN + 1;
            }
            if (lines[0] != "")
            {
                // Drawn down the outer edge at x = diameterW/2, which is 2 with the defaults, from
                // y 0 to -thickness.
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(diameterW / 2, 0,0), new Vector3(diameterW / 2, -thickness,0), new Vector3(0.5f, 0, 0), lines[0] + ":" + (thickness * 1000).ToString() + "mm");
            }
            if (lines[1] != "")
            {
                // Centred on the hole position rather than the origin, with positionN.y used as
                // the z coordinate.
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(positionN.x - diameterN / 2, 0, positionN.y), new Vector3(positionN.x + diameterN / 2, 0, positionN.y), new Vector3(0, scaleWH / 2, 0), lines[1] + ":" + (diameterN * 1000).ToString() + "mm");
            }
            if (lines[2] != "")
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(-diameterW / 2, 0, 0), new Vector3(diameterW / 2, 0, 0), new Vector3(0, scaleWH, 0), lines[2] + ":" + (diameterW * 1000).ToString() + "mm");
            }
            // These lines are drawn only for an off-centre hole.
            if (positionN.x != 0 || positionN.y != 0)
            {
                // An unlabelled "." line runs from the origin to the hole centre at y
                // -2×thickness. It is drawn whatever lineNames holds.
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, -thickness * 2, 0), new Vector3(positionN.x, -thickness * 2,positionN.y), new Vector3(0, thickness * 4, 0), ".");

                if (lines[3] != "" && positionN.x != 0)
                {
                    // The x offset runs along z 0 at y 2×thickness and is printed ×1000 in
                    // millimetres.
                    CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, thickness * 2, 0), new Vector3(positionN.x, thickness * 2, 0), new Vector3(0, 0, 0), lines[3] + ":" + (positionN.x * 1000).ToString() + "mm");
                }
                if (lines[4] != "" && positionN.y != 0)
                {
                    // Runs from the hole centre back to z 0 at the hole's x, so together with the
                    // x line it forms an L from the origin to the centre.
                    CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(positionN.x, thickness * 2,positionN.y), new Vector3(positionN.x, thickness * 2, 0), new Vector3(0, 0, 0), lines[4] + ":" + (positionN.y * 1000).ToString() + "mm");
                }
            }

        }



    }
}
