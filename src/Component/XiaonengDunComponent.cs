/*
 * Builds a two-part block from DuoBianTiXingTaiComponent children that share one width. The top
 * part is lengthDing long and highDing high and sits at the origin. The base part is lengthDi -
 * lengthDing long and highJiChu high, placed right after the top part along x, with angle5 and
 * angle6 set to angle. After DoCombine and repositioning, the children are destroyed and four
 * dimension lines are drawn.
 */
using UnityEngine;

namespace Bim.Component
{
    public class XiaonengDunComponent : BaseMultiComponent
    {
        [Header("消能尾坎宽"), Range(0f, 255)] public float width = 1;
        [Header("消能尾坎底长"), Range(0f, 255)] public float lengthDi = 1;
        [Header("消能尾坎顶长"), Range(0f, 255)] public float lengthDing = 0.3f;
        [Header("消能尾基础高"), Range(0f, 255)] public float highJiChu = 0.4f;
        [Header("消能尾坎高"), Range(0f, 255)] public float highDing = 0.8f;
        [Header("消能尾坎张角"), Range(0f, 255)] public float angle = 130;


        public override void Generate(Vector3 position)
        {
            Init();

            for (int i = 0; i < 2; i++)
            {
                var aa = new GameObject().AddComponent<DuoBianTiXingTaiComponent>();
                aa.transform.SetParent(this.transform);
                aa.width = width;
                if (i == 0)
                {
                    aa.length = lengthDing;
                    aa.high = highDing;
                    aa.Generate(new Vector3(0, 0, 0));
                }
                else
                {
                    // The base block takes the remaining length and the foundation height;
                    // lengthDi must exceed lengthDing for a positive length.
                    aa.length = lengthDi-lengthDing;
                    aa.high = highJiChu; 
                    aa.angle6 = aa.angle5 = angle;
                    // The base starts at x = lengthDing, so the two parts together span lengthDi;
                    // the defaults give 0.3 + 0.7 = 1.
                    aa.Generate(new Vector3(lengthDing, 0, 0));
                }

            }

         
            
            DoCombine();
            transform.localPosition = position;

            foreach (Transform item in transform)
            {
                Destroy(item.gameObject);
            }

            // Each line casts style 0 to DrawlineStyleEnum. With the defaults, the four labels
            // read 300mm top length, 1000mm bottom length, 800mm height and 400mm foundation
            // height.
            var styleStyle = 0;
            var p1 = new Vector3(0f, highDing, 0);
            var p2 = new Vector3(lengthDing, highDing, 0f);
            var p12 = new Vector3(0f, 0.5f, 0f);
            CreateLineObject((DrawlineStyleEnum)styleStyle, p1, p2, p12, "顶长:" + (lengthDing * 1000f).ToString() + "mm");


            var styleStyle2 = 0;
            var p12_1 = new Vector3(0f, 0, 0);
            var p12_2 = new Vector3(lengthDi, 0, 0f);
            var p12_3 = new Vector3(0f, -0.5f, 0f);
            CreateLineObject((DrawlineStyleEnum)styleStyle2, p12_1, p12_2, p12_3, "底长l:" + (lengthDi * 1000f).ToString() + "mm");


            var styleStyle3 = 0;
            var p13 = new Vector3(0, 0f, 0);
            var p23 = new Vector3(0f, highDing, 0f);
            var p123 = new Vector3(-0.3f, 0f, 0f);
            CreateLineObject((DrawlineStyleEnum)styleStyle3, p13, p23, p123, "高h1:" + (highDing * 1000f).ToString() + "mm");

            var styleStyle4 = 0;
            var p14 = new Vector3(lengthDi, 0, 0);
            var p24 = new Vector3(lengthDi, highJiChu, 0f);
            var p124 = new Vector3(0.3f, 0f, 0f);
            // The foundation line sits at the far end, x = lengthDi, offset +0.3 in x, while the
            // height line sits at x 0, offset -0.3.
            CreateLineObject((DrawlineStyleEnum)styleStyle4, p14, p24, p124, "基础高h2:" + (highJiChu * 1000f).ToString() + "mm");

        }
    }

}
