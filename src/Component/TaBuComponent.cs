/*
 * Builds a ladder of rungs, each made of two mirrored 90 degree bent bars, with the rung count
 * derived from total height and spacing. A weight is computed from a per-diameter factor times the
 * rung count. After combining and destroying the child bars, it adds three dimension lines
 * labelling width, spacing and height in millimetres.
 */
using System;
using UnityEngine;
namespace Bim.Component
{
    public class TaBuComponent : BaseMultiComponent
    {
        [Header("踏步总高")]
        [Range(0, 255)]
        public float high = 1.80f;
        [Header("踏步与墙距离")]
        [Range(0, 255)]
        public float distance_qiang = 0.30f;
        [Header("踏步宽度")]
        [Range(0, 255)]
        public float width = 0.30f;
        [Header("踏步间距")]
        [Range(0, 255)]
        public float distance_Y = 0.30f;//踏步间距
        [Header("直径")]
        [Range(0, 255)]
        public float diameter = 16f;
        public float weight;//重量

        private int number;//踏步根数

        public override void Generate(Vector3 position)
        {
            ComponentType = ComponentType.StandardComponent;
            base.Init();
            // The ratio is rounded to four decimals to absorb float error before the int cast
            // truncates, then reduced by one: 1.80 / 0.30 gives 6, so 5 rungs.
            number = (int)Math.Round(high / distance_Y, 4) - 1;

            //左右 圆杆
            for (int i = 0; i < number * 2; i++)
            {
                ShiXinBanYuanHuanComponent loop = new GameObject().AddComponent<ShiXinBanYuanHuanComponent>();
                loop.transform.parent = transform;
                loop.radius_huan = 0.020f;
                loop.radius_gangJing = 0.01f;
                loop.angle = 90;
                loop.high = distance_qiang / 2;
                loop.length = width - 0.020f;
                if (i < number)
                {
                    loop.Generate(new Vector3(0, (i + 1) * distance_Y, width / 2));
                    loop.transform.localRotation = Quaternion.Euler(90, -90, 0);
                }
                else
                {
                    loop.Generate(new Vector3(0, (i - number + 1) * distance_Y, -width / 2));
                    loop.transform.localRotation = Quaternion.Euler(-90, 0, 90);
                }
            }

            // Only diameters 10, 12, 14 and 16 have a factor; any other diameter gives weight 0.
            // The default 16 with 5 rungs gives 7.9.
            switch (diameter)
            {
                case 10:
                    {
                        weight = number * 0.617f;
                    }
                    break;
                case 12:
                    {
                        weight = number * 0.888f;
                    }
                    break;
                case 14:
                    {
                        weight = number * 1.208f;
                    }
                    break;
                case 16:
                    {
                        weight = number * 1.580f;
                    }
                    break;
                default:
                    {
                        weight = 0;
                    }
                    break;
            }

            DoCombine();
            this.transform.localPosition = position;

            // The child bars are destroyed after DoCombine; the dimension lines below are created
            // only after this loop.
            foreach (Transform child in this.transform)
            {
                UnityEngine.Object.Destroy(child.gameObject);
            }

            //水平尺寸标注3 高体现
            {
                //水平尺寸标注3 ， 宽
                {
                    DrawlineStyleEnum drawlineStyleType = DrawlineStyleEnum.scaleLine;
                    Vector3 startpoint = new Vector3(0, distance_Y * number / 2, -width / 2);
                    Vector3 endpoint = new Vector3(0, distance_Y * number / 2, width / 2);
                    Vector3 textPoint = new Vector3(0, 0, 0);
                    string text = "宽:" + (width * 1000).ToString() + "mm";
                    CreateLineObject(drawlineStyleType, startpoint, endpoint, textPoint, text);
                }

                //水平尺寸标注3 ， 间距
                {
                    DrawlineStyleEnum drawlineStyleType = DrawlineStyleEnum.scaleLine;
                    // number / 2 is integer division, so with 5 rungs this line spans y from 1.2
                    // to 1.5, one spacing long.
                    Vector3 startpoint = new Vector3(-distance_qiang / 2, distance_Y * (number / 2 + 2), 0);
                    Vector3 endpoint = new Vector3(-distance_qiang / 2, distance_Y * (number / 2 + 3), 0);
                    Vector3 textPoint = new Vector3(-0.2f, 0, 0);
                    string text = "间距:" + (distance_Y * 1000).ToString() + "mm";
                    CreateLineObject(drawlineStyleType, startpoint, endpoint, textPoint, text);
                }

                //水平尺寸标注3 ， 高
                {
                    DrawlineStyleEnum drawlineStyleType = DrawlineStyleEnum.scaleLine;
                    Vector3 startpoint = new Vector3(-distance_qiang / 2, distance_Y, 0);
                    // The line runs from the first rung to the height minus one spacing (0.3 to
                    // 1.5 by default), while its label shows the full height, 1800mm.
                    Vector3 endpoint = new Vector3(-distance_qiang / 2, high - distance_Y, 0);
                    Vector3 textPoint = new Vector3(0.5f, 0, 0);
                    string text = "高:" + (high * 1000).ToString() + "mm";
                    CreateLineObject(drawlineStyleType, startpoint, endpoint, textPoint, text);
                }
            }
        }
    }
}
