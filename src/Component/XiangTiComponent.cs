/*
 * Builds a box-on-slab assembly: two slabs sandwich a hollow box that is inset by equal margins on
 * each side. The vertical gap between the full height and the box height is split equally between
 * the two slabs, and the box fills the remaining band between them. After DoCombine and
 * positioning the children are destroyed. Six dimension lines with fixed label text are drawn,
 * without using lineNames.
 */
using Bim.Component;
using UnityEngine;

namespace Bim.Component
{
    /// <summary>
    /// 箱体组合
    /// </summary>
    public class XiangTiComponent : BaseMultiComponent
    {
        /// <summary>
        /// 箱体长
        /// </summary>
        [Header("箱体长度"), Range(0f, 255f)]
        public float length_xiang = 1f;
        /// <summary>
        /// 箱体宽度
        /// </summary>
        [Header("箱体宽度"), Range(0f, 255f)]
        public float width_xiang = 2f;
        /// <summary>
        /// 箱体高度
        /// </summary>
        [Header("箱体高度"), Range(0f, 255f)]
        public float high_xiang = 1f;
        /// <summary>
        /// 底板长
        /// </summary>
        [Header("底板长度"), Range(0f, 255f)]
        public float length_diBan = 4f;
        /// <summary>
        /// 底板宽
        /// </summary>
        [Header("底板宽度"), Range(0f, 255f)]
        public float width_diBan = 4f;

        /// <summary>
        /// 底板高度
        /// </summary>
        [Header("底板高度"), Range(0f, 255f)]
        public float high_diBan = 4f;


        public override void Generate(Vector3 position)
        {
            Init();
            // The margins centre the box on the slab. With the defaults, (4 - 1)/2 = 1.5 along x
            // and (4 - 2)/2 = 1 for the other horizontal axis; that second margin is used as the z
            // coordinate in the labels below.
            float xCouTanWeiYi = (length_diBan - length_xiang) / 2;
            float yCouTanWeiYi = (width_diBan - width_xiang) / 2;
            // Each slab gets half of what is left after the box height. With the defaults, (4 -
            // 1)/2 = 1.5, so the slabs plus the box total 1.5 + 1 + 1.5 = 4. Keeping high_xiang at
            // or below high_diBan keeps this non-negative.
            float heigCouTanWeiYi = (high_diBan - high_xiang) / 2;
            for (int i = 0; i < 2; i++)
            {
                DuoBianTiXingTaiComponent diBan = new GameObject().AddComponent<DuoBianTiXingTaiComponent>();
                diBan.transform.SetParent(transform);
                diBan.high = heigCouTanWeiYi;
                diBan.length = length_diBan;
                diBan.width = width_diBan;
                if (i == 0)
                {
                    // The first slab is started at -1.5 and the second at -high_diBan (-4 with the
                    // defaults), one heigCouTanWeiYi apart from the box's band.
                    diBan.Generate(new Vector3(0, -heigCouTanWeiYi, 0));
                }
                else
                {
                    diBan.Generate(new Vector3(0, -high_diBan, 0));
                }
            }

            FangChuanFangComponent xiangTi = new GameObject().AddComponent<FangChuanFangComponent>();
            xiangTi.transform.SetParent(transform);
            xiangTi.high = high_xiang;
            // Equal margins on both sides plus the box length add back up to the slab length: 1.5
            // + 1 + 1.5 = 4.
            xiangTi.length1 = xiangTi.length3 = xCouTanWeiYi;
            xiangTi.length2 = length_xiang;
            xiangTi.width1 = xiangTi.width3 = yCouTanWeiYi;
            xiangTi.width2 = width_xiang;
            // The box is started at -high_xiang - heigCouTanWeiYi (-2.5 with the defaults), one
            // high_xiang below the first slab's start.
            xiangTi.Generate(new Vector3(0, -high_xiang - heigCouTanWeiYi, 0));

            DoCombine();
            transform.localPosition = position;

            // Destruction happens after combining; Object.Destroy is deferred until the end of the
            // frame.
            foreach (Transform item in transform)
            {
                Object.Destroy(item.gameObject);
            }
            //底板厚
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, 0, 0), new Vector3(0, -high_diBan, 0), new Vector3(0, 0, -1), "底板厚d:" + (high_diBan * 1000).ToString() + "mm");
            //底板宽
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, 0, 0), new Vector3(length_diBan, 0, 0), new Vector3(0, 0, -.5f), "底板宽l1:" + (length_diBan * 1000).ToString() + "mm");
            //底板长
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, 0, 0), new Vector3(0, 0, width_diBan), new Vector3(-1, 0, 0), "底板长:" + (width_diBan * 1000).ToString() + "mm");


            //箱体宽
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(xCouTanWeiYi, 0, yCouTanWeiYi), new Vector3(xCouTanWeiYi + length_xiang, 0, yCouTanWeiYi), new Vector3(0, 2, 0), "箱体宽l2:" + (length_xiang * 1000).ToString() + "mm");

            //箱体长
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(xCouTanWeiYi, 0, yCouTanWeiYi), new Vector3(xCouTanWeiYi, 0, yCouTanWeiYi + width_xiang), new Vector3(0, 2, 0), "箱体长b:" + (width_xiang * 1000).ToString() + "mm");

            //箱体高
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length_diBan, -heigCouTanWeiYi, 0), new Vector3(length_diBan, -heigCouTanWeiYi - high_xiang, 0), new Vector3(0, 0, -1), "箱体高h:" + (high_xiang * 1000).ToString() + "mm");


        }
    }
}
