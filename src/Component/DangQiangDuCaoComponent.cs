/*
 * Builds a wall by passing width, height, base thickness, a face angle, a radius derived from
 * diameter and positionPot to one YuanChuanFangComponent child. It then merges that child with
 * DoCombine and destroys the child objects. Finally it adds up to six labels for the width, top
 * length, height, slope ratio and both positionPot coordinates. The base thickness is the top
 * length widened by the slope, and the same ratio is turned into the face angle.
 */
using UnityEngine;
namespace Bim.Component
{
    /// <summary>
    /// 挡潜墙渡槽
    /// </summary>
    public class DangQiangDuCaoComponent : BaseMultiComponent
    {
        [Header("墙顶长")]
        [Range(0, 255)]
        public float length_top = 0.5f;
        [Header("墙宽")]
        [Range(0, 255)]
        public float width = 2;
        [Header("墙高")]
        [Range(0, 255)]
        public float high = 3;
        [Header("墙坡比")]
        [Range(0, 2)]
        public float ratio = 0.5f;
        [Header("孔径")]
        [Range(0, 2)]
        public float diameter = 0.5f;
        public Vector2 positionPot = new Vector2(0, 0);
        public override void Generate(Vector3 position)
        {
            Init();
            YuanChuanFangComponent yuanChuanFangComponent = new GameObject().AddComponent<YuanChuanFangComponent>();
            yuanChuanFangComponent.transform.SetParent(transform);
            // Computed before the clamp below, so a zero ratio gives exactly length_top. The
            // defaults give 0.5 + 3 * 0.5 = 2.
            float thickness = length_top + high * ratio;
            // The clamp keeps 1 / ratio finite. It is written back into the public field, so an
            // input of 0 later shows as 0.0001 in the ratio label.
            if (ratio == 0)
            {
                ratio = 0.0001f;
            }
            // Face angle from the ratio: 0.5 gives atan(2) ≈ 63.4 degrees.
            float angle = Mathf.Atan(1 / ratio) * CommonUtils.DU;
            yuanChuanFangComponent.length = width;
            yuanChuanFangComponent.high = high;
            yuanChuanFangComponent.width = thickness;
            yuanChuanFangComponent.angle2 = angle;
            // The default diameter 0.5 gives 0.5 / 2 / 1000 + 0.002 = 0.00225.
            yuanChuanFangComponent.radius = diameter / 2 / 1000 + 0.002f;
            yuanChuanFangComponent.positionPot = positionPot;
            yuanChuanFangComponent.Generate(new Vector3(0, 0, 0));
            DoCombine();
            transform.localPosition = position;

            //删除子对象
            foreach (Transform item in transform)
            {
                Destroy(item.gameObject);
            }

            //创建标注线
            string[] names = { "宽", "顶长", "高", "坡比", "定位x", "定位y" };
            // A custom lineNames list needs at least six comma-separated entries. An empty entry
            // or a zero dimension skips that label.
            if (lineNames != "")
            {
                names = lineNames.Split(',');
            }
            if (names[0] != "" && width != 0)
            {
                Vector3 p1 = new Vector3(0, high, 0);
                Vector3 p2 = new Vector3(width, high, 0);
                Vector3 returnP = new Vector3(0, 2, 0);
                CreateLineObject(DrawlineStyleEnum.scaleLine, p1, p2, returnP, names[0] + ":" + (width * 1000) + "mm");
            }

            if (names[1] != "" && length_top != 0)
            {
                Vector3 p1 = new Vector3(0, high, 0);
                Vector3 p2 = new Vector3(0, high, length_top);
                Vector3 returnP = new Vector3(0, 1, 0);
                CreateLineObject(DrawlineStyleEnum.scaleLine, p1, p2, returnP, names[1] + ":" + (length_top * 1000) + "mm");
            }

            if (names[2] != "" && high != 0)
            {
                Vector3 p1 = new Vector3(0, 0, 0);
                Vector3 p2 = new Vector3(0, high, 0);
                Vector3 returnP = new Vector3(-1, 0, 0);
                CreateLineObject(DrawlineStyleEnum.scaleLine, p1, p2, returnP, names[2] + ":" + (high * 1000) + "mm");
            }

            if (names[3] != "" && ratio != 0)
            {
                // The points lie on the sloped face, whose offset at height h is length_top +
                // h*ratio. With the defaults the tip at h = 1.5 sits at 0.5 + 0.75 = 1.25, and the
                // tail at h = 2.1 is pushed 1 further out.
                Vector3 p1 = new Vector3(width, high * 0.7f, length_top + high * 0.7f * ratio + 1);
                Vector3 p2 = new Vector3(width, high / 2, length_top + high / 2 * ratio);
                Vector3 returnP = new Vector3(width, high * 0.7f, length_top + high * 0.7f * ratio);
                CreateLineObject(DrawlineStyleEnum.ratioLine, p1, p2, returnP, names[3] + ":" + ratio);
            }

            // Each position label is offset by the other coordinate: the x dimension is drawn at
            // height positionPot.y and the y dimension at positionPot.x.
            if (names[4] != "" && positionPot.x != 0)
            {
                Vector3 p1 = new Vector3(0, 0, 0);
                Vector3 p2 = new Vector3(positionPot.x, 0, 0);
                Vector3 returnP = new Vector3(0, positionPot.y, 0);
                CreateLineObject(DrawlineStyleEnum.scaleLine, p1, p2, returnP, names[4] + ":" + (positionPot.x * 1000) + "mm");
            }
            if (names[5] != "" && positionPot.y != 0)
            {
                Vector3 p1 = new Vector3(0, 0, 0);
                Vector3 p2 = new Vector3(0, positionPot.y, 0);
                Vector3 returnP = new Vector3(positionPot.x, 0, 0);
                CreateLineObject(DrawlineStyleEnum.scaleLine, p1, p2, returnP, names[5] + ":" + (positionPot.y * 1000) + "mm");
            }
        }
    }
}
