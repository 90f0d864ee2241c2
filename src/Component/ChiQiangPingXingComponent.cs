/*
 * Configures a single DuoBianTiXingTaiComponent child as a sloped wall: length, width and height
 * are copied over, and the end angles come from angle_left and angle_right. The slope angle is
 * derived from ratio. Generate merges the child with DoCombine, places this object and destroys
 * the children. It then draws up to four labels, whose names can be replaced through lineNames.
 */
using UnityEngine;

namespace Bim.Component
{
    public class ChiQiangPingXingComponent : BaseMultiComponent
    {
        public float length=1;
        public float width=1;
        public float high=0.5f;
        public float ratio=1;
        public float angle_right =90;
        public float angle_left=90;
        public float angle_ratio;

        /// <summary>
        /// The child is created only when this reference is null; otherwise the existing component
        /// is reconfigured.
        /// </summary>
        public DuoBianTiXingTaiComponent chiQiang;
        public override void Generate(Vector3 position)
        {
            Init();
            if (null == chiQiang)
            {
                GameObject gameObject = new GameObject() ;
                gameObject.transform.SetParent(transform);
                chiQiang = gameObject.AddComponent<DuoBianTiXingTaiComponent>();
            }
            chiQiang.length = this.length;
            chiQiang.width = this.width;
            chiQiang.high = this.high;
            chiQiang.angle5 = angle_left;
            chiQiang.angle6 = angle_right;
            chiQiang.angle4 =90;
            // ratio 0 leaves a vertical 90° face. Otherwise the angle is 180 minus the slope
            // angle, so ratio 1 gives 180 − 45 = 135.
            if (ratio != 0)
            {
                chiQiang.angle4 = 180- Mathf.Atan(1 / ratio) * CommonUtils.DU;
            }
            // This exposes the computed face angle on the public field after each Generate.
            angle_ratio = chiQiang.angle4;
            chiQiang.Generate(new Vector3(0, 0, 0));
            DoCombine();
            this.transform.localPosition = position;

            foreach (Transform transform in this.transform)
            {
                Destroy(transform.gameObject);
            }

            string[] names = new string[] {"长","宽","高","坡比" };
                 
           
            // lineNames is split on commas in the order length, width, height, slope, and an empty
            // entry suppresses that label.
            if (this.lineNames != "")
            {
                names = this.lineNames.Split(',');
            }

            // If any dimension is zero, no labels are drawn, but the mesh has already been
            // generated.
            if (length == 0 || width == 0 || high == 0 )
            { return; }


            if (names[0] != "")
            {
                // The label offset is 0.5 up to a length of 3, then 10% of the length: a length of
                // 6 gives 0.6.
                float distance = 0.5f;
                if (length > 3)
                {
                    distance = length * 0.1f;
                }
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, 0, 0), new Vector3(length, 0, 0), new Vector3(0, -distance, 0), names[0]+":"+(length * 1000).ToString() + "mm");
            }

            if (names[1] != "")
            {
                float distance = 0.5f;
                if (width > 3)
                {
                    distance = width * 0.1f;
                }
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, 0, 0), new Vector3(0, 0, width), new Vector3(-distance, 0, 0), names[1] + ":" + (width * 1000).ToString() + "mm");
            }
            if (names[2] != "")
            {
                float distance = 0.5f;
                if (high > 3)
                {
                    distance = high * 0.1f;
                }
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, 0, 0), new Vector3(0, high, 0), new Vector3(-distance, 0, 0), names[2] + ":" + (high * 1000).ToString() + "mm");
            }
            // The slope label points at the middle of the sloped face, at x = length +
            // (high/2)·ratio and y = high/2.
            if (names[3] != "" &ratio != 0)
            {
                CreateLineObject(DrawlineStyleEnum.ratioLine, new Vector3(length+high*ratio*1.5f, 0, 0), new Vector3(length+high/2*ratio, high/2, 0), new Vector3(length + high * ratio, 0, 0), names[3] + ":" + ratio);
            }
        }
    }
}
