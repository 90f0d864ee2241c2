/*
 * Builds a sloped base slab from three DuoBianTiXingTaiComponent segments laid along a slope of
 * ratio_douPo, then combines them, turns the result by -90 about z and draws ratio and length
 * dimension lines. Generate first derives the segment lengths length_po1, length_po2 and
 * length_po3 and the end height high_po3 from the inputs. It then places each segment at an origin
 * whose x is its y divided by ratio_douPo, so all three origins lie on one slope line. The
 * segments are destroyed only after DoCombine has run.
 */
using UnityEngine;
//底板陡坡
namespace Bim.Component
{
    public class DiBanDouPoComponent
        : BaseMultiComponent
    {
        [Header("陡坡宽")]
        [Range(0, 255)]
        public float width_douPo=10;
        [Header("陡坡长l1")]
        [Range(0,255)]
        public float length_douPo = 10;
        [Header("陡坡底厚d3")]
        [Range(0,255)]
        public float thickness_diBan = 0.5f;
        //陡坡上面厚度
        [Header("陡坡底厚d4")]
        [Range(0, 255)]
        public float thickness_taiJie3 = 0.5f;
        [Header("台阶1长l7")]
        [Range(0, 255)]
        public float length_taiJie1 = 1;
        [Header("台阶2长l8")]
        [Range(0, 255)]
        public float length_taiJie2 = 1.5f;
        [Header("台阶3长l9")]
        [Range(0, 255)]
        public float length_taiJie3 = 0.5f;
        [Header("台阶3坡比i1")]
        [Range(0,10)]
        public float ratio_taiJie3 = 1;
        //长1上的坡比
        [Header("陡坡斜率i2")]
        [Range(0, 255)]
        public float ratio_douPo =4;


        //坡1长度
        public float length_po1;
        //坡2长度
        public float length_po2;
        //坡3长度
        public float length_po3;

        /// <summary>
        /// x and y hold the origin of the current segment during the second and third loop passes.
        /// </summary>
        float x;
        float y;
        float z;
        float high_po3;
        float angle_po3;
        float angle_poDi;
        public override void Generate(Vector3 position)
        {
            Init();
            // A zero terrace ratio is replaced by 0.0001 in the field itself so that 1 /
            // ratio_taiJie3 stays finite below. Atan(10000) is just under π/2.
            if (ratio_taiJie3 == 0) {
                ratio_taiJie3 = 0.0001f;
            }
            angle_po3 = Mathf.Atan(1 / ratio_taiJie3) * CommonUtils.DU;

            angle_poDi = Mathf.Atan(1 / ratio_douPo) * CommonUtils.DU;

            // The lower half of the slope, length_douPo/2, is split into terrace 1, terrace 2 and
            // this remainder. The defaults give 5 - 1 - 1.5 = 2.5.
            length_po1 = length_douPo/2 - length_taiJie1 - length_taiJie2;

            // End height is the terrace-3 thickness plus length_taiJie3 divided by the main ratio.
            // The defaults give 0.5 + 0.5/4 = 0.625.
            high_po3 = thickness_taiJie3 + length_taiJie3 / ratio_douPo;


            // Third slope length is the height gap to the base thickness divided by the difference
            // of the two inverse ratios. The defaults give (0.625 - 0.5) / (1 - 0.25) ≈ 0.167.
            length_po3 =( high_po3-thickness_diBan) / (1 / ratio_taiJie3 - 1 / ratio_douPo);

            // The second slope fills the rest of the upper half: 5 - 0.5 - 0.167 ≈ 4.333. The five
            // lengths therefore add up to length_douPo.
            length_po2 = length_douPo/2 - length_taiJie3 - length_po3;
            for (int i = 0; i < 3; i++)
            {
                DuoBianTiXingTaiComponent component = new GameObject().AddComponent<DuoBianTiXingTaiComponent>();
                component.transform.SetParent(transform);
                component.width = width_douPo;
                if (i == 0)
                {
                    component.length = thickness_diBan;
                    component.high = length_po1;
                    component.highBottom1 = length_taiJie1;
                    component.angle1_3 = 90 + angle_poDi;

                    component.angle3 = 90-angle_poDi;
                    component.angle4 = 90 + angle_poDi;
                    // The origin lies on the slope line: y = length_taiJie1 = 1 and x = 1/4 = 0.25
                    // with the defaults.
                    component.Generate(new Vector3(length_taiJie1/ratio_douPo, length_taiJie1, -width_douPo / 2));
                }
                else if (i == 1)
                {
                    // The second segment starts at y = length_taiJie1 + length_taiJie2 +
                    // length_po1, which equals length_douPo/2 (5), so x = 5/4 = 1.25.
                    x = (length_taiJie1 + length_taiJie2 + length_po1) / ratio_douPo;
                    y = length_taiJie1 + length_taiJie2 + length_po1;

                    component.length = thickness_diBan;
                    component.high = length_po2;
                
                    component.highBottom1 = length_taiJie2;


                    component.angle1_3 = 90 + angle_poDi;
                    component.angle3 = 90 - angle_poDi;
                    component.angle4 = 90 + angle_poDi;
                    component.Generate(new Vector3(x, y, -width_douPo / 2));
                }
                else
                {
                    // The third segment starts terrace 3 short of the end: y = 10 - 0.5 = 9.5 and
                    // x = 2.375. Its thickness is high_po3 and its bottom part spans length_po3.
                    x = (length_douPo - length_taiJie3) / ratio_douPo;
                    y = length_douPo - length_taiJie3;
                    component.length = high_po3;
                    component.high = length_taiJie3;
                    component.highBottom1 = length_po3;
                    component.angle1_3=90+angle_poDi;
                    component.angle3 = 90 - angle_poDi;
                    component.angle1_4 = 90 - angle_po3;
                    component.Generate(new Vector3(x, y, -width_douPo / 2));
                }
                // Segments keep identity rotation, and the whole assembly is turned only after
                // combining.
                component.transform.localRotation = Quaternion.Euler(0, 0, 0);

            }
            DoCombine();

            transform.localPosition = position;
            transform.localRotation = Quaternion.Euler(0, 0, -90);
            foreach (Transform item in transform)
            {
                Destroy(item.gameObject);
            }

            //绘制图纸
            //坡比1
            float a = length_douPo - length_taiJie3 - length_po3;
            // a is the slope position where the third slope begins (10 - 0.5 - 0.167 ≈ 9.333),
            // used to place the second ratio label.
            CreateLineObject(DrawlineStyleEnum.ratioLine, new Vector3(0, length_douPo / 2+1.5f, 0), new Vector3(length_douPo/2 / ratio_douPo, length_douPo/2, 0), new Vector3(0, length_douPo/2+0.5f, 0), "坡比i1:" + ratio_douPo);
            CreateLineObject(DrawlineStyleEnum.ratioLine, new Vector3(length_douPo / ratio_douPo+high_po3+0.6f, a-0.6f, 0), new Vector3(length_douPo / ratio_douPo+0.6f, a + 0.2f, 0), new Vector3(length_douPo / ratio_douPo + high_po3 + 0.6f, a - 0.1f, 0), "坡比i2:" + ratio_taiJie3);
            //选择的长
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(thickness_diBan, 0, -width_douPo / 2), new Vector3(thickness_diBan, length_taiJie1, -width_douPo / 2), new Vector3(1, 0, 0), "长l1:" + (length_taiJie1 * 1000).ToString() + "mm");
            //厚
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, 0, -width_douPo / 2), new Vector3(thickness_diBan, 0, -width_douPo / 2), new Vector3(0, -1, 0), "厚d:" + (thickness_diBan * 1000).ToString() + "mm");

            // b accumulates segment ends along the slope. Each length line runs from the previous
            // end to b, at x = thickness_diBan + b/ratio_douPo. With the defaults, b goes 3.5, 5,
            // 9.333, 9.5 and finally 10, which is length_douPo.
            float b = length_taiJie1 + length_po1;
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(thickness_diBan+b/ratio_douPo, length_taiJie1, -width_douPo / 2), new Vector3(thickness_diBan + b /ratio_douPo, b, -width_douPo / 2), new Vector3(2, 0, 0), "长l2:" + (length_po1 * 1000).ToString() + "mm");
            b += length_taiJie2;
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(thickness_diBan + b / ratio_douPo, b-length_taiJie2, -width_douPo / 2), new Vector3(thickness_diBan + b / ratio_douPo, b, -width_douPo / 2), new Vector3(2, 0, 0), "长l3:" + (length_taiJie2 * 1000).ToString() + "mm");

            b += length_po2;
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(thickness_diBan + b / ratio_douPo, b-length_po2, -width_douPo / 2), new Vector3(thickness_diBan + b / ratio_douPo, b, -width_douPo / 2), new Vector3(2, 0, 0), "长l4:" + (length_po2 * 1000).ToString() + "mm");

            b += length_po3;
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(thickness_diBan + b / ratio_douPo,b-length_po3, -width_douPo / 2), new Vector3(thickness_diBan + b / ratio_douPo, b, -width_douPo / 2), new Vector3(2.5f, 0, 0), "长l5:" + (length_po3 * 1000).ToString() + "mm");

            b += length_taiJie3;
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(thickness_diBan + b / ratio_douPo, b-length_taiJie3, -width_douPo / 2), new Vector3(thickness_diBan + b / ratio_douPo, b, -width_douPo / 2), new Vector3(3, 0, 0), "长l6:" + (length_taiJie3 * 1000).ToString() + "mm");
        }
    }
}
