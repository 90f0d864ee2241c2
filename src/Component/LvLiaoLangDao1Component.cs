/*
 * Builds five DuoBianTiXingTaiComponent blocks between z = 0 and z = length: an angled end block
 * at each end, a slab, a thinner slab over the opening of length lengthKong, and a lower block
 * offset by the slope. Every block shares one slope angle derived from ratio and is flipped on y.
 * The blocks stay as separate children and are not merged.
 */
using UnityEngine;

namespace Bim.Component
{
    public class LvLiaoLangDao1Component : BaseMultiComponent
    {
        [Header("左角")]
        [Range(0, 255)]
        public float angleL = 90;
        [Header("右角")]
        [Range(0, 255)]
        public float angleR = 90;

        [Header("厚度")]
        [Range(0, 255)]
        public float thickness_lvLiao = 0.5f;
        [Header("长度")]
        [Range(0, 255)]
        public float length = 4f;
        [Header("廊道高")]
        [Range(0, 255)]
        public float high_langDao = 0.5f;

        [Header("坡比")]
        [Range(0, 255)]
        public float ratio = 0.7f;

        [Header("孔长")]
        [Range(0, 255)]
        public float lengthKong = 1f;
        [Header("孔宽")]
        [Range(0, 255)]
        public float widthKong = 0.5f;

        public override void Generate(Vector3 position)
        {
            Init();

            // A zero ratio would make 1 / ratio divide by zero, so it is replaced by 0.0001. The
            // replacement is written back into the public field and persists.
            if (ratio == 0)
            {
                ratio = 0.0001f;
            }

            // This slope angle is shared by all five blocks. For ratio 0.7, 1 / 0.7 ≈ 1.43, whose
            // arctangent is about 0.96 radians; that is scaled by CommonUtils.DU and subtracted
            // from 180.
            var angleD = 180 - Mathf.Atan(1f / ratio) * CommonUtils.DU;
            // The top width is thickness plus the opening width: 0.5 + 0.5 = 1 with the defaults.
            var widthDinng = thickness_lvLiao + widthKong;

            for (int i = 0; i < 5; i++)
            {
                var stone = new GameObject().AddComponent<DuoBianTiXingTaiComponent>();
                stone.transform.SetParent(this.transform);

                if (i == 0)
                {
                    stone.length = widthDinng;
                    stone.high = thickness_lvLiao + high_langDao;
                    // The end block's width is widthDinng × tan(angleL - 90), so the default 90
                    // gives a width of 0.
                    stone.width = widthDinng * Mathf.Tan((angleL - 90) * CommonUtils.DEGREE);
                    stone.angle3 = angleD;
                    stone.angle6 = 180 - angleL;
                    stone.Generate(new Vector3(-widthDinng, 0, 0));
                    stone.transform.localScale = new Vector3(1, -1, -1);
                }
                else if (i == 1)
                {
                    stone.length = widthDinng;
                    stone.high = thickness_lvLiao;
                    stone.width = length - lengthKong;
                    stone.angle3 = angleD;
                    stone.Generate(new Vector3(-widthDinng, 0, 0));
                    stone.transform.localScale = new Vector3(1, -1, 1);
                }
                else if (i == 2)
                {
                    stone.length = thickness_lvLiao;
                    stone.high = thickness_lvLiao;
                    stone.width = lengthKong;
                    stone.angle3 = angleD;
                    // This block starts at z = length - lengthKong, where block 1's slab ends. It
                    // is only thickness_lvLiao deep instead of widthDinng, which leaves the
                    // widthKong strip open.
                    stone.Generate(new Vector3(-widthDinng, 0, length - lengthKong));
                    stone.transform.localScale = new Vector3(1, -1, 1);
                }
                else if (i == 3)
                {
                    stone.length = widthDinng;
                    stone.high = high_langDao + thickness_lvLiao;
                    stone.width = widthDinng * Mathf.Tan((angleR - 90) * CommonUtils.DEGREE);
                    stone.angle3 = angleD;
                    stone.angle6 = 180 - angleR;
                    stone.Generate(new Vector3(-widthDinng, 0, length));
                    stone.transform.localScale = new Vector3(1, -1, 1);
                }
                else
                {
                    stone.length = thickness_lvLiao + thickness_lvLiao * ratio;
                    stone.high = high_langDao;
                    stone.width = length;
                    stone.angle3 = angleD;
                    // The lower block starts one thickness down and further out by thickness ×
                    // ratio, matching its extra length: 0.5 × 0.7 = 0.35 with the defaults.
                    stone.Generate(new Vector3(-thickness_lvLiao * ratio - widthDinng, -thickness_lvLiao, 0));
                    stone.transform.localScale = new Vector3(1, -1, 1);
                }
                stone.transform.localRotation = Quaternion.Euler(0, 0, 0);
            }
            this.transform.localPosition = position;
            // The 90-degree turn about y applies to the whole object, so the child offsets above
            // stay in unrotated local coordinates.
            this.transform.localRotation = Quaternion.Euler(0, 90f, 0);

            // The labels are: thickness, total height (high_langDao + thickness_lvLiao, 1000mm
            // with the defaults), top width, and a ratio line that drops one thickness while
            // moving out by thickness × ratio, labelled with the raw ratio.
            var style = (int)DrawlineStyleEnum.scaleLine;
            //标注1 厚度
            CreateLineObject(
               (DrawlineStyleEnum)style,
               new Vector3(0, 0, 0),
               new Vector3(0, -thickness_lvLiao, 0),
               new Vector3(0.3f, 0, 0),
               "厚度:" + (thickness_lvLiao * 1000).ToString() + "mm");
            //标注2 高度
            CreateLineObject(
                  (DrawlineStyleEnum)style,
                  new Vector3(0, 0, length / 2),
                new Vector3(0, -(high_langDao + thickness_lvLiao), length / 2),
                new Vector3(0.3f, 0, 0),
                "高度:" + ((high_langDao + thickness_lvLiao) * 1000).ToString() + "mm");
            //标注3 宽度
            CreateLineObject(
                  (DrawlineStyleEnum)style,
                  new Vector3(0, 0, length / 2),
                 new Vector3(-widthDinng, 0, length / 2),
                new Vector3(0, 0.3f, 0),
                "顶宽:" + (widthDinng * 1000).ToString() + "mm");
            //标注3 坡比
            CreateLineObject(
                DrawlineStyleEnum.ratioLine,
                 new Vector3(-(widthDinng + thickness_lvLiao + 0.8f), 0, length / 2),
                 new Vector3(-(widthDinng + thickness_lvLiao * ratio), -thickness_lvLiao, length / 2),
                 new Vector3(-(widthDinng + thickness_lvLiao + 0.3f), 0, length / 2),
                 "坡比:" + ratio.ToString());

        }
    }
}
