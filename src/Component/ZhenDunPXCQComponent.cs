/*
 * Builds a pipe-support shape by creating one generated child, copying every field onto it
 * unchanged and generating it at the local origin. It then combines the child into this object,
 * moves it to the requested position, destroys the child and draws dimension lines for width,
 * length, the clearances, the burial depth and the toothed-wall base.
 */
using System;
using UnityEngine;

namespace Bim.Component
{
    public class ZhenDunPXCQComponent : BaseMultiComponent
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
        [Header("齿墙长")]
        [Range(0, 255)]
        public float length_chiQiang = 0.6f;
        [Header("齿墙高")]
        [Range(0, 255)]
        public float high_chiQiang = 0.3f;
        [Header("齿墙坡比")]
        [Range(0, 255)]
        public float ratio_chiQiang = 1f;

        public override void Generate(Vector3 position)
        {
            Init();
            // A new child is created on every call with no caching. It is destroyed again after
            // DoCombine below.
            ZhenDun3Component zhenDun3 = new GameObject().AddComponent<ZhenDun3Component>();
            zhenDun3.transform.SetParent(this.transform);
            zhenDun3.diameter = this.diameter;
            zhenDun3.width = this.width;
            zhenDun3.length = this.length;
            zhenDun3.distanceBottom = this.distanceBottom;
            zhenDun3.distanceTop = this.distanceTop;
            zhenDun3.depth = this.depth;
            zhenDun3.length_chiQiang = this.length_chiQiang;
            zhenDun3.high_chiQiang = this.high_chiQiang;
            zhenDun3.ratio_chiQiang = this.ratio_chiQiang;
            zhenDun3.Generate(new Vector3(0, 0, 0));
            DoCombine();
            this.transform.localPosition = position;
            foreach (Transform transform in this.transform)
            {
                UnityEngine.Object.Destroy(transform.gameObject);
            }
            #region  尺寸金标
            // The diameter is in millimetres, so dividing by 2000 gives the radius in metres; the
            // default 1000 gives 0.5.
            float radiu = diameter / 2000.0f;
            // The depth of the underside below the pipe axis. With the defaults this is 0.5 + 0.6
            // + 2 = 3.1.
            float tempLength = radiu + distanceBottom + depth;
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length / 2, radiu + distanceTop, width / 2), new Vector3(length / 2, radiu + distanceTop, -width / 2), new Vector3(0, 1, 0), "宽:" + (width * 1000).ToString() + "mm");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length / 2, radiu + distanceTop, -width / 2), new Vector3(-length / 2, radiu + distanceTop, -width / 2), new Vector3(0, 0, -1), "长:" + (length * 1000).ToString() + "mm");
            // The labels place the pipe axis at y 0. The top clearance runs from radiu to radiu +
            // distanceTop, and the bottom clearance from −radiu down to −radiu − distanceBottom.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length / 2, radiu + distanceTop, 0), new Vector3(length / 2, radiu, 0), new Vector3(1, 0, 0), "管顶距:" + (distanceTop * 1000).ToString() + "mm");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length / 2, -radiu - distanceBottom, 0), new Vector3(length / 2, -radiu, 0), new Vector3(1, 0, 0), "管底距:" + (distanceBottom * 1000).ToString() + "mm");
            // The start point −tempLength + depth equals −radiu − distanceBottom, so the
            // burial-depth line continues straight down from the bottom clearance.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length / 2, -tempLength + depth, 0), new Vector3(length / 2, -tempLength, 0), new Vector3(1, 0, 0), "埋深:" + (depth * 1000).ToString() + "mm");
            // The base height hangs below −tempLength, and its length line runs back from x =
            // length/2 along the lower edge.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length / 2, -tempLength - high_chiQiang, 0), new Vector3(length / 2, -tempLength, 0), new Vector3(1, 0, 0), "基础高:" + (high_chiQiang * 1000).ToString() + "mm");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length / 2, -tempLength - high_chiQiang, -width / 2), new Vector3(length / 2 - length_chiQiang, -tempLength - high_chiQiang, -width / 2), new Vector3(0, -0.5f, 0), "基础长:" + (length_chiQiang * 1000).ToString() + "mm");

            #endregion
        }
    }
}
