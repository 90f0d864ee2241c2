/*
 * Builds a retaining wall with a sloped body and an outer toe from two DuoBianTiXingTaiComponent
 * pieces, both extending toward negative x from an origin at the wall's back edge. Generate
 * derives the foundation height, body height and body base length from the ratios, builds the body
 * and then the toe, combines them and removes the children. It then draws millimetre labels,
 * skipping the optional ones when their dimension or ratio is zero.
 */
using UnityEngine;

namespace Bim.Component
{
    /// <summary>
    /// 挡土墙体B
    /// </summary>
    public class DangTuQiangBComponent : BaseMultiComponent
    {
        /// <summary>
        /// 宽
        /// </summary>
        [RangeAttribute(0, 255)]
        [HeaderAttribute("墙宽")]
        public float width_tuQiang = 1;

        /// <summary>
        /// 长
        /// </summary>
        [RangeAttribute(0, 255)]
        [HeaderAttribute("墙顶长")]
        public float length_qiangDing = 0.3f;



        /// <summary>
        /// 高
        /// </summary>
        [RangeAttribute(0, 255)]
        [HeaderAttribute("墙高")]
        public float high_qiang = 1.1f;

        /// <summary>
        /// 高
        /// </summary>
        [RangeAttribute(0, 255)]
        [HeaderAttribute("趾外侧高")]
        public float high_qiangWaiZhi = 0.3f;

        /// <summary>
        /// 长
        /// </summary>
        [RangeAttribute(0, 255)]
        [HeaderAttribute("趾长")]
        public float length_waiZhi = 0.3f;

        /// <summary>
        /// 坡比
        /// </summary>
        [RangeAttribute(0, 255)]
        [HeaderAttribute("墙体坡比")]
        public float ratio_tuQiang1 = 0.3f;

        /// <summary>
        /// 坡比
        /// </summary>
        [RangeAttribute(0, 255)]
        [HeaderAttribute("后趾坡比")]
        public float ratio_tuQiang2 = 2;

        /// <summary>
        /// Written by every Generate as the toe length plus the body base length, so any value set
        /// beforehand is overwritten.
        /// </summary>
        public float length_qiangDi ;

        /// <summary>
        /// Height where the body meets the toe: the toe's rise plus its outer height.
        /// </summary>
        private float high_qiangjiChu;

        /// <summary>
        /// Height of the body above high_qiangjiChu.
        /// </summary>
        private float high_qiangTi;

        /// <summary>
        /// Body base length: the top length plus the horizontal run of the sloped face.
        /// </summary>
        private float length_qiangTi;

        private float angle1;

        private float angle2;

        /// <summary>
        /// 函数-生成
        /// </summary>
        public override void Generate(Vector3 position)
        {

            Init();

            // A non-positive ratio leaves its angle at 90, and for the toe ratio it also leaves
            // the rise at zero.
            float hight1 = 0;
            angle1 = 90;
            angle2 = 90;
            if (ratio_tuQiang1 > 0)
            {
                angle1 = Mathf.Atan(1 / ratio_tuQiang1) * CommonUtils.DU;
            }

            if (ratio_tuQiang2>0)
            {
                angle2 = Mathf.Atan(1 / ratio_tuQiang2) * CommonUtils.DU;

                // Toe rise over its length: 0.3 / 2 = 0.15 with defaults.
                hight1 = length_waiZhi /  ratio_tuQiang2;
            }
            // Defaults: 0.15 + 0.3 = 0.45. The body height is then 1.1 - 0.45 = 0.65 and must stay
            // positive.
            high_qiangjiChu = hight1 + high_qiangWaiZhi;
            high_qiangTi = high_qiang- high_qiangjiChu;
            // Defaults: 0.3 + 0.65 * 0.3 = 0.495, and the base length is 0.3 + 0.495 = 0.795.
            length_qiangTi = length_qiangDing + high_qiangTi * ratio_tuQiang1;
            length_qiangDi = length_waiZhi + length_qiangTi;

            for (int i=0;i<2;i++)
            {
                DuoBianTiXingTaiComponent go = new  GameObject().AddComponent<DuoBianTiXingTaiComponent>();
                go.transform.SetParent(transform);
                go.width = width_tuQiang;
                if (i == 0)
                {
                    go.length = length_qiangTi;
                    go.high = high_qiangTi;
                    go.highMiddle = high_qiangjiChu;
                    go.angle3 = angle1;
                    // The body is generated at -length_qiangTi, so its back edge lands at x = 0.
                    go.Generate(new Vector3(-length_qiangTi, 0, 0));
                }
                else
                {
                    // The toe's own height is the rise hight1, stacked on its outer height. Placed
                    // at -length_qiangDi, its inner end meets the body at -length_qiangTi.
                    go.length = length_waiZhi;
                    go.high = high_qiangjiChu - high_qiangWaiZhi;
                    go.highMiddle = high_qiangWaiZhi;
                    go.angle3 = angle2;
                    go.Generate(new Vector3(-length_qiangDi, 0, 0));
                }
               
            }

            // DoCombine runs before the children are destroyed, and the position is applied in
            // between.
            DoCombine();
            transform.localPosition = position;
            foreach (Transform go1 in transform)
            {
                Destroy(go1.gameObject);
            }


            // Heights and lengths are shown in millimetres: the default wall height 1.1 reads
            // 1100mm.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, 0, 0), new Vector3(0, high_qiang, 0), new Vector3(0.3f, 0, 0), "墙高h1:"+ (high_qiang * 1000).ToString() + "mm");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(- length_qiangDing , high_qiang, 0), new Vector3(0, high_qiang, 0), new Vector3(0, 0.3f, 0), " 顶长l1:" +   ( length_qiangDing * 1000).ToString() + "mm");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(- length_qiangDi , 0, 0), new Vector3(0, 0, 0), new Vector3(0, -0.6f, 0), " 底长:" + (length_qiangDi * 1000).ToString() + "mm");

            // Optional labels: the toe height only when positive, the toe length only when
            // positive, and each slope label only when its ratio is non-zero.
            if (high_qiangWaiZhi>0)
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(-length_qiangDi, 0, 0), new Vector3(-length_qiangDi, high_qiangWaiZhi, 0), new Vector3(-0.3f, 0, 0), "外趾高h2:" + (high_qiangWaiZhi * 1000).ToString() + "mm");
            }

            if (length_waiZhi >0)
            {
                
                // The toe length label is lifted by 2 * high_qiangjiChu - high_qiangWaiZhi;
                // defaults give 0.6.
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(-length_qiangDi, high_qiangWaiZhi, 0), new Vector3(-length_qiangTi, high_qiangWaiZhi, 0), new Vector3(0, high_qiangjiChu * 2f - high_qiangWaiZhi, 0), " 外趾长l2:" + (length_waiZhi * 1000).ToString() + "mm");
            }

            if (ratio_tuQiang1 != 0)
            {
                // Anchored at mid-height of the body's sloped face, where its x offset is
                // length_qiangDing plus ratio times half the body height.
                CreateLineObject(DrawlineStyleEnum.ratioLine, new Vector3(-length_qiangDing - ratio_tuQiang1 * (high_qiangTi / 2f) - 1, high_qiangjiChu + high_qiangTi / 2f + 0.5f, 0), new Vector3(-length_qiangDing - ratio_tuQiang1 * (high_qiangTi / 2f), high_qiangjiChu + high_qiangTi / 2f, 0), new Vector3(-length_qiangDing - ratio_tuQiang1 * (high_qiangTi / 2f) - 0.5f, high_qiangjiChu + high_qiangTi / 2f + 0.5f, 0), "墙坡比i1:" + ratio_tuQiang1.ToString());
            }

            if (ratio_tuQiang2 != 0)
            {
                // Anchored at the toe's midpoint, where its height above the outer edge is half
                // the toe length divided by the toe ratio.
                CreateLineObject(DrawlineStyleEnum.ratioLine, new Vector3(-length_qiangTi - length_waiZhi/2f - 1, high_qiangWaiZhi+ length_waiZhi / 2f/ratio_tuQiang2 + 0.5f, 0), new Vector3(-length_qiangTi - length_waiZhi / 2f, high_qiangWaiZhi + length_waiZhi / 2f / ratio_tuQiang2, 0), new Vector3(-length_qiangTi - length_waiZhi / 2f - 0.5f, high_qiangWaiZhi + length_waiZhi / 2f / ratio_tuQiang2 + 0.5f, 0), "趾坡比i2:" + ratio_tuQiang2.ToString());
            }
        }
    }
}
