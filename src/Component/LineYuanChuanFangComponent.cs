/*
 * Builds a block with sloped front and back faces, pierced by a round hole, and offers on-screen
 * buttons that draw a width dimension. CreateVertices writes a circle of points on each face, then
 * the block's eight corners. CreateTriangles fans each circle out to those corners and joins the
 * two circles into a tube. CreateVertices also stores the two anchor points for DrawWidthCoor.
 * FixedUpdate keeps a UI label over the arrow that DrawWidthCoor creates until ClearWidthCoor
 * removes it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Vectrosity;

namespace Bim.Component
{
    public class LineYuanChuanFangComponent : BaseSingleComponent
    {
        public float radius = 0.3f;
        public float width = 1;
        public float length = 3;
        public float high = 2;
        public float angle1 = 90;
        public float angle2 = 90;
        public float angle3 = 90;
        public float angle4 = 90;
        public float hp = 0.3f;
        public float lp = 0.3f;
        public Texture2D lineTex;
        public Texture2D forntTex;
        public RectTransform uiTransform;

        /// <summary>
        /// These are two bottom corners on the x = 0 edge, one on each face, and CreateVertices
        /// fills them; DrawWidthCoor reads both, so CreateVertices must have run first.
        /// </summary>
        private List<Vector3> widthCoorPoints;
        private float radius_cache;
        private float width_cache;
        private float length_cache;
        private float high_cache;
        private float hp_cache;
        private float lp_cache;
        private float angle1_cache;
        private float angle2_cache;
        private float angle3_cache;
        private float angle4_cache;
        private float x;
        private float y;
        private float z;
        private VectorLine coorLine;
        private VectorLine coorRay1;
        private VectorLine coorRay2;

        protected override void CreateVertices()
        {
            vertices.Clear();
            // beta is one step of a full turn in radians, 360 / AMOUNT degrees times 2π/360. With
            // an AMOUNT of 32 that is 11.25 degrees, so each quarter loop takes 8 points at 0
            // through 78.75 and the next quarter starts without repeating a point.
            float beta = 360f / CommonUtils.AMOUNT;
            float pi = (float)(Math.PI * 2 / 360);
            beta *= pi;
            // The circle centre in x is inset radius + lp from the far end; when angle4 is below
            // 90 it moves in further by high / tan(angle4).
            x = length - lp - radius;
            if (angle4 < 90)
            {
                x = length - lp - radius - high / Mathf.Tan(angle4 * CommonUtils.DEGREE);
            }
            // The four quarter loops trace the circle counterclockwise around (x, high - hp -
            // radius): right to top, top to left, left to bottom, bottom to right. Each z is y /
            // tan(angle1), which places the point on the face that leans by angle1.
            for (int i = 0; i < CommonUtils.AMOUNT / 4; i++)
            {
                y = high - hp - radius + radius * Mathf.Sin(i * beta);
                z = y / Mathf.Tan(angle1 * CommonUtils.DEGREE);
                SetVertice(x + radius * Mathf.Cos(i * beta), y, z);
            }
            for (int i = 0; i < CommonUtils.AMOUNT / 4; i++)
            {
                y = high - hp - radius + radius * Mathf.Cos(i * beta);
                z = y / Mathf.Tan(angle1 * CommonUtils.DEGREE);
                SetVertice(x - 1 * radius * Mathf.Sin(i * beta), y, z);
            }
            for (int i = 0; i < CommonUtils.AMOUNT / 4; i++)
            {
                y = high - hp - radius - radius * Mathf.Sin(i * beta);
                z = y / Mathf.Tan(angle1 * CommonUtils.DEGREE);
                SetVertice(x - 1 * radius * Mathf.Cos(i * beta), y, z);
            }
            for (int i = 0; i < CommonUtils.AMOUNT / 4; i++)
            {
                y = high - hp - radius - radius * Mathf.Cos(i * beta);
                z = y / Mathf.Tan(angle1 * CommonUtils.DEGREE);
                SetVertice(x + radius * Mathf.Sin(i * beta), y, z);
            }
            // This is the same circle on the back face, with depth measured back from width using
            // angle2. These points follow the front ones one for one, and the tube in
            // CreateTriangles relies on that.
            for (int i = 0; i < CommonUtils.AMOUNT / 4; i++)
            {
                y = high - hp - radius + radius * Mathf.Sin(i * beta);
                z = y / Mathf.Tan(angle2 * CommonUtils.DEGREE);
                SetVertice(x + radius * Mathf.Cos(i * beta), y, width - z);
            }
            for (int i = 0; i < CommonUtils.AMOUNT / 4; i++)
            {
                y = high - hp - radius + radius * Mathf.Cos(i * beta);
                z = y / Mathf.Tan(angle2 * CommonUtils.DEGREE);
                SetVertice(x - 1 * radius * Mathf.Sin(i * beta), y, width - z);
            }
            for (int i = 0; i < CommonUtils.AMOUNT / 4; i++)
            {
                y = high - hp - radius - radius * Mathf.Sin(i * beta);
                z = y / Mathf.Tan(angle2 * CommonUtils.DEGREE);
                SetVertice(x - 1 * radius * Mathf.Cos(i * beta), y, width - z);
            }
            for (int i = 0; i < CommonUtils.AMOUNT / 4; i++)
            {
                y = high - hp - radius - radius * Mathf.Cos(i * beta);
                z = y / Mathf.Tan(angle2 * CommonUtils.DEGREE);
                SetVertice(x + radius * Mathf.Sin(i * beta), y, width - z);
            }

            float tmp_width3;
            float tmp_length3;
            float tmp_width4;
            float tmp_length4;
            // tmp_length3 is the left face's run over height high, and tmp_length4 is where the
            // right face's top ends. If the right end would not lie beyond the left, both take
            // tmp_length3 and the top face has zero length in x. The width test below does the
            // same with angle1 and angle2.
            if (length - Mathf.Tan(CommonUtils.DEGREE * (90 - angle4)) * high > Mathf.Tan(CommonUtils.DEGREE * (90 - angle3)) * high)
            {
                tmp_length3 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle3)) * high;
                tmp_length4 = length - Mathf.Tan(CommonUtils.DEGREE * (90 - angle4)) * high;
            }
            else
            {
                tmp_length3 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle3)) * high;
                tmp_length4 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle3)) * high;
            }
            if (width - Mathf.Tan(CommonUtils.DEGREE * (90 - angle2)) * high > Mathf.Tan(CommonUtils.DEGREE * (90 - angle1)) * high)
            {
                tmp_width3 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle1)) * high;
                tmp_width4 = width - Mathf.Tan(CommonUtils.DEGREE * (90 - angle2)) * high;
            }
            else
            {
                tmp_width3 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle1)) * high;
                tmp_width4 = Mathf.Tan(CommonUtils.DEGREE * (90 - angle1)) * high;
            }
            //下宽度标线
            widthCoorPoints = new List<Vector3>();
            widthCoorPoints.Add(new Vector3(0, 0, 0));
            // The corners come after the circles: two bottom and two top on the front, then the
            // same on the back. CreateTriangles addresses them as 64–71, which matches only when
            // AMOUNT / 4 is 8.
            SetVertice(0,0,0);
            SetVertice(length,0,0);
            SetVertice(tmp_length3, high, tmp_width3);
            SetVertice(tmp_length4, high, tmp_width3);
            
            widthCoorPoints.Add(new Vector3(0, 0, width));
            SetVertice(0, 0, width);
            SetVertice(length, 0, width);
            SetVertice(tmp_length3, high, tmp_width4);
            SetVertice(tmp_length4, high, tmp_width4);

            
        }

        protected override void CreateTriangles()
        {
            triangles.Clear();
            int k;
            // The front circle's edges are fanned in runs to the corner on their side: upper right
            // to 67, upper left to 66, lower left to 64 and lower right to 65.
            for (int i = 0; i < 7; i++)
            {
                SetTriangle(67, i, i + 1, 67);
            }
            for (int i = 7; i < 15; i++)
            {
                SetTriangle(66, i, i + 1, 66);
            }
            for (int i = 15; i < 23; i++)
            {
                SetTriangle(64, i, i + 1, 64);
            }
            for (int i = 23; i < 31; i++)
            {
                SetTriangle(65, i, i + 1, 65);
            }

            //倒角
            SetTriangle(66, 8, 67, 7);
            SetTriangle(64, 16, 66, 15);
            SetTriangle(65, 24, 64, 23);
            SetTriangle(67, 0, 65, 31);
            //左右两端
            for (int i = 32; i < 39; i++)
            {
                SetTriangle(71, i, i+1, 71);
            }
            for (int i = 39; i < 47; i++)
            {
                SetTriangle(70, i, i + 1, 70);
            }
            for (int i = 47; i < 55; i++)
            {
                SetTriangle(68, i, i + 1, 68);
            }
            for (int i = 55; i < 63; i++)
            {
                SetTriangle(69, i, i + 1, 69);
            }

            //两端倒角
            SetTriangle(69, 63, 71, 32);
            SetTriangle(71, 39, 70, 40);
            SetTriangle(70, 47, 68, 48);
            SetTriangle(68, 55, 69, 56);
            //上下
            SetTriangle(69, 71, 65, 67);
            SetTriangle(64, 66, 68, 70);
            SetTriangle(66, 67, 70, 71);
            SetTriangle(68, 69, 64, 65);
            // Front point i pairs with back point i + 32 to form the tube wall, and the last quad
            // closes the seam between 31/0 and 63/32.
            k = 32;
            for (int i = 0; i < 31; i++)
            {
                SetTriangle(i, i + 1, k, k + 1);
                k++;
            }

            SetTriangle(32, 63, 0, 31);
        }

        void OnGUI()
        {
            // GUI.Button returns true only on the GUI pass in which it was clicked.
            if (GUI.Button(new Rect(20, 20, 100, 30), "显示厚度刻度"))
            {
                DrawWidthCoor();
            }
            if (GUI.Button(new Rect(140, 20, 100, 30), "取消厚度刻度"))
            {
                ClearWidthCoor();
            }
        }

        private void DrawWidthCoor()
        {
            Vector3 forward = this.transform.forward;
            // Rotating forward by -90 about Y gives the ray direction; for an unrotated object
            // this is world -X, pointing away from the block's x = 0 end.
            forward = Quaternion.Euler(0, -90, 0) * forward;
            VectorLine l1 = VectorLine.SetRay3D(Color.green, 0, transform.TransformPoint(widthCoorPoints[0]), forward * 1);
            VectorLine l2 = VectorLine.SetRay3D(Color.green, 0, transform.TransformPoint(widthCoorPoints[1]), forward * 1);
            l1.Draw3DAuto();
            l2.Draw3DAuto();
            coorRay1 = l1;
            coorRay2 = l2;
            // The arrow line spans the far ends of the two 1-unit rays and uses the "Arrow" cap
            // registered here.
            VectorLine.SetEndCap("Arrow", EndCap.Both, -4, -4, 4, 4, lineTex, forntTex);
            List<Vector3> coorPoints = new List<Vector3>();
            coorPoints.Add(l1.GetPoint3D01(1));
            coorPoints.Add(l2.GetPoint3D01(1));
            coorLine = new VectorLine("CoorLine", coorPoints, 2);
            coorLine.endCap = "Arrow";
            coorLine.SetColor(Color.green);
            coorLine.Draw3DAuto();
        }

        /// <summary>
        /// Removes the two marker rays and the arrow line that DrawWidthCoor drew, and empties the
        /// label that FixedUpdate keeps beside them.
        /// </summary>
        private void ClearWidthCoor()
        {
            // Destroy takes each field by ref and clears it, so FixedUpdate stops once coorLine is
            // gone.
            VectorLine.Destroy(ref coorRay1);
            VectorLine.Destroy(ref coorRay2);
            VectorLine.Destroy(ref coorLine);
            Text text = uiTransform.GetComponent<Text>();
            if (text != null)
                text.text = "";
        }

        void FixedUpdate()
        {
            if (coorLine == null)
            {
                return;
            }
            Vector3 pos = coorLine.GetPoint3D01(0.5f);
            Text text = uiTransform.GetComponent<Text>();
            if (text == null)
                return;
            // The text changes only when the main camera has a ModelCamera: it shows the width
            // inside a distance of 20 and is blanked beyond it.
            ModelCamera camera = Camera.main.GetComponent<ModelCamera>();
            if (camera != null)
            {
                if (camera.GetDistance() < 20)
                {
                    text.text = "宽度：" + width + "m";
                }
                else
                {
                    text.text = "";
                }
            }
            // The arrow's midpoint is projected to screen pixels and raised by 10. With both
            // anchors at zero, anchoredPosition is measured from the parent's bottom-left corner.
            Vector2 pos2 = Camera.main.WorldToScreenPoint(pos);
            pos2.y += 10;
            uiTransform.anchorMin = uiTransform.anchorMax = Vector2.zero;
            uiTransform.anchoredPosition = pos2;
        }

    }
}
