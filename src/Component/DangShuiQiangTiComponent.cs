/*
 * Builds a wall cross-section extruded along `length` from one or two DuoBianTiXingTaiComponent
 * pieces: an upper section with sloped front and back faces and, for HengZhongShi only, a wider
 * lower section beneath it. Generate converts the slope ratios to face angles, then sizes,
 * generates and y-flips each piece. It then combines the pieces, removes the temporary children,
 * and adds dimension and slope labels in metres. positionX1 and positionX2 are set inside the
 * piece loop and reused by the labels, so the labels rely on the loop running first.
 */
using UnityEngine;

namespace Bim.Component
{
    /// <summary>
    /// 挡水墙体B
    /// </summary>
    public class DangShuiQiangTiComponent : BaseMultiComponent
    {
        /// <summary>
        /// 宽
        /// </summary>
        [RangeAttribute(0, 255)]
        [HeaderAttribute("宽")]
        public float width_ding = 0.3f;

        /// <summary>
        /// 宽
        /// </summary>
        [RangeAttribute(0, 255)]
        [HeaderAttribute("宽")]
        public float width_tai = 1;

        /// <summary>
        /// 高
        /// </summary>
        [RangeAttribute(0, 255)]
        [HeaderAttribute("高")]
        public float high_shang = 1;

        /// <summary>
        /// 高
        /// </summary>
        [RangeAttribute(0, 255)]
        [HeaderAttribute("高")]
        public float high_xia = 1;

        /// <summary>
        /// 长
        /// </summary>
        [RangeAttribute(0, 255)]
        [HeaderAttribute("长")]
        public float length = 1;

        /// <summary>
        /// 坡比
        /// </summary>
        [RangeAttribute(0, 255)]
        [HeaderAttribute("迎水坡比")]
        public float ratio_yingShui = 1f;
        /// <summary>
        /// 坡比
        /// </summary>
        [RangeAttribute(0, 255)]
        [HeaderAttribute("背水坡比")]
        public float ratio_beiShuiShang = 0.3f;

        /// <summary>
        /// 坡比
        /// </summary>
        [RangeAttribute(0, 255)]
        [HeaderAttribute("背水坡比")]
        public float ratio_beiShuiXia = 0.3f;

        public DangQiangStyleEnum dangQiangStyleEnum = DangQiangStyleEnum.YangXieShi;

        /// <summary>
        /// Style variants. The style sets the sign of the upper back face angle and decides whether
        /// the lower section is built.
        /// </summary>
        public enum DangQiangStyleEnum
        {
            YangXieShi,
            FuXieShi,
            HengZhongShi
        }


        /// <summary>
        /// Front face angle, shared by both pieces as angle3.
        /// </summary>
        private float angle1;

        /// <summary>
        /// Upper back face angle, passed as angle4 to the upper piece.
        /// </summary>
        private float angle2;

        /// <summary>
        /// Lower back face angle, passed as angle4 to the lower piece.
        /// </summary>
        private float angle3;

        /// <summary>
        /// x of the upper piece's front top corner, set in the loop.
        /// </summary>
        private float positionX1;

        /// <summary>
        /// x where the upper back face reaches the lower level, set in the loop and used by the
        /// labels.
        /// </summary>
        private float positionX2;

        /// <summary>
        /// Piece count, reset to 2 on every Generate before the style check lowers it.
        /// </summary>
        private float count = 2;

       


        /// <summary>
        /// 函数-生成
        /// </summary>
        public override void Generate(Vector3 position)
        {
            Init();
           

            // Unlike the other components, this adds Atan of the ratio itself, not its reciprocal,
            // to 90. A ratio of 1 gives 90 plus π/4 radians scaled by CommonUtils.DU.
            angle1 = 90 + Mathf.Atan(ratio_yingShui) * CommonUtils.DU;
            angle2 = 90 + Mathf.Atan(ratio_beiShuiShang) * CommonUtils.DU;

            // Only YangXieShi subtracts, tilting the upper back face the other way; FuXieShi and
            // HengZhongShi keep the sum.
            if (dangQiangStyleEnum == DangQiangStyleEnum.YangXieShi)
            {
                angle2 = 90 - Mathf.Atan(ratio_beiShuiShang) * CommonUtils.DU;
            }


            // Only this ratio is guarded because only it is inverted below. The public field
            // itself is changed to 0.0001.
            if (ratio_beiShuiXia == 0)
            {
                ratio_beiShuiXia = 0.0001f;
            }

            angle3 = Mathf.Atan(1 / ratio_beiShuiXia) * CommonUtils.DU;

            // Only HengZhongShi has a lower step. Every other style builds a single piece, and its
            // platform width and lower height are treated as zero for this build only.
            float width_tai = this.width_tai, high_xia = this.high_xia;
            count = 2;
            if(dangQiangStyleEnum!= DangQiangStyleEnum.HengZhongShi)
            {
                count = 1;
                width_tai = high_xia = 0;
            }

            // One pass for the upper piece and, for HengZhongShi, a second for the lower piece.
            for(int i=0;i<count;i++)
            {
                DuoBianTiXingTaiComponent go = new GameObject().AddComponent<DuoBianTiXingTaiComponent>();
                go.transform.SetParent(transform);
                go.width = length;
                if (i==0)
                {
                    go.high = high_shang;
                    go.length = width_ding;
                    go.angle3 = angle1;
                    go.angle4 = angle2;
                    // With the YangXieShi defaults, the local high_xia is 0, so positionX1 = 1 * 1
                    // = 1 and positionX2 = 1 + 0.3 + 1 * 0.3 = 1.6.
                    positionX1 = (high_shang + high_xia) * ratio_yingShui;
                    positionX2 = positionX1 + width_ding + high_shang * ratio_beiShuiShang;
                    // The upper piece is generated at the full height; the y scale of -1 set below
                    // then flips each piece after Generate.
                    go.Generate(new Vector3(positionX1, (high_shang + high_xia), 0));
                }
                else
                {
                    go.high = high_xia;
                    // The lower piece spans the upper piece's base plus the platform. HengZhongShi
                    // defaults give 0.3 + 1 * (1 + 0.3) + 1 = 2.6.
                    go.length = width_ding + high_shang * (ratio_yingShui+ ratio_beiShuiShang)+ width_tai;
                    go.angle3 = angle1;
                    go.angle4 = angle3;
                    go.Generate(new Vector3((high_xia) * ratio_yingShui, high_xia, 0));
                }
                go.transform.localScale = new Vector3(1, -1, 1);
            }
          


            // As in the other components, DoCombine runs before the children are destroyed, and
            // the final position is applied afterwards.
            DoCombine();
            transform.localPosition = position;
            foreach (Transform go1 in transform)
            {
                Destroy(go1.gameObject);
            }


            // These labels are in metres, not millimetres. They use the local high_xia, so for
            // single-piece styles they are placed from the base.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(positionX1, high_xia + high_shang, 0f), new Vector3(positionX1 + width_ding, high_xia + high_shang, 0f), new Vector3(0, 0.5f, 0), "顶宽:" +width_ding.ToString()+"m");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(positionX1, high_xia + high_shang, 0f), new Vector3(positionX1, high_xia, 0f), new Vector3(0, 0, -0.3f), "高:" + high_shang.ToString() + "m");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(positionX1, high_xia + high_shang, 0f), new Vector3(positionX1, high_xia + high_shang, length), new Vector3(0, 0.3f, 0), "长:" + length.ToString() + "m");

            
            // Slope labels sit at mid-height of the upper section, with leaders offset 0.3 outward
            // and upward.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(positionX1- high_shang/2f* ratio_yingShui, high_xia+ high_shang/2f, length/2), new Vector3(positionX1 - high_shang/2f * ratio_yingShui - 0.3f, high_xia + high_shang / 2f+0.3f, length / 2), new Vector3(-0.3f, 0, 0), "迎水坡比:" + ratio_yingShui.ToString());
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(positionX2 - high_shang / 2f * ratio_beiShuiShang, high_xia + high_shang / 2f, length / 2), new Vector3(positionX2 - high_shang / 2f * ratio_beiShuiShang - 0.3f, high_xia + high_shang / 2f + 0.3f, length / 2), new Vector3(-0.3f, 0, 0), "背水坡比:" + ratio_beiShuiShang.ToString());

            // The local high_xia is zero for every style except HengZhongShi, and for HengZhongShi
            // when the field is zero; the lower-section labels are then skipped.
            if (high_xia == 0)
            {
                return;
            }

            // Total height of both sections, drawn further out than the upper height label.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(positionX1, high_xia + high_shang, 0f), new Vector3(positionX1, 0f, 0), new Vector3(0, 0, -0.6f), "高:" + (high_xia + high_shang).ToString() + "m");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(positionX2, high_xia, 0), new Vector3(positionX2 + width_tai, high_xia, 0f), new Vector3(0, 0, -0.3f), "宽:" + width_tai.ToString() + "m");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(positionX2 + width_tai - high_xia / 2f * ratio_yingShui, high_xia /2f, length / 2), new Vector3(positionX2 + width_tai - high_xia / 2f * ratio_yingShui + 0.3f, high_xia / 2f - 0.3f, length / 2), new Vector3(-0.3f, 0, 0), "背水坡比:" + ratio_beiShuiXia.ToString() );


        }
    }
}
