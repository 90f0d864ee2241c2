/*
 * Builds procedural models by adding child shape components, setting their sizes from a few public
 * parameters, generating each in local space and merging them. Every Generate calls Init first,
 * lays out its children, calls DoCombine, moves itself to the requested position and then removes
 * the children so only the combined result stays. DieFaComponent gets its dimensions from
 * GuanDaoFactroy by diameter and PN. Its drawing blocks pass positions to each other through
 * fields, so they must run in order. GangTiComponent also adds labelled dimension lines after
 * combining.
 */
using Bim;
using static Bim.Component.GuanDaoFactroy;
using System.Collections.Generic;
using UnityEngine;

namespace Bim.Component
{
    /// <summary>
    /// Each Generate overwrites the public dimension fields from the factory table, so values set
    /// on them beforehand are replaced; the dimensional inputs are diameter and PN.
    /// </summary>
    public class DieFaComponent : BaseMultiComponent
    {
        public float Length_dieFa;                 //蝶阀长度

        private float Thickness_jieKou;           //板子的厚度

        /// <summary>
        /// Filled from the "high1_dieFa" entry; once scaled it sets the height of the first stacked
        /// piece and, less high_down and positionLun, the ring radius.
        /// </summary>
        public float High_dieFa;               //整个蝶阀的直径

        /// <summary>
        /// Filled from the "DN_edge" entry; half of it, divided by 1000, becomes edge_jieKou, the
        /// outer radius of each end flange.
        /// </summary>
        public float Width_dieFa;               //整个蝶阀的直径

        private float High_down;               //手柄中心到轨道面的距离

        /// <summary>
        /// Filled from "thickness_guanBi" but treated as an outer size: Generate subtracts diameter
        /// and halves it, so with diameter 600 a value of 630 gives a wall of 0.015.
        /// </summary>
        private float Thickness_guanBi;                   //管壁的厚度

        /// <summary>
        /// Set to 1.8 × thickness_jieKou and used as the scale for plate heights, the gaps between
        /// stacked pieces and the pin sizes.
        /// </summary>
        private float ratio_dieFa;

        private float radius;

        /// <summary>
        /// Running Y coordinate while stacking: each piece is placed relative to it and then moves
        /// it to its own base or top.
        /// </summary>
        private float tmp_position;        //中间走线的位置。

        /// <summary>
        /// Mid-height of the i == 4 stacked piece; the ring and bolt blocks read it, so the
        /// stacking block must run first.
        /// </summary>
        private float positionLun;

        private float radius_lun;

        /// <summary>
        /// Top of the first stacked piece; the bolt block starts from it and, together with
        /// positionLun, derives the bolt length from it.
        /// </summary>
        private float postionLuoSi;

        [Header("蓝色")]
        public Material mat1;

        [Header("黑色")]
        public Material mat2;

        [Header("金色")]
        public Material mat3;

        /// <summary>
        /// Generate clamps this field itself to 50..1600 before the factory lookup.
        /// </summary>
        public int diameter = 600;                           //直径

        /// <summary>
        /// Generate caps this field at 2.5; no lower bound is applied.
        /// </summary>
        public float PN = 1.6f;             //压力 MPa

        private GuanDaoFactroy guanDaoFactory = new GuanDaoFactroy();
        /// <summary>
        /// Parameter table returned by DieFaParFactroy for the current diameter and PN.
        /// </summary>
        private List<GuanDaoPar> parmeter;
        /// <summary>
        /// The lower-case fields are metre copies of the public values, set in Generate by dividing
        /// by 1000.
        /// </summary>
        private float length_dieFa;
        private float thickness_jieKou;
        private float thickness_guanBi;
        private float edge_jieKou;
        private float high_up;
        private float high_down;

        /// <summary>
        /// Returns the Value of the first entry with a matching Name, or 0 when the index check
        /// fails, so a missing name gives zero-sized geometry rather than an exception; Find stops
        /// at the first match, so duplicate names resolve to the earliest entry.
        /// </summary>
        private float GetValue(List<GuanDaoPar> parmeter, string name)
        {
            int index = parmeter.IndexOf(parmeter.Find(a => a.Name == name));
            if (index < 0 || index >= parmeter.Count)
            {
                return 0;
            }
            return parmeter[index].Value;
        }

        /// <summary>
        /// Copies six table entries into the public fields; a name absent from the table leaves
        /// that field at 0.
        /// </summary>
        private void GetValue(List<GuanDaoPar> parmeter)
        {
            Thickness_jieKou = GetValue(parmeter, "thickness_jieKou");
            Length_dieFa = GetValue(parmeter, "length_dieFa");
            Width_dieFa = GetValue(parmeter, "DN_edge");
            High_dieFa = GetValue(parmeter, "high1_dieFa");
            High_down = GetValue(parmeter, "high2_dieFa");
            Thickness_guanBi = GetValue(parmeter, "thickness_guanBi");

        }

        /// <summary>
        /// Order matters here: the stacking block writes tmp_position, postionLuoSi and
        /// positionLun, and the ring and bolt blocks read them afterwards.
        /// </summary>
        public override void Generate(Vector3 position)
        {

            ComponentType = ComponentType.StandardComponent;
            Init();
            if (PN >= 2.5f)
            {
                PN = 2.5f;
            }
            // Keeps diameter inside 50..1600, so 30 becomes 50 and 2000 becomes 1600.
            if (diameter <= 50)
            {
                diameter = 50;
            }
            else if (diameter >= 1600)
            {
                diameter = 1600;
            }
            parmeter = new List<GuanDaoPar>();
            parmeter = guanDaoFactory.DieFaParFactroy(diameter, PN);
            GetValue(parmeter);

            length_dieFa = Length_dieFa / 1000f;
            thickness_jieKou = Thickness_jieKou / 1000f;
            // edge_jieKou is a radius: the width is halved before scaling, so a width of 800 gives
            // 0.4.
            edge_jieKou = Width_dieFa / 2 / 1000f;
            high_up = High_dieFa / 1000f;
            high_down = High_down / 1000f;
            thickness_guanBi = (Thickness_guanBi - diameter) / 2 / 1000f;

            // Converts diameter to a radius in metres in one step: 600 / 2000 = 0.3.
            radius = diameter / 2000f;
            ratio_dieFa = thickness_jieKou * 1.8f;


            //绘制管壁确定管壁的长度

            for (int i = 0; i != 2; i++)
            {

                // Two body halves: each half's height plus its highBottom2 of thickness_jieKou
                // adds up to half of length_dieFa.
                GameObject gameObject = new GameObject();
                ZhuiTongComponent component = gameObject.AddComponent<ZhuiTongComponent>();
                component.transform.SetParent(transform);
                gameObject.name = "mat1";
                component.material = mat1;

                if (i == 0 || i == 1)
                {
                    component.high = length_dieFa / 2 - thickness_jieKou;
                    component.radiusTop_N = component.radiusBottom_N = radius;
                    component.radiusTop_W = component.radiusBottom_W = radius + thickness_guanBi;

                    component.radiusBottom1_N = component.radiusBottom2_N = radius;
                    component.radiusBottom1_W = component.radiusBottom2_W = edge_jieKou;
                    component.highBottom2 = thickness_jieKou;
                    component.Generate(new Vector3(0f, 0f, 0f));

                    if (i == 0)
                    {
                        // Rotations of -90 and +90 about Z point the halves opposite ways along X;
                        // the negative X scale mirrors the first half to match.
                        component.transform.localRotation = Quaternion.Euler(0f, 0f, -90f);
                        component.transform.localScale = new Vector3(-1, 1, 1);
                    }
                    else if (i == 1)
                    {
                        component.transform.localRotation = Quaternion.Euler(0f, 0f, 90f);
                    }
                }

            }

            //绘制中间走的板子厚度
            {
                for (int i = 0; i != 3; i++)
                {
                    GameObject gameObject = new GameObject();


                    DuoBianTiXingTaiComponent component = gameObject.AddComponent<DuoBianTiXingTaiComponent>();
                    component.transform.SetParent(transform);
                    gameObject.name = "mat1";
                    component.material = mat1;
                    // Plate length is the body length less both flange thicknesses; its width is
                    // slightly more than the outer pipe diameter.
                    component.length = length_dieFa - thickness_jieKou * 2;
                    component.width = (radius + thickness_guanBi) * 2 + ratio_dieFa * 0.5f;
                    component.high = ratio_dieFa * 0.2f;
                    if (i == 0)
                    {
                        // i == 0 lies flat, centred on the origin; i == 1 is generated with its
                        // width on Y and turned -90 about X, giving a second plate at right
                        // angles.
                        component.Generate(new Vector3(-component.length / 2, 0, -component.width / 2));
                    }
                    else if (i == 1)
                    {
                        component.Generate(new Vector3(-component.length / 2, -component.width / 2, 0));
                        component.transform.localRotation = Quaternion.Euler(-90, 0, 0);
                    }
                    else if (i == 2)
                    {
                        // i == 2 replaces all three sizes to make a narrow piece with 65-degree
                        // angles, rising from just above the pipe wall towards the flange edge.
                        component.length = ratio_dieFa * 0.2f;
                        component.width = thickness_jieKou * 4f;
                        component.high = edge_jieKou - radius - thickness_guanBi * 0.5f;
                        component.angle1 = component.angle2 = 65;
                        component.Generate(new Vector3(-component.length / 2, radius + thickness_guanBi * 0.7f, -component.width / 2));
                    }
                }
            }

            //绘制里面的齿轮两个  中间一个  旁边两个  棘爪
            {
                for (int i = 0; i != 7; i++)
                {
                    GameObject gameObject = new GameObject();
                    gameObject.transform.SetParent(transform);
                    gameObject.name = "mat1";
                    YuanZhuComponent component = gameObject.AddComponent<YuanZhuComponent>();
                    component.material = mat1;

                    if (i == 0)
                    {
                        component.number_pot = 8;
                        // First stacked piece: radius thickness_jieKou, height 0.8 × high_up (0.73
                        // × for diameters of 100 or less), starting high_down below the origin.
                        component.radius = component.radius1 = thickness_jieKou;

                        if (diameter > 100)
                        {
                            component.high = high_up * 0.8f;
                        }
                        else if (diameter <= 100)
                        {
                            component.high = high_up * 0.73f;
                        }
                        component.Generate(new Vector3(0, -high_down, 0));
                        // Both trackers start at the top of this piece, its local Y plus its
                        // height.
                        tmp_position = postionLuoSi = component.transform.localPosition.y + component.high;
                    }
                    else if (i == 1)
                    {
                        component.number_pot = 24;
                        // Collar generated at the same base as the first piece.
                        component.radius = component.radius1 = thickness_jieKou * 1.5f;
                        component.high = thickness_jieKou * 0.5f;
                        component.Generate(new Vector3(0, -high_down, 0));
                    }

                    else if ((i == 2) || (i == 3) || (i == 4) || (i == 5))
                    {

                        component.number_pot = 24;
                        component.radius = component.radius1 = thickness_jieKou * 2f;
                        component.high = thickness_jieKou * 0.8f;

                        if (i == 2 || i == 3)
                        {
                            // i == 2 and i == 3 replace the 2× radius just set with 1.8×.
                            component.radius = component.radius1 = thickness_jieKou * 1.8f;
                            // For i == 2 the factor i - 2 is 0, so it sits at tmp_position;
                            // tmp_position is then reset to that same Y, so i == 3 lands one piece
                            // height plus a 0.02 × ratio_dieFa gap higher. The negative Y scale
                            // mirrors each piece about its own origin.
                            component.Generate(new Vector3(0, tmp_position + (component.high + ratio_dieFa * 0.02f) * (i - 2), 0));
                            tmp_position = component.transform.localPosition.y;
                            component.transform.localScale = new Vector3(1, -1, 1);
                        }
                        else if (i == 4)
                        {
                            component.material = mat2;
                            gameObject.name = "mat2";
                            component.high = thickness_jieKou * 2f;
                            // Piece twice thickness_jieKou tall, one gap above the last;
                            // tmp_position moves to its top and positionLun to its middle, so a
                            // base b gives top b + 2t and positionLun b + t.
                            component.Generate(new Vector3(0, tmp_position + ratio_dieFa * 0.02f, 0));
                            tmp_position = component.transform.localPosition.y + component.high;
                            positionLun = tmp_position - component.high / 2;

                            //绘制齿轮的大圆轴吧
                            {
                                GameObject gameObject1 = new GameObject();
                                // Parented to the stacked piece, so it follows that piece's
                                // transform; sized from its radius and height, and the -length /
                                // 2.4 start leaves more of it on the +X side.
                                gameObject1.transform.SetParent(component.transform);
                                DuoBianTiXingTaiComponent component1 = gameObject1.AddComponent<DuoBianTiXingTaiComponent>();
                                gameObject1.name = "mat2";
                                component1.material = mat2;
                                component1.length = component.radius * 2.5f;
                                component1.width = component.radius * 1.2f;
                                component1.high = component.high;
                                component1.Generate(new Vector3(-component1.length / 2.4f, (component.high - component1.high) / 2, -component1.width / 2));
                            }

                        }
                        else if (i == 5)
                        {
                            component.material = mat2;
                            gameObject.name = "mat2";
                            component.high = thickness_jieKou * 0.6f;
                            // Thin piece one gap above the previous top; tmp_position moves to its
                            // top, where the i == 6 disc is then placed.
                            component.Generate(new Vector3(0, tmp_position + ratio_dieFa * 0.02f, 0));
                            tmp_position = component.transform.localPosition.y + component.high;

                            //绘制齿轮上的闸片
                            {
                                GameObject gameObject1 = new GameObject();
                                gameObject1.transform.SetParent(component.transform);
                                DuoBianTiXingTaiComponent component1 = gameObject1.AddComponent<DuoBianTiXingTaiComponent>();
                                gameObject1.name = "mat2";
                                component1.material = mat2;
                                component1.length = component.radius * 1.46f;
                                component1.width = component.radius * 2;
                                component1.high = component.high;
                                component1.angle5 = component1.angle6 = 65;
                                component1.Generate(new Vector3(0, (component.high - component1.high) / 2, -component1.width / 2));
                            }
                        }

                    }
                    else if (i == 6)
                    {
                        component.material = mat3;
                        gameObject.name = "mat3";
                        component.radius = component.radius1 = thickness_jieKou;
                        // A height of 0.01 × thickness_jieKou makes the last piece a near-flat
                        // face on top of the stack.
                        component.high = thickness_jieKou * 0.01f;
                        component.Generate(new Vector3(0, tmp_position, 0));
                    }
                }
            }

            //绘制两个司心板圆环 
            {
                for (int i = 0; i != 2; i++)
                {
                    GameObject gameObject = new GameObject();
                    ShiXinBanYuanHuanComponent component = gameObject.AddComponent<ShiXinBanYuanHuanComponent>();
                    component.transform.SetParent(transform);
                    component.material = mat2;
                    gameObject.name = "mat2";


                    // Ring radius is high_up - high_down - positionLun and is not clamped, so a
                    // taller stack shrinks it and can make it zero or negative.
                    component.radius_huan = high_up - high_down - positionLun;
                    component.radius_gangJing = ratio_dieFa * 0.3f;
                    // Both rings are generated at the same point just inside the +X flange, offset
                    // towards -Z by 0.8 of the flange radius; the second is then mirrored on Y.
                    component.Generate(new Vector3(length_dieFa / 2 - thickness_jieKou * 1.05f, positionLun, -edge_jieKou * 0.8f));
                    

                    if (i == 1)
                    {
                        component.transform.localScale = new Vector3(1, -1, 1);
                        //绘制司心板的各个橡胶销子
                        GameObject gameObject1 = new GameObject();
                        gameObject1.transform.SetParent(gameObject.transform);
                        gameObject1.transform.localPosition = new Vector3(0, 0, 0);
                        // The holder is turned 90 degrees about X, so the six parts built along
                        // its Y axis end up at a right angle to the ring object's Y.
                        gameObject1.transform.localRotation = Quaternion.Euler(90, 0, 0);

                        for (int j = 0; j != 6; j++)
                        {
                            GameObject gameObject11 = new GameObject();
                            YuanZhuComponent component1 = gameObject11.AddComponent<YuanZhuComponent>();
                            component1.transform.SetParent(gameObject1.transform);
                            component1.material = mat2;
                            gameObject11.name = "mat2";
                            component1.number_pot = 32;
                            // radius1 stays 0 for j == 0..2; j == 3..5 set it equal to radius.
                            component1.radius1 = 0f;
                            if ((j == 0) || (j == 1) || (j == 2))
                            {
                                component1.radius = ratio_dieFa * 0.2f;
                                // A length of radius_huan / sin 75° makes a part tilted 75 degrees
                                // span exactly radius_huan sideways; its base drops by radius_huan
                                // / tan 75°. With radius_huan 0.2 that is a length of about 0.207
                                // and a drop of about 0.054.
                                component1.high = component.radius_huan / Mathf.Sin(75 * CommonUtils.DEGREE);

                                component1.Generate(new Vector3(0f, -component.radius_huan / Mathf.Tan(75 * CommonUtils.DEGREE), 0f));
                                // Yaw of 120 × j puts the three parts at 0, 120 and 240 degrees;
                                // the scale widens each in X and flattens it in Z.
                                component1.transform.localRotation = Quaternion.Euler(75, 120 * j, 0f);
                                component1.transform.localScale = new Vector3(1.5f, 1.05f, 0.6f);
                            }
                            else if (j == 3)
                            {
                                component1.radius = component1.radius1 = ratio_dieFa * 0.4f;
                                component1.high = ratio_dieFa * 0.4f;
                                // Hub sits just below the parts' common base, lowered by a third
                                // of its own height.
                                component1.Generate(new Vector3(0f, -component.radius_huan / Mathf.Tan(75 * CommonUtils.DEGREE) - component1.high / 3, 0));
                                component1.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
                            }
                            else if (j == 4)
                            {
                                component1.material = mat3;
                                gameObject11.name = "mat3";
                                component1.radius = component1.radius1 = ratio_dieFa * 0.2f;
                                component1.high = edge_jieKou * 0.75f;
                                component1.Generate(new Vector3(0f, 0f, 0f));
                                component1.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
                                // The j == 4 rod, 0.75 of the flange radius long, and the
                                // six-sided j == 5 piece are both mirrored on Y about the holder's
                                // origin.
                                component1.transform.localScale = new Vector3(1f, -1, 1);
                            }
                            else if (j == 5)
                            {
                                component1.material = mat3;
                                gameObject11.name = "mat3";
                                component1.number_pot = 6;
                                component1.radius = component1.radius1 = ratio_dieFa * 0.3f;
                                component1.high = ratio_dieFa * 0.3f;
                                component1.Generate(new Vector3(0f, -ratio_dieFa * 0.1f, 0));
                                component1.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
                                component1.transform.localScale = new Vector3(1f, -1, 1);
                            }

                        }
                    }
                    
                }
            }



            //绘制螺丝孔
            {
                // A quarter turn, scaled by CommonUtils.DEGREE before Cos and Sin, puts the four
                // bolts at 0, 90, 180 and 270 degrees on a circle of radius 1.4 ×
                // thickness_jieKou.
                float radian = 360f / 4;
                radian = radian * CommonUtils.DEGREE;
                for (int i = 0; i != 4; i++)
                {
                    GameObject gameObject = new GameObject();
                    YuanZhuComponent component = gameObject.AddComponent<YuanZhuComponent>();
                    component.transform.SetParent(transform);
                    component.material = mat3;
                    gameObject.name = "obj3";
                    component.number_pot = 6;
                    component.radius = thickness_jieKou * 0.3f;
                    component.radius1 = 0f;
                    // Bolt length is 2.5 × the gap from postionLuoSi up to positionLun, starting
                    // thickness_jieKou below postionLuoSi, so any change to the stack changes the
                    // bolts too.
                    component.high = (positionLun - postionLuoSi) * 2.5f;
                    float pr_y = postionLuoSi - thickness_jieKou;
                    float pr_x = thickness_jieKou * 1.4f * Mathf.Cos(i * radian);
                    float pr_z = thickness_jieKou * 1.4f * Mathf.Sin(i * radian);
                    
                    component.Generate(new Vector3(pr_x, pr_y, pr_z));

                    GameObject gameObject1 = new GameObject();
                    YuanZhuComponent component1 = gameObject1.AddComponent<YuanZhuComponent>();
                    component1.transform.SetParent(component.transform);
                    component1.material = mat3;
                    gameObject1.name = "mat3";
                    component1.number_pot = 32;
                    component1.radius = thickness_jieKou * 0.15f;
                    component1.radius1 = 0f;
                    // The inner part is 1% longer and lowered by half of that extra, so for height
                    // h it runs from -0.005h to 1.005h and shows past both ends.
                    component1.high = component.high * 1.01f;
                    component1.Generate(new Vector3(0f, -component.high * 0.005f, 0));
                }
            }

            // Combines without material merging, then destroys every child; Unity defers Destroy
            // to the end of the frame, so looping over transform while destroying does not skip
            // children.
            isCombineMaterial = false;
            DoCombine();
            transform.localPosition = position;
            foreach (Transform g in transform) Destroy(g.gameObject);
        }

    }

    /// <summary>
    /// Built from prefab copies, so yuanQiuPrefabs, shiXinHuanPrefabs and zhuiTongPrefabs must be
    /// assigned; Unity's Instantiate throws on a null original.
    /// </summary>
    public class FaMenComponent : BaseMultiComponent
    {

        /// <summary>
        /// Base size in metres; Generate adds 0.002 on every call, so repeated calls enlarge the
        /// model.
        /// </summary>
        public float radius = 0.06f;

        /// <summary>
        /// radius with a floor: it becomes 0.032 when radius, after the increment, is below 0.03,
        /// and otherwise equals radius, so values from 0.03 to 0.032 are kept as they are.
        /// </summary>
        float tmp_radius;
        /// <summary>
        /// Height shared by the stem, the bars and the rings; the i == 2 branch sets it before any
        /// of them use it.
        /// </summary>
        float positionY;
        public YuanQiuComponent yuanQiuPrefabs;
        public ShiXinBanYuanHuanComponent shiXinHuanPrefabs;
        public ZhuiTongComponent zhuiTongPrefabs;

        public override void Generate(Vector3 position)
        {
            Init();
            radius += 0.002f;
            tmp_radius = radius;
            if (radius < 0.03f)
                tmp_radius = 0.032f;
            //绘制正方体  ST2035-3图纸中的正方体
            {
                for (int i = 0; i != 5; i++)
                {
                    ZhuiTongComponent component = GameObject.Instantiate<ZhuiTongComponent>(zhuiTongPrefabs);
                    component.transform.SetParent(transform);
                    if ((i == 0) || (i == 1))
                    {
                        // End pieces: height radius, wall 0.002, flange out to 1.1 × radius and
                        // radius / 10 thick; turned -90 about Z, then +90 for i == 1, so they face
                        // opposite ways along X.
                        component.high = radius;
                        component.radiusTop_N = component.radiusBottom_N = radius;
                        component.radiusTop_W = component.radiusBottom_W = radius + 0.002f;

                        component.radiusBottom1_N = component.radiusBottom2_N = 0.002f;
                        component.radiusBottom1_W = component.radiusBottom2_W = radius + radius / 10;

                        component.highBottom2 = radius / 10;
                        component.Generate(new Vector3(0f, 0f, 0f));

                        component.transform.localRotation = Quaternion.Euler(0f, 0f, -90f);
                        if (i == 1)
                        {
                            component.transform.localRotation = Quaternion.Euler(0f, 0f, 90f);
                        }
                    }
                    else if (i == 2)
                    {
                        component.high = tmp_radius;
                        component.radiusTop_N = component.radiusBottom_N = 0;
                        component.radiusTop_W = component.radiusBottom_W = tmp_radius / 10 + 0.002f;

                        component.radiusBottom1_N = component.radiusBottom2_N = 0;
                        component.radiusBottom1_W = component.radiusBottom2_W = tmp_radius / 3;

                        component.highBottom2 = tmp_radius / 10;

                        // positionY is the sphere radius (4/3 × radius) plus the stem height and
                        // flange, less 0.006; radius 0.06 becomes 0.062, giving 0.0827 + 0.062 +
                        // 0.0062 - 0.006 ≈ 0.145.
                        positionY = (radius / 3) * 4 + component.high + component.highBottom2 - 0.006f;
                        component.Generate(new Vector3(0, positionY, 0));
                    }
                    else if ((i == 3) || (i == 4))
                    {
                        // Bars 2 × tmp_radius + 0.006 long; i == 3 turns 90 about X, while i == 4
                        // calls Generate again at an X offset and turns 90 about Z, so the two
                        // bars cross at positionY.
                        component.high = tmp_radius * 2 + 0.006f;
                        component.radiusTop_N = component.radiusBottom_N = 0;
                        component.radiusTop_W = component.radiusBottom_W = tmp_radius / 15;
                        component.Generate(new Vector3(0, positionY, component.high / 2));

                        component.transform.localRotation = Quaternion.Euler(90f, 0f, 0f);
                        if (i == 4)
                        {
                            component.Generate(new Vector3(-component.high / 2, positionY, 0));

                            component.transform.localRotation = Quaternion.Euler(0f, 0f, 90f);
                        }

                    }

                }


            }
            //绘制半球
            {
                for (int i = 0; i != 2; i++)
                {
                    YuanQiuComponent component = GameObject.Instantiate<YuanQiuComponent>(yuanQiuPrefabs);
                    component.transform.SetParent(transform);
                    // Two halves of radius 4/3 × radius (about 0.0827 for radius 0.062), turned
                    // +90 and -90 about X and scaled to 0.9 in Y.
                    component.radius = (radius / 3) * 4;
                    component.thickness = 0.00001f;
                    component.Generate(new Vector3(0, 0, 0));
                    component.transform.localRotation = Quaternion.Euler(90, 90, 0);
                    if (i == 1)
                    {
                        component.transform.localRotation = Quaternion.Euler(-90, 90, 0);
                    }
                    component.transform.localScale = new Vector3(1, 0.9f, 1);
                }
            }
            //绘制司心盘
            {
                for (int i = 0; i != 2; i++)
                {
                    ShiXinBanYuanHuanComponent component = GameObject.Instantiate<ShiXinBanYuanHuanComponent>(shiXinHuanPrefabs);
                    component.transform.SetParent(transform);
                    // Rings use tmp_radius and so keep the 0.032 floor; both are generated at
                    // positionY and turned ±90 about X.
                    component.radius_huan = tmp_radius;
                    component.radius_gangJing = tmp_radius / 10;
                    component.Generate(new Vector3(0, positionY, 0));
                    component.transform.localRotation = Quaternion.Euler(90, 0, 0);
                    if (i == 1)
                    {
                        component.transform.localRotation = Quaternion.Euler(-90, 0, 0);
                    }
                }
            }

            DoCombine();
            transform.localPosition = position;
            // GetComponentsInChildren returns this GameObject's own components before its
            // children's, so index 0 is skipped and the GameObject of every later BaseObject is
            // destroyed; here only children that carry a BaseObject are removed.
            BaseObject[] baseObjects = GetComponentsInChildren<BaseObject>();
            if (baseObjects.Length > 1)
            {
                for (int i = 1; i < baseObjects.Length; i++)
                {
                    Destroy(baseObjects[i].gameObject);
                }
            }
        }
    }

    //放水套管
    public class FangShuiTaoGuanComponent : BaseMultiComponent
    {

        [Header("内径")]
        [RangeAttribute(0, 1000)]
        public float diameter = 50;                            //管道直径
        /// <summary>
        /// Added in metres to the inner radius to form the outer radius.
        /// </summary>
        private float thickness = 0.002f;                        //板子的厚度
        private float diameter_huan;
        /// <summary>
        /// Length in metres along the axis, which lies along X after the 90-degree Z rotation.
        /// </summary>
        private float high = 0.2f;                               //管子的高度

        [Header("套管")]
        public Material mat;

        public override void Generate(Vector3 position)
        {

            ComponentType = ComponentType.StandardComponent;
            Init();
            //绘制管壁
            {
                ZhuiTongComponent component = new GameObject().AddComponent<ZhuiTongComponent>();
                component.transform.SetParent(transform);
                component.material = mat;
                component.high = high;
                // Inner radius diameter / 2000 and outer radius 0.002 larger, so 50 gives 0.025
                // and 0.027.
                component.radiusBottom_N = component.radiusTop_N = diameter / 2 / 1000f; component.radiusBottom_W = component.radiusTop_W = diameter / 2 / 1000f + thickness;

                component.Generate(new Vector3(0, 0f, 0f));
                component.transform.localRotation = Quaternion.Euler(0f, 0f, 90f);
            }

            //绘制封板
            {
                ZhuiTongComponent component = new GameObject().AddComponent<ZhuiTongComponent>();
                component.transform.SetParent(transform);
                component.material = mat;
                component.high = 0.01f;
                // Ring outer diameter is fixed at 230 below 150 and is diameter + 120 otherwise,
                // so 149 gives 230 but 150 jumps to 270; 200 gives 320, an outer radius of 0.16.
                if (diameter < 150)
                {
                    diameter_huan = 230;
                }
                else
                {
                    diameter_huan = diameter + 120;
                }
                component.radiusBottom_N = component.radiusTop_N = diameter / 2 / 1000f; component.radiusBottom_W = component.radiusTop_W = diameter_huan / 2 / 1000f;

                // The 0.01-thick ring sits at X = high / 2 - 0.005, half its thickness in from
                // high / 2.
                component.Generate(new Vector3(high / 2 - 0.005f, 0f, 0f));
                component.transform.localRotation = Quaternion.Euler(0f, 0f, 90f);
            }

            isCombineMaterial = false;
            DoCombine();
            transform.localPosition = position;
            foreach (Transform g in transform) Destroy(g.gameObject);
        }
    }

    public class GangTiComponent : BaseMultiComponent
    {
        /// <summary>
        /// Total height in metres; the rungs, side pieces, wall pieces and labels all derive from
        /// it.
        /// </summary>
        public float high = 4.1f;

        public float width = 0.6f;

        public float distance_Y = 0.3f;    //门距上地面间距

        public float distance_qiang = 0.2f;    //离墙壁的距离

        public override void Generate(Vector3 position)
        {
            ComponentType = ComponentType.StandardComponent;
            Init();
            //绘制系杆 开始的时候先绘制上下两边的踏级
            int number_cheJI;
            float high_sheguan;
            {
                // Rung count with the defaults is (int)(4.1 / 0.3) - 1 = 12, placed from y 0.3 to
                // 3.6; a height below 2 × distance_Y gives no rungs.
                number_cheJI = (int)(this.high / this.distance_Y) - 1;
                for (int i = 0; i < number_cheJI; i++)
                {
                    ShenGuanComponent component = new GameObject().AddComponent<ShenGuanComponent>();
                    component.transform.SetParent(transform);
                    component.name = "踏级";
                    component.length = this.width;
                    component.radius = 0.01f;
                    // Each rung starts at -width / 2, spans width and sits 0.05 forward in Z.
                    component.Generate(new Vector3(-width / 2, distance_Y * (i + 1), 0.05f));
                }
            }

            //绘制两侧的板子
            {
                for (int i = 0; i != 2; i++)
                {
                    DuoBianTiXingTaiComponent component = new GameObject().AddComponent<DuoBianTiXingTaiComponent>();
                    component.transform.parent = transform;
                    component.name = "侧板";
                    component.high = this.high;
                    component.length = 0.01f;
                    component.width = 0.1f;
                    // Both side pieces are generated at -width / 2; i == 1 is then mirrored in X
                    // and generated again at +width / 2 for the other side.
                    component.Generate(new Vector3(-width / 2, 0, 0));
                    if (i == 1)
                    {
                        component.transform.localScale = new Vector3(-1, 1, 1);
                        component.Generate(new Vector3(width / 2, 0, 0));
                    }
                }
            }

            //绘制木条两头的板子
            {
                // Three wall pieces per side at y = distance_Y + j × high_sheguan; with the
                // defaults high_sheguan = (4.1 - 0.6) / 2 = 1.75, giving 0.3, 2.05 and 3.8, the
                // last one distance_Y below the top.
                high_sheguan = (this.high - this.distance_Y * 2) / 2;
                for (int i = 0; i != 2; i++)
                {
                    for (int j = 0; j != 3; j++)
                    {
                        DuoBianTiXingTaiComponent component = new GameObject().AddComponent<DuoBianTiXingTaiComponent>();
                        component.transform.parent = transform;
                        component.name = "墙板";
                        component.high = 0.1f;
                        component.length = 0.01f;
                        // Width distance_qiang - 0.1, generated from z 0.1, so the far face
                        // reaches distance_qiang; the default 0.2 gives a width of 0.1.
                        component.width = this.distance_qiang - 0.1f;
                        component.Generate(new Vector3(-width / 2, distance_Y + high_sheguan * j, 0.1f));
                        if (i == 1)
                        {
                            component.Generate(new Vector3(width / 2, distance_Y + high_sheguan * j, 0.1f));
                            component.transform.localScale = new Vector3(-1, 1, 1);
                        }
                    }
                }
            }

            DoCombine();
            transform.localPosition = position;
            foreach (Transform g in transform) Destroy(g.gameObject);


            // Dimension lines are created after the children are destroyed; each label shows a
            // metre field multiplied by 1000, followed by mm.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0f, 0f, 0.0f), new Vector3(0, high, 0.0f), new Vector3(0f, 0f, -1f), "高:" + high * 1000 + "mm");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(-width / 2, high / 3, 0.0f), new Vector3(width / 2, high / 3, 0.0f), new Vector3(0f, 0f, -0.5f), "宽:" + width * 1000 + "mm");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0.0f, distance_Y, 0.0f), new Vector3(0.0f, distance_Y * 2, 0.0f), new Vector3(0f, 0f, 0f), "间距:" + distance_Y * 1000 + "mm");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0.0f, high / 2, 0.0f), new Vector3(0f, high / 2, distance_qiang), new Vector3(0f, 0f, 0f), "离墙距:" + distance_qiang * 1000 + "mm");

        }
    }
}
