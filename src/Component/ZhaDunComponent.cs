/*
 * Builds a pier from a straight body, a rounded front cap and two rear caps, all generated as
 * children and then combined into this object. The isMiddleDun flag chooses the front radius, the
 * cap sweep and whether a tail exists. The slot positions given from the front tip are first
 * turned into successive gaps along the body. After the parts are generated and placed, DoCombine
 * runs, the children are destroyed and width, height and slot-distance dimension lines are added.
 */
using System;
using UnityEngine;

namespace Bim.Component
{
    public class ZhaDunComponent : BaseMultiComponent
    {
        [Header("闸底板长")]
        [Range(0, 255)]
        public float length = 4f;
        [Header("墩宽")]
        [Range(0, 255)]
        public float width = 0.6f;
        /// <summary>
        /// Chooses the layout in Generate. Edge piers get a front radius equal to the full width
        /// and no tail. Middle piers get a half-width front radius and an optional tail.
        /// </summary>
        public bool isMiddleDun;//true中墩//false边墩
        [Header("闸墩高")]
        [Range(0, 255)]
        public float high = 2f;
        /// <summary>
        /// Recomputed on every Generate call, so any inspector value is overwritten.
        /// </summary>
        public float endLength;
        public float radius_Q = 0;//前端半径
        [Header("右边卡槽的宽度1")]
        [Range(0, 255)]
        public float RKwidth1 = 0.1f;
        [Header("右边卡槽的宽度2")]
        [Range(0, 255)]
        public float RKwidth2 = 0.1f;
        [Header("右边卡槽的宽度3")]
        [Range(0, 255)]
        public float RKwidth3 = 0.1f;
        [Header("右边卡槽的深度1")]
        [Range(0, 255)]
        public float Rdepth1 = 0.2f;
        [Header("右边卡槽的深度2")]
        [Range(0, 255)]
        public float Rdepth2 = 0.2f;
        [Header("右边卡槽的深度3")]
        [Range(0, 255)]
        public float Rdepth3 = 0.2f;
        [Header("右边卡槽的间距1")]
        [Range(0, 255)]
        public float Rdistance1 = 12f;
        public float distance1_R;
        [Header("右边卡槽的间距2")]
        [Range(0, 255)]
        public float Rdistance2 = 9f;
        public float distance2_R;
        [Header("右边卡槽的间距3")]
        [Range(0, 255)]
        public float Rdistance3 = 6f;
        public float distance3_R;
        [Header("左边卡槽的宽度1")]
        [Range(0, 255)]
        public float LKwidth1 = 0.1f;
        [Header("左边卡槽的宽度2")]
        [Range(0, 255)]
        public float LKwidth2 = 0.1f;
        [Header("左边卡槽的宽度3")]
        [Range(0, 255)]
        public float LKwidth3 = 0.1f;
        [Header("左边卡槽的深度1")]
        [Range(0, 255)]
        public float Ldepth1 = 0.2f;
        [Header("左边卡槽的深度2")]
        [Range(0, 255)]
        public float Ldepth2 = 0.2f;
        [Header("左边卡槽的深度3")]
        [Range(0, 255)]
        public float Ldepth3 = 0.2f;
        [Header("左边卡槽的间距1")]
        [Range(0, 255)]
        public float Ldistance1 = 13f;
        public float distance1_L;
        [Header("左边卡槽的间距2")]
        [Range(0, 255)]
        public float Ldistance2 = 10f;
        public float distance2_L;
        [Header("左边卡槽的间距3")]
        [Range(0, 255)]
        public float Ldistance3 = 7f;
        public float distance3_L;
        /// <summary>
        /// Only compared with zero. Any positive value gives a tail cap of radius width; the value
        /// itself sets no size.
        /// </summary>
        [Header("墩尾流线半径r1")]
        [Range(0, 255)]
        public float radius_dunWei = 1f;
        /// <summary>
        /// Rear cap radius. When there is no tail it is 0.0001, so the rear caps are still
        /// generated but at near-zero size.
        /// </summary>
        private float radius_H;
        private float angle;
        public ZhaFangDunComponent zhaFangDunPrefabs;//闸方墩
        public ShanXingHuanComponent shanXingHuanPrefabs;//扇形环
        private ZhaFangDunComponent component1;
        private ShanXingHuanComponent component2;
        private ShanXingHuanComponent component3;
        private ShanXingHuanComponent component4;

        public override void Generate(Vector3 position)
        {
            Init();
            // Children are cached and recreated once destroyed, as in the other multi-part
            // components.
            if (component1 == null)
            {
                GameObject gameObject = new GameObject();
                gameObject.transform.SetParent(this.transform);
                component1 = gameObject.AddComponent<ZhaFangDunComponent>();
                component1.transform.parent = this.transform;
            }
            if (component2 == null)
            {
                GameObject gameObject = new GameObject();
                gameObject.transform.SetParent(this.transform);
                component2 = gameObject.AddComponent<ShanXingHuanComponent>();
                component2.transform.parent = this.transform;
            }
            if (component3 == null)
            {
                GameObject gameObject = new GameObject();
                gameObject.transform.SetParent(this.transform);
                component3 = gameObject.AddComponent<ShanXingHuanComponent>();
                component3.transform.parent = this.transform;
            }
            if (component4 == null)
            {
                GameObject gameObject = new GameObject();
                gameObject.transform.SetParent(this.transform);
                component4 = gameObject.AddComponent<ShanXingHuanComponent>();
                component4.transform.parent = this.transform;
            }
            if (!isMiddleDun)
            {
                // Edge piers get no right-side slots. This overwrites the serialized depths, so
                // they stay zero even if isMiddleDun is set later.
                this.Rdepth3 = Rdepth2 = Rdepth1 = 0;
                this.radius_Q = this.width;
                this.radius_H = 0.0001f;
                this.angle = 92f;
                this.endLength = 0;
            }
            else if (isMiddleDun)
            {
                // The middle pier's front cap has radius width/2 and a sweep of 182, against full
                // width and 92 on an edge pier.
                radius_Q = width / 2;
                angle = 182;
                if (radius_dunWei <= 0)
                {
                    this.radius_H = 0.0001f;
                    this.endLength = 0;
                }
                else
                {
                    this.radius_H = this.width;
                    // The tail length is half the width times tan 60°. If CommonUtils.DEGREE
                    // converts degrees to the radians that Mathf.Tan expects, width 0.6 gives
                    // about 0.3 × 1.732 ≈ 0.52.
                    endLength = width / 2 * Mathf.Tan(60 * CommonUtils.DEGREE);
                }
            }

            //右边            
            distance1_R = Rdistance1 - radius_Q - RKwidth1 / 2;
            // A negative gap, for example when a later slot's distance is smaller than an earlier
            // one's, is clamped to 0.
            if (distance1_R <= 0) { distance1_R = 0f; }
            distance2_R = Rdistance2 - radius_Q - RKwidth2 / 2 - distance1_R - RKwidth1;//卡槽2-卡槽1
            if (distance2_R <= 0) { distance2_R = 0f; }
            distance3_R = Rdistance3 - radius_Q - RKwidth3 / 2 - distance2_R - RKwidth2 - distance1_R - RKwidth1;//卡槽3-卡槽2
            if (distance3_R <= 0) { distance3_R = 0f; }
            //左边 
            distance1_L = Ldistance1 - radius_Q - LKwidth1 / 2;
            if (distance1_L <= 0) { distance1_L = 0f; }
            distance2_L = Ldistance2 - radius_Q - LKwidth2 / 2 - distance1_L - LKwidth1;//卡槽2-卡槽1
            if (distance2_L <= 0) { distance2_L = 0f; }
            distance3_L = Ldistance3 - radius_Q - LKwidth3 / 2 - distance2_L - LKwidth2 - distance1_L - LKwidth1;//卡槽3-卡槽2
            if (distance3_L <= 0) { distance3_L = 0f; }

            // The body fills what the front cap and tail leave. With length 4, a middle pier of
            // width 0.6 gives 4 − 0.3 − 0.52 ≈ 3.18.
            component1.length = this.length - this.radius_Q - this.endLength;
            component1.high = this.high;
            component1.width = this.width;
            component1.RKwidth1 = RKwidth1;
            component1.RKwidth2 = RKwidth2;
            component1.RKwidth3 = RKwidth3;
            component1.Rdepth1 = Rdepth1;
            component1.Rdepth2 = Rdepth2;
            component1.Rdepth3 = Rdepth3;
            component1.Rdistance1 = distance1_R;
            component1.Rdistance2 = distance2_R;
            component1.Rdistance3 = distance3_R;
            component1.LKwidth1 = LKwidth1;
            component1.LKwidth2 = LKwidth2;
            component1.LKwidth3 = LKwidth3;
            component1.Ldepth1 = Ldepth1;
            component1.Ldepth2 = Ldepth2;
            component1.Ldepth3 = Ldepth3;
            component1.Ldistance1 = distance1_L;
            component1.Ldistance2 = distance2_L;
            component1.Ldistance3 = distance3_L;
            // The body starts at x = radius_Q, so the front cap occupies 0 to radius_Q.
            component1.Generate(new Vector3(radius_Q, 0, 0));
            component2.radius1 = this.radius_Q;
            component2.radius2 = 0f;
            component2.width = high;
            component2.angle = angle;
            // An edge pier's cap sits at z 0 with an extra 90° about z. A middle pier's cap is
            // centred at z = width/2.
            if (!isMiddleDun)
            {
                component2.Generate(new Vector3(radius_Q, 0, 0));
                component2.transform.localRotation = Quaternion.Euler(-90, 90, 90);
            }
            else
            {
                component2.Generate(new Vector3(radius_Q, 0, this.width / 2));
                component2.transform.localRotation = Quaternion.Euler(-90, 90, 0);
            }
            component3.radius1 = this.radius_H;
            component3.radius2 = 0f;
            component3.width = this.high;
            component3.angle = 60;
            // Both rear caps sit at the body's end, one on each face (z 0 and z width). component4
            // is mirrored by a negative z scale so the pair closes toward the middle.
            component3.Generate(new Vector3(this.radius_Q + this.component1.length, 0, 0));
            component3.transform.localRotation = Quaternion.Euler(-90, -90, 0);
            component4.radius1 = this.radius_H;
            component4.radius2 = 0f;
            component4.width = this.high;
            component4.angle = 60;
            component4.Generate(new Vector3(this.radius_Q + this.component1.length, 0, this.width));
            component4.transform.localScale = new Vector3(1, 1, -1);
            component4.transform.localRotation = Quaternion.Euler(90, 90, 0);

            // Combining happens before the children are destroyed, so only the result of DoCombine
            // remains on this object.
            DoCombine();
            this.transform.localPosition = position;
            foreach (Transform transform in this.transform)
            {
                UnityEngine.Object.Destroy(transform.gameObject);
            }

            #region  尺寸金标
            string str = "边墩e1:";
            if (isMiddleDun)
            {
                str = "中墩e2:";
            }
            // The width line is drawn at x = length − radius_H on the top face. Values are shown
            // in mm, so width 0.6 reads 600mm.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(this.length - this.radius_H, this.high, 0), new Vector3(this.length - this.radius_H, this.high, this.width), new Vector3(0, 1, 0), str + (this.width * 1000).ToString() + "mm");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(this.length / 2, 0, 0), new Vector3(this.length / 2, this.high, 0), new Vector3(0, 0, -1), "墩高H:" + (this.high * 1000).ToString() + "mm");

            // These lines use the raw distances measured from x 0, not the derived gaps. A zero
            // distance draws no line, and the lines are offset upward by one, two and three widths
            // so they do not overlap.
            if (this.Ldistance1 != 0)
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, this.high, this.width / 2), new Vector3(this.Ldistance1, this.high, this.width / 2), new Vector3(0, this.width, 0), "拦污闸首距d1:" + (this.Ldistance1 * 1000).ToString() + "mm");
            }
            if (this.Ldistance2 != 0)
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, this.high, this.width / 2), new Vector3(this.Ldistance2, this.high, this.width / 2), new Vector3(0, this.width * 2, 0), "检修闸首距d2:" + (this.Ldistance2 * 1000).ToString() + "mm");
            }
            if (this.Ldistance3 != 0)
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, this.high, this.width / 2), new Vector3(this.Ldistance3, this.high, this.width / 2), new Vector3(0, this.width * 3, 0), "工作闸首距d3:" + (this.Ldistance3 * 1000).ToString() + "mm");
            }
            #endregion
        }
    }
}
