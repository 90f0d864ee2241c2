/*
 * Builds three block shapes, each by handing the geometry to a single child component, copying the
 * inspector values into it and calling its Generate. Each wrapper then calls DoCombine while the
 * child still exists, moves itself to the requested position, destroys the child and draws
 * dimension lines. Two wrappers read heights back from the child after its Generate, because their
 * dimension positions depend on those values. Lengths are in metres, the pipe diameter is in
 * millimetres (diameter / 2000 is the pipe radius in metres), and labels print values times 1000
 * as millimetres.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Bim.Component
{
    //跌水式
    public class ZhenDunZGYPComponent : BaseMultiComponent
    {
        [Header("管径")][Range(0, 10000)]
        public float diameter = 1000f;
        [Header("宽度")][Range(0, 255)]
        public float width = 3;
        [Header("长度")][Range(0, 255)]
        public float length = 3;
        [Header("斜坡角")][Range(0, 255)]
        public float angle = 30f;
        [Header("管底与地距")][Range(0, 255)]
        public float distanceBottom = 0.6f;
        [Header("管顶与地距")][Range(0, 255)]
        public float distanceTop = 0.8f;
        [Header("埋深")][Range(0, 255)]
        public float depth = 2f;
        [Header("地基落差")][Range(0, 255)]
        public float dropBottom = 0.6f;

        /// <summary>
        /// Every field is copied into the child before its Generate, so the child builds from these
        /// values.
        /// </summary>
        public override void Generate(Vector3 position)
        {
			Init();

            var comp = new GameObject().AddComponent<ZhenDun1Component>();
            comp.transform.SetParent(transform);
            comp.diameter = diameter;
            comp.width = width;
            comp.length = length;
            comp.angle = angle;
            comp.distanceBottom = distanceBottom;
            comp.distanceTop = distanceTop;
            comp.depth = depth;
            comp.dropBottom = dropBottom;
            comp.Generate(new Vector3(0, 0, 0));

            DoCombine();
            transform.localPosition = position;

            foreach (Transform item in this.transform)
            {
                Destroy(item.gameObject);
            }

            // Heights are measured from the pipe centre at y = 0; the pipe top is at diameter /
            // 2000 and the ground line distanceTop above it, e.g. diameter 1000 and distanceTop
            // 0.8 put the width line at y = 1.3.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length / 2, diameter / 2000 + distanceTop, width / 2), new Vector3(length / 2, diameter / 2000 + distanceTop, -width / 2), new Vector3(0, 1, 0), "宽:" + width * 1000 + "mm");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length / 2, 0, -width / 2), new Vector3(-length / 2, 0, -width / 2), new Vector3(0, 0, -1), "长:" + length * 1000 + "mm");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length / 2, diameter / 2000 + distanceTop, 0), new Vector3(length / 2, diameter / 2000, 0), new Vector3(1, 0, 0), "管顶距:" + distanceTop * 1000 + "mm");
            // Downward chain: pipe bottom at -diameter / 2000, then distanceBottom, then depth;
            // with the defaults that is -0.5 - 0.6 - 2 = -3.1.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length / 2, -diameter / 2000 - distanceBottom, 0), new Vector3(length / 2, -diameter / 2000, 0), new Vector3(1, 0, 0), "管底距:" + distanceBottom * 1000 + "mm");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length / 2, -diameter / 2000 - distanceBottom, 0), new Vector3(length / 2, -diameter / 2000 - distanceBottom - depth, 0), new Vector3(1, 0, 0), "埋深:" + depth * 1000 + "mm");
            // The foundation drop line rises dropBottom from that lowest level, on the front face
            // z = -width / 2 at x = 0.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, -diameter / 2000 - distanceBottom - depth + dropBottom, -width / 2), new Vector3(0, -diameter / 2000 - distanceBottom - depth, -width / 2), new Vector3(-0.5f, 0, 0), "基础落差:" + dropBottom * 1000 + "mm");

        }
    }

    //竖井式
    public class ZhenDunZPYDComponent : BaseMultiComponent
    {
        [Header("管径")][Range(0, 10000)]
        public float diameter = 1000f;
        [Header("宽度")][Range(0, 255)]
        public float width = 3;
        [Header("长度")][Range(0, 255)]
        public float length = 3;
        [Header("斜坡角")][Range(0, 255)]
        public float angle = 30.0f;
        [Header("管底与地距")][Range(0, 255)]
        public float distanceBottom = 0.6f;
        [Header("管顶与地距")][Range(0, 255)]
        public float distanceTop = 0.8f;
        [Header("埋深")][Range(0, 255)]
        public float depth = 2f;
        [Header("地基落差")][Range(0, 255)]
        public float dropBottom = 0.6f;
        /// <summary>
        /// Public, and copied from the child after its Generate, so it can be read from this object
        /// afterwards.
        /// </summary>
        public float depthInport;
        private float dropTop;
        private float dSlope;
        /// <summary>
        /// Top height reported by the child; the length and pipe-top lines use this level instead
        /// of the diameter-based top used by ZhenDunZGYPComponent.
        /// </summary>
        private float topRY;

        public override void Generate(Vector3 position)
        {
            Init();

            var comp = new GameObject().AddComponent<ZhenDun2Component>();
            comp.transform.SetParent(transform);
            comp.diameter = diameter;
            comp.width = width;
            comp.length = length;
            comp.angle = angle;
            comp.distanceBottom = distanceBottom;
            comp.distanceTop = distanceTop;
            comp.depth = depth;
            comp.dropBottom = dropBottom;
            comp.Generate(new Vector3(0, 0, 0));


            // These reads must happen before the child is destroyed below.
            depthInport = comp.depthInport;
            dropTop = comp.dropTop;
            dSlope = comp.dSlop;
            topRY = comp.topRY;

            DoCombine();
            transform.localPosition = position;

            foreach (Transform item in this.transform)
            {
                Destroy(item.gameObject);
            }

            float yBottmRY;

            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(-length / 2, diameter / 2000 + distanceTop, width / 2), new Vector3(-length / 2, diameter / 2000 + distanceTop, -width / 2), new Vector3(0, 1, 0), "宽:" + width * 1000 + "mm");

            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length / 2, topRY, -width / 2), new Vector3(-length / 2, topRY, -width / 2), new Vector3(0, 0, -1), "长:" + length * 1000 + "mm");

            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length / 2, topRY - distanceTop, 0), new Vector3(length / 2, topRY, 0), new Vector3(1, 0, 0), "管顶距:" + distanceTop * 1000 + "mm");

            // Lowest level of the block: pipe bottom, then distanceBottom, depthInport and
            // dropBottom; e.g. the defaults with depthInport 1 give -0.5 - 0.6 - 1 - 0.6 = -2.7.
            yBottmRY = -diameter / 2000 - distanceBottom - depthInport - dropBottom;
            // The bottom-distance line sits directly above the depth line, from yBottmRY + depth
            // up by distanceBottom.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length / 2, yBottmRY + depth, 0), new Vector3(length / 2, yBottmRY + depth + distanceBottom, 0), new Vector3(1, 0, 0), "管底距:" + distanceBottom * 1000 + "mm");

            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, yBottmRY, -width / 2), new Vector3(0, yBottmRY + dropBottom, -width / 2), new Vector3(-0.5f, 0, 0), "基础落差:" + dropBottom * 1000 + "mm");

            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length / 2, yBottmRY + depth, 0), new Vector3(length / 2, yBottmRY, 0), new Vector3(1, 0, 0), "埋深:" + depth * 1000 + "mm");
        }
    }

    //直墩
    public class ZhiDunComponent : BaseMultiComponent
    {
        [Header("管径")][Range(0, 10000)]
        public float diameter = 1000f;
        [Header("宽度")][Range(0, 255)]
        public float width = 3;
        [Header("长度")][Range(0, 255)]
        public float length = 3;
        [Header("高度")][Range(0, 255)]
        public float high = 1;
        [Header("坡比")][Range(0, 255)]
        public float ratio;
        [Header("拱角")][Range(0, 255)]
        public float angle = 120;
        [Header("底部立脚高")][Range(0, 255)]
        public float highDiRen;
        [Header("立脚底部宽")][Range(0, 255)]
        public float widthDiRen;
        /// <summary>
        /// Top height reported by the child; it is the reference level for every dimension line.
        /// </summary>
        private float topJKY;

        public override void Generate(Vector3 position)
        {
            Init();

            var comp = new GameObject().AddComponent<ZhiDunSingleComponent>();
            comp.transform.SetParent(transform);
            comp.length = length;
            comp.width = width;
            comp.high = high;
            comp.diameter = diameter;
            comp.angle = angle;
            comp.ratio = ratio;
            comp.highDiRen = highDiRen;
            comp.widthDiRen = widthDiRen;
            comp.Generate(new Vector3(0, 0, 0));


            // Read before the child is destroyed below.
            topJKY = comp.topJKY;

            DoCombine();
            transform.localPosition = position;

            foreach (Transform item in this.transform)
            {
                Destroy(item.gameObject);
            }

            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(-length / 2, topJKY, -width / 2), new Vector3(-length / 2, topJKY, width / 2), new Vector3(0, 0.5f, 0), "宽:" + width * 1000 + "mm");
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(-length / 2, topJKY, -width / 2), new Vector3(length / 2, topJKY, -width / 2), new Vector3(0, 0.5f, 0), "长:" + length * 1000 + "mm");
            // Height is measured down from topJKY at the front right corner.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length / 2, topJKY, -width / 2), new Vector3(length / 2, topJKY - high, -width / 2), new Vector3(0, 0, -1), "高:" + high * 1000 + "mm");
            // A zero foot height skips the last line. Otherwise it spans from high below the top
            // down by highDiRen more.
            if (highDiRen == 0)
            {
                return;
            }
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(length / 2, topJKY - high - highDiRen, -width / 2), new Vector3(length / 2, topJKY - high, -width / 2), new Vector3(0, 0, -1), "底刃高:" + highDiRen * 1000 + "mm");
        }
    }

}
