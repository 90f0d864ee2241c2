/*
 * Builds a trapezoidal pier from one DuoBianTiXingTaiComponent child and annotates it. Generate
 * sets the child's width, height and bottom length, derives its sloped-side angle from the top and
 * bottom lengths, generates it and rotates it 90° about x. It then calls DoCombine, positions this
 * object and destroys the children. The dimension lines come last: four measure the pier, and five
 * more chain from the origin using offsetX, offsetY, distanceX, distanceY and angle.
 */
using System;
using Bim;
using Bim.Component;
using UnityEngine;

/// <summary>
/// 支墩
/// </summary>
namespace Bim.Component
{
    /// <summary>
    /// Inspector component for the pier. Generate rebuilds the geometry and then draws the
    /// dimension labels.
    /// </summary>
    public class NiuTuiComponent : BaseMultiComponent
    {
        [Header("支墩顶宽")]
        [Range(0, 255)]
        public float length_top = 1;
        [Header("支墩底宽")]
        [Range(0, 255)]
        public float length_bottom = 2;
        [Header("支墩厚度")]
        [Range(0, 255)]
        public float thickness = 1;
        [Header("支墩长")]
        [Range(0, 255)]
        public float width = 2;
        /// <summary>
        /// These five values are used only by the annotation lines at the end of Generate. They do
        /// not affect the geometry.
        /// </summary>
        public float distanceY = 0;
        public float distanceX = 0;
        public float offsetX = 0;
        public float offsetY = 0;
        public float angle = 0;
        /// <summary>
        /// Assigned during Generate. Its GameObject is a child that Generate itself destroys after
        /// DoCombine.
        /// </summary>
        public DuoBianTiXingTaiComponent NiuTui;
        public override void Generate(Vector3 position)
        {
            Init();

            GameObject obj = new GameObject();
            obj.transform.SetParent(transform);
            NiuTui = obj.AddComponent<DuoBianTiXingTaiComponent>();
            NiuTui.width = width;
            NiuTui.high = thickness;
            NiuTui.length = length_bottom;
            // The side angle is the arctangent of thickness over the top-to-bottom difference,
            // scaled by CommonUtils.DU. With the defaults, this is atan(1/1). If the two lengths
            // are equal, the float division gives infinity and the arctangent gives π/2 before
            // scaling.
            NiuTui.angle4 = Mathf.Atan(thickness / (length_bottom - length_top)) * CommonUtils.DU;
            // The child is generated half a width up in y, then rotated 90° about x.
            NiuTui.Generate(new Vector3(0, width / 2f, 0));
            NiuTui.transform.localRotation = Quaternion.Euler(90, 0, 0);

            DoCombine();
            transform.localPosition = position;
            foreach (Transform childTransfrom in transform)
            {
                UnityEngine.Object.Destroy(childTransfrom.gameObject);
            }
            //宽度
            CreateLineObject(DrawlineStyleEnum.scaleLine,
               new Vector3(0, -width / 2, 0),
               new Vector3(length_bottom, -width / 2, 0),
               new Vector3(0, -0.5f, 0), "支墩底宽l2:" + (length_bottom * 1000).ToString() + "mm");
            //宽度
            CreateLineObject(DrawlineStyleEnum.scaleLine,
               new Vector3(0, width / 2, thickness),
               new Vector3(length_top, width / 2, thickness),
               new Vector3(0, 0.7f, 0), "支墩顶宽l1:" + (length_top * 1000).ToString() + "mm");;

            CreateLineObject(DrawlineStyleEnum.scaleLine,
               new Vector3(length_top, -width / 2, 0),
               new Vector3(length_top, -width / 2, thickness),
               new Vector3(length_bottom - length_top + 0.5f, 0, 0), "支墩厚度d:" + (thickness * 1000).ToString() + "mm");

            CreateLineObject(DrawlineStyleEnum.scaleLine,
                new Vector3(length_bottom, width / 2, 0),
                new Vector3(length_bottom, -width / 2, 0),
                new Vector3(0.8f, 0, 0), "支墩长b:" + (width * 1000).ToString() + "mm");

            // f is the y rise over offsetX at the given angle. At angle 0, f is zero, so the line
            // lies flat along −x.
            float f = offsetX * Mathf.Tan(angle * CommonUtils.DEGREE);
            CreateLineObject(DrawlineStyleEnum.scaleLine,
                new Vector3(0, 0, 0),
                new Vector3(-offsetX, f, 0),
                new Vector3(0, 0, 0), "△x:" + (offsetX * 1000).ToString() + "mm");

            // h is the x shift applied over distanceY at the same angle.
            float h = distanceY * Mathf.Tan(angle * CommonUtils.DEGREE);
            CreateLineObject(DrawlineStyleEnum.scaleLine,
                new Vector3(-offsetX, f, 0),
                new Vector3(-offsetX, f - offsetY, 0),
                new Vector3(0, 0, 0), ".");
            CreateLineObject(DrawlineStyleEnum.scaleLine,
             new Vector3(-offsetX, f - offsetY, 0),
             new Vector3(-offsetX - h, -distanceY, 0),
             new Vector3(0, 0, 0), "支铰底距h:" + (distanceY * 1000).ToString() + "mm");

            // k is the y rise over distanceX, and m is distanceX stretched by 1/cos(angle). At
            // angle 0, k = 0 and m = distanceX.
            float k = distanceX * Mathf.Tan(angle * CommonUtils.DEGREE);
            float m = distanceX / Mathf.Cos(angle * CommonUtils.DEGREE);
            CreateLineObject(DrawlineStyleEnum.scaleLine,
                new Vector3(-offsetX, f - offsetY),
                new Vector3(-m, k, 0),
                new Vector3(0, 0, 0), "支铰首距距:" + (distanceX * 1000).ToString() + "mm");

            // Joins the origin to the end of the offset chain, labelled only ":".
            CreateLineObject(DrawlineStyleEnum.scaleLine,
                new Vector3(0, 0, 0),
                new Vector3(-offsetX, f - offsetY, 0),
                new Vector3(0, 0, 0), ":");
        }

    }
}
