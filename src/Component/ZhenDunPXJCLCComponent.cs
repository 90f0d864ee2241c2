/*
 * Builds a pipe-support shape with a stepped foundation by creating one generated child, copying
 * the fields onto it and generating it at the local origin. It then combines the child into this
 * object, moves it to the requested position, destroys the child and draws dimension lines for
 * width, length, the clearances, the burial depth and the foundation drop.
 */
using System;
using UnityEngine;

namespace Bim.Component
{
    public class ZhenDunPXJCLCComponent : BaseMultiComponent
    {
        [Header("管径")]
        [Min(0)]
        public float diameter = 1000;
        [Header("宽度")]
        [Range(0, 255)]
        public float width = 3f;
        [Header("长度")]
        [Range(0, 255)]
        public float length = 3f;
        [Header("管底与地距")]
        [Range(0, 255)]
        public float distanceBottom = 0.6f;
        [Header("管顶与地距")]
        [Range(0, 255)]
        public float distanceTop = 0.8f;
        [Header("埋深")]
        [Range(0, 255)]
        public float depth = 2f;
        [Header("基础落差")]
        [Range(0, 255)]
        public float drop = 0.6f;

        public override void Generate(Vector3 position)
        {
            Init();
            // A fresh child is created on each call. It is destroyed after DoCombine, so nothing
            // is carried over between calls.
            ZhenDun4Component zhenDun4 = new GameObject().AddComponent<ZhenDun4Component>();
            zhenDun4.transform.SetParent(this.transform);
            zhenDun4.diameter = this.diameter;
            zhenDun4.width = this.width;
            zhenDun4.length = this.length;
            zhenDun4.distanceBottom = this.distanceBottom;
            zhenDun4.distanceTop = this.distanceTop;
            zhenDun4.depth = this.depth;
            zhenDun4.drop = this.drop;
            zhenDun4.Generate(new Vector3(0, 0, 0));
            DoCombine();
            this.transform.localPosition = position;
            foreach (Transform transform in this.transform)
            {
                UnityEngine.Object.Destroy(transform.gameObject);
            }
            #region  尺寸金标
            // The millimetre diameter becomes a radius in metres, and tempLength is how far the
            // underside lies below the pipe axis at y 0. With the defaults that is 0.5 + 0.6 + 2 =
            // 3.1.
            float radiu = diameter / 2000.0f;
            float tempLength = radiu + distanceBottom + depth;
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length / 2, radiu + distanceTop, width / 2), new Vector3(length / 2, radiu + distanceTop, -width / 2), new Vector3(0, 1, 0), "宽:" + (width * 1000).ToString() + "mm");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length / 2, radiu + distanceTop, -width / 2), new Vector3(-length / 2, radiu + distanceTop, -width / 2), new Vector3(0, 0, -1), "长:" + (length * 1000).ToString() + "mm");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length / 2, radiu + distanceTop, 0), new Vector3(length / 2, radiu, 0), new Vector3(1, 0, 0), "管顶距:" + (distanceTop * 1000).ToString() + "mm");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length / 2, -radiu - distanceBottom, 0), new Vector3(length / 2, -radiu, 0), new Vector3(1, 0, 0), "管底距:" + (distanceBottom * 1000).ToString() + "mm");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length / 2, -tempLength + depth, 0), new Vector3(length / 2, -tempLength, 0), new Vector3(1, 0, 0), "埋深:" + (depth* 1000).ToString() + "mm");
            // The drop line extends straight down from −tempLength by drop. With the defaults it
            // runs from −3.1 to −3.7 and reads 600mm.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length / 2, -tempLength - drop, 0), new Vector3(length / 2, -tempLength, 0), new Vector3(1, 0, 0), "基础落差:" + (drop * 1000).ToString() + "mm");
            #endregion
        }
    }
}
