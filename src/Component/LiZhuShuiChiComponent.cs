/*
 * Builds a five-layer stacked solid from DuoBianTiXingTaiComponent blocks, merges them into this
 * object, then adds scale-line labels for every layer height and width. Layers stack downward from
 * the local origin, and each block is centred on x and z. Init runs first. The blocks only have to
 * exist until DoCombine has merged them; after that they are destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Bim.Component{
    public class LiZhuShuiChiComponent : BaseMultiComponent
    {

        /// <summary>
        /// Layer heights run from top to bottom. The Range attribute limits the Inspector slider to
        /// 0–255, and the labels print each value × 1000 followed by "mm", so high1 = 4 reads
        /// "4000mm".
        /// </summary>
        [Header("一层高")]
        [Range(0, 255)]
        public float high1 = 4;
        [Header("二层高")]
        [Range(0, 255)]
        public float high2 = 0.3f;
        [Header("三层高")]
        [Range(0, 255)]
        public float high3 = 4;
        [Header("四层高")]
        [Range(0, 255)]
        public float high4 = 0.3f;
        [Header("五层高")]
        [Range(0, 255)]
        public float high5 = 0.3f;
        /// <summary>
        /// Layers 1, 3, 4 and 5 use their own width as a square footprint. Layer 2 is sized by
        /// width3, so width2 only sets layer 2's side slope and places labels.
        /// </summary>
        [Header("一层宽")]
        [Range(0, 255)]
        public float width1 = 4;
        [Header("二层宽")]
        [Range(0, 255)]
        public float width2 = 0.3f;
        [Header("三层宽")]
        [Range(0, 255)]
        public float width3 = 4;
        [Header("四层宽")]
        [Range(0, 255)]
        public float width4 = 0.3f;
        [Header("五层宽")]
        [Range(0, 255)]
        public float width5 = 0.3f;


        public override void Generate(Vector3 position)
        {
            Init();
            // The loop index picks the layer. With the defaults, the y offsets are -4, -4.3, -8.3,
            // -8.6 and -8.9: each is minus the running sum of heights down to and including that
            // layer.
            for (int i = 0; i < 5; i++)
            {
                var stone = new GameObject().AddComponent<DuoBianTiXingTaiComponent>();
                stone.transform.SetParent(this.transform);
                if (i == 0)
                {
                    stone.high = high1;
                    stone.length = stone.width = width1;
                    // Offsetting x and z by -width/2 centres the square block on the axes.
                    stone.Generate(new Vector3(-width1 / 2, -high1, -width1 / 2));
                }
                else if (i == 1)
                {
                    stone.high = high2;
                    stone.length = stone.width = width3;
                    // The side angles come from half the width difference over the height. With
                    // the defaults, (0.3 - 4) / 2 / 0.3 ≈ -6.17, whose arctangent is about -1.41
                    // radians. That is scaled by CommonUtils.DU and added to 90, so width2 equal
                    // to width3 gives exactly 90.
                    stone.angle1 = stone.angle2 = stone.angle3 = stone.angle4 = 90 + Mathf.Atan((width2 - width3) / 2 / high2) * CommonUtils.DU;
                    stone.Generate(new Vector3(-width3 / 2, -high1 - high2, -width3 / 2));
                }
                else if (i == 2)
                {
                    stone.high = high3;
                    stone.length = stone.width = width3;
                    stone.Generate(new Vector3(-width3 / 2, -high1 - high2 - high3, -width3 / 2));
                }
                else if (i == 3)
                {
                    stone.high = high4;
                    stone.length = stone.width = width4;
                    // Uses the same slope rule with width4 against width3 and the sign reversed,
                    // so equal widths again give 90.
                    stone.angle1 = stone.angle2 = stone.angle3 = stone.angle4 = 90 - Mathf.Atan((width4 - width3) / 2 / high4) * CommonUtils.DU;
                    stone.Generate(new Vector3(-width4 / 2, -high1 - high2 - high3 - high4, -width4 / 2));
                }
                else
                {
                    stone.high = high5;
                    stone.length = stone.width = width5;
                    stone.Generate(new Vector3(-width5 / 2, -high1 - high2 - high3 - high4 - high5, -width5 / 2));
                }
            }

            // Merging must happen while the child blocks still exist, because the loop below
            // removes them.
            DoCombine();

            transform.localPosition = position;

            // Unity defers Destroy to the end of the frame, so destroying children while iterating
            // the transform does not skip any. The labels that follow each take a start point, an
            // end point and an offset vector.
            foreach (Transform t in transform)
                Destroy(t.gameObject);

            //标注
            var style = (int)DrawlineStyleEnum.scaleLine;
            //一层高
            CreateLineObject(
                (DrawlineStyleEnum)style,
                new Vector3(-width1 / 2, 0, 0),
                new Vector3(-width1 / 2, -high1, 0),
                new Vector3(-0.5f, 0, 0),
                "高h1:" + (high1 * 1000).ToString() + "mm"
            );
            //二层高
            CreateLineObject(
                (DrawlineStyleEnum)style,
                new Vector3(0, -high1, 0),
                new Vector3(0, -high1 - high2, 0),
                new Vector3(-width2 / 2 - 0.4f, 0, 0),
                "高h2:" + (high2 * 1000).ToString() + "mm"
            );
            //三层高
            CreateLineObject(
                (DrawlineStyleEnum)style,
                new Vector3(0, -high1 - high2, 0),
                new Vector3(0, -high1 - high2 - high3, 0),
                new Vector3(-width3 / 2 - 0.5f, 0, 0),
                "高h3:" + (high3 * 1000).ToString() + "mm"
            );
            //四层高
            CreateLineObject(
                (DrawlineStyleEnum)style,
                new Vector3(0, -high1 - high2 - high3, 0),
                new Vector3(0, -high1 - high2 - high3 - high4, 0),
                new Vector3(-width2 / 2 - 0.4f, 0, 0),
                "高h4:" + (high4 * 1000).ToString() + "mm"
            );
            //五层高
            CreateLineObject(
                (DrawlineStyleEnum)style,
                new Vector3(0, -high1 - high2 - high3 - high4, 0),
                new Vector3(0, -high1 - high2 - high3 - high4 - high5, 0),
                new Vector3(-width1 / 2 - 0.5f, 0, 0),
                "高h5:" + (high5 * 1000).ToString() + "mm"
            );

            //一层宽
            CreateLineObject(
                (DrawlineStyleEnum)style,
                new Vector3(width1 / 2, 0, width1 / 2),
                new Vector3(width1 / 2, 0, -width1 / 2),
                new Vector3(0, -high3 / 3, 0),
                "宽b1:" + (width1 * 1000).ToString() + "mm"
            );
            //二层宽
            CreateLineObject(
                (DrawlineStyleEnum)style,
                new Vector3(width2 / 2, -high1, width2 / 2),
                new Vector3(width2 / 2, -high1, -width2 / 2),
                new Vector3(0, -high3 / 2, 0),
                "宽b2:" + (width2 * 1000).ToString() + "mm"
            );
            //三层宽
            CreateLineObject(
                (DrawlineStyleEnum)style,
                new Vector3(width3 / 2, -high1 - high2 - high3 / 2, width3 / 2),
                new Vector3(width3 / 2, -high1 - high2 - high3 / 2, -width3 / 2),
                new Vector3(width1 / 2, 0, 0),
                "宽b3:" + (width3 * 1000).ToString() + "mm"
            );
            //四层宽
            CreateLineObject(
                (DrawlineStyleEnum)style,
                new Vector3(width4 / 2, -high1 - high2 - high3 - high4, width4 / 2),
                new Vector3(width4 / 2, -high1 - high2 - high3 - high4, -width4 / 2),
                new Vector3(0, high3 / 3, 0),
                "宽b4:" + (width4 * 1000).ToString() + "mm"
            );
            //五层宽
            CreateLineObject(
                (DrawlineStyleEnum)style,
                new Vector3(width5 / 2, -high1 - high2 - high3 - high4 - high5, width5 / 2),
                new Vector3(width5 / 2, -high1 - high2 - high3 - high4 - high5, -width5 / 2),
                new Vector3(0, high3 / 2f, 0),
                "宽b5:" + (width5 * 1000).ToString() + "mm"
            );
        }

    }
}
