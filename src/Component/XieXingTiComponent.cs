/*
 * Wraps a single DuoBianTiXingTaiComponent, copying length, width, high and the six angles to it.
 * It then combines, repositions, destroys the child and draws length, width and height dimensions.
 * The far end of the length line and the whole height line are shifted in z by -offsetZ, which is
 * computed from length and angle6.
 */
using UnityEngine;

namespace Bim.Component
{
    public class XieXingTiComponent : BaseMultiComponent
    {
        [Header("长度"), Range(0f, 255)] public float length = 2f;
        [Header("宽度"), Range(0f, 255)] public float width = 3f;
        [Header("高度"), Range(0f, 255)] public float high = 1f;
        [Header("角度1"), Range(0f, 180)] public float angle1 = 90f;
        [Header("角度2"), Range(0f, 180)] public float angle2 = 90f;
        [Header("角度3"), Range(0f, 180)] public float angle3 = 90f;
        [Header("角度4"), Range(0f, 180)] public float angle4 = 90f;
        [Header("角度5"), Range(0f, 180)] public float angle5 = 90f;
        [Header("角度6"), Range(0f, 180)] public float angle6 = 90f;

        public override void Generate(Vector3 position)
        {
            Init();

            var xieXingTi = new GameObject().AddComponent<DuoBianTiXingTaiComponent>();
            xieXingTi.transform.SetParent(this.transform);
            xieXingTi.high = high;
            xieXingTi.width = width;
            xieXingTi.length = length;
            xieXingTi.angle1 = angle1;
            xieXingTi.angle2 = angle2;
            xieXingTi.angle3 = angle3;
            xieXingTi.angle4 = angle4;
            xieXingTi.angle5 = angle5;
            xieXingTi.angle6 = angle6;
            xieXingTi.Generate(new Vector3(0, 0, 0));

            // offsetZ is length divided by the tangent of angle6 scaled by CommonUtils.DEGREE.
            // When angle6 is 0 the tangent is 0, and a nonzero length then yields infinity.
            float offsetZ = length / Mathf.Tan(angle6 * CommonUtils.DEGREE);

            DoCombine();
            transform.localPosition = position;

            foreach (Transform item in transform)
            {
                Destroy(item.gameObject);
            }

            // These are the default labels for the three dimensions. A non-empty lineNames split
            // on commas replaces them position by position, and an empty entry or a zero value
            // skips that dimension.
            string[] lineName = { "长", "宽", "高" };
            if (this.lineNames != "")
            {
                lineName = this.lineNames.Split(',');
            }

            // Each dimension resets offset to 0.5 and raises it to a tenth of the measured value
            // above 5, so a length of 8 is drawn 0.8 away.
            float offset = 0.5f;

            //长度尺
            if (lineName[0] != "" && length != 0)
            {
                offset = 0.5f;
                if (length > 5f)
                {
                    offset = length * 0.1f;
                }
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, high, 0),
                    new Vector3(length, high, -offsetZ),
                    new Vector3(0f, offset, 0f), lineName[0] + ":" + (length * 1000f).ToString() + "mm");
            }

            //宽度尺
            if (lineName[1] != "" && width != 0)
            {
                offset = 0.5f;
                if (width > 5f)
                {
                    offset = width * 0.1f;
                }
                // The width line runs along z from the origin corner on the top plane and is
                // pushed out in -x.
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, high, 0),
                    new Vector3(0, high, width),
                    new Vector3(-offset, 0f, 0f), lineName[1] + ":" + (width * 1000f).ToString() + "mm");
            }

            //高度尺
            if (lineName[2] != "" && high != 0)
            {
                offset = 0.5f;
                if (high > 5f)
                {
                    offset = high * 0.1f;
                }
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length, 0, -offsetZ),
                    new Vector3(length, high, -offsetZ),
                    new Vector3(offset, 0f, 0f), lineName[2] + ":" + (high * 1000f).ToString() + "mm");
            }
        }
    }

}
