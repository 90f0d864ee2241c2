/*
 * Builds a ring-shaped wall with a stepped lower edge as one generated mesh, then draws labelled
 * dimension lines on it. Generate calls Init and sets up a child ZhuiTongComponent with four
 * stacked height segments and inner and outer radii at each boundary. It generates that child at
 * the origin, calls DoCombine, moves this object to the given position and destroys its children.
 * It then places dimension lines from y = 0 down to the total height, skipping each one whose
 * dimension is zero.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Bim.Component;
using Vectrosity;

namespace Bim.Model
{
    /// <summary>
    /// 沉井井壁井身组件
    /// </summary>
    public class JingBiDaKoujingComponent : BaseMultiComponent
    {
        /// <summary>
        /// Every size except diameter_jing is in metres; labels multiply by 1000 to show
        /// millimetres, so 0.40 shows as 400mm.
        /// </summary>
        [Header("壁厚e1")]
        [Range(0, 255)]
        public float thickness_jingBi = 0.40f;
        /// <summary>
        /// This size is in millimetres; Generate divides it by 2 and by 1000 to get a radius in
        /// metres, so 3000 gives 1.5.
        /// </summary>
        [Header("井壁内径d1")]
        [Range(0, 10000)]
        public float diameter_jing = 3000;
        [Header("向上刃脚宽b1")]
        [Range(0, 255)]
        public float width_renJiaoShang = 0.25f;
        [Header("上部高度h2")]
        [Range(0, 255)]
        public float high_jingBiShang = 9;
        [Header("向上刃脚高h3")]
        [Range(0, 255)]
        public float high_renJiaoShang = 1;
        [Header("下部高度h4")]
        [Range(0, 255)]
        public float high_jingBiXia = 6;
        [Header("向下刃脚高h5")]
        [Range(0, 255)]
        public float high_renJiaoXia = 1;
        [Header("向下刃脚宽l2")]
        [Range(0, 255)]
        public float width_renJiaoXia = 0.20f;
        public override void Generate(Vector3 position)
        {
            // The mesh is built at the origin and combined first; the position argument is applied
            // as a local position only after that.
            Init();

            //圆台
            ZhuiTongComponent zt111 = new GameObject().AddComponent<ZhuiTongComponent>();
            zt111.transform.SetParent(transform);
            zt111.high = high_jingBiShang;
            zt111.highBottom1 = high_renJiaoShang;
            // The lower height h4 includes the downward edge h5, so the straight segment gets h4
            // minus h5. With defaults the segments are 9, 1, 5 and 1, totalling 16, which is h2 +
            // h3 + h4.
            zt111.highBottom2 = high_jingBiXia - high_renJiaoXia;
            zt111.highBottom3 = high_renJiaoXia;
            // The _N radii give the inner surface and the _W radii the outer one; the inner face
            // stays at the bore radius through the first three segments.
            zt111.radiusTop_N = 1f * diameter_jing / 2 / 1000;
            zt111.radiusBottom_N = 1f * diameter_jing / 2 / 1000;
            zt111.radiusBottom1_N = 1f * diameter_jing / 2 / 1000;
            zt111.radiusBottom2_N = 1f * diameter_jing / 2 / 1000;
            // The last segment is a ring that sits width_renJiaoXia inside the widened outer
            // radius: 1.5 + 0.40 + 0.25 − 0.20 gives 1.95 inside against 2.15 outside, a 0.20
            // wall.
            zt111.radiusBottom3_N = 1f * diameter_jing / 2 / 1000 + thickness_jingBi + width_renJiaoShang - width_renJiaoXia;
            zt111.radiusTop_W = 1f * diameter_jing / 2 / 1000 + thickness_jingBi;
            zt111.radiusBottom_W = 1f * diameter_jing / 2 / 1000 + thickness_jingBi;
            // Below the upper part the outer face steps outward by width_renJiaoShang, from 1.9 to
            // 2.15 with defaults.
            zt111.radiusBottom1_W = 1f * diameter_jing / 2 / 1000 + thickness_jingBi + width_renJiaoShang;
            zt111.radiusBottom2_W = 1f * diameter_jing / 2 / 1000 + thickness_jingBi + width_renJiaoShang;
            zt111.radiusBottom3_W = 1f * diameter_jing / 2 / 1000 + thickness_jingBi + width_renJiaoShang;
            zt111.Generate(new Vector3(0, 0, 0));
            DoCombine();

            transform.localPosition = position;


            // Unity's Destroy is deferred to the end of the frame, so destroying children while
            // iterating transform does not disturb this loop.
            foreach (Transform child in transform)
            {
                Destroy(child.gameObject);
            }


            //标注线
            float Temp1 = high_jingBiXia + high_renJiaoShang + high_jingBiShang;

            //内径
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(-1f * diameter_jing / 2 / 1000, 0, 0),
                                  new Vector3(1f * diameter_jing / 2 / 1000, 0, 0),
                                  new Vector3(0, 2, 0),
                                  "内径:" + diameter_jing.ToString() + "mm");
            //壁厚e
            if (high_jingBiShang != 0)
            {
                // Horizontal line across the wall thickness at y = 0, from the bore radius to the
                // outer radius: 1.5 to 1.9 with defaults.
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(1f * diameter_jing / 2 / 1000, 0, 0),
                                  new Vector3(1f * diameter_jing / 2 / 1000 + thickness_jingBi, 0, 0),
                                  new Vector3(0, 1, 0),
                                  "壁厚e:" + (thickness_jingBi * 1000).ToString() + "mm");
                // Runs down the outer face from 0 to −h2, and its label reads h1.
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(1f * diameter_jing / 2 / 1000 + thickness_jingBi, 0, 0),
                                  new Vector3(1f * diameter_jing / 2 / 1000 + thickness_jingBi, -high_jingBiShang, 0),
                                  new Vector3(2, 0, 0),
                                  "高h1:" + (high_jingBiShang * 1000).ToString() + "mm");
            }
            if (high_renJiaoShang != 0)
            {
                // Continues the outer-face line from −h2 down by h3.
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(1f * diameter_jing / 2 / 1000 + thickness_jingBi, -high_jingBiShang, 0),
                                  new Vector3(1f * diameter_jing / 2 / 1000 + thickness_jingBi, -high_jingBiShang - high_renJiaoShang, 0),
                                  new Vector3(1, 0, 0),
                                  "刃脚高h3:" + (high_renJiaoShang * 1000).ToString() + "mm");
                // Placed at y = −Temp1 + h4, which equals −(h2 + h3), and measures the outward
                // step on the left side: −2.15 to −1.9 with defaults.
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(-1f * diameter_jing / 2 / 1000 - thickness_jingBi - width_renJiaoShang, -Temp1 + high_jingBiXia, 0),
                                  new Vector3(-1f * diameter_jing / 2 / 1000 - thickness_jingBi, -Temp1 + high_jingBiXia, 0),
                                  new Vector3(0, high_renJiaoShang + 0.3f, 0),
                                  "刃脚宽l1:" + (width_renJiaoShang * 1000).ToString() + "mm");
            }

            //高度h2
            if (high_jingBiXia != high_renJiaoXia)
            {
                // Skipped when h4 equals h5, because the straight lower segment then has zero
                // height. The line runs from −16 up to −10 with defaults, and its label shows the
                // full h4.
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(1f * diameter_jing / 2 / 1000 + thickness_jingBi, -Temp1, 0),
                                  new Vector3(1f * diameter_jing / 2 / 1000 + thickness_jingBi, -Temp1 + high_jingBiXia, 0),
                                  new Vector3(2, 0, 0),
                                  "高h2:" + (high_jingBiXia * 1000).ToString() + "mm");
            }

            if (high_renJiaoXia != 0)
            {
                // Left-side vertical line rising from the bottom by h5, drawn at the
                // bore-plus-thickness radius.
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(-1f * diameter_jing / 2 / 1000 - thickness_jingBi, -Temp1, 0),
                                  new Vector3(-1f * diameter_jing / 2 / 1000 - thickness_jingBi, -Temp1 + high_renJiaoXia, 0),
                                  new Vector3(-1, 0, 0),
                                  "刃脚高h4:" + (high_renJiaoXia * 1000).ToString() + "mm");

                // Runs along the bottom at y = −Temp1, inward by l2 from the widened outer radius:
                // 2.15 to 1.95, which matches the last segment's ring.
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(1f * diameter_jing / 2 / 1000 + thickness_jingBi + width_renJiaoShang, -Temp1, 0),
                                  new Vector3(1f * diameter_jing / 2 / 1000 + thickness_jingBi + width_renJiaoShang - width_renJiaoXia, -Temp1, 0),
                                  new Vector3(0, -0.5f, 0),
                                  "刃脚宽l2:" + (width_renJiaoXia * 1000).ToString() + "mm");
            }

        }
    }
}
