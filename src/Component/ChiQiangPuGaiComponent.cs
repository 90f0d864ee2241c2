/*
 * Builds four sloped wall pieces around a trapezoid outline and merges them into one mesh. The
 * outline has a top edge lengthTi_shang, a depth high_ti and side angles angle1 and angle2. Each
 * loop pass creates a new DuoBianTiXingTaiComponent with the same cross-section (length_chiQiang,
 * high_chiQiang, slope from ratio). Pass 0 is the top edge, 1 the left side, 2 the right side and
 * 3 the bottom edge. The bottom edge's length depends on posL and posR from passes 1 and 2, so the
 * loop order matters. After DoCombine the children are destroyed and dimension labels are drawn.
 */
using UnityEngine;

namespace Bim.Component
{
    public class ChiQiangPuGaiComponent : BaseMultiComponent
    {
        public float length_chiQiang = 1;
        public float high_chiQiang = 0.5f;
        public float ratio = 1;
        public float lengthTi_shang = 10;
        public float lengthTi_xia;
        public float high_ti = 5;
        public float angle1 = 90;
        public float angle2 = 90;
        /// <summary>
        /// posL and posR are written in loop passes 1 and 2 and read in pass 3.
        /// </summary>
        private float posL;
        private float posR;

        /// <summary>
        /// This holds only the last piece created; each pass overwrites it.
        /// </summary>
        public DuoBianTiXingTaiComponent chiQiang;
        public override void Generate(Vector3 position)
        {
            Init();
            // A zero wall length or height produces no pieces and no labels.
            if (length_chiQiang == 0 || high_chiQiang == 0)
            {
                return;
            }
            for (int i = 0; i < 4; i++)
            {
                GameObject o = new GameObject();
                o.transform.SetParent(transform);
                chiQiang = o.AddComponent<DuoBianTiXingTaiComponent>();
                chiQiang.length = length_chiQiang;
                chiQiang.high = high_chiQiang;
                if (ratio!=0)
                {
                    chiQiang.angle4 = 180 - Mathf.Atan(1 / ratio) * CommonUtils.DU;
                }
                
                if (i == 0)
                {
                    chiQiang.width = lengthTi_shang;
                    // The end angles of the top edge are half the supplement of each side angle,
                    // so a 90° side gives a 45° end. The top edge's ends then meet the side
                    // pieces' ends.
                    chiQiang.angle6 = (180-angle2)/2;
                    chiQiang.angle5 = (180 - angle1) / 2;
                    chiQiang.Generate(new Vector3(0, 0, 0));
                    chiQiang.transform.localRotation = Quaternion.Euler(0, 90, 0);
                }
                else if (i == 1)
                {
                    // posL is the horizontal shift of the bottom-left corner, high_ti/tan(angle1).
                    // It is zero when angle1 is 90.
                    if (angle1 != 90)
                    {
                        posL = high_ti / Mathf.Tan(angle1 * CommonUtils.DEGREE);
                    }
                    else
                    {
                        posL = 0;
                    }
                    // The side piece's length is the slanted edge high_ti / sin(angle1): with
                    // high_ti 5 and angle1 60 that is 5 / 0.866 ≈ 5.77, and posL is 5 / tan 60 ≈
                    // 2.89.
                    chiQiang.width = high_ti / Mathf.Sin(angle1 * CommonUtils.DEGREE);
                    chiQiang.angle6 = (180 - angle1) / 2;
                    chiQiang.angle5 = angle1/2;
                    
                    chiQiang.Generate(new Vector3(-posL, 0, -high_ti));
                    chiQiang.transform.localRotation = Quaternion.Euler(0, 90-angle1, 0);
                }
                else if (i == 2)
                {
                    if (angle2 != 90)
                    {
                        // This mirrors posL using the supplement of angle2: angle2 120 gives 5 /
                        // tan 60 ≈ 2.89 with high_ti 5.
                        posR = high_ti / Mathf.Tan((180 - angle2) * CommonUtils.DEGREE);
                    }
                    else
                    {
                        posR = 0;
                    }
                    chiQiang.width = high_ti / Mathf.Sin((180 - angle2) * CommonUtils.DEGREE);
                    chiQiang.angle6 = (180 - angle2) / 2;
                    chiQiang.angle5 = angle2/2;
                    
                    chiQiang.Generate(new Vector3(lengthTi_shang - posR, 0, -high_ti));
                    chiQiang.transform.localRotation = Quaternion.Euler(0, angle2-90, 0);
                    // The negative x scale mirrors the right piece so its sloped face matches the
                    // left one.
                    chiQiang.transform.localScale = new Vector3(-1, 1, 1);
                }
                else if (i == 3)
                {
                    // The bottom edge length is posL + top − posR: a top of 10 with angle1 60
                    // (posL ≈ 2.89) and angle2 90 (posR 0) gives ≈ 12.89.
                    lengthTi_xia = posL + lengthTi_shang - posR;
                    chiQiang.width = lengthTi_xia;
                    chiQiang.angle6 = angle2/2;
                    chiQiang.angle5 = angle1/2;
                    chiQiang.Generate(new Vector3(-posL, 0, -high_ti));
                    chiQiang.transform.localRotation = Quaternion.Euler(0,  90, 0);
                    chiQiang.transform.localScale = new Vector3(-1, 1, 1);
                }
            }
            DoCombine();
            this.transform.localPosition = position;

            foreach (Transform transform in this.transform)
            {
                Destroy(transform.gameObject);
            }

            float distance = 0.5f;
            if (length_chiQiang > 3)
            {
                distance = length_chiQiang * 0.1f;
            }
            // tp is the x position of the left side at half depth: −tan(90° − angle1)·high_ti/2,
            // which is 0 when angle1 is 90. The length and height labels start there.
            float tp = -Mathf.Tan((90 - angle1) * Mathf.Deg2Rad) * (high_ti / 2);
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(tp, 0, -high_ti / 2), new Vector3(tp+ length_chiQiang, 0, -high_ti / 2), new Vector3(0, -distance, 0), "长l:" + (length_chiQiang * 1000).ToString() + "mm");
            distance = 0.5f;
            if (high_chiQiang > 3)
            {
                distance = high_chiQiang * 0.1f;
            }
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(tp, 0,-high_ti/2), new Vector3(tp, high_chiQiang, -high_ti / 2), new Vector3(-distance, 0, 0), "高h:" + (high_chiQiang * 1000).ToString() + "mm");
            // ratio 0 means vertical walls, so the slope label is skipped.
            if (ratio == 0)
            { return; }
            // The slope label is placed a quarter of the way along the top edge and points at
            // mid-height of the wall face.
            CreateLineObject(DrawlineStyleEnum.ratioLine, new Vector3(lengthTi_shang / 4, 0, -length_chiQiang * 3), new Vector3(lengthTi_shang / 4, high_chiQiang / 2, -length_chiQiang - (high_chiQiang / 2) * ratio), new Vector3(lengthTi_shang / 4, 0, -length_chiQiang * 2), "坡比i:" + ratio.ToString());
        }
    }
}
