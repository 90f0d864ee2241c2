/*
 * Builds three kinds of swept linear structures: a four-point sloped slab, a circular ring and an
 * eight-point channel. Each one computes a 2D cross-section in the XY plane and hands it, together
 * with each polyline of lstThreePositions, to one child LinearityBaseComponent per polyline. The
 * children are generated strictly in order and chained, so each child after the first receives the
 * previous child's positionBack and lstCrossSectionBefore and consecutive runs join. The parent
 * then calls DoCombine, moves itself to the requested position, destroys the children and adds
 * dimension lines laid out along the direction angleLine.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Bim.Component
{
    /// <summary>
    /// Sweeps a four-point slab section whose top edge sits at height high and whose two faces lean
    /// by ratioUp and ratioDown.
    /// </summary>
    public class AnPoLinearityComponent : BaseMultiComponent
    {
        [Header("拐弯半径"), Range(5, 8)]
        public float radiusCorner = 5;

        [Header("线性坐标")]
        public List<List<Vector3>> lstThreePositions;

        [Header("坡厚")]
        public float thickiness = 1f;

        [Header("坡高")]
        public float high = 1f;

        /// <summary>
        /// Starts at 90 and is overwritten only when ratioUp is non-zero, so a later call with
        /// ratioUp = 0 keeps the angle from the earlier call.
        /// </summary>
        private float angle = 90f;

        [Header("上坡比")]
        public float ratioUp;

        [Header("下坡比")]
        public float ratioDown;

        [Header("scaleX")]
        public bool scaleX = true;
        [Header("中心点转移")]
        public float offsetX = 0;
        public float angleLine = 0;

        /// <summary>
        /// Hand-off state inside Generate's loop: the end section and end position left by one
        /// child, passed on to the next child.
        /// </summary>
        List<Vector3> lstCrossSectionBefore;
        Vector3 positionBack;

        /// <summary>
        /// h is the vertical slab thickness, and tmpL and tmpR are the horizontal runs of the upper
        /// and lower faces; all three are recomputed on each Generate.
        /// </summary>
        float h;
        float tmpL;
        float tmpR;
        public override void Generate(Vector3 position)
        {
            Init();
            // A null list throws here; an empty one returns with nothing built and no dimension
            // lines.
            if (lstThreePositions.Count == 0)
            {
                return;
            }
            if (ratioUp != 0)
            {
                // Subtracting from 90 turns the slope given by ratioUp into the angle later fed to
                // Sin and Cos.
                angle = 90 - Mathf.Atan(1 / ratioUp) * CommonUtils.DU;
            }
            // Dividing by sin(angle) turns the thickness measured across the inclined slab into a
            // vertical drop; at angle 90 h equals thickiness, and smaller angles give a larger h.
            h = thickiness / Mathf.Sin(angle * CommonUtils.DEGREE);
            var lstCrossSection = new List<Vector3>();
            // The lower face spans the full height h + high, the upper face only high; e.g.
            // thickiness 1, high 1, ratioUp 0, ratioDown 0.5 gives angle 90, h = 1, tmpR = 1, tmpL
            // = 0.
            tmpR = (h + high) * ratioDown;
            tmpL = high * ratioUp;
            // true places the section at offsetX and extending to its right; false mirrors every x
            // about zero, including offsetX. Point order: origin, bottom at -h, lower-face top,
            // upper-face top.
            if (scaleX)
            {
                lstCrossSection.Add(new Vector3(offsetX, 0, 0));
                lstCrossSection.Add(new Vector3(offsetX, -h, 0));
                lstCrossSection.Add(new Vector3(offsetX + tmpR, high, 0));
                lstCrossSection.Add(new Vector3(offsetX + tmpL, high, 0));
            }
            else
            {
                lstCrossSection.Add(new Vector3(-offsetX, 0, 0));
                lstCrossSection.Add(new Vector3(-offsetX, -h, 0));
                lstCrossSection.Add(new Vector3(-offsetX - tmpR, high, 0));
                lstCrossSection.Add(new Vector3(-offsetX - tmpL, high, 0));
            }
            // All children share the same lstCrossSection instance, and only the last child is
            // flagged isEnd.
            for (int i = 0; i < lstThreePositions.Count; i++)
            {
                var comp = new GameObject().AddComponent<LinearityBaseComponent>();
                comp.transform.SetParent(transform);
                comp.isEnd = false;
                if (i == lstThreePositions.Count - 1)
                {
                    comp.isEnd = true;
                }
                comp.lstThreePositions = lstThreePositions[i];
                comp.lstCrossSection = lstCrossSection;
                comp.radius = radiusCorner;
                // Each later child is seeded with what the previous child left behind, read back
                // right after its Generate, so this loop must stay sequential.
                if (i != 0)
                {
                    comp.positionBefore = this.positionBack;
                    comp.lstCrossSectionBefore = this.lstCrossSectionBefore;
                }
                comp.Generate(new Vector3(0, 0, 0));

                lstCrossSectionBefore = comp.lstCrossSectionBefore;
                positionBack = comp.positionBack;
            }

            // DoCombine runs while the children are still attached; Unity defers Destroy to the
            // end of the frame, so destroying while iterating the transform does not disturb the
            // loop.
            DoCombine();
            transform.localPosition = position;

            foreach (Transform item in this.transform)
            {
                Destroy(item.gameObject);
            }


            // Unit direction in the XZ plane; horizontal offsets of dimension points are projected
            // onto (dx, dz).
            float dx = Mathf.Cos(angleLine * CommonUtils.DEGREE);
            float dz = Mathf.Sin(angleLine * CommonUtils.DEGREE);
            // Default labels; a non-empty lineNames replaces them and must split into at least
            // three parts, and an empty part suppresses that one line.
            var lineNameArr = new string[] { "高h", "厚b", "坡比i" };
            if (lineNames != "")
            {
                lineNameArr = lineNames.Split(',');
            }
            // A zero height draws no dimension lines at all.
            if (high == 0)
            {
                return;
            }
            // x of the lower face's top corner (offsetX + tmpR when scaleX is true), used as the
            // horizontal reach of the height line.
            float tmpX = lstCrossSection[2].x;
            if (lineNameArr[0] != "")
            {
                CreateLineObject(DrawlineStyleEnum.slopeLine, new Vector3(0, 0, 0), new Vector3(tmpX * dx, high, tmpX * dz), new Vector3(-tmpX * dx, 0, -tmpX * dz), lineNameArr[0] + ":" + (high * 1000).ToString() + "mm");
            }
            if (lineNameArr[1] != "")
            {
                // Splits thickiness into horizontal and vertical parts by angle; at angle 90
                // hPlain is 0 and ver is thickiness, giving a straight vertical line downward.
                float hPlain = thickiness * Mathf.Cos(angle * CommonUtils.DEGREE);
                float ver = thickiness * Mathf.Sin(angle * CommonUtils.DEGREE);
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(0, 0, 0), new Vector3(hPlain * dx, -ver, hPlain * dz), new Vector3(0, 0, -0.01f), lineNameArr[1] + ":" + thickiness * 1000 + "mm");
            }
            if (lineNameArr[2] != "")
            {
                // Gap between the two top corners, tmpR - tmpL when scaleX is true and its
                // negative when mirrored, which shifts the ratio marker points.
                tmpX = lstCrossSection[2].x - lstCrossSection[3].x;
                CreateLineObject(DrawlineStyleEnum.ratioLine,
                    new Vector3((offsetX + high * 0.25f + 2 + tmpX) * dx, high * 0.25f, (offsetX + high * 0.25f + 2 + tmpX) * dz),
                    new Vector3((high * 0.5f * ratioUp + tmpX) * dx, high * 0.5f, (high * 0.5f * ratioUp + tmpX) * dz),
                    new Vector3((offsetX + high * 0.25f + 0.5f + tmpX) * dx, high * 0.25f, (offsetX + high * 0.25f + 0.5f + tmpX) * dz),
                    lineNameArr[2] + ":" + ratioUp);
            }

        }
    }

    /// <summary>
    /// Sweeps a ring section of inner diameter diameter, given in millimetres, and wall thickness
    /// thickness, given in metres, along each polyline.
    /// </summary>
    public class GuanDaoLinearityComponent : BaseMultiComponent
    {
        [Header("拐弯半径"), Range(5, 8)]
        public float radiusCorner = 5;

        [Header("内径")]
        public float diameter = 1000f;

        [Header("壁厚")]
        public float thickness = 0.001f;
        List<Vector3> lstCrossSection = new List<Vector3>();
        /// <summary>
        /// 360 / amount is integer division, so 12 gives an exact 30 degree step.
        /// </summary>
        int amount = 12;
        float angleOffset;

        [Header("线性坐标")]
        public List<List<Vector3>> lstThreePositions;
        [Header("中心点转移")]
        public float offsetX = 0;

        List<Vector3> lstCrossSectionBefore;
        Vector3 positionBack;
        public float angleLine = 0;

        /// <summary>
        /// 获取一周的顶点坐标列表，截面是一圈12个点
        /// </summary>
        private void GetCrossSections()
        {
            // Radius in metres from a diameter in millimetres: 1000 gives 0.5.
            float range = diameter / 2000f;
            angleOffset = 360 / amount * CommonUtils.DEGREE;
            // Points i and i + amount lie on the same ray from (offsetX, 0), inner ring first, so
            // index pairs match between the two rings.
            lstCrossSection = new List<Vector3>();
            //内径的一圈点
            for (int i = 0; i < amount; i++)
            {
                lstCrossSection.Add(new Vector3(offsetX + range * Mathf.Cos(i * angleOffset), range * Mathf.Sin(i * angleOffset), 0));
            }
            //外径的一圈点
            for (int i = 0; i < amount; i++)
            {
                lstCrossSection.Add(new Vector3(offsetX + (range + thickness) * Mathf.Cos(i * angleOffset), (range + thickness) * Mathf.Sin(i * angleOffset), 0));
            }
        }

        public override void Generate(Vector3 position)
        {
			Init();
            if (lstThreePositions.Count == 0)
            {
                return;
            }
            // Rebuilds the section from the current diameter, thickness and offsetX on every call;
            // the loop below chains children exactly as in AnPoLinearityComponent.
            GetCrossSections();

            for (int i = 0; i < lstThreePositions.Count; i++)
            {
                var comp = new GameObject().AddComponent<LinearityBaseComponent>();
                comp.transform.SetParent(transform);
                comp.isEnd = false;
                if (i == lstThreePositions.Count - 1)
                {
                    comp.isEnd = true;
                }
                comp.lstThreePositions = lstThreePositions[i];
                comp.lstCrossSection = lstCrossSection;
                comp.radius = radiusCorner;
                if (i != 0)
                {
                    comp.positionBefore = this.positionBack;
                    comp.lstCrossSectionBefore = this.lstCrossSectionBefore;
                }
                comp.Generate(new Vector3(0, 0, 0));

                lstCrossSectionBefore = comp.lstCrossSectionBefore;
                positionBack = comp.positionBack;
            }

            DoCombine();
            transform.localPosition = position;

            foreach (Transform item in this.transform)
            {
                Destroy(item.gameObject);
            }

            float dx = Mathf.Cos(angleLine * CommonUtils.DEGREE);
            float dz = Mathf.Sin(angleLine * CommonUtils.DEGREE);
            // The first two points are the ends of the inner diameter, ±diameter / 2000 along (dx,
            // dz) through the origin.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(diameter / 2000 * dx, 0, diameter / 2000 * dz), new Vector3(-diameter / 2000 * dx, 0, -diameter / 2000 * dz), new Vector3(0, diameter / 1000, 0), "内径:" + diameter + "mm");

        }
    }

    /// <summary>
    /// Sweeps an eight-point open channel: two walls of thickness thicknessBian on a floor of
    /// thickness thicknessDi, with the walls leaning outward by angle - 90 degrees from vertical.
    /// </summary>
    public class JuXingLinearityComponent : BaseMultiComponent
    {
        [Header("拐弯半径"), Range(5, 8)]
        public float radiusCorner = 5;

        [Header("渠宽"), Range(0, 255)]
        public float width = 1;

        [Header("渠高"), Range(0, 255)]
        public float high = 2;

        [Header("底厚"), Range(0, 255)]
        public float thicknessDi = 0.5f;
        [Header("边厚"), Range(0, 255)]
        public float thicknessBian = 0.5f;
        [Header("张角"), Range(90, 180)]
        public float angle = 90;
        [Header("线性坐标")]
        public List<List<Vector3>> lstThreePositions;
        [Header("中心点转移")]
        public float offsetX = 0;

        List<Vector3> lstCrossSectionBefore;
        Vector3 positionBack;
        public float angleLine = 0;

        public override void Generate(Vector3 position)
        {
            Init();
            if (lstThreePositions.Count == 0)
            {
                return;
            }
            float tmp1 = width / 2f;
            float tmp2 = tmp1 + thicknessBian;
            // Horizontal flare per unit of height: 0 at angle 90, 1 at angle 135.
            var tmp = Mathf.Tan((angle - 90) * CommonUtils.DEGREE);
            float tmpx = 0;
            if (tmp == 0)
            {
                tmpx = 0.001f;//这个是角度为90的时候要加的微小偏移
            }
            var lstCrossSection = new List<Vector3>();
            // Points run up the left inner wall, across its top, down and across the underside,
            // then up the right wall; e.g. width 1, thicknessBian 0.5, angle 90, offsetX 0 gives x
            // = -0.5, -0.501, -1.001, -1, 1, 1.001, 0.501, 0.5.
            lstCrossSection.Add(new Vector3(offsetX - tmp1, 0, 0));
            lstCrossSection.Add(new Vector3(offsetX - tmp1 - high * tmp - tmpx, high, 0));
            lstCrossSection.Add(new Vector3(offsetX - tmp2 - high * tmp - tmpx, high, 0));
            lstCrossSection.Add(new Vector3(offsetX - tmp2 + thicknessDi * tmp, -thicknessDi, 0));
            lstCrossSection.Add(new Vector3(offsetX + tmp2 - thicknessDi * tmp, -thicknessDi, 0));
            lstCrossSection.Add(new Vector3(offsetX + tmp2 + high * tmp + tmpx, high, 0));
            lstCrossSection.Add(new Vector3(offsetX + tmp1 + high * tmp + tmpx, high, 0));
            lstCrossSection.Add(new Vector3(offsetX + tmp1, 0, 0));
            for (int i = 0; i < lstThreePositions.Count; i++)
            {
                var comp = new GameObject().AddComponent<LinearityBaseComponent>();
                comp.transform.SetParent(transform);
                comp.isEnd = false;
                if (i == lstThreePositions.Count - 1)
                {
                    comp.isEnd = true;
                }
                comp.lstThreePositions = lstThreePositions[i];
                comp.lstCrossSection = lstCrossSection;
                comp.radius = radiusCorner;
                if (i != 0)
                {
                    comp.positionBefore = this.positionBack;
                    comp.lstCrossSectionBefore = this.lstCrossSectionBefore;
                }
                comp.Generate(new Vector3(0, 0, 0));

                lstCrossSectionBefore = comp.lstCrossSectionBefore;
                positionBack = comp.positionBack;
            }

            DoCombine();
            transform.localPosition = position;

            foreach (Transform item in this.transform)
            {
                Destroy(item.gameObject);
            }

            float dx = Mathf.Cos(angleLine * CommonUtils.DEGREE);
            float dz = Mathf.Sin(angleLine * CommonUtils.DEGREE);
            // Outer top half-width without the 0.001 nudge; at angle 90 with the defaults above it
            // is 0 + 0.5 + 0.5 = 1.
            float tmpWid = high * Mathf.Tan((angle - 90) * CommonUtils.DEGREE);
            tmpWid = tmpWid + width / 2f + thicknessBian;
            // Vertical walls get a straight depth line on the inner face; leaning walls get a
            // slope line instead, where tmp3 is the lean high * tan(angle - 90).
            if (angle == 90)
            {
                CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3(-width / 2f * dx, high, -width / 2f * dz), new Vector3(-width / 2f * dx, 0, -width / 2f * dz), new Vector3(-tmpWid * dx, 0, -tmpWid * dz), "渠深h:" + (high * 1000).ToString() + "mm");
            }
            else
            {
                float tmp3 = tmpWid - (width / 2f + this.thicknessBian);
                CreateLineObject(DrawlineStyleEnum.slopeLine, new Vector3(-tmpWid * dx, high, -tmpWid * dz), new Vector3(-(width / 2f + this.thicknessBian) * dx, 0, -(width / 2f + this.thicknessBian) * dz), new Vector3(-tmp3 * dx, 0, -tmp3 * dz), "渠深h:" + (high * 1000).ToString() + "mm");
            }
            // Wall-thickness line across the top of the right wall, from tmpWid - thicknessBian to
            // tmpWid at height high.
            CreateLineObject(DrawlineStyleEnum.scaleLine, new Vector3((tmpWid - thicknessBian) * dx, high, (tmpWid - thicknessBian) * dz), new Vector3(tmpWid * dx, high, tmpWid * dz), new Vector3(0, high / 2, 0), "边厚d:" + (thicknessBian * 1000).ToString() + "mm");

        }
    }
}
