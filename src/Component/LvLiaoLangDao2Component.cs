/*
 * Builds four DuoBianTiXingTaiComponent blocks: a slab of length - lengthKong, a narrower slab
 * over the opening, a zero-width block carrying angleR at z = -length, and a lower sloped block.
 * It merges them with DoCombine and then destroys the blocks. The object is turned -90 degrees
 * about y, and thickness, height, width and slope-ratio labels are added.
 */
using UnityEngine;

namespace Bim.Component
{
    public class LvLiaoLangDao2Component : BaseMultiComponent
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
        [Header("料宽")]
        [Range(0, 255)]
        public float width_lvLiao = 2f;
        [Header("料高")]
        [Range(0, 255)]
        public float high_lvLiao = 0.3f;
        [Header("长度")]
        [Range(0, 255)]
        public float length = 4f;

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

            // The same zero guard as the other variants: 0 becomes 0.0001 so 1 / ratio stays
            // finite, and the public field keeps the new value.
            if (ratio == 0)
            {
                ratio = 0.0001f;
            }

            var angleD = 180 - Mathf.Atan(1f / ratio) * CommonUtils.DU;

            for (int i = 0; i < 4; i++)
            {
                var stone = new GameObject().AddComponent<DuoBianTiXingTaiComponent>();
                stone.transform.SetParent(this.transform);

                if (i == 0)
                {
                    stone.length = width_lvLiao;
                    stone.high = thickness_lvLiao;
                    stone.width = length - lengthKong;
                    // The slope angle goes into angle4 here. The end angles are passed unchanged
                    // into angle5 and angle6, not as 180 minus the angle.
                    stone.angle4 = angleD;
                    stone.angle5 = angleL;
                    stone.Generate(new Vector3(0, 0, 0));//设置相对于父类的坐标
                    stone.transform.localScale = new Vector3(1, -1, -1);
                }
                else if (i == 1)
                {
                    stone.length = width_lvLiao - widthKong;
                    stone.high = thickness_lvLiao;
                    stone.width = lengthKong;
                    stone.angle4 = angleD;

                    // This block is shorter by widthKong and shifted widthKong along x, which
                    // leaves that strip open along the opening.
                    stone.Generate(new Vector3(widthKong, 0, -length));//设置相对于父类的坐标
                    stone.transform.localScale = new Vector3(1, -1, 1);
                }
                else if (i == 2)
                {
                    stone.length = width_lvLiao;
                    stone.high = thickness_lvLiao;
                    stone.angle4 = angleD;
                    stone.angle6 = angleR;
                    stone.width = 0;
                    stone.Generate(new Vector3(0, 0, -length));//设置相对于父类的坐标
                    stone.transform.localScale = new Vector3(1, -1, -1);
                }
                else
                {
                    // wL and wR extend the lower block past both ends in proportion to tan(angle -
                    // 90). At the default 90 both are 0, so its width equals length.
                    var wL = (width_lvLiao - thickness_lvLiao) * Mathf.Tan((angleL - 90) * CommonUtils.DEGREE);
                    var wR = (width_lvLiao - thickness_lvLiao) * Mathf.Tan((angleR - 90) * CommonUtils.DEGREE);

                    stone.length = thickness_lvLiao + thickness_lvLiao * ratio;
                    // This block sits one thickness down, so its height excludes that top
                    // thickness.
                    stone.high = high_lvLiao - thickness_lvLiao;
                    stone.width = length + wL + wR;
                    stone.angle3 = 180 - angleD;
                    stone.angle4 = angleD;
                    stone.angle5 = angleL;
                    stone.angle6 = angleR;

                    stone.Generate(new Vector3(width_lvLiao - thickness_lvLiao, -thickness_lvLiao, wL));//设置相对于父类的坐标
                    stone.transform.localScale = new Vector3(1, -1, -1);
                }
                stone.transform.localRotation = Quaternion.Euler(0, 0, 0);
            }

            // Merging must come first while the blocks exist. Destroy is deferred to the end of
            // the frame, so the child loop below does not skip entries.
            DoCombine();
            this.transform.localPosition = position;
            this.transform.localRotation = Quaternion.Euler(0, -90, 0);
            foreach (Transform t in transform)
            {
                Destroy(t.gameObject);
            }

            // The thickness and height lines drop from y = 0. The width line runs along x to
            // width_lvLiao. The ratio line drops one thickness while moving out by thickness ×
            // ratio and prints the raw ratio.
            var style = (int)DrawlineStyleEnum.scaleLine;
            //标注1 厚度
            CreateLineObject(
               (DrawlineStyleEnum)style,
               new Vector3(0, 0, 0),
               new Vector3(0, -thickness_lvLiao, 0),
               new Vector3(-1, 0, 0),
               "厚度:" + (thickness_lvLiao * 1000).ToString() + "mm");
            //标注2 高度
            CreateLineObject(
                  (DrawlineStyleEnum)style,
                  new Vector3(0, 0, -length / 2),
                  new Vector3(0, -high_lvLiao, -length / 2),
                  new Vector3(-1, 0, 0),
                  "高度:" + (high_lvLiao * 1000).ToString() + "mm");
            //标注3 宽度
            CreateLineObject(
                  (DrawlineStyleEnum)style,
                  new Vector3(0, 0, -length / 2),
                new Vector3(width_lvLiao, 0, -length / 2),
                new Vector3(0, 1, 0),
                "宽:" + (width_lvLiao * 1000).ToString() + "mm");
            //标注3 坡比
            CreateLineObject(
                DrawlineStyleEnum.ratioLine,
                 new Vector3(width_lvLiao + thickness_lvLiao + 0.8f, 0, -length / 2),
                 new Vector3(width_lvLiao + thickness_lvLiao * ratio, -thickness_lvLiao, -length / 2),
                new Vector3(width_lvLiao + thickness_lvLiao + 0.3f, 0, -length / 2),
                 "坡比:" + ratio.ToString());
        }
    }
}
