/*
 * Builds a vent pipe as a single bent tube with bend radius radius_huan, tube radius
 * diameter_guan/2000 (0.25 for the default 500) and height high. It combines the tube, moves the
 * object, destroys the child, then adds a height dimension line.
 */
using System;
using UnityEngine;
namespace Bim.Component
{
    public class TongFengGuanComponent : BaseMultiComponent
    {
        [Header("半径")]
        [Range(0, 255)]
        public float radius_huan = 0.5f;
        [Header("直径")]
        [Range(0, 10000)]
        public float diameter_guan = 500f;
        [Header("高度")]
        [Range(0, 255)]
        public float high = 2f;

        public Material mat;

        public override void Generate(Vector3 position)
        {
            ComponentType = ComponentType.StandardComponent;
            base.Init();
           
            //一根管
            {
                GameObject objMat = new GameObject();
                ShiXinBanYuanHuanComponent guan = objMat.AddComponent<ShiXinBanYuanHuanComponent>();
                guan.transform.SetParent(transform);
                guan.material = mat;
                guan.radius_huan = radius_huan;
                // Dividing by 2000 turns the diameter into a radius in meters.
                guan.radius_gangJing = diameter_guan / 2000;
                guan.high = high;
                guan.Generate(new Vector3(0, 0, 0));
            }

            isCombineMaterial = false;
            DoCombine();
            this.transform.localPosition = position;
            foreach (Transform child in this.transform)
            {
                UnityEngine.Object.Destroy(child.gameObject);
            }

            {
                //水平尺寸标注3 ， 高
                {
                    DrawlineStyleEnum drawlineStyleType = DrawlineStyleEnum.scaleLine;
                    Vector3 startpoint = new Vector3(0, 0, 0);
                    // The line spans from the origin to high, with the label in millimetres: a
                    // high of 2 gives 高:2000mm.
                    Vector3 endpoint = new Vector3(0, high, 0);
                    Vector3 textPoint = new Vector3(-0.3f, 0, 0);
                    string text = "高:" + (high * 1000).ToString() + "mm";
                    CreateLineObject(drawlineStyleType, startpoint, endpoint, textPoint, text);
                }
            }

        }
    }
}
