/*
 * Builds a wall layout from four DuoBianTiXingTaiComponent pieces. A straight segment sits on each
 * side of a central gap of width `distance`, and a flared wing wall starts at the outer end of
 * each segment. Generate first derives working angles, the face angle and the bottom width from
 * the public fields. It then configures, generates and rotates each piece, calls DoCombine and
 * destroys the temporary children. Last, it draws dimension and slope annotations with
 * CreateLineObject from the same fields, so any change to the geometry must be matched in the
 * label positions.
 */
using UnityEngine;

namespace Bim.Component
{
    /// <summary>
    /// 挡墙泉室
    /// </summary>
    public class DangQiangQuanShiComponent : BaseMultiComponent
    {
        /// <summary>
        /// 挡墙张口角
        /// </summary>
        [RangeAttribute(90, 180)]
        [HeaderAttribute("右挡墙张口角")]
        public float angle_dangQiang_R = 135;

        /// <summary>
        /// 挡墙张口角
        /// </summary>
        [RangeAttribute(90, 180)]
        [HeaderAttribute("左挡墙张口角")]
        public float angle_dangQiang_L = 135;

        /// <summary>
        /// 挡墙平行边长度
        /// </summary>
        [RangeAttribute(0, 255)]
        [HeaderAttribute("挡墙平行单边长")]
        public float length_dangQiangX = 3;

        /// <summary>
        /// 挡墙长度
        /// </summary>
        [RangeAttribute(0, 255)]
        [HeaderAttribute("左挡墙长")]
        public float length_dangQiangYL = 10;

        /// <summary>
        /// 挡墙长度
        /// </summary>
        [RangeAttribute(0, 255)]
        [HeaderAttribute("右挡墙长")]
        public float length_dangQiangYR = 10;


        /// <summary>
        /// 挡墙高度
        /// </summary>
        [RangeAttribute(0, 255)]
        [HeaderAttribute("挡墙高")]
        public float high_dangQiang = 2.5f;

        /// <summary>
        /// 挡墙顶宽
        /// </summary>
        [RangeAttribute(0, 255)]
        [HeaderAttribute("挡墙顶宽")]
        public float width_dangQiangDing = 0.4f;

        /// <summary>
        /// 挡墙坡比
        /// </summary>
        [RangeAttribute(0, 255)]
        [HeaderAttribute("挡墙坡比")]
        public float ratio_dangQiang = 0.2f;


        /// <summary>
        /// 挡墙基础高度
        /// </summary>
        [RangeAttribute(0, 255)]
        [HeaderAttribute("挡墙基础高")]
        public float high_dangQiangJiChu = 0.4f;

        
        /// <summary>
        /// 泉室宽度
        /// </summary>
        [RangeAttribute(0, 255)]
        [HeaderAttribute("泉室宽")]
        public float distance = 4f;


        /// <summary>
        /// 泉室墙坡角
        /// </summary>
        [RangeAttribute(0, 255)]
        [HeaderAttribute("泉室墙坡角")]
        public float angleQuanShiQiang = 90;


        /// <summary>
        /// Working copies of the public opening angles. Generate clamps these copies, not the
        /// inspector fields, so the values the user entered are never altered.
        /// </summary>
        private float angle_dangQiangR = 135;

        private float angle_dangQiangL = 135;

        /// <summary>
        /// Bottom width of the wall body, derived in Generate from the top width, the body height
        /// and the slope ratio.
        /// </summary>
        private float width_dangQiangDi;

        /// <summary>
        /// Face angle passed to every piece as angle3, derived from ratio_dangQiang in Generate.
        /// </summary>
        private float angle_dangQiang;


    /// <summary>
    /// 函数-生成
    /// </summary>
    public override void Generate(Vector3 position)
        {
            Init();
            // The copies are refreshed on every call, so clamping from an earlier Generate does
            // not carry over.
            angle_dangQiangL = angle_dangQiang_L;
            angle_dangQiangR = angle_dangQiang_R;
                
            // Only the working copies are raised to at least 90.1. An inspector value of 90 is
            // used here as 90.1, while angle_dangQiang_L still reads 90.
            if (angle_dangQiang_L <= 90.1f)
            {
                angle_dangQiangL = 90.1f;
            }
            if (angle_dangQiang_R <= 90.1f)
            {
                angle_dangQiangR = 90.1f;
            }


            // Unlike the angles, the ratio is clamped in the public field itself, because the next
            // line divides by it. A zero or negative ratio becomes 0.0001 and stays that way after
            // Generate.
            if (ratio_dangQiang <= 0)
            {
                ratio_dangQiang = 0.0001f;
            }

            // With the default ratio 0.2, 1 / 0.2 = 5 and Atan(5) ≈ 1.373 radians before scaling
            // by CommonUtils.DU. Smaller ratios push the result toward Atan's limit of π/2.
            angle_dangQiang = Mathf.Atan(1 / ratio_dangQiang) * CommonUtils.DU;

            // Top width plus the horizontal run of the sloped face over the body height, excluding
            // the foundation. Defaults give 0.4 + (2.5 - 0.4) * 0.2 = 0.82. It is also every
            // piece's length and the z offset of two height labels.
            width_dangQiangDi = width_dangQiangDing + (high_dangQiang - high_dangQiangJiChu) * ratio_dangQiang;

            //左右，内外
            for (int z = 0; z < 2; z++)
            {
                // Together with the outer loop this makes four pieces: z picks the straight
                // segment (0) or the wing (1), and y picks the side.
                for (int y = 0; y < 2; y++)
                {
                    DuoBianTiXingTaiComponent go = new GameObject().AddComponent<DuoBianTiXingTaiComponent>();
                    go.transform.SetParent(transform);
                    // Each piece splits the total height into foundation (highMiddle) and body
                    // (high). high_dangQiangJiChu must not exceed high_dangQiang, or high goes
                    // negative.
                    go.high = high_dangQiang- high_dangQiangJiChu;
                    go.highMiddle = high_dangQiangJiChu;
                    go.length = width_dangQiangDi;
                    go.angle3 = angle_dangQiang;

                    // Straight segments share length_dangQiangX as their width and take angle2
                    // from the chamber wall angle; the default 90 gives angle2 = 90.
                    if (z == 0)
                    {
                        go.width = length_dangQiangX;
                        go.angle2 = 180 - angleQuanShiQiang;

                        if (y == 0)
                        {
                            // Right segment: generated at x = distance / 2 + length_dangQiangX (2
                            // + 3 = 5 with defaults) and then turned -90 degrees about y. Its
                            // angle5 is half the opening angle, 67.5 for 135.
                            go.angle5 = angle_dangQiangR / 2f;
                            go.Generate(new Vector3(distance / 2f + length_dangQiangX, 0, 0));
                            go.transform.localRotation = Quaternion.Euler(0, -90f, 0);
                        }
                        else
                        {
                            go.angle5 = angle_dangQiangL / 2f;
                            // Mirrors the right segment: same rotation, negated x position, and a
                            // z scale of -1 applied after Generate.
                            go.Generate(new Vector3(-distance / 2f - length_dangQiangX, 0, 0));
                            go.transform.localRotation = Quaternion.Euler(0, -90f, 0);
                            go.transform.localScale = new Vector3(1, 1, -1);
                        }
                    }
                    else
                    {
                        // Wings start at the same outer points as the straight segments and use
                        // their own lengths. The left wing turns by 90 - angle, so 135 gives -45
                        // degrees.
                        if (y == 0)
                        {
                            go.width = length_dangQiangYL;
                            go.angle5 = angle_dangQiangL / 2f;
                            go.Generate(new Vector3(-distance / 2f - length_dangQiangX, 0, 0));
                            go.transform.localRotation = Quaternion.Euler(0, 90f - angle_dangQiangL, 0);
                        }
                        else
                        {
                            go.width = length_dangQiangYR;
                            go.angle5 = angle_dangQiangR / 2f;
                            go.Generate(new Vector3(distance / 2f + length_dangQiangX, 0, 0));
                            // The right wing turns by angle - 270 (135 gives -135) and is mirrored
                            // in z. With both angles at 180, both wings turn -90, the same as the
                            // straight segments.
                            go.transform.localRotation = Quaternion.Euler(0, angle_dangQiangR - 270, 0);
                            go.transform.localScale = new Vector3(1, 1, -1);
                        }  
                    }
                }
            }
            // DoCombine runs while the four pieces are still children, and they are destroyed only
            // afterwards. Unity defers Destroy to the end of the frame, so destroying inside the
            // loop over transform does not disturb the enumeration.
            DoCombine();
            transform.localPosition = position;
            foreach (Transform go2 in transform)
            {
                Destroy(go2.gameObject);
            }


            // Labels convert metres to millimetres, so the default height 2.5 reads 2500mm. This
            // line stands on the left segment, shifted inward by the top width and placed at half
            // the bottom width in z.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(- length_dangQiangX - distance / 2f + width_dangQiangDing, 0, width_dangQiangDi / 2f), new Vector3(- length_dangQiangX - distance / 2f + width_dangQiangDing, high_dangQiang, width_dangQiangDi / 2f), new Vector3(0, 0, -2), "墙身高h1:" +(high_dangQiang * 1000).ToString()+"mm");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(- distance / 2f, 0, width_dangQiangDi / 2f), new Vector3( - distance / 2f, high_dangQiangJiChu, width_dangQiangDi / 2f), new Vector3(0, 0, -1), "基础高h2:" + (high_dangQiangJiChu * 1000).ToString() + "mm");
            // Measures the right straight segment along x, from the gap edge at distance / 2 to
            // its outer end.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(distance / 2f , 0, 0), new Vector3( length_dangQiangX + distance / 2f, 0, 0), new Vector3(0, -1, 0), "长l1:" + (length_dangQiangX * 1000).ToString() + "mm");
            // _p1 and _high1 are the x and z runs of the left wing, using 180 minus the clamped
            // opening angle. With 10 and 135, each is 10 * cos 45 ≈ 7.07, so the label ends near x
            // = -5 - 7.07 = -12.07, z = 7.07.
            float _p1 = length_dangQiangYL * Mathf.Cos((180f - angle_dangQiangL) * CommonUtils.DEGREE);
            float _high1 = length_dangQiangYL * Mathf.Sin((180f - angle_dangQiangL) * CommonUtils.DEGREE);
            float _p2 = length_dangQiangYR * Mathf.Cos((180f - angle_dangQiangR) * CommonUtils.DEGREE);
            float _high2 = length_dangQiangYR * Mathf.Sin((180f - angle_dangQiangR) * CommonUtils.DEGREE);
            // The left wing label runs toward negative x and the right one toward positive x,
            // matching the mirrored wings.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(-length_dangQiangX - distance / 2f, 0, 0), new Vector3(-length_dangQiangX - distance / 2f - _p1, 0, _high1), new Vector3(0, -1, 0), "长l2:" + (length_dangQiangYL * 1000).ToString() + "mm");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length_dangQiangX + distance / 2f, 0, 0), new Vector3(length_dangQiangX + distance / 2f + _p2, 0, _high2), new Vector3(0, -1, 0), "长l3:" + (length_dangQiangYR * 1000).ToString() + "mm");
            // The top width line sits at x = distance / 2 on top of the wall and spans z from
            // width_dangQiangDing to twice that value.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(distance / 2f, high_dangQiang, width_dangQiangDing), new Vector3(distance / 2f, high_dangQiang, width_dangQiangDing + width_dangQiangDing), new Vector3(0, 0.6f, 0), "顶宽b:" + (width_dangQiangDing * 1000).ToString() + "mm");
            if (ratio_dangQiang == 0)
            {
                return;
            }
            // Places the slope label at mid body height. Defaults give _high = 1.05 and _x = 1.45,
            // and z = 1.05 * 0.2 = 0.21 is the face's horizontal offset at that height. The other
            // two points set the leader and text above it.
            float _high = (high_dangQiang - high_dangQiangJiChu) / 2;
            float _x = _high + high_dangQiangJiChu;
            CreateLineObject(DrawlineStyleEnum.ratioLine, new Vector3(length_dangQiangX + distance / 2f + 0.3f, _x + 0.5f, _high * ratio_dangQiang - 1.5f), new Vector3(length_dangQiangX + distance / 2f, _x, _high * ratio_dangQiang), new Vector3(length_dangQiangX + distance / 2f + 0.15f, _x + 0.5f, _high * ratio_dangQiang - 0.8f), "坡比i:" + ratio_dangQiang.ToString());


        }
    }
}
