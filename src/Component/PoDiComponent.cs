/*
 * Builds a steep slope joined to a floor slab from three DuoBianTiXingTaiComponent children and
 * annotates the result. Generate first derives the slope angle, the slope gradient k1 and the
 * vertical drop (depth) from ratio_po. It then sizes the slope piece, the floor piece and a
 * 0.001-long joint piece. Both sloped parts are rotated by the slope angle, and all three are
 * mirrored with negative scales. After DoCombine, the object is positioned, the children are
 * destroyed and up to six kinds of dimension lines are drawn.
 */
using System;
using Bim;
using UnityEngine;
namespace Bim.Component
{
    /// <summary>
    /// The three public piece references point to child objects that Generate destroys after
    /// DoCombine.
    /// </summary>
    public class PoDiComponent : BaseMultiComponent
    {
        public DuoBianTiXingTaiComponent douPo;
        public DuoBianTiXingTaiComponent diBan;
        public DuoBianTiXingTaiComponent xieJiao;

        [Header("陡坡宽")]
        [Range(0, 255)]
        public float width_po = 4;

        [Header("陡坡中心偏移量△x")]
        [Range(0, 255)]
        public float offset_po = 0.3f;

        [Header("陡坡长")]
        [Range(0, 255)]
        public float length_po = 3f;

        [Header("陡坡比")]
        [Range(0, 255)]
        public float ratio_po = 4;


        [Header("底板长")]
        [Range(0, 255)]
        public float length_diBan = 7;

        [Header("底板宽")]
        [Range(0, 255)]
        public float width_diBan = 1;

        [Header("底板厚")]
        [Range(0, 255)]
        public float thickness_diBan = 0.4f;

        /// <summary>
        /// angle1 and angle2 are the taper angles of the two sides of the slope piece. depth is the
        /// vertical drop over length_po, used to place the slope annotations.
        /// </summary>
        private float angle1;
        private float angle2;
        private float depth;

        /// <summary>
        /// Overwritten by each Generate call with the slope angle, so values set in the inspector
        /// do not survive a call.
        /// </summary>
        public float angle_xiePo = 0;
        public float angle_leftPo = 0;
        public float angle_rightPo = 0;

        /// <summary>
        /// Negative gradient of the slope (−1/ratio_po), used to lift the width and ratio labels.
        /// It is zero when the ratio is not positive.
        /// </summary>
        private float k1;

        public override void Generate(Vector3 position)
        {
            Init();

            // A zero or negative ratio is treated as nearly vertical by taking the arctangent of
            // 10000 instead of dividing by the ratio.
            if (ratio_po <= 0)
            {
                angle_xiePo = Mathf.Atan(10000f) * CommonUtils.DU;
                k1 = 0;
            }
            else
            {
                // With ratio 4, the angle is atan(0.25) scaled by CommonUtils.DU, and k1 = −0.25.
                angle_xiePo = Mathf.Atan(1f / ratio_po) * CommonUtils.DU;
                k1 = -1.0f / ratio_po;
            }
            depth = 0;
            // Only zero is excluded here, so a negative ratio produces a negative depth. With the
            // defaults, depth = 3 / 4 = 0.75.
            if (ratio_po != 0)
            {
                depth = length_po / ratio_po;
            }
            GameObject obj = new GameObject();
            douPo = obj.AddComponent<DuoBianTiXingTaiComponent>();
            douPo.transform.SetParent(transform);
            // Half the slope width, shifted by the offset, minus half the slab width gives the
            // lateral taper on one side. With the defaults, this is 2 + 0.3 − 0.5 = 1.8 for angle1
            // and 2 − 0.3 − 0.5 = 1.2 for angle2, each over length_po = 3.
            float f = width_po / 2 + offset_po - width_diBan / 2;
            angle1 = Mathf.Atan(f / length_po) * CommonUtils.DU;
            f = width_po / 2 - offset_po - width_diBan / 2;
            angle2 = Mathf.Atan(f / length_po) * CommonUtils.DU;
            // The piece length is the horizontal slope length divided by the cosine of the slope
            // angle, so it measures along the incline.
            douPo.length = length_po / (Mathf.Cos(angle_xiePo * CommonUtils.DEGREE));
            douPo.width = width_diBan;
            douPo.high = thickness_diBan;
            douPo.angle5 = 90 + angle1;
            douPo.angle6 = 90 + angle2;
            douPo.angle4 = 90 - angle_xiePo;

            // The piece is centred on z by starting at −width_diBan/2. It is tilted by the slope
            // angle and then mirrored in x and y.
            douPo.Generate(new Vector3(0, 0, -width_diBan / 2));
            douPo.transform.localRotation = Quaternion.Euler(0, 0, -angle_xiePo);
            douPo.transform.localScale = new Vector3(-1, -1, 1);

            // The final end angles of the slope piece are exposed publicly for other code to read.
            angle_leftPo = douPo.angle5;
            angle_rightPo = douPo.angle6;
            GameObject obj2 = new GameObject();
            diBan = obj2.AddComponent<DuoBianTiXingTaiComponent>();
            diBan.transform.SetParent(transform);
            diBan.length = length_diBan;
            diBan.width = width_diBan;
            diBan.high = thickness_diBan;
            // The floor and the joint piece both take 90 plus half the slope angle on their
            // meeting faces, so the bend is split evenly between them.
            diBan.angle3 = 90 + angle_xiePo / 2;
            diBan.Generate(new Vector3(0, 0, -width_diBan / 2));
            diBan.transform.localRotation = Quaternion.Euler(0, 0, 0);
            diBan.transform.localScale = new Vector3(1, -1, 1);
            GameObject obj3 = new GameObject();
            xieJiao = obj3.AddComponent<DuoBianTiXingTaiComponent>();
            xieJiao.transform.SetParent(transform);
            // A 0.001 length makes this a thin wedge that fills the corner where the slope meets
            // the floor.
            xieJiao.length = 0.001f;
            xieJiao.width = width_diBan;
            xieJiao.high = thickness_diBan;
            xieJiao.angle4 = 90 + angle_xiePo / 2;
            xieJiao.Generate(new Vector3(0, 0, -width_diBan / 2));
            xieJiao.transform.localRotation = Quaternion.Euler(0, 0, -angle_xiePo);
            xieJiao.transform.localScale = new Vector3(1, -1, 1);
            DoCombine();
            transform.localPosition = position;
            foreach (Transform childTransfrom in transform)
            {
                UnityEngine.Object.Destroy(childTransfrom.gameObject);
            }

            //标注

            string[] names = new string[] { "厚", "底长", "坡长", "底宽", "坡宽", "坡比" };

            // A custom lineNames must supply at least six comma-separated entries, because
            // names[5] may be read.
            if (lineNames != "")
            {
                names = lineNames.Split(',');
            }
            //厚
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length_diBan, 0, -width_diBan / 2),
                new Vector3(length_diBan, -thickness_diBan, -width_diBan / 2),
                new Vector3(0.5f, 0, 0), names[0] + ":" + (thickness_diBan * 1000).ToString() + "mm");
            //底长
            if (length_diBan != 0)
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, 0, 0),
                    new Vector3(length_diBan, 0, 0),
                    new Vector3(0, 1, 0), names[1] + ":" + (length_diBan * 1000).ToString() + "mm");

            }

            //坡长
            if (length_po!=0)
            {
                // The slope line starts at the top of the slope (−length_po, depth) and ends at
                // the origin. An offset label is added only when offset_po is non-zero.
                CreateLineObject(DrawlineStyleEnum.slopeLine,
                  new Vector3(-length_po, depth, 0),
                  new Vector3(0, 0, 0),
                  new Vector3(0, 0.3f, 0),
                  names[2] + ":" + (length_po * 1000).ToString() + "mm");
                  
                if (offset_po!=0)
                {
                    CreateLineObject(DrawlineStyleEnum.offsetLine,
                  new Vector3(-length_po, depth, 0),
                  new Vector3(0, 0, 0),
                  new Vector3(0, 0.3f, 0),
                  "△x:"+offset_po);
                }
            }


            //底宽
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length_diBan, 0, -width_diBan / 2),
                new Vector3(length_diBan, 0, width_diBan / 2),
                new Vector3(0, 0.5f, 0), names[3] + ":" + (width_diBan * 1000).ToString() + "mm");

            //坡宽
            CreateLineObject(DrawlineStyleEnum.scaleLine,
                   new Vector3(-length_po, -k1 + thickness_diBan * 2, -offset_po - width_po / 2),
                   new Vector3(-length_po, -k1 + thickness_diBan * 2, -offset_po - width_po / 2 + width_po),
                   new Vector3(-1, 0, 0), names[4] + ":" + (width_po * 1000).ToString() + "mm");

            // The ratio label's second point sits halfway up the slope: (−length_po/2,
            // length_po/(2·ratio_po)).
            if (ratio_po!=0)
            {
                CreateLineObject(DrawlineStyleEnum.ratioLine,
                      new Vector3(1, -k1 + thickness_diBan + 0.7f, -width_diBan / 3),
                      new Vector3(-length_po / 2, length_po / (2 * ratio_po), -width_diBan / 3),
                      new Vector3(0, -k1 + thickness_diBan + 0.7f, -width_diBan / 3), names[5] + ":" + ratio_po);
            }


        }
    }
}
