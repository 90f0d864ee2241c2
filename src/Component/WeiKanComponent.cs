/*
 * Builds a sloped end-sill block from one DuoBianTiXingTaiComponent and labels its length, width,
 * height and slope ratio. The block is lengthened by high × ratio, and its angle3 is derived from
 * ratio. It is generated so that it extends in the negative X direction from the origin. After
 * DoCombine and positioning the children are destroyed, and labels are skipped entirely when any
 * main dimension is zero.
 */
using Bim.Component;
using UnityEngine;

namespace Bim.Component
{
    /// <summary>
    /// 尾坎组合
    /// </summary>
    public class WeiKanComponent : BaseMultiComponent
    {
        /// <summary>
        /// 坡比
        /// </summary>
        public float ratio;
        /// <summary>
        /// 长
        /// </summary>
        public float length = 1f;
        /// <summary>
        /// 宽
        /// </summary>
        public float width = 1f;
        /// <summary>
        /// 高
        /// </summary>
        public float high = 0.5f;
        /// <summary>
        /// 尾坎
        /// </summary>
        public DuoBianTiXingTaiComponent weiKan;
        public override void Generate(Vector3 position)
        {
            Init();
            // Unity's overloaded == treats a destroyed object as null. So once the child created
            // here has been destroyed below, a later call creates a fresh child.
            if (weiKan == null)
            {
                GameObject gameObject = new GameObject();
                gameObject.transform.SetParent(transform);
                weiKan = gameObject.AddComponent<DuoBianTiXingTaiComponent>();
               
            }
            // The slope adds a horizontal run of high × ratio. For example, length 1, high 0.5 and
            // ratio 2 give 2.
            weiKan.length = length + high* ratio;
            weiKan.width = width;
            weiKan.high = high;
            weiKan.angle3 = 90f;
            // The angle stays at 90 when ratio is 0, which avoids the 1/0 in the arctangent. For
            // ratio 2 it is atan(0.5) scaled by CommonUtils.DU.
            if (ratio != 0)
            {
                weiKan.angle3 = Mathf.Atan(1 / ratio) * CommonUtils.DU;
            }
            // The start is set at -weiKan.length along X.
            weiKan.Generate(new Vector3(-weiKan.length, 0, 0));
            DoCombine();
            transform.localPosition = position;
            foreach (Transform item in transform)
            {
                Object.Destroy(item.gameObject);
            }
            // A custom lineNames must hold at least four entries, because line[3] is read whenever
            // the early return below is not taken.
            string[] line = new string[] {"长", "宽", "高","坡比" };
            if (lineNames != "")
            {
                line = lineNames.Split(',');
            }
            // A zero length, width or height returns before any dimension line is drawn.
            if (length == 0||width==0||high==0)
            {
                //不生成线
                return;
            }
            if (line[0] != "")
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, high, 0), new Vector3(-length, high, 0), new Vector3(0, high, 0), line[0] + ":" + (length * 1000).ToString() + "mm");
            }
            if (line[1] != "")
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, 0, 0), new Vector3(0, 0, width), new Vector3(high, 0, 0), line[1] + ":" + (width * 1000).ToString() + "mm");
            }
            if (line[2] != "")
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, 0, 0), new Vector3(0, high, 0), new Vector3(high, 0, 0), line[2] + ":" + (high * 1000).ToString() + "mm");
            }
            // The slope-ratio label is omitted when its name is empty or the ratio is 0.
            if (line[3] == "" || ratio == 0)
            {
                return;
            }

            // The three points are: 0.5 beyond the slope toe at the top, the slope midpoint at
            // half height, and the slope toe at the top. With length 1, high 0.5 and ratio 2 they
            // are (-2.5, 0.5), (-1.5, 0.25) and (-2, 0.5).
            CreateLineObject(DrawlineStyleEnum.ratioLine, new Vector3(-length - high* ratio- 0.5f, high, 0), new Vector3(-length - high/2 * ratio, high/2, 0),new Vector3(-length - high * ratio, high, 0), line[3] + ":" + ratio.ToString());
        }
    }
}
