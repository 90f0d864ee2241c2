/*
 * Draws 3D measurement annotations with Vectrosity lines, arrows, arcs and text labels, in one of
 * several styles chosen by drawlineStyleEnum. Create stores the points, the description string and
 * both cameras. StartDrawLine then clears earlier lines through DestroyLine, builds the lines and
 * labels for the chosen style under this object's parent, and raises OnCreateLine. Each frame
 * LateUpdate moves every label to its line's anchor point on the UI canvas. It also raycasts from
 * that point toward the main camera to set the label's layer and the lines' depth test. Create
 * must run before StartDrawLine, because label placement and LateUpdate use the cameras it
 * fetches.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Vectrosity;
using System.Linq;
using System;

namespace Bim
{
    /// <summary>
    /// One annotation object. Its lines are not its children: they are parented to its parent
    /// transform. Only the label GameObjects are created as children of those lines.
    /// </summary>
    [RequireComponent(typeof(MeshCollider), typeof(MeshFilter), typeof(MeshRenderer))]
    public class LineObject : MonoBehaviour
    {
        public Vector3 positionStart;//起始点
        public Vector3 positionEnd;//结束点
        /// <summary>
        /// Plays two roles. For scaleLine, slopeLine and offsetLine it is a ray direction added to
        /// a base point. For ratioLine, altitudeLine and cricleLine it is a shared point that the
        /// arrows end at or the arc is centred on.
        /// </summary>
        public Vector3 originORdirection;//原点或方向
        /// <summary>
        /// The format depends on the style. offsetLine needs "label:number". cricleLine needs
        /// comma-separated fields: a distance prefix, the distance, an angle prefix, the angle sum
        /// and an optional x override. The other styles show it as given.
        /// </summary>
        public string describe;//描述信息
        /// <summary>
        /// Read only by cricleLine. When it is not empty it is parsed as the arc's start angle in
        /// degrees, in place of the angle computed from the points.
        /// </summary>
        public string describeOther;
        public DrawlineStyleEnum drawlineStyleEnum;//绘制线条的类型
        /// <summary>
        /// Set by every style except altitudeLine and positionPot. In cricleLine the arc itself is
        /// stored in arrowLine, not arrowCricle.
        /// </summary>
        VectorLine vectorLine1;//垂直线条1
        VectorLine vectorLine2;//垂直线条2
        VectorLine arrowLine;//坡度箭头
        VectorLine arrowLine1;//圆形箭头：起始弧线
        VectorLine arrowLine2;//圆形箭头：终止弧线
        VectorLine arrowCricle;//圆形箭头
        /// <summary>
        /// arrowPos1 and arrowPos2 are the two altitudeLine arrows. positionArrow is the single
        /// positionPot arrow.
        /// </summary>
        VectorLine arrowPos1;
        VectorLine arrowPos2;
        VectorLine positionArrow;

        /// <summary>
        /// textObj is the main label for every style except altitudeLine. altitudeLine uses
        /// textobjPos for its label and textobjCenter for the marker. textObjAngle is the
        /// cricleLine angle label.
        /// </summary>
        GameObject textObj;
        GameObject textObjAngle;
        GameObject textobjPos;
        GameObject textobjCenter;

        /// <summary>
        /// mainCamera gives the camera position for the occlusion raycasts in LateUpdate. uiCamera
        /// renders the label canvases and converts screen points to canvas coordinates.
        /// </summary>
        Camera mainCamera;//相机
        Camera uiCamera;//相机


        /// <summary>
        /// Builds a new list on each call from the line fields that are currently non-null, in a
        /// fixed order. A style that never set a field, or one cleared by DestroyLine, simply adds
        /// nothing for it.
        /// </summary>
        public List<VectorLine> GetLineList()
        {
            var lines = new List<VectorLine>();
            if (vectorLine1 != null)
            {
                lines.Add(vectorLine1);
            }
            if (vectorLine2 != null)
            {
                lines.Add(vectorLine2);
            }
            if (arrowLine != null)
            {
                lines.Add(arrowLine);
            }
            if (arrowLine1 != null)
            {
                lines.Add(arrowLine1);
            }
            if (arrowLine2 != null)
            {
                lines.Add(arrowLine2);
            }
            if (arrowCricle != null)
            {
                lines.Add(arrowCricle);
            }
            if (arrowPos1 != null)
            {
                lines.Add(arrowPos1);
            }
            if (arrowPos2 != null)
            {
                lines.Add(arrowPos2);
            }
            if (positionArrow != null)
            {
                lines.Add(positionArrow);
            }
            return lines;
        }
        /// <summary>
        /// Raised at the end of StartDrawLine, after all lines and labels exist, except when the
        /// altitudeLine branch returns early.
        /// </summary>
        public System.Action<LineObject> OnCreateLine;
        /// <summary>
        /// Raised at the start of DestroyLine, while the lines are still alive. StartDrawLine calls
        /// DestroyLine first, so each redraw raises this before OnCreateLine.
        /// </summary>
        public System.Action<LineObject> OnDestoryLine;
        /// <summary>
        /// 创建多样式线条
        /// </summary>
        public void Create(DrawlineStyleEnum drawlineStyleEnums,
            Vector3 positionStarts,
            Vector3 positionEnds,
            Vector3 originORdirection,
            string describes, string describeOther = null)
        {
            // The fields are only stored here. Nothing is drawn until StartDrawLine is called.
            drawlineStyleEnum = drawlineStyleEnums;
            PositionStart = positionStarts;
            PositionEnd = positionEnds;
            OriginORdirection = originORdirection;
            describe = describes;
            this.describeOther = describeOther;
            // Needs a ModelCamera component on the main camera and a scene object named "UiCamera"
            // with a Camera. If either is missing, the chained GetComponent calls throw.
            ModelCamera modelCamera = Camera.main.GetComponent<ModelCamera>();
            mainCamera = modelCamera.GetComponent<Camera>();
            var uiCameraobj = GameObject.Find("UiCamera");
            uiCamera = uiCameraobj.GetComponent<Camera>();
        }
        public void StartDrawLine()
        {
            // Clears lines and labels from any earlier draw, so calling StartDrawLine again
            // replaces the annotation instead of adding to it.
            DestroyLine();
            // scaleLine casts two rays with the same direction from the start and the end, then
            // draws an arrow between their tips. Example: start (0,0,0), end (2,0,0), direction
            // (0,1,0) gives tips (0,1,0) and (2,1,0), with the label at (1,1,0).
            if (drawlineStyleEnum == DrawlineStyleEnum.scaleLine)
            {
                List<Vector3> lines = new List<Vector3>();
                vectorLine1 = VectorLine.SetRay3D(Color.green, positionStart, originORdirection);
                vectorLine2 = VectorLine.SetRay3D(Color.green, positionEnd, originORdirection);
                // The side rays are width 2. The arrow is width 3, as given in its constructor.
                vectorLine1.lineWidth = vectorLine2.lineWidth = 2;

                // GetPoint3D01(1f) is the far end of each ray, that is, its origin plus the
                // direction.
                lines.Add(vectorLine1.GetPoint3D01(1f));
                lines.Add(vectorLine2.GetPoint3D01(1f));
                arrowLine = new VectorLine("CoorLine", lines, 3.0f);
                arrowLine.textureScale = 3f;
                // This end-cap name must already be registered with Vectrosity, or the cap cannot
                // be drawn.
                arrowLine.endCap = "Arrow";
                arrowLine.SetColor(Color.green);
                // Draw3DAuto redraws the line every frame, so it follows camera moves without
                // further calls.
                arrowLine.Draw3DAuto();

                // drawTransform makes Vectrosity transform the line points by the parent, so the
                // points are treated as relative to the parent.
                vectorLine1.rectTransform.SetParent(transform.parent);
                vectorLine2.rectTransform.SetParent(transform.parent);
                arrowLine.rectTransform.SetParent(transform.parent);

                vectorLine1.drawTransform = transform.parent;
                vectorLine2.drawTransform = transform.parent;
                arrowLine.drawTransform = transform.parent;
                vectorLine1.layer = 0; vectorLine2.layer = 0; arrowLine.layer = 0;

                // The UiText prefab must have a Canvas on its root and a child named "Text" with
                // Text and Outline components. Every label in this class depends on that layout.
                textObj = Instantiate(AssetLoader.Load("Prefabs/UiText")) as GameObject;
                textObj.GetComponent<Canvas>().worldCamera = uiCamera;
                textObj.transform.SetParent(arrowLine.rectTransform);
                // Converts the arrow's world midpoint to canvas coordinates once here. LateUpdate
                // repeats the conversion every frame.
                textObj.transform.Find("Text").GetComponent<RectTransform>().anchoredPosition = WorldToScreenPoint(textObj, arrowLine.GetPoint3D01(0.5f));
                var text = textObj.transform.Find("Text").gameObject.GetComponent<Text>();
                text.text = describe;
                // Layer 5 is the visible state. LateUpdate switches it to 4 when an opaque
                // BaseObject blocks the view.
                textObj.layer = 5;
                text.gameObject.GetComponent<Outline>().enabled = true;
            }
            else if (drawlineStyleEnum == DrawlineStyleEnum.slopeLine)
            {
                List<Vector3> lines = new List<Vector3>();
                // For a direction with y and no x, the end ray's y is changed so both tips reach
                // height start.y + direction.y. Example: start.y 0, end.y 3, direction y 2 gives
                // poit = 2 + (0 - 3) = -1, so both tips sit at y = 2 and the arrow is level.
                if (originORdirection.y != 0f && originORdirection.x == 0f)
                {
                    float poit = originORdirection.y + (positionStart.y - positionEnd.y);
                    vectorLine1 = VectorLine.SetRay3D(Color.green, positionStart, originORdirection);
                    vectorLine2 = VectorLine.SetRay3D(Color.green, positionEnd, new Vector3(originORdirection.x, poit, originORdirection.z));
                }
                // Any other direction (an x component, or none in x and y) gives the first ray
                // zero length, so its tip is positionStart itself. The arrow then runs from the
                // start point to the end ray's tip.
                else
                {
                    vectorLine1 = VectorLine.SetRay3D(Color.green, positionStart, new Vector3(0, 0, 0));
                    vectorLine2 = VectorLine.SetRay3D(Color.green, positionEnd, originORdirection);
                }
                vectorLine1.lineWidth = vectorLine2.lineWidth = 2;

                lines.Add(vectorLine1.GetPoint3D01(1f));
                lines.Add(vectorLine2.GetPoint3D01(1f));
                arrowLine = new VectorLine("CoorLine", lines, 3.0f);
                arrowLine.textureScale = 3f;
                arrowLine.endCap = "Arrow";
                arrowLine.SetColor(Color.green);
                arrowLine.Draw3DAuto();

                vectorLine1.rectTransform.SetParent(transform.parent);
                vectorLine2.rectTransform.SetParent(transform.parent);
                arrowLine.rectTransform.SetParent(transform.parent);

                vectorLine1.drawTransform = transform.parent;
                vectorLine2.drawTransform = transform.parent;
                arrowLine.drawTransform = transform.parent;
                vectorLine1.layer = 0; vectorLine2.layer = 0; arrowLine.layer = 0;

                textObj = Instantiate(AssetLoader.Load("Prefabs/UiText")) as GameObject;
                textObj.GetComponent<Canvas>().worldCamera = uiCamera;
                textObj.transform.SetParent(arrowLine.rectTransform);
                textObj.transform.Find("Text").GetComponent<RectTransform>().anchoredPosition = WorldToScreenPoint(textObj, arrowLine.GetPoint3D01(0.5f));
                var text = textObj.transform.Find("Text").gameObject.GetComponent<Text>();
                text.text = describe;
                textObj.layer = 5;

                text.gameObject.GetComponent<Outline>().enabled = true;
            }
            else if (drawlineStyleEnum == DrawlineStyleEnum.offsetLine)
            {
                List<Vector3> lines = new List<Vector3>();
                List<Vector3> lines2 = new List<Vector3>();
                // Parses the number after the first colon with the current culture. It throws if
                // there is no colon or the text is not numeric.
                float distanceOffset = Convert.ToSingle(describe.Split(':')[1]);
                Vector3 ldeg;
                Vector3 show;
                Vector3 from;
                // ldeg sits above the start point by direction.y. show is that point moved by
                // distanceOffset along +x. from is show at the start's own height. end is the end
                // point lifted to the same height as ldeg.
                ldeg = new Vector3(positionStart.x, positionStart.y + originORdirection.y, positionStart.z);
                show = new Vector3(positionStart.x + distanceOffset, positionStart.y + originORdirection.y, positionStart.z);
                from = new Vector3(positionStart.x + distanceOffset, positionStart.y, positionStart.z);
                Vector3 end = new Vector3(positionEnd.x, positionStart.y + originORdirection.y, positionEnd.z);
                // When the start and end share z, the offset goes along -z instead of +x. Example:
                // start (0,0,0), end (5,0,0), direction (0,1,0), describe "d:0.5" gives show
                // (0,1,-0.5), from (0,0,-0.5), end (5,1,0).
                if (positionStart.z == positionEnd.z)
                {
                    show = new Vector3(positionStart.x, positionStart.y + originORdirection.y, positionStart.z - distanceOffset);
                    from = new Vector3(positionStart.x, positionStart.y, positionStart.z - distanceOffset);
                }
                // The extension ray uses the full direction vector, so its tip equals show only
                // when the direction has no x or z part.
                vectorLine1 = VectorLine.SetRay3D(Color.green, from, originORdirection);
                lines2.Add(show);
                lines2.Add(end);

                // A plain line from the offset point to the lifted end point. Its width is set to
                // 2 just below, after it has been drawn.
                vectorLine2 = new VectorLine("Line", lines2, 3.0f);
                vectorLine2.SetColor(Color.green);
                vectorLine2.Draw3DAuto();
                vectorLine1.lineWidth = vectorLine2.lineWidth = 2;

                lines.Add(ldeg);
                lines.Add(show);
                // The arrow runs from the point above the start to the offset point, so its head
                // marks the offset.
                arrowLine = new VectorLine("CoorLine", lines, 3.0f);
                arrowLine.textureScale = 3f;
                arrowLine.endCap = "Arrow";
                arrowLine.SetColor(Color.green);
                arrowLine.Draw3DAuto();

                vectorLine1.rectTransform.SetParent(transform.parent);
                vectorLine2.rectTransform.SetParent(transform.parent);
                arrowLine.rectTransform.SetParent(transform.parent);

                vectorLine1.drawTransform = transform.parent;
                vectorLine2.drawTransform = transform.parent;
                arrowLine.drawTransform = transform.parent;
                vectorLine1.layer = 0; vectorLine2.layer = 0; arrowLine.layer = 0;

                textObj = Instantiate(AssetLoader.Load("Prefabs/UiText")) as GameObject;
                textObj.GetComponent<Canvas>().worldCamera = uiCamera;
                textObj.transform.SetParent(arrowLine.rectTransform);
                textObj.transform.Find("Text").GetComponent<RectTransform>().anchoredPosition =
                    WorldToScreenPoint(textObj, arrowLine.GetPoint3D01(0.5f));
                var text = textObj.transform.Find("Text").gameObject.GetComponent<Text>();
                // Shows the label text followed by the offset times 1000 and "mm". With "d:0.5"
                // the text reads "d:500mm".
                text.text = describe.Split(':')[0] + ":" + (distanceOffset * 1000) + "mm";
                textObj.layer = 5;

                text.gameObject.GetComponent<Outline>().enabled = true;
            }
            else if (drawlineStyleEnum == DrawlineStyleEnum.ratioLine)
            {
                //创建线条箭头
                List<Vector3> lines = new List<Vector3>();
                List<Vector3> linestart = new List<Vector3>();
                linestart = new List<Vector3>();
                // vectorLine1 runs from the shared point to the start. The arrow below runs from
                // the end to the shared point, so its ArrowRatio cap sits on the shared point.
                linestart.Add(originORdirection);
                linestart.Add(positionStart);
                //创建线条起点线
                vectorLine1 = new VectorLine("cricleLine", linestart, 3.0f);
                vectorLine1.lineWidth = 2;
                vectorLine1.color = Color.green;
                vectorLine1.Draw3DAuto();
                //创建线条终点线
                lines.Add(positionEnd);
                lines.Add(originORdirection);
                arrowLine = new VectorLine("CoorLine", lines, 3.0f);
                arrowLine.textureScale = 3f;
                arrowLine.endCap = "ArrowRatio";
                arrowLine.SetColor(Color.green);
                arrowLine.Draw3DAuto();

                vectorLine1.rectTransform.SetParent(transform.parent);
                arrowLine.rectTransform.SetParent(transform.parent);
                vectorLine1.drawTransform = transform.parent;
                arrowLine.drawTransform = transform.parent;
                vectorLine1.layer = 0; arrowLine.layer = 0;

                textObj = Instantiate(AssetLoader.Load("Prefabs/UiText")) as GameObject;
                textObj.GetComponent<Canvas>().worldCamera = uiCamera;
                // This label hangs on vectorLine1 rather than on the arrow, and LateUpdate tracks
                // vectorLine1's midpoint to match.
                textObj.transform.SetParent(vectorLine1.rectTransform);
                textObj.transform.Find("Text").GetComponent<RectTransform>().anchoredPosition =
                    WorldToScreenPoint(textObj, vectorLine1.GetPoint3D01(0.5f));
                var text = textObj.transform.Find("Text").gameObject.GetComponent<Text>();
                text.text = describe;
                textObj.layer = 5;

                text.gameObject.GetComponent<Outline>().enabled = true;
            }
            else if (drawlineStyleEnum == DrawlineStyleEnum.altitudeLine)
            {
                // Altitude arrows are kept if already present. DestroyLine clears arrowPos1 and
                // arrowPos2, so each redraw makes one new pair.
                if (arrowPos1 != null || arrowPos2 != null)
                {
                    return;
                }
                //创建高度线条箭头

                //起始点
                List<Vector3> lines = new List<Vector3>();
                // Both altitude arrows point from their own base point to the shared point, so
                // both heads meet there.
                lines.Add(positionStart);
                lines.Add(originORdirection);
                //终止点
                List<Vector3> lines2 = new List<Vector3>();
                lines2.Add(positionEnd);
                lines2.Add(originORdirection);

                arrowPos1 = new VectorLine("altitudeLine", lines, 3.0f);
                arrowPos1.textureScale = 3f;
                arrowPos1.endCap = "ArrowRatio";
                arrowPos1.SetColor(Color.blue);
                arrowPos1.Draw3DAuto();

                arrowPos2 = new VectorLine("altitudeLine", lines2, 3.0f);
                arrowPos2.textureScale = 3f;
                arrowPos2.endCap = "ArrowRatio";
                arrowPos2.SetColor(Color.blue);
                arrowPos2.Draw3DAuto();

                arrowPos1.rectTransform.SetParent(transform.parent);
                arrowPos2.rectTransform.SetParent(transform.parent);

                arrowPos1.drawTransform = transform.parent;
                arrowPos2.drawTransform = transform.parent;
                arrowPos1.layer = 0; arrowPos2.layer = 0;

                // The height label starts at 0.2 along the first arrow. LateUpdate then moves it
                // to 0.1 along the arrow every frame.
                textobjPos = Instantiate(AssetLoader.Load("Prefabs/UiText")) as GameObject;
                textobjPos.GetComponent<Canvas>().worldCamera = uiCamera;
                textobjPos.transform.SetParent(arrowPos1.rectTransform);
                textobjPos.transform.Find("Text").GetComponent<RectTransform>().anchoredPosition =
                    WorldToScreenPoint(textobjPos, arrowPos1.GetPoint3D01(0.2f));
                var textpos = textobjPos.transform.Find("Text").gameObject.GetComponent<Text>();
                textpos.text = describe;
                textpos.color = Color.white;
                textobjPos.layer = 5;

                // A red "▼" marker placed at the end of the first arrow, that is, at the shared
                // point. LateUpdate keeps it there without any occlusion check.
                textobjCenter = Instantiate(AssetLoader.Load("Prefabs/UiText")) as GameObject;
                textobjCenter.GetComponent<Canvas>().worldCamera = uiCamera;
                textobjCenter.transform.SetParent(arrowPos1.rectTransform);
                textobjCenter.transform.Find("Text").GetComponent<RectTransform>().anchoredPosition =
                    WorldToScreenPoint(textobjCenter, arrowPos1.GetPoint3D01(1f));
                var textObjCenter = textobjCenter.transform.Find("Text").gameObject.GetComponent<Text>();
                textObjCenter.text = "▼";
                textObjCenter.color = Color.red;
                textObjCenter.fontSize = 12;

                textobjPos.layer = 5;//将标签赋给创建的物体
            }
            else if (drawlineStyleEnum == DrawlineStyleEnum.positionPot)
            {
                List<Vector3> lines = new List<Vector3>();
                // positionPot draws a single blue arrow from start to end. The label starts at 0.1
                // along it, and LateUpdate moves it to the arrow's end.
                lines.Add(positionStart);
                lines.Add(positionEnd);
                positionArrow = new VectorLine("CoorLine", lines, 3.0f);
                positionArrow.textureScale = 3f;
                positionArrow.endCap = "ArrowRatio";
                positionArrow.SetColor(Color.blue);
                positionArrow.Draw3DAuto();
                positionArrow.rectTransform.SetParent(transform.parent);
                positionArrow.drawTransform = transform.parent;
                positionArrow.layer = 0;
                textObj = Instantiate(AssetLoader.Load("Prefabs/UiText")) as GameObject;
                textObj.GetComponent<Canvas>().worldCamera = uiCamera;
                textObj.transform.SetParent(positionArrow.rectTransform);
                textObj.transform.Find("Text").GetComponent<RectTransform>().anchoredPosition =
                    WorldToScreenPoint(textObj, positionArrow.GetPoint3D01(0.1f));
                var text = textObj.transform.Find("Text").gameObject.GetComponent<Text>();
                text.text = describe;
                textObj.layer = 5;

                text.gameObject.GetComponent<Outline>().enabled = true;
            }
            else if (drawlineStyleEnum == DrawlineStyleEnum.cricleLine)
            {
                float angle = 0;
                List<Vector3> lines1 = new List<Vector3>();
                // Both arms run from their own point to the centre, so the ArrowRatio heads sit on
                // the centre.
                lines1.Add(positionStart);
                lines1.Add(originORdirection);
                List<Vector3> lines2 = new List<Vector3>();
                lines2.Add(positionEnd);
                lines2.Add(originORdirection);
                #region 创建线条箭头
                arrowLine1 = new VectorLine("lineArrow", lines1, 3.0f);
                arrowLine2 = new VectorLine("lineArrow", lines2, 3.0f);
                arrowLine1.textureScale = 3f;
                arrowLine2.textureScale = 3f;
                arrowLine1.color = Color.green;
                arrowLine2.color = Color.green;
                arrowLine1.endCap = "ArrowRatio";
                arrowLine2.endCap = "ArrowRatio";
                arrowLine1.Draw3DAuto();
                arrowLine2.Draw3DAuto();
                #endregion
                #region 创建圆形箭头
                // This arc goes into arrowLine, not arrowCricle. The list is only given a capacity
                // of 32 here; MakeArc below computes the points.
                arrowLine = new VectorLine("cricleArrow", new List<Vector3>(32), 3.0f);
                arrowLine.color = Color.green;
                arrowLine.textureScale = 3f;
                arrowLine.endCap = "Arrow";

                // With describe "L=,1.5,A=,45", distance is 1.5 and anglesum is 45. The distance
                // label then reads "L=1500mm" and the angle label "A=45°".
                float distance = Convert.ToSingle(describe.Split(',')[1]);
                float anglesum = Convert.ToSingle(describe.Split(',')[3]);
                float pointx;
                // The fifth field is optional. If it is missing or not numeric, pointx is 0, which
                // leaves v1 unchanged in the non-horizontal case.
                try
                {
                    pointx = Convert.ToSingle(describe.Split(',')[4]);
                }
                catch (System.Exception)
                {
                    pointx = 0;
                }
                #region 旋转方向，用于弧线
                Vector3 v1 = positionStart - originORdirection;
                Vector3 v2 = positionEnd - originORdirection;
                // The cross product of the two arms is normal to the plane they span. It becomes
                // the arc's up vector, so the arc lies in the plane of the arms.
                Vector3 v3 = Vector3.Cross(v1, v2);
                #endregion
                if (string.IsNullOrEmpty(describeOther))
                {
                    // Vector3.Angle gives an unsigned angle from 0 to 180, and the sign of z picks
                    // the side. Example: v1 (1,0,0) gives 0+90 = 90. v1 (0,0,1) gives 90, then
                    // -90+90 = 0. v1 (0,0,-1) gives 90+90 = 180.
                    if (v1.y == 0 && v2.y == 0)
                    {
                        angle = Vector3.Angle(Vector3.right, v1);
                        if (v1.z <= 0)
                            angle += 90;
                        else
                            angle = -angle + 90;
                    }
                    else
                    {
                        // Drops the z part and uses the sign of y in place of z. Example: v1
                        // (0,2,3) becomes (0,2,0), whose angle is 90, so the start angle is -90+90
                        // = 0.
                        v1 = Vector3.ProjectOnPlane(v1, Vector3.forward);
                        if (pointx != 0)
                            v1 = new Vector3(pointx, v1.y, v1.z);
                        angle = Vector3.Angle(Vector3.right, v1);
                        if (v1.y <= 0)
                            angle += 90;
                        else
                            angle = -angle + 90;
                    }
                }
                else
                {
                    // float.Parse throws if describeOther is set but not numeric; no fallback is
                    // applied here.
                    angle = float.Parse(describeOther);
                }
                // The arc is centred on the shared point with radius 0.3 times the distance. For a
                // distance of 2 the radius is 0.6, and the arc sweeps from angle to angle +
                // anglesum.
                arrowLine.MakeArc(originORdirection, v3, distance * 0.3f, distance * 0.3f, angle, angle + anglesum);
                arrowLine.Draw3DAuto();
                #endregion

                #region 父物体设置
                arrowLine1.rectTransform.SetParent(transform.parent);
                arrowLine2.rectTransform.SetParent(transform.parent);
                arrowLine.rectTransform.SetParent(transform.parent);

                arrowLine1.drawTransform = transform.parent;
                arrowLine2.drawTransform = transform.parent;
                arrowLine.drawTransform = transform.parent;

                arrowLine1.layer = 0; arrowLine2.layer = 0; arrowLine.layer = 0;//碰撞层级
                #endregion
                #region 创建距离文本
                textObj = Instantiate(AssetLoader.Load("Prefabs/UiText")) as GameObject;
                textObj.GetComponent<Canvas>().worldCamera = uiCamera;
                textObj.transform.SetParent(arrowLine1.rectTransform);
                // The distance label sits 0.3 along the first arm, the same point LateUpdate uses.
                textObj.transform.Find("Text").GetComponent<RectTransform>().anchoredPosition = WorldToScreenPoint(textObj, arrowLine1.GetPoint3D01(0.3f));
                var text = textObj.transform.Find("Text").gameObject.GetComponent<Text>();
                text.text = describe.Split(',')[0] + distance * 1000 + "mm";
                textObj.layer = 5;
                text.gameObject.GetComponent<Outline>().enabled = true;
                #endregion
                #region 创建角度文本
                textObjAngle = Instantiate(AssetLoader.Load("Prefabs/UiText")) as GameObject;
                textObjAngle.GetComponent<Canvas>().worldCamera = uiCamera;
                textObjAngle.transform.SetParent(arrowLine.rectTransform);
                textObjAngle.transform.Find("Text").GetComponent<RectTransform>().anchoredPosition = WorldToScreenPoint(textObjAngle, arrowLine.GetPoint3D01(0.5f));
                var textangle = textObjAngle.transform.Find("Text").gameObject.GetComponent<Text>();
                textangle.text = describe.Split(',')[2] + anglesum.ToString() + "°";
                textObjAngle.layer = 5;

                textangle.gameObject.GetComponent<Outline>().enabled = true;
                #endregion
            }
            if (OnCreateLine != null)
            {
                OnCreateLine(this);
            }
        }
        /// <summary>
        /// 世界坐标转换成UGUI坐标
        /// </summary>
        /// <param name="m_CanvasObj"></param>
        /// <param name="SetWorldPostion"></param>
        /// <returns></returns>
        public Vector3 WorldToScreenPoint(GameObject m_CanvasObj, Vector3 SetWorldPostion)
        {
            Vector2 ViewPos = new Vector2();
            RectTransform CanvasRect = m_CanvasObj.GetComponent<RectTransform>();
            Vector2 viewPos = RectTransformUtility.WorldToScreenPoint(Camera.main, SetWorldPostion);
            RectTransformUtility.ScreenPointToLocalPointInRectangle(CanvasRect, viewPos, uiCamera, out ViewPos);

            return ViewPos;
        }
        /// <summary>
        /// 销毁线条
        /// </summary>
        public void DestroyLine()
        {
            // The callback runs before anything is destroyed, so listeners can still read the
            // lines, for example through GetLineList.
            if (OnDestoryLine != null)
            {
                OnDestoryLine(this);
            }
            // VectorLine.Destroy with ref sets each field to null, so guards such as the
            // altitudeLine check and GetLineList see the lines as gone.
            VectorLine.Destroy(ref vectorLine1);
            VectorLine.Destroy(ref vectorLine2);
            VectorLine.Destroy(ref arrowLine);
            VectorLine.Destroy(ref arrowLine1);
            VectorLine.Destroy(ref arrowLine2);
            VectorLine.Destroy(ref arrowCricle);
            VectorLine.Destroy(ref positionArrow);
            VectorLine.Destroy(ref arrowPos1);
            VectorLine.Destroy(ref arrowPos2);
            // The label fields are not set to null here, and Unity finishes destroying them only
            // at the end of the frame.
            GameObject.Destroy(textObj);
            GameObject.Destroy(textObjAngle);
            GameObject.Destroy(textobjPos);
            GameObject.Destroy(textobjCenter);
        }

        /// <summary>
        /// 强制显示线条
        /// </summary>
        public void ForceDisplayLine(bool b)
        {
            // Applies the same _ZTest value to every line field: 8 when b is true, otherwise 4.
            // LateUpdate calls this every frame in which an occlusion ray hits a BaseObject.
            float ztest;
            if (b)
                ztest = 8;
            else
                ztest = 4;
            SetLineMaterial(vectorLine1, ztest);
            SetLineMaterial(vectorLine2, ztest);
            SetLineMaterial(arrowLine, ztest);
            SetLineMaterial(arrowLine1, ztest);
            SetLineMaterial(arrowLine2, ztest);
            SetLineMaterial(arrowCricle, ztest);
            SetLineMaterial(arrowPos1, ztest);
            SetLineMaterial(arrowPos2, ztest);
            SetLineMaterial(positionArrow, ztest);
        }

        private void SetLineMaterial(VectorLine line, float zTest)
        {
            // Skips lines that are null, lines with no material, and materials whose shader has no
            // _ZTest property, so partly built styles are handled.
            if (line != null && line.material != null && line.material.HasProperty("_ZTest"))
            {
                line.material.SetFloat("_ZTest", zTest);
            }
        }
        /// <summary>
        /// Runs after other updates each frame, so labels follow the camera's final position. Each
        /// branch moves its label to an anchor on its line, then casts a ray of up to 100 units
        /// from that anchor toward the main camera. A hit on a non-BaseObject, or on nothing within
        /// range, leaves the lines' depth-test value as the last call set it.
        /// </summary>
        private void LateUpdate()
        {
            // These three styles all anchor their label at the midpoint of arrowLine.
            if (drawlineStyleEnum == DrawlineStyleEnum.scaleLine || drawlineStyleEnum == DrawlineStyleEnum.slopeLine || drawlineStyleEnum == DrawlineStyleEnum.offsetLine)
            {
                if (textObj == null)
                {
                    return;
                }
                RectTransform textRect = textObj.GetComponent<RectTransform>().Find("Text").GetComponent<RectTransform>();
                if (arrowLine != null)
                {
                    textRect.anchoredPosition = WorldToScreenPoint(textObj, arrowLine.GetPoint3D01(0.5f));
                    RaycastHit hitInfo;
                    // A ray from the label's anchor toward the camera hits whatever lies between
                    // the two. Objects more than 100 units away along it are not counted.
                    if (Physics.Raycast(arrowLine.GetPoint3D01(0.5f), mainCamera.transform.position - arrowLine.GetPoint3D01(0.5f), out hitInfo, 100))
                    {
                        var baseObj = hitInfo.transform.GetComponent<BaseObject>();
                        if (baseObj != null)
                        {
                            // A global flag that keeps the label visible and switches every line's
                            // depth test, whatever lies in front of it.
                            if (CommonUtils.forceDisplayLine)
                            {
                                textObj.layer = 5;
                                ForceDisplayLine(true);
                            }
                            else
                            {
                                ForceDisplayLine(false);
                                // A blocking material whose name contains "透明" leaves the label on
                                // layer 5. Any other BaseObject moves it to layer 4. A hit without
                                // a BaseObject changes neither.
                                if (!baseObj.meshRenderer.material.name.Contains("透明"))//标注被遮挡消除
                                {
                                    textObj.layer = 4;
                                }
                                else
                                {
                                    textObj.layer = 5;
                                }
                            }
                        }
                    }
                    else
                    {
                        textObj.layer = 5;
                    }
                }
            }
            else if (drawlineStyleEnum == DrawlineStyleEnum.ratioLine)
            {
                // Here vectorLine1's midpoint is the anchor, matching where StartDrawLine placed
                // the label.
                if (textObj == null || vectorLine1 == null)
                {
                    return;
                }
                RectTransform textRect = textObj.GetComponent<RectTransform>().Find("Text").GetComponent<RectTransform>();
                textRect.anchoredPosition = WorldToScreenPoint(textObj, vectorLine1.GetPoint3D01(0.5f));
                RaycastHit hitInfo;
                if (Physics.Raycast(vectorLine1.GetPoint3D01(0.5f), mainCamera.transform.position - vectorLine1.GetPoint3D01(0.5f), out hitInfo, 100))
                {
                    var baseObj = hitInfo.transform.GetComponent<BaseObject>();
                    if (baseObj != null)
                    {
                        if (CommonUtils.forceDisplayLine)
                        {
                            textObj.layer = 5;
                            ForceDisplayLine(true);
                        }
                        else
                        {
                            ForceDisplayLine(false);

                            if (!baseObj.meshRenderer.material.name.Contains("透明"))//标注被遮挡消除
                            {
                                textObj.layer = 4;
                            }
                            else
                            {
                                textObj.layer = 5;
                            }
                        }
                    }
                }
                else
                {
                    textObj.layer = 5;
                }
            }
            else if (drawlineStyleEnum == DrawlineStyleEnum.altitudeLine)
            {
                #region 更新脚部高程文本位置
                // Only the marker's position is updated. It is not hidden when blocked.
                if (textobjCenter != null && arrowPos1 != null)
                {
                    RectTransform istextobjCenter = textobjCenter.GetComponent<RectTransform>().Find("Text").GetComponent<RectTransform>();
                    istextobjCenter.anchoredPosition = WorldToScreenPoint(textobjCenter, arrowPos1.GetPoint3D01(1f));
                }
                #endregion

                if (textobjPos == null || arrowPos1 == null)
                {
                    return;
                }
                RectTransform textRect = textobjPos.GetComponent<RectTransform>().Find("Text").GetComponent<RectTransform>();
                // Raycasts from 0.1 along the first arrow, not from the 0.2 used at creation, so
                // the label jumps there on the first frame.
                textRect.anchoredPosition = WorldToScreenPoint(textobjPos, arrowPos1.GetPoint3D01(0.1f));
                RaycastHit hitInfo;
                if (Physics.Raycast(arrowPos1.GetPoint3D01(0.1f), mainCamera.transform.position - arrowPos1.GetPoint3D01(0.1f), out hitInfo, 100))
                {
                    var baseObj = hitInfo.transform.GetComponent<BaseObject>();
                    if (baseObj != null)
                    {
                        if (CommonUtils.forceDisplayLine)
                        {
                            textobjPos.layer = 5;
                            ForceDisplayLine(true);
                        }
                        else
                        {
                            ForceDisplayLine(false);

                            if (!baseObj.meshRenderer.material.name.Contains("透明"))//标注被遮挡消除
                            {
                                textobjPos.layer = 4;
                            }
                            else
                            {
                                textobjPos.layer = 5;
                            }
                        }
                    }
                }
                else
                {
                    textobjPos.layer = 5;
                }
            }
            else if (drawlineStyleEnum == DrawlineStyleEnum.positionPot)
            {
                if (textObj == null || positionArrow == null)
                {
                    return;
                }
                RectTransform textRect = textObj.GetComponent<RectTransform>().Find("Text").GetComponent<RectTransform>();
                // Anchored at the arrow's end rather than at 0.1 as at creation, so the label
                // moves to the arrowhead on the first frame.
                textRect.anchoredPosition = WorldToScreenPoint(textObj, positionArrow.GetPoint3D01(1f));
                RaycastHit hitInfo;
                if (Physics.Raycast(positionArrow.GetPoint3D01(1f), mainCamera.transform.position - positionArrow.GetPoint3D01(1f), out hitInfo, 100))
                {
                    var baseObj = hitInfo.transform.GetComponent<BaseObject>();
                    if (baseObj != null)
                    {
                        if (CommonUtils.forceDisplayLine)
                        {
                            textObj.layer = 5;
                            ForceDisplayLine(true);
                        }
                        else
                        {
                            ForceDisplayLine(false);
                            if (!baseObj.meshRenderer.material.name.Contains("透明"))//标注被遮挡消除
                            {
                                textObj.layer = 4;
                            }
                            else
                            {
                                textObj.layer = 5;
                            }
                        }
                    }
                }
                else
                {
                    textObj.layer = 5;
                }
            }
            else if (drawlineStyleEnum == DrawlineStyleEnum.cricleLine)
            {
                #region 检测线条标识文本是否被遮挡
                if (textObj == null)
                {
                    return;
                }
                RectTransform textRect = textObj.GetComponent<RectTransform>().Find("Text").GetComponent<RectTransform>();
                // The distance label is checked from 0.3 along the first arm.
                textRect.anchoredPosition = WorldToScreenPoint(textObj, arrowLine1.GetPoint3D01(0.3f));
                RaycastHit hitInfo;
                if (Physics.Raycast(arrowLine1.GetPoint3D01(0.3f), mainCamera.transform.position - arrowLine1.GetPoint3D01(0.3f), out hitInfo, 100))
                {
                    var baseObj = hitInfo.transform.GetComponent<BaseObject>();
                    if (baseObj != null)
                    {
                        if (CommonUtils.forceDisplayLine)
                        {
                            textObj.layer = 5;
                            ForceDisplayLine(true);
                        }
                        else
                        {
                            ForceDisplayLine(false);

                            if (!baseObj.meshRenderer.material.name.Contains("透明"))//标注被遮挡消除
                            {
                                textObj.layer = 4;
                            }
                            else
                            {
                                textObj.layer = 5;
                            }
                        }
                    }
                }
                else
                {
                    textObj.layer = 5;
                }
                #endregion
                #region 检测角度文本是否被遮挡
                // The angle label is checked on its own, from the arc midpoint. When both rays hit
                // a BaseObject, this second call to ForceDisplayLine decides the lines' final
                // depth-test value for the frame.
                RectTransform textRectAngle = textObjAngle.GetComponent<RectTransform>().Find("Text").GetComponent<RectTransform>();
                textRectAngle.anchoredPosition = WorldToScreenPoint(textObjAngle, arrowLine.GetPoint3D01(0.5f));
                RaycastHit hitInfoAngle;
                if (Physics.Raycast(arrowLine.GetPoint3D01(0.5f), mainCamera.transform.position - arrowLine.GetPoint3D01(0.5f), out hitInfoAngle, 100))
                {
                    var baseObjAngle = hitInfoAngle.transform.GetComponent<BaseObject>();
                    if (baseObjAngle != null)
                    {
                        if (CommonUtils.forceDisplayLine)
                        {
                            textObjAngle.layer = 5;
                            ForceDisplayLine(true);
                        }
                        else
                        {
                            ForceDisplayLine(false);

                            if (!baseObjAngle.meshRenderer.material.name.Contains("透明"))//标注被遮挡消除
                            {
                                textObjAngle.layer = 4;
                            }
                            else
                            {
                                textObjAngle.layer = 5;
                            }
                        }
                    }
                }
                else
                {
                    textObjAngle.layer = 5;
                }
                #endregion
            }
        }


        #region 属性
        /// <summary>
        /// These properties only read and write the backing fields. Changing them has no visible
        /// effect until StartDrawLine runs again.
        /// </summary>
        public Vector3 PositionStart
        {
            get { return positionStart; }
            set { positionStart = value; }
        }
        public Vector3 PositionEnd
        {
            get { return positionEnd; }
            set { positionEnd = value; }
        }
        public Vector3 OriginORdirection
        {
            get { return originORdirection; }
            set { originORdirection = value; }
        }
        public string Describe
        {
            get { return describe; }
            set { describe = value; }
        }
        #endregion
    }
}
