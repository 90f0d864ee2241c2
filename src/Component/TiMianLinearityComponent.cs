using System.Collections.Generic;
using UnityEngine;

namespace Bim.Component
{
    /// <summary>
    /// A wall, slab or foundation body swept along the route. The section is a trapezoid: its
    /// bottom runs from offsetX to offsetX + length at y = 0, its sides lean out by ratioLeft and
    /// ratioRight (run per unit rise) up to y = high, and an upright top part of height highU
    /// and width widthDing (the trapezoid's top width when widthDing is 0) stands on the top
    /// left corner. scaleX false mirrors the section to the other side of the route.
    /// </summary>
    public class TiMianLinearityComponent : BaseMultiComponent
    {
        [Header("拐弯半径"), Range(5, 8)]
        public float radiusCorner = 5;

        [Header("线性坐标")]
        public List<List<Vector3>> lstThreePositions;

        [Header("高")]
        public float high = 1f;

        [Header("顶部直立段高")]
        public float highU = 0f;

        [Header("底宽")]
        public float length = 1f;

        [Header("左坡比")]
        public float ratioLeft = 0f;

        [Header("右坡比")]
        public float ratioRight = 0f;

        [Header("顶宽")]
        public float widthDing = 0f;

        [Header("后趾宽")]
        public float widthHouZhi = 0f;

        [Header("前趾宽")]
        public float widthQianZhi = 0f;

        [Header("scaleX")]
        public bool scaleX = true;
        [Header("中心点转移")]
        public float offsetX = 0;
        public float angleLine = 0;

        List<Vector3> lstCrossSectionBefore;
        Vector3 positionBack;

        public override void Generate(Vector3 position)
        {
            Init();
            if (lstThreePositions.Count == 0)
            {
                return;
            }

            float xBottomLeft = offsetX;
            float xBottomRight = offsetX + length;
            float xTopLeft = offsetX - ratioLeft * high;
            float xTopRight = offsetX + length + ratioRight * high;
            float widthTop = widthDing > 0 ? widthDing : xTopRight - xTopLeft;

            // The outline runs counter-clockwise: bottom, right side, the upright part if any,
            // then down the left side.
            var outline = new List<Vector2>();
            outline.Add(new Vector2(xBottomLeft, 0));
            outline.Add(new Vector2(xBottomRight, 0));
            outline.Add(new Vector2(xTopRight, high));
            if (highU > 0)
            {
                outline.Add(new Vector2(xTopLeft + widthTop, high));
                outline.Add(new Vector2(xTopLeft + widthTop, high + highU));
                outline.Add(new Vector2(xTopLeft, high + highU));
            }
            outline.Add(new Vector2(xTopLeft, high));

            float sx = scaleX ? 1 : -1;
            var lstCrossSection = new List<Vector3>();
            for (int i = 0; i < outline.Count; i++)
            {
                Vector3 p = new Vector3(outline[i].x * sx, outline[i].y, 0);
                // Repeated corners (a zero bottom width or a top width equal to the trapezoid's)
                // are dropped.
                if (lstCrossSection.Count > 0 && p == lstCrossSection[lstCrossSection.Count - 1])
                    continue;
                if (i == outline.Count - 1 && lstCrossSection.Count > 0 && p == lstCrossSection[0])
                    continue;
                lstCrossSection.Add(p);
            }

            for (int i = 0; i < lstThreePositions.Count; i++)
            {
                var comp = new GameObject().AddComponent<LinearityBaseComponent>();
                comp.transform.SetParent(transform);
                comp.isEnd = false;
                if (i == lstThreePositions.Count - 1)
                {
                    comp.isEnd = true;
                }
                comp.lstThreePositions = lstThreePositions[i];
                comp.lstCrossSection = lstCrossSection;
                comp.radius = radiusCorner;
                if (i != 0)
                {
                    comp.positionBefore = this.positionBack;
                    comp.lstCrossSectionBefore = this.lstCrossSectionBefore;
                }
                comp.Generate(new Vector3(0, 0, 0));

                lstCrossSectionBefore = comp.lstCrossSectionBefore;
                positionBack = comp.positionBack;
            }

            DoCombine();
            transform.localPosition = position;

            foreach (Transform item in this.transform)
            {
                Destroy(item.gameObject);
            }

            // Labels lie in the section plane at the route start; section x runs along angleLine.
            float dx = Mathf.Cos(angleLine * CommonUtils.DEGREE) * sx;
            float dz = Mathf.Sin(angleLine * CommonUtils.DEGREE) * sx;
            // lineNames is a comma list in the order: high, highU, top width, bottom width, left
            // ratio, right ratio, front toe, rear toe. An empty entry hides that label.
            var lineNameArr = new string[] { "高h", "高h2", "顶宽b", "宽l", "坡比i1", "坡比i2", "前趾宽l1", "后趾宽l2" };
            if (lineNames != "")
            {
                lineNameArr = lineNames.Split(',');
            }
            float xMin = Mathf.Min(xBottomLeft, xTopLeft);
            float xMax = Mathf.Max(xBottomRight, xTopRight);
            if (HasLabel(lineNameArr, 0) && high != 0)
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine, At(xMin, 0, dx, dz), At(xMin, high, dx, dz), At(-0.5f, 0, dx, dz), lineNameArr[0] + ":" + (high * 1000).ToString() + "mm");
            }
            if (HasLabel(lineNameArr, 1) && highU > 0)
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine, At(xTopLeft, high, dx, dz), At(xTopLeft, high + highU, dx, dz), At(-0.5f, 0, dx, dz), lineNameArr[1] + ":" + (highU * 1000).ToString() + "mm");
            }
            if (HasLabel(lineNameArr, 2) && widthTop != 0)
            {
                float yTop = high + Mathf.Max(highU, 0);
                CreateLineObject(DrawlineStyleEnum.scaleLine, At(xTopLeft, yTop, dx, dz), At(xTopLeft + widthTop, yTop, dx, dz), new Vector3(0, 0.5f, 0), lineNameArr[2] + ":" + (widthTop * 1000).ToString() + "mm");
            }
            if (HasLabel(lineNameArr, 3) && length != 0)
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine, At(xBottomLeft, 0, dx, dz), At(xBottomRight, 0, dx, dz), new Vector3(0, -0.5f, 0), lineNameArr[3] + ":" + (length * 1000).ToString() + "mm");
            }
            if (HasLabel(lineNameArr, 4) && ratioLeft != 0 && high != 0)
            {
                // Slope marker on the left face: the face itself and its level run.
                CreateLineObject(DrawlineStyleEnum.ratioLine, At(xTopLeft, high, dx, dz), At(xTopLeft, 0, dx, dz), At(xBottomLeft, 0, dx, dz), lineNameArr[4] + ":" + Mathf.Abs(ratioLeft));
            }
            if (HasLabel(lineNameArr, 5) && ratioRight != 0 && high != 0)
            {
                CreateLineObject(DrawlineStyleEnum.ratioLine, At(xTopRight, high, dx, dz), At(xTopRight, 0, dx, dz), At(xBottomRight, 0, dx, dz), lineNameArr[5] + ":" + Mathf.Abs(ratioRight));
            }
            if (HasLabel(lineNameArr, 6) && widthQianZhi != 0)
            {
                // The front toe is the part of the bottom at the far end from offsetX.
                CreateLineObject(DrawlineStyleEnum.scaleLine, At(xMax - widthQianZhi, high, dx, dz), At(xMax, high, dx, dz), new Vector3(0, 0.5f, 0), lineNameArr[6] + ":" + (widthQianZhi * 1000).ToString() + "mm");
            }
            if (HasLabel(lineNameArr, 7) && widthHouZhi != 0)
            {
                // The rear toe starts at offsetX.
                CreateLineObject(DrawlineStyleEnum.scaleLine, At(xMin, high, dx, dz), At(xMin + widthHouZhi, high, dx, dz), new Vector3(0, 0.5f, 0), lineNameArr[7] + ":" + (widthHouZhi * 1000).ToString() + "mm");
            }
        }

        private static bool HasLabel(string[] names, int index)
        {
            return index < names.Length && names[index] != "";
        }

        private static Vector3 At(float x, float y, float dx, float dz)
        {
            return new Vector3(x * dx, y, x * dz);
        }
    }
}
