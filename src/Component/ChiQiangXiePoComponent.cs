/*
 * Builds a sloped wall solid from one DuoBianTiXingTaiComponent child, merges it through
 * DoCombine, destroys the child objects and then adds dimension labels. The child's size comes
 * from where two lines cross: the slope line through (0, high) and the face line through (length,
 * 0) with slope 1/ratio. Which branch runs depends on whether angle_xiePo is at most 90. The
 * private k, b, x and y fields hold only intermediate values of one Generate call.
 */
using UnityEngine;
namespace Bim.Component
{
    /// <summary>
    /// 池墙斜坡
    /// </summary>
    public class ChiQiangXiePoComponent : BaseMultiComponent
    {
        public float length = 1f;
        public float width = 1f;
        public float high = 0.5f;
        public float ratio = 1;
        public float angle_xiePo = 90;
        public float angle_right = 90;
        public float angle_left = 90;

        public DuoBianTiXingTaiComponent chiQiang;

        private float k1;
        private float k2;
        private float b1;
        private float b2;
        private float x;
        private float y;
        private float angle_chiQiang;
        private float ratio_xiePO;

        public override void Generate(Vector3 position)
        {
            Init();

            // Unity's == reports a destroyed component as null, so once the cleanup below has run,
            // a later call builds a new child.
            if (chiQiang == null)
            {
                GameObject chiQiangGo = new GameObject();
                chiQiangGo.transform.SetParent(transform);
                chiQiang = chiQiangGo.AddComponent<DuoBianTiXingTaiComponent>();
            }
            // The clamp keeps 1 / ratio finite. It is written back into the public field.
            if (ratio <= 0)
            {
                ratio = 0.00001f;
            }
            angle_chiQiang = Mathf.Atan(1 / ratio) * CommonUtils.DU;
            ratio_xiePO = Mathf.Tan(angle_xiePo * CommonUtils.DEGREE);
            // tan is zero at angle_xiePo 0, so k1 falls back to a flat line instead of dividing by
            // zero.
            if (ratio_xiePO == 0)
            {
                k1 = 0;
            }
            else
            {
                k1 = -1 / ratio_xiePO;
            }
            // Both branches intersect y = k1*x + high with y = (x - length) / ratio. With length
            // 1, high 0.5, ratio 1 and angle_xiePo 90, k1 is about 0, so x = (-1 - 0.5) / (0 - 1)
            // = 1.5 and y = 0.5. The child then gets length 1.5, high 0 and highBottom1 0.5.
            if (angle_xiePo <= 90)
            {
                b1 = high;
                k2 = 1 / ratio;
                b2 = -length / ratio;
                x = (b2 - b1) / (k1 - k2);
                y = k1 * x + b1;
                chiQiang.width = width;
                chiQiang.length = x;
                chiQiang.high = high - y;
                chiQiang.highBottom1 = y;
                chiQiang.angle4 = 90 - angle_xiePo;
                chiQiang.angle1_4 = angle_chiQiang;
                chiQiang.angle5 = angle_left;
                chiQiang.angle6 = angle_right;
                chiQiang.Generate(new Vector3(0, y, 0));
            }
            else
            {
                // Above 90 degrees k1 is made positive. With angle_xiePo 120 and ratio 1, k1 ≈
                // 0.577, so x ≈ -1.5 / (0.577 - 1) ≈ 3.55 and y ≈ 2.55. The child high becomes y -
                // high ≈ 2.05 and its length is length + high*ratio = 1.5.
                b1 = high;
                k1 = Mathf.Abs(k1);
                k2 = 1 / ratio;
                b2 = -length / ratio;
                x = (b2 - b1) / (k1 - k2);
                y = k1 * x + b1;
                chiQiang.width = width;
                chiQiang.length = length + high * ratio;
                chiQiang.high = y - high;
                chiQiang.highBottom1 = high;
                chiQiang.angle4 = 180 - angle_chiQiang;
                chiQiang.angle1_4 = angle_chiQiang;
                chiQiang.angle3 = angle_xiePo - 90;
                // angle_left and angle_right go to angle5 and angle6 in the opposite order from
                // the first branch.
                chiQiang.angle5 = angle_right;
                chiQiang.angle6 = angle_left;
                chiQiang.Generate(new Vector3(0, high, 0));
            }
            DoCombine();
            transform.localPosition = position;
            //删除子对象
            foreach (Transform item in transform)
            {
                Destroy(item.gameObject);
            }

            //创建标注线

            string[] names = { "长", "宽", "高", "坡比" };
            // A custom lineNames list needs at least four comma-separated entries, and an empty
            // entry hides that label.
            if (lineNames != "")
            {
                names = lineNames.Split(',');
            }
            if (length == 0 || width == 0 || high == 0)
            {
                return;
            }

            if (names[0] != "")
            {
                //长标注线
                Vector3 p1 = new Vector3(0, 0, 0);
                Vector3 p2 = new Vector3(length, 0, 0);
                Vector3 returnP = new Vector3(0, -length, 0);
                CreateLineObject(DrawlineStyleEnum.scaleLine, p1, p2, returnP, names[0] + ":" + (length * 1000) + "mm");
            }

            if (names[1] != "")
            {
                //宽标注线
                Vector3 p1 = new Vector3(0, 0, 0);
                Vector3 p2 = new Vector3(0, 0, width);
                Vector3 returnP = new Vector3(-length, 0, 0);
                CreateLineObject(DrawlineStyleEnum.scaleLine, p1, p2, returnP, names[1] + ":" + (width * 1000) + "mm");
            }

            if (names[2] != "")
            {
                //高标注线
                Vector3 p1 = new Vector3(0, 0, 0);
                Vector3 p2 = new Vector3(0, high, 0);
                Vector3 returnP = new Vector3(-length, 0, 0);
                CreateLineObject(DrawlineStyleEnum.scaleLine, p1, p2, returnP, names[2] + ":" + (high * 1000) + "mm");
            }

            if (names[3] != "" && ratio != 0)
            {
                //坡比标注箭头线
                Vector3 p1 = new Vector3(length * 3, 0, 1);
                // The arrow tip sits at mid-height of the face: the line through (length, 0) with
                // slope 1/ratio reaches y = high/2 at x = length + high/2*ratio.
                Vector3 p2 = new Vector3(length + high / 2 * ratio, high / 2, 1);
                Vector3 returnP = new Vector3(length * 2, 0, 1);
                CreateLineObject(DrawlineStyleEnum.ratioLine, p1, p2, returnP, names[3] + ":" + ratio);
            }
        }
    }
}
