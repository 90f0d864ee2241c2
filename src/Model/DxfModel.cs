/*
 * Turns 3D model geometry into 2D netDxf drawings. Points are projected onto a top, front or side
 * plane and then wrapped into lines, polylines, circles, arcs, hatches, dimensions, texts and
 * block inserts, each tagged with a layer name. Most builders come in pairs: the Vector3 overload
 * projects its points with GetDxfPosition and forwards to the Vec2 overload, which does the work.
 * Symbol builders draw into a new block in local coordinates around the origin and return one
 * Insert that places, rotates and can mirror it, and a static counter keeps block names distinct.
 * GenerateCad runs the whole process: it clears dxf_list, installs the style callbacks, lets a
 * subclass fill documents through GenerateDxf and GetDxfDocument, applies DxfConfig to every
 * document and saves each one as a file.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using LitJson;

using netDxf;
using netDxf.Entities;
using netDxf.Header;
using netDxf.Collections;
using netDxf.Blocks;
using netDxf.Tables;

namespace Bim.Model
{
    /// <summary>
    /// Subclasses supply the drawings by overriding GenerateDxf. This base class holds the per-name
    /// document map and every shared projection, geometry and entity-building helper those
    /// overrides call.
    /// </summary>
    public abstract class DxfModel : BaseObject 
    {
        /// <summary>
        /// Builds a world-to-view matrix. Rows 0 to 2 of the upper 3x3 are the right, up and
        /// forward axes, so multiplying a point gives its dot product with each axis. Column 3
        /// subtracts each axis dotted with center, so center maps to the origin. Each row is then
        /// divided by the matching scale component. For example, with center (1,0,0), the identity
        /// axes and scale (2,2,2), the point (3,0,0) maps to ((3-1)/2, 0, 0) = (1,0,0).
        /// </summary>
        public Matrix4x4 GetCoordinateMatrix(Vector3 center, Vector3 right, Vector3 up, Vector3 forward, Vector3 scale)
        {
            Matrix4x4 matrix = Matrix4x4.identity;

            Vector4 scaleVector = new Vector4(1 / scale.x, 1 / scale.y, 1 / scale.z, 1);
            Vector4 rightVector = new Vector4(right.x, up.x, forward.x, 0);
            Vector4 upVector = new Vector4(right.y, up.y, forward.y, 0);
            Vector4 forwardVector = new Vector4(right.z, up.z, forward.z, 0);
            // Gives (-right·center, -up·center, -forward·center, 1), which is the translation that
            // moves center to the origin in view space.
            Vector4 posVector = -rightVector * center.x - upVector * center.y - forwardVector * center.z + new Vector4(0, 0, 0, 1);

            rightVector.Scale(scaleVector);
            upVector.Scale(scaleVector);
            forwardVector.Scale(scaleVector);
            // The scale vector's fourth component is 1, so the translation's w stays 1 and the
            // matrix remains an affine transform.
            posVector.Scale(scaleVector);

            matrix.SetColumn(0, rightVector);
            matrix.SetColumn(1, upVector);
            matrix.SetColumn(2, forwardVector);
            matrix.SetColumn(3, posVector);

            return matrix;
        }

        /// <summary>
        /// Looks up vertices[index] and projects it exactly like the single-point overload below.
        /// An index outside the array throws IndexOutOfRangeException before any projection is
        /// done.
        /// </summary>
        public Vec2 GetDxfPosition(Vector3[] vertices, int index, DxfViewType type)
        {
            Vector3 v = vertices[index];
            switch(type)
            {
                case DxfViewType.Top:
                    return new Vec2(v.x, v.z);
                case DxfViewType.Front:
                    return new Vec2(v.x, v.y);
                case DxfViewType.Side:
                    // The side view puts negated z on the horizontal axis and y on the vertical.
                    // For example, (1,2,3) becomes (-3,2), whereas the top view gives (1,3) and
                    // the front view gives (1,2).
                    return new Vec2(-v.z, v.y);
                // A DxfViewType value outside the three named members falls through to the origin
                // and raises no error.
                default:
                    return Vec2.Zero;
            }
        }

        public Vec2 GetDxfPosition(Vector3 v, DxfViewType type)
        {
            switch (type)
            {
                case DxfViewType.Top:
                    return new Vec2(v.x, v.z);
                case DxfViewType.Front:
                    return new Vec2(v.x, v.y);
                case DxfViewType.Side:
                    return new Vec2(-v.z, v.y);
                default:
                    return Vec2.Zero;
            }
        }

        /// <summary>
        /// Finds the circle through three 2D points by intersecting the perpendicular bisectors of
        /// chords v0v1 and v1v2. Each bisector starts at the chord midpoint and runs along the
        /// chord rotated a quarter turn (π/2). Worked example: (1,0), (0,1), (-1,0) give bisectors
        /// through (0.5,0.5) and (-0.5,0.5), and they meet at the center (0,0).
        /// </summary>
        public Vec2 GetDxfCircleCenter(Vec2 v0, Vec2 v1, Vec2 v2)
        {
            Vec2 d0 = v1 - v0;
            Vec2 d1 = v2 - v1;

            Vec2 d00 = Vec2.Rotate(d0, 1.5707963267948966);
            Vec2 d11 = Vec2.Rotate(d1, 1.5707963267948966);

            Vec2 p0 = (v0 + v1) * 0.5;
            Vec2 p1 = (v1 + v2) * 0.5;

            Vec2 center;
            // For collinear points the two chords are parallel. GetDxfLinePoint then returns false
            // and leaves center at Vec2.Zero, and that zero is the value returned here.
            GetDxfLinePoint(p0, d00, p1, d11, out center);
            return center;
        }

        /// <summary>
        /// Finds the circumcenter of three 3D points on the plane perpendicular to normal. Crossing
        /// each chord with the normal gives that chord's bisector direction inside the plane,
        /// starting at the chord midpoint. The two bisector lines are then intersected with the
        /// standard closest-point formula for two 3D lines. The three points must not be collinear,
        /// otherwise d is the zero vector.
        /// </summary>
        public Vector3 GetDxfCircleCenter(Vector3 v0, Vector3 v1, Vector3 v2, Vector3 normal)
        {
            Vector3 d0 = v1 - v0;
            Vector3 d1 = v2 - v1;
            Vector3 d2 = normal;

            Vector3 d00 = Vector3.Cross(d0, d2).normalized;
            Vector3 d11 = Vector3.Cross(d1, d2).normalized;

            Vector3 p0 = (v0 + v1) * 0.5f;
            Vector3 p1 = (v1 + v2) * 0.5f;

            Vector3 d = Vector3.Cross(d00, d11);
            // Parameter along the first bisector: a = ((p1 - p0) × d11) · (d00 × d11) / |d00 ×
            // d11|². Since both bisectors lie in one plane, p0 + a·d00 is their exact crossing
            // point.
            float a = Vector3.Dot(Vector3.Cross(p1 - p0, d11), d) / d.sqrMagnitude;
            return p0 + a * d00;
        }

        /// <summary>
        /// Uses the offset from v0 to v00 as the plane normal. It returns the center of the circle
        /// through v0, v1 and v2, and the same center shifted by that offset. This gives the
        /// matching center on a parallel circle, provided v00 is v0 moved along the normal
        /// direction.
        /// </summary>
        public void GetDxfCircleCenter(Vector3 v0, Vector3 v1, Vector3 v2, Vector3 v00, out Vector3 center0, out Vector3 center1)
        {
            Vector3 d0 = v00 - v0;
            center0 = GetDxfCircleCenter(v0, v1, v2, d0.normalized);
            center1 = center0 + d0;
        }

        /// <summary>
        /// Intersects the 2D lines p1 + t·d1 and p2 + s·d2 using t = cross(p2 - p1, d2) / cross(d1,
        /// d2). Only an exactly zero cross product counts as parallel: it returns false with point
        /// set to the origin. Lines that are nearly parallel still return true, but with a very
        /// large t.
        /// </summary>
        public bool GetDxfLinePoint(Vec2 p1, Vec2 d1, Vec2 p2, Vec2 d2, out Vec2 point)
        {
            point = Vec2.Zero;
            double cross = Vec2.CrossProduct(d1, d2);
            if (cross == 0.0)
            {
                return false;
            }
            double t = Vec2.CrossProduct(p2 - p1, d2) / cross;
            point = p1 + t * d1;
            return true;
        }

        /// <summary>
        /// Computes a fillet of the given radius at the corner positionMiddle between the legs
        /// toward positionStart and positionEnd. Example: middle (0,0), start (5,0), end (0,5),
        /// radius 1. The angle is 90°, half-angle 45°, tangent distance 1/tan45° = 1 and center
        /// distance 1/sin45° ≈ 1.414. This gives posStart (1,0), posEnd (0,1) and center (1,1)
        /// along the bisector.
        /// </summary>
        public bool GetCircleCornerParameter(Vec2 positionStart, Vec2 positionMiddle, Vec2 positionEnd, double radius, out Vec2 posStart, out Vec2 posEnd, out Vec2 center)
        {
            center = Vec2.Zero;
            posStart = Vec2.Zero;
            posEnd = Vec2.Zero;

            Vec2 p0 = positionStart - positionMiddle;
            Vec2 p1 = positionEnd - positionMiddle;

            double angle = Vec2.AngleBetween(p0, p1) * MathHelper.RadToDeg;
            // Legs more than 170° apart are nearly straight. The tangent points would then lie far
            // from the corner, so the method reports false and leaves all outputs at the origin.
            if (angle > 170)
            {
                return false;
            }

            p0 = Vec2.Normalize(p0);
            p1 = Vec2.Normalize(p1);

            Vec2 normal = Vec2.Normalize(p0 + p1);
            double halfAngle = (angle / 2) * MathHelper.DegToRad;
            // dis is the distance from the corner to each tangent point along its leg, and dis1 is
            // the distance from the corner to the arc center along the angle bisector. The tangent
            // points are not limited to the length of the legs.
            double dis = radius / Math.Tan(halfAngle);
            double dis1 = radius / Math.Sin(halfAngle);

            p0 = p0 * dis + positionMiddle;
            p1 = p1 * dis + positionMiddle;
            normal =  normal * dis1 + positionMiddle;

            center = normal;
            posStart = p0;
            posEnd = p1;

            return true;
        }

        /// <summary>
        /// Linear interpolation per component. t = 0 gives from, t = 1 gives to, and values outside
        /// 0 to 1 extrapolate along the same line.
        /// </summary>
        public Vec2 Vec2Lerp(Vec2 from, Vec2 to, double t)
        {
            double x = from.X + (to.X - from.X) * t;
            double y = from.Y + (to.Y - from.Y) * t;
            return new Vec2(x, y);
        }

        /// <summary>
        /// Interpolates the direction and the length separately. The direction comes from the
        /// normalized straight-line blend, and the length is a linear blend of the two moduli. For
        /// example, from (1,0) to (0,2) at t = 0.5: the blend (0.5,1) normalizes to about
        /// (0.447,0.894), and scaled by length 1.5 it becomes about (0.67,1.34).
        /// </summary>
        public Vec2 Vec2Slerp(Vec2 from, Vec2 to, double t)
        {
            double fromModulus = from.Modulus();
            double toModulus = to.Modulus();
            double modulus = fromModulus + (toModulus - fromModulus) * t;

            return Vec2.Normalize(Vec2Lerp(from, to, t)) * modulus;
        }

        /// <summary>
        /// Returns the total length of the polyline through the points. For each segment it
        /// optionally appends the segment's start distance and its own length. Example: (0,0),
        /// (3,0), (3,4) returns 7, with start [0,3] and distance [3,4]. With fewer than two points
        /// the loop does not run, the result is 0 and the lists stay untouched.
        /// </summary>
        public double GetPointsDistance(List<Vec2> list, List<double> start = null, List<double> distance = null)
        {
            double dis = 0;
            for (int i = 0; i < list.Count - 1; i++)
            {
                double di = Vec2.Distance(list[i], list[i + 1]);
                if (start != null) start.Add(dis);
                if (distance != null) distance.Add(di);
                dis += di;
            }
            return dis;
        }

        /// <summary>
        /// Gets or creates the document stored under name. Created documents use DxfConfig.version
        /// and are kept in dxf_list, so later calls with the same name add to the same drawing, and
        /// DxfOutput saves it using that name as the file suffix.
        /// </summary>
        public DxfDocument GetDxfDocument(string name)
        {
            if(dxf_list.ContainsKey(name))
            {
                return dxf_list[name];
            }
            else
            {
                DxfDocument doc = new DxfDocument(DxfConfig.version);
                dxf_list[name] = doc;
                return doc;
            }
        }

        /// <summary>
        /// Clears user text so the dimension shows its measured value. The linear scale of 1000
        /// multiplies that measurement, so a length of 2.5 displays as 2500. Roundoff 1.0 rounds to
        /// whole units, and lengthPrecision sets the decimal places. SetDocumentDimScale later
        /// divides this linear-scale override by the document scale.
        /// </summary>
        public Dimension SetDimensionAutoValue(Dimension dim, short lengthPrecision = 0)
        {
            dim.UserText = "";
            SetDimensionStyleOverrides(dim, DimensionStyleOverrideType.DimScaleLinear, 1000.0);
            SetDimensionStyleOverrides(dim, DimensionStyleOverrideType.LengthPrecision, lengthPrecision);
            SetDimensionStyleOverrides(dim, DimensionStyleOverrideType.DimRoundoff, 1.0);
            return dim;
        }

        public Dimension SetDimensionTextSize(Dimension dim, double textHeigth)
        {
            SetDimensionStyleOverrides(dim, DimensionStyleOverrideType.TextHeight, textHeigth);
            return dim;
        }

        public Dimension SetDimensionTextInside(Dimension dim)
        {
            SetDimensionStyleOverrides(dim, DimensionStyleOverrideType.FitTextInside, true);
            return dim;
        }

        public Dimension SetDimensionTextPlacement(Dimension dim, DimensionStyleTextVerticalPlacement placement)
        {
            SetDimensionStyleOverrides(dim, DimensionStyleOverrideType.TextVerticalPlacement, placement);
            return dim;
        }

        public Dimension SetDimensionTextOffset(Dimension dim, double textOffset)
        {
            SetDimensionStyleOverrides(dim, DimensionStyleOverrideType.TextOffset, textOffset);
            return dim;
        }

        public Dimension SetDimensionArrowSize(Dimension dim, double arrowSize)
        {
            SetDimensionStyleOverrides(dim, DimensionStyleOverrideType.ArrowSize, arrowSize);
            return dim;
        }

        /// <summary>
        /// Splits the requested length in half and uses that half as both the extend value and the
        /// fixed extension-line length, with zero offset from the origin points. A length of 0.4
        /// therefore sets both values to 0.2.
        /// </summary>
        public Dimension SetDimensionExtLineLenght(Dimension dim, double lenght)
        {
            double v = lenght * 0.5;
            SetDimensionStyleOverrides(dim, DimensionStyleOverrideType.ExtLineFixed, true);
            SetDimensionStyleOverrides(dim, DimensionStyleOverrideType.ExtLineExtend, v);
            SetDimensionStyleOverrides(dim, DimensionStyleOverrideType.ExtLineFixedLength, v);
            SetDimensionStyleOverrides(dim, DimensionStyleOverrideType.ExtLineOffset, 0.0);
            return dim;
        }

        /// <summary>
        /// Adds or replaces one style override. An existing entry of the same type is overwritten
        /// with a new DimensionStyleOverride, so each type keeps a single value. Every
        /// SetDimension* helper and the dimension builders go through this method.
        /// </summary>
        public void SetDimensionStyleOverrides(Dimension dim, DimensionStyleOverrideType type, object value)
        {
            if (dim.StyleOverrides.ContainsType(type))
            {
                dim.StyleOverrides[type] = new DimensionStyleOverride(type, value);
            }
            else
            {
                dim.StyleOverrides.Add(type, value);
            }
        }

        /// <summary>
        /// Every entity builder here assigns a new Layer made from the given name. Colors,
        /// lineweights and linetypes are applied afterwards through SetDocumentLayer, which finds
        /// the layer by that name in the document.
        /// </summary>
        public Line GetDxfLine(Vector3 v0, Vector3 v1, DxfViewType type, string layer)
        {
            var p0 = GetDxfPosition(v0, type);
            var p1 = GetDxfPosition(v1, type);
            return new Line(p0, p1) { Layer = new Layer(layer) };
        }

        public Line GetDxfLine(Vector3[] vertices, int v0, int v1, DxfViewType type, string layer)
        {
            var p0 = GetDxfPosition(vertices, v0, type);
            var p1 = GetDxfPosition(vertices, v1, type);
            return new Line(p0, p1) { Layer = new Layer(layer) };
        }

        public Line GetDxfLine(Vec2 v0, Vec2 v1, string layer)
        {
            return new Line(v0, v1) { Layer = new Layer(layer) };
        }

        /// <summary>
        /// Projects each 3D point in order and builds a lightweight polyline from them. isClosed
        /// decides whether a segment joins the last point back to the first.
        /// </summary>
        public LwPolyline GetDxfFace(DxfViewType type, string layer, bool isClosed, params Vector3[] list)
        {
            List<Vec2> vlist = new List<Vec2>();
            for(int v = 0; v < list.Length; v++)
            {
                vlist.Add(GetDxfPosition(list[v], type));
            }
            return new LwPolyline(vlist, isClosed) { Layer = new Layer(layer) };
        }

        public LwPolyline GetDxfFace(string layer, bool isClosed, params Vec2[] list)
        {
            return new LwPolyline(list, isClosed) { Layer = new Layer(layer) };
        }

        /// <summary>
        /// Same as the point overload, but the params are indices into vertices, so a face can be
        /// drawn from a mesh's index list. Any index out of range throws.
        /// </summary>
        public LwPolyline GetDxfFace(Vector3[] vertices, DxfViewType type, string layer, bool isClosed, params int[] list)
        {
            List<Vec2> vlist = new List<Vec2>();
            for (int v = 0; v < list.Length; v++)
            {
                vlist.Add(GetDxfPosition(vertices, list[v], type));
            }
            return new LwPolyline(vlist, isClosed) { Layer = new Layer(layer) };
        }

        public Circle GetDxfCircle(Vec2 center, double radius, string layer)
        {
            return new Circle(center, radius) { Layer = new Layer(layer) };
        }

        public Circle GetDxfCircle(Vector3 center, double radius, DxfViewType type, string layer)
        {
            return new Circle(GetDxfPosition(center, type), radius) { Layer = new Layer(layer) };
        }

        public Arc GetDxfArc(Vec2 center, double radius, double startAngle, double endAngle, string layer)
        {
            return new Arc(center, radius, startAngle, endAngle) { Layer = new Layer(layer) };
        }

        public Arc GetDxfArc(Vector3 center, double radius, double startAngle, double endAngle, DxfViewType type, string layer)
        {
            return new Arc(GetDxfPosition(center, type), radius, startAngle, endAngle) { Layer = new Layer(layer) };
        }

        public Wipeout GetDxfWipeout(string layerName, params Vec2[] list)
        {
            return new Wipeout(list) { Layer = new Layer(layerName) };
        }

        public Wipeout GetDxfWipeout(DxfViewType type, string layerName, params Vector3[] list)
        {
            List<Vec2> vlist = new List<Vec2>();
            for (int v = 0; v < list.Length; v++)
            {
                vlist.Add(GetDxfPosition(list[v], type));
            }
            return new Wipeout(vlist) { Layer = new Layer(layerName) };
        }

        /// <summary>
        /// The shorter hatch overloads forward with angle 0 and scale 1, or with only the scale
        /// given, to the full overload. That overload loads the named pattern from the file, sets
        /// its angle and scale, and builds one boundary path per boundary object.
        /// </summary>
        public Hatch GetDxfHatch(string file, string name, string layer, params object[] boundarys)
        {
            return GetDxfHatch(file, name, 0, 1.0, layer, boundarys);
        }

        public Hatch GetDxfHatch(string file, string name, double scale, string layer, params object[] boundarys)
        {
            return GetDxfHatch(file, name, 0, scale, layer, boundarys);
        }

        public Hatch GetDxfHatch(string file, string name, double angle, double scale, string layer, params object[] boundarys)
        {
            HatchPattern pattern = DxfUtils.LoadHatchPattern(file, name);
            pattern.Angle = angle;
            pattern.Scale = scale;
            List<HatchBoundaryPath> list = new List<HatchBoundaryPath>();
            for (int i = 0; i < boundarys.Length; i++)
            {
                // Every boundary object is cast to EntityObject, so passing anything else throws
                // InvalidCastException. Each entity becomes its own boundary path rather than
                // being joined with the others into one loop.
                list.Add(new HatchBoundaryPath(new List<EntityObject> { (EntityObject)boundarys[i]}));
            }
            return new Hatch(pattern, list, true) { Layer = new Layer(layer) };
        }

        public Hatch GetDxfHatch(string file, string name, double angle, double scale, string layer, List<HatchBoundaryPath> boundary)
        {
            HatchPattern pattern = DxfUtils.LoadHatchPattern(file, name);
            pattern.Angle = angle;
            pattern.Scale = scale;
            return new Hatch(pattern, boundary, true) { Layer = new Layer(layer) };
        }

        public Hatch GetDxfHatch(HatchPattern pattern, string layer, params object[] boundarys)
        {
            List<HatchBoundaryPath> list = new List<HatchBoundaryPath>();
            for (int i = 0; i < boundarys.Length; i++)
            {
                list.Add(new HatchBoundaryPath(new List<EntityObject> { (EntityObject)boundarys[i] }));
            }
            return new Hatch(pattern, list, true) { Layer = new Layer(layer) };
        }

        public Hatch GetDxfHatch(HatchPattern pattern, string layer, List<HatchBoundaryPath> boundary)
        {
            return new Hatch(pattern, boundary, true) { Layer = new Layer(layer) };
        }

        public LinearDimension GetDxfLinearDimension(Vector3 v0, Vector3 v1, DxfViewType type, double offset, double rotation, string text, string layer, bool arrow1 = true, bool arrow2 = true, double extLineExtend = -1)
        {
            return GetDxfLinearDimension(GetDxfPosition(v0, type), GetDxfPosition(v1, type), offset, rotation, text, layer, arrow1, arrow2, extLineExtend);
        }

        /// <summary>
        /// Builds an aligned linear dimension between v0 and v1, placed offset from the measured
        /// points and turned by rotation degrees. A non-empty text replaces the measured value.
        /// Turning off an arrow also triggers the extension-line rules below.
        /// </summary>
        public LinearDimension GetDxfLinearDimension(Vec2 v0, Vec2 v1, double offset, double rotation, string text, string layer, bool arrow1 = true, bool arrow2 = true, double extLineExtend = -1)
        {
            LinearDimension dim = new LinearDimension(v0, v1, offset, rotation);
            if (!string.IsNullOrEmpty(text)) dim.UserText = text;
            dim.Layer = new Layer(layer);

            if (arrow1 == false)
            {
                SetDimensionStyleOverrides(dim, DimensionStyleOverrideType.DimArrow1, DimensionArrowhead.None);
            }

            if (arrow2 == false)
            {
                SetDimensionStyleOverrides(dim, DimensionStyleOverrideType.DimArrow2, DimensionArrowhead.None);
            }

            // Turning off either arrow hides both extension lines, not just the one on that side.
            if(!arrow1 || !arrow2)
            {
                SetDimensionStyleOverrides(dim, DimensionStyleOverrideType.ExtLine1Off, true);
                SetDimensionStyleOverrides(dim, DimensionStyleOverrideType.ExtLine2Off, true);
            }

            // -1 means "leave the extension lines as the style sets them". Any other value fixes
            // the extension lines and uses it both as the extend amount and as the fixed length.
            if(extLineExtend != -1)
            {
                SetDimensionStyleOverrides(dim, DimensionStyleOverrideType.ExtLineFixed, true);
                SetDimensionStyleOverrides(dim, DimensionStyleOverrideType.ExtLineExtend, extLineExtend);
                SetDimensionStyleOverrides(dim, DimensionStyleOverrideType.ExtLineFixedLength, extLineExtend);
            }
            return dim;
        }

        public LinearDimension GetDxfLinearDimension(Vector3 v0, Vector3 v1, DxfViewType type, double offset, string text, string layer, bool arrow1 = true, bool arrow2 = true, double extLineExtend = -1)
        {
            return GetDxfLinearDimension(GetDxfPosition(v0, type), GetDxfPosition(v1, type), offset,  text, layer, arrow1, arrow2, extLineExtend);
        }

        /// <summary>
        /// Sets the rotation to the direction of v1 - v0 in degrees, so the dimension runs parallel
        /// to the segment. For example, (0,0) to (1,1) gives 45.
        /// </summary>
        public LinearDimension GetDxfLinearDimension(Vec2 v0, Vec2 v1, double offset, string text, string layer, bool arrow1 = true, bool arrow2 = true, double extLineExtend = -1)
        {
            return GetDxfLinearDimension(v0, v1, offset, Vec2.Angle(v1 - v0) * MathHelper.RadToDeg, text, layer, arrow1, arrow2, extLineExtend);
        }

        /// <summary>
        /// Builds a three-vertex leader v0 → v1 → v2 on one shared layer instance, with the
        /// annotation on that same layer. Without moveText the text is the leader's own annotation,
        /// and the returned list holds only the leader.
        /// </summary>
        public List<EntityObject> GetDxfLeaderDimension(Vec2 v0, Vec2 v1, Vec2 v2, string text, bool showArrow, string layerName, bool moveText = false)
        {
            List<EntityObject> list = new List<EntityObject>();
            Layer lay = new Layer(layerName);

            List<Vec2> vlist = new List<Vec2>();
            vlist.Add(v0);
            vlist.Add(v1);
            vlist.Add(v2);

            Leader leader = new Leader(moveText ? "" : text, vlist);
            leader.Layer = lay;
            leader.ShowArrowhead = showArrow;
            leader.Annotation.Layer = lay;
            list.Add(leader);

            // With moveText the leader gets empty text and no hook line. The text is carried
            // instead by a zero-offset linear dimension from v1 to v2, with no arrows and no
            // extension lines, so the label sits along the leader's last leg. Both entities are
            // returned.
            if(moveText)
            {
                leader.HasHookline = false;
                leader.StyleOverrides.Add(DimensionStyleOverrideType.TextOffset, 0.0);
                LinearDimension dim = new LinearDimension(v1, v2, 0, Vec2.Angle(v2 - v1) * MathHelper.RadToDeg);
                dim.UserText = text;
                dim.Layer = lay;
                SetDimensionStyleOverrides(dim, DimensionStyleOverrideType.DimArrow1, DimensionArrowhead.None);
                SetDimensionStyleOverrides(dim, DimensionStyleOverrideType.DimArrow2, DimensionArrowhead.None);
                SetDimensionStyleOverrides(dim, DimensionStyleOverrideType.ExtLine1Off, true);
                SetDimensionStyleOverrides(dim, DimensionStyleOverrideType.ExtLine2Off, true);
                list.Add(dim);
            }
            return list;
        }

        public List<EntityObject> GetDxfLeaderDimension(Vector3 v0, Vector3 v1, Vector3 v2, DxfViewType type, string text, bool showArrow, string layer, bool moveText = false)
        {
            return GetDxfLeaderDimension(GetDxfPosition(v0, type), GetDxfPosition(v1, type), GetDxfPosition(v2, type), text, showArrow, layer, moveText);
        }

        public RadialDimension GetDxfRadialDimension(Circle circle, double rotation, string text, string layer)
        {
            return new RadialDimension(circle, rotation) { Layer = new Layer(layer), UserText = text };
        }

        public DiametricDimension GetDxfDiametricDimension(Circle circle, double rotation, string text, string layer)
        {
            return new DiametricDimension(circle, rotation) { Layer = new Layer(layer), UserText = text };
        }

        public Angular2LineDimension GetDxfAngular2LineDimension(Line line0, Line line1, double offset, string text, string layer)
        {
            return new Angular2LineDimension(line0, line1, offset) { Layer = new Layer(layer), UserText = text };
        }

        public Angular2LineDimension GetDxfAngular2LineDimension(Vec2 v00, Vec2 v01, Vec2 v10, Vec2 v11, double offset, string text, string layer)
        {
            return new Angular2LineDimension(v00, v01, v10, v11, offset) { Layer = new Layer(layer), UserText = text };
        }

        public List<EntityObject> GetDxfSectionDimension(Vector3 p0, Vector3 p1, DxfViewType type, double textSize, string text, string layer)
        {
            return GetDxfSectionDimension(GetDxfPosition(p0, type), GetDxfPosition(p1, type), textSize, text, layer);
        }

        /// <summary>
        /// Converts two end points into a center, a span and an angle. For example, (0,0) and (4,0)
        /// give center (2,0), span 4 and rotation 0, and (0,0) and (0,4) give rotation 90.
        /// </summary>
        public List<EntityObject> GetDxfSectionDimension(Vec2 p0, Vec2 p1, double textSize, string text, string layer)
        {
            Vec2 vt = p0, vr = p1;

            Vec2 pos = (vt + vr) * 0.5;

            double offset = Vec2.Distance(vt, vr);
            double rotation = MathHelper.RadToDeg * Vec2.Angle(vr - vt);

            return GetDxfSectionDimension(pos, offset, rotation, textSize, text, layer);
        }

        public List<EntityObject> GetDxfSectionDimension(Vector3 center, DxfViewType type, double offset, double rotation, double textSize, string text, string layer)
        {
            return GetDxfSectionDimension(GetDxfPosition(center, type), offset, rotation, textSize, text, layer);
        }

        /// <summary>
        /// The size passed in becomes the tick length, and both the text height and the text's lift
        /// above the tick are half of it. A size of 0.4 therefore gives a text height of 0.2 and a
        /// lift of 0.2.
        /// </summary>
        public List<EntityObject> GetDxfSectionDimension(Vec2 pos, double offset, double rotation, double lineSize, string text, string layer)
        {
            double textHeight = lineSize * 0.5;
            double textOffset = lineSize * 0.5;

            return GetDxfSectionDimension(pos, offset, rotation, lineSize, textHeight, textOffset, text, layer);
        }

        /// <summary>
        /// Draws two L-shaped marks in a new block around the origin, at x = ±offset/2. Each mark
        /// has a tick pointing up and a tick pointing inward, both lineSize long, and the same text
        /// over each inward tick. Example: offset 4 and lineSize 0.4 put the left corner at (-2,0)
        /// with ends at (-2,0.4) and (-1.6,0). The returned Insert then moves the block to pos and
        /// turns it by rotation.
        /// </summary>
        public List<EntityObject> GetDxfSectionDimension(Vec2 pos, double offset, double rotation, double lineSize, double textHeight, double textOffset, string text, string layer)
        {
            Vec2 begin = new Vec2(0);

            Vec2 vt = begin - new Vec2(offset * 0.5, 0);
            Vec2 vr = begin + new Vec2(offset * 0.5, 0);

            Vec2 vt0 = vt + new Vec2(lineSize, 0);
            Vec2 vt1 = vt + new Vec2(0, lineSize);

            Vec2 vr0 = vr - new Vec2(lineSize, 0);
            Vec2 vr1 = vr + new Vec2(0, lineSize);

            // The text and the shared counter are built into the block name, so two sections with
            // the same text still get different block names.
            Block block = new Block(string.Format("section{0}{1}", text, blockID++)) { Layer = new Layer(layer) };

            // 左侧
            block.Entities.AddRange(GetDxfSectionLine(vt, vt1, vt0, text, textHeight, textOffset, TextAlignment.MiddleCenter, layer));
            // 右侧
            block.Entities.AddRange(GetDxfSectionLine(vr, vr1, vr0, text, textHeight, textOffset, TextAlignment.MiddleCenter, layer));

            Insert insert = new Insert(block) { Layer = new Layer(layer), Position = new Vec3(pos.X, pos.Y, 0), Rotation = rotation };
            return new List<EntityObject> { insert };
        }

        /// <summary>
        /// Draws the polyline from the first end to the corner to the second end. The text is
        /// centered above the midpoint of the corner and the second end, raised by textOffset. The
        /// callers pass the upward tick end as vt and the inward tick end as vr.
        /// </summary>
        private List<EntityObject> GetDxfSectionLine(Vec2 center, Vec2 vt, Vec2 vr, string str, double textHeight, double textOffset, TextAlignment alignment, string layer)
        {
            List<EntityObject> list = new List<EntityObject>();

            LwPolyline line = new LwPolyline(new List<Vec2> { vt, center, vr }, false) { Layer = new Layer(layer) };
            Vec2 t = (center + vr) * 0.5 + new Vec2(0, textOffset);
            Text text = new Text(str, t, textHeight) { Layer = new Layer(layer), Alignment = alignment };

            list.Add(line);
            list.Add(text);

            return list;
        }

        public List<EntityObject> GetDxfSlopeDimension(Vector3 pos, DxfViewType type, double rotation, string str, string layerName, double lineLength = -1, double textSize = 0.1, double lineSpace = 0.06, double textSpace = 0.1)
        {
            return GetDxfSlopeDimension(GetDxfPosition(pos, type), rotation, str, layerName, lineLength, textSize, lineSpace, textSpace);
        }

        /// <summary>
        /// Draws five short vertical lines and one label in a new block. The center line hangs
        /// lineLength below the origin, and two lines on each side sit lineSpace apart. The label
        /// is turned 90° beside the right-hand group. The Vector3 overload passes its own smaller
        /// defaults, so the Vec2 defaults apply only to direct callers.
        /// </summary>
        public List<EntityObject> GetDxfSlopeDimension(Vec2 pos, double rotation, string str, string layerName, double lineLength = -1, double textSize = 0.8, double lineSpace = 0.2, double textSpace = 0.1)
        {
            int count = 5;
            var block = new Block("Slope" + blockID++);
            // With count 5, (5 - 1) * 0.5 gives 2 lines on each side of the center line.
            int pairs = (int)((count - 1) * 0.5);

            if (lineLength == -1)
            {
                // -1 asks for a length that follows the label: characters × textSize × 0.6. For
                // example, a 3-character label at size 0.8 gives 1.44.
                lineLength = str.Length * textSize * 0.6;
            }

            Layer lay = new Layer(layerName);

            Vec2 begin = new Vec2(0);

            // The label anchor sits just outside the outermost right-hand line: 2 × lineSpace +
            // textSpace, which is 0.5 with the Vec2 defaults.
            Vec2 textCenter = begin + new Vec2(lineSpace, 0) * pairs + new Vec2(textSpace, 0);
            Text slopeText = new Text(str, textCenter, textSize) { Alignment = TextAlignment.TopRight, Layer = lay, Rotation = 90 };
            block.Entities.Add(slopeText);

            Vec2 center = begin;
            Vec2 center0 = begin - new Vec2(0, lineLength);
            Line line0 = new Line(center, center0) { Layer = lay };
            block.Entities.Add(line0);

            for (int i = 0; i < pairs; i++)
            {
                // Side lines alternate in length. The first line out from the center is half of
                // lineLength, the second is full length, so the lines step down and back up toward
                // the full-length center line.
                double xOffset = (i % 2) == 0 ? 0.5 : 1;
                Vec2 centeri = (center - new Vec2(lineSpace * (i + 1), 0));
                Vec2 centeri0 = centeri - new Vec2(0, lineLength) * xOffset;

                Line linei = new Line(centeri, centeri0) { Layer = lay };
                block.Entities.Add(linei);
            }

            for (int i = 0; i < pairs; i++)
            {
                double xOffset = (i % 2) == 0 ? 0.5 : 1;
                Vec2 centeri = (center + new Vec2(lineSpace * (i + 1), 0));
                Vec2 centeri0 = centeri - new Vec2(0, lineLength) * xOffset;

                Line linei = new Line(centeri, centeri0) { Layer = lay };
                block.Entities.Add(linei);
            }

            Insert insert = new Insert(block) { Layer = lay, Position = new Vec3(pos.X, pos.Y, 0), Rotation = rotation };
            return new List<EntityObject> { insert };
        }

        public List<EntityObject> GetDxfTitle(Vector3 v, DxfViewType type, string str_top, string str_bottom, string layer, double lineLength = -1, double textSize_top = 0.3, double textSize_bottom = 0.2, double lineSpace = 0.1, double textOffset = 0.1)
        {
            return GetDxfTitle(GetDxfPosition(v, type), str_top, str_bottom, layer, lineLength, textSize_top, textSize_bottom, lineSpace, textOffset);
        }

        /// <summary>
        /// Draws a centered title: two horizontal lines lineSpace apart around center. The top
        /// text's baseline sits textOffset above the upper line, and the bottom text's top edge
        /// sits textOffset below the lower line. Both lines have the same length and are centered
        /// on center.x.
        /// </summary>
        public List<EntityObject> GetDxfTitle(Vec2 center, string str_top, string str_bottom, string layer, double lineLength = -1, double textSize_top = 0.3, double textSize_bottom = 0.2, double lineSpace = 0.1, double textOffset = 0.1)
        {
            List<EntityObject> list = new List<EntityObject>();

            Vec2 linePos_up = center + new Vec2(0, lineSpace) * 0.5;
            Vec2 linePos_low = center + new Vec2(0, -lineSpace) * 0.5;

            Vec2 textPos_up = linePos_up + new Vec2(0, textOffset);
            Vec2 textPos_low = linePos_low + new Vec2(0, -textOffset);

            Text text_top = new Text(str_top, textPos_up, textSize_top);
            Text text_bottom = new Text(str_bottom, textPos_low, textSize_bottom);
            text_top.Alignment = TextAlignment.BaselineCenter;
            text_bottom.Alignment = TextAlignment.TopCenter;
            text_top.Layer = new Layer(layer);
            text_bottom.Layer = new Layer(layer);
            list.Add(text_top);
            list.Add(text_bottom);

            if (lineLength == -1)
            {
                // -1 sizes the lines from the wider of the two texts (characters × height), times
                // 0.95. For example, 4 characters at 0.3 against 10 characters at 0.2 gives
                // max(1.2, 2.0) × 0.95 = 1.9.
                lineLength = Math.Max(str_top.Length * textSize_top, str_bottom.Length * textSize_bottom) * 0.95;
            }

            Vec2 line_up_t = linePos_up + new Vec2(-lineLength, 0) * 0.5;
            Vec2 line_up_r = linePos_up + new Vec2(lineLength, 0) * 0.5;
            Vec2 line_low_t = linePos_low + new Vec2(-lineLength, 0) * 0.5;
            Vec2 line_low_r = linePos_low + new Vec2(lineLength, 0) * 0.5;

            Line line_up = new Line(line_up_t, line_up_r);
            Line line_low = new Line(line_low_t, line_low_r);

            line_up.Layer = new Layer(layer);
            line_low.Layer = new Layer(layer);

            list.Add(line_up);
            list.Add(line_low);

            return list;
        }

        public List<EntityObject> GetDxfLogoTable(Vector3 pos, DxfViewType type, double scale, string layer)
        {
            return GetDxfLogoTable(GetDxfPosition(pos, type), scale, layer);
        }

        /// <summary>
        /// Loads the named block through DxfUtils.LoadBlock and inserts it at pos. X and Y are
        /// scaled by scale while Z keeps a scale of 1.
        /// </summary>
        public List<EntityObject> GetDxfLogoTable(Vec2 pos, double scale, string layer)
        {
            var t = DxfUtils.LoadBlock("公司Logo");
            Insert insert = new Insert(t.block) { Layer = new Layer(layer), Position = new Vec3(pos.X, pos.Y, 0), Scale = new Vec3(scale, scale, 1) };
            return new List<EntityObject> { insert };
        }

        public List<EntityObject> GetDxfFuTuDimension(Vector3 pos, DxfViewType type, string layerName, double lineSpace, double rotation = 0)
        {
            return GetDxfFuTuDimension(GetDxfPosition(pos, type), layerName, lineSpace, lineSpace * 4.5, rotation);
        }

        public List<EntityObject> GetDxfFuTuDimension(Vec2 pos, string layerName, double lineSpace, double rotation = 0)
        {
            return GetDxfFuTuDimension(pos, layerName, lineSpace, lineSpace * 4.5, rotation);
        }

        public List<EntityObject> GetDxfFuTuDimension(Vector3 pos, DxfViewType type, string layerName, double lineSpace, double lineLength, double rotation = 0)
        {
            return GetDxfFuTuDimension(GetDxfPosition(pos, type), layerName, lineSpace, lineLength, rotation);
        }

        /// <summary>
        /// Places two copies of one FuTu sub-block inside a group block. The second copy sits 2 ×
        /// lineSpace + lineLength to the right, so with spacing 0.1 and length 0.45 the copies are
        /// 0.65 apart. The group is then inserted at pos with the given rotation.
        /// </summary>
        public List<EntityObject> GetDxfFuTuDimension(Vec2 pos, string layerName, double lineSpace, double lineLength, double rotation = 0)
        {
            Block block = new Block("FuTuGroup" + blockID++);
            Layer lay = new Layer(layerName);

            var tuBlock = GetDxfFuTuDimensionBlock(new Vec2(0), layerName, lineSpace, lineLength, 0);
            Insert tu1 = new Insert(tuBlock) { Layer = lay, Position = new Vec3(0, 0, 0) };
            Insert tu2 = new Insert(tuBlock) { Layer = lay, Position = new Vec3(lineSpace * 2 + lineLength, 0, 0) };

            block.Entities.Add(tu1);
            block.Entities.Add(tu2);

            Insert retVal = new Insert(block) { Layer = lay, Position = new Vec3(pos.X, pos.Y, 0), Rotation = rotation };
            return new List<EntityObject> { retVal };
        }

        /// <summary>
        /// Builds a sub-block of three parallel slanted lines at x = -lineSpace, 0 and +lineSpace,
        /// running down-left at 45° for lineLength. A bar joins their top ends, and three shorter
        /// strokes leave the right-hand line at right angles, heading down-right. The same block
        /// instance is inserted twice by the caller.
        /// </summary>
        private Block GetDxfFuTuDimensionBlock(Vec2 pos, string layerName, double lineSpace, double lineLength, double rotation = 0)
        {
            Layer lay = new Layer(layerName);
            Block block = new Block("FuTu" + blockID++);

            // 第一根竖直线，45度
            Vec2 dir = Vec2.Normalize(new Vec2(-1, -1));

            Vec2 p0 = new Vec2(0);
            Line line1 = new Line(p0, p0 + dir * lineLength);
            line1.Layer = lay;
            block.Entities.Add(line1);

            // 第二根竖直线
            Vec2 p1 = p0 - new Vec2(lineSpace, 0);
            Line line2 = new Line(p1, p1 + dir * lineLength);
            line2.Layer = lay;
            block.Entities.Add(line2);

            // 第三根竖直线
            Vec2 p2 = p0 + new Vec2(lineSpace, 0);
            Line line3 = new Line(p2, p2 + dir * lineLength);
            line3.Layer = lay;
            block.Entities.Add(line3);

            // 横向线
            Line line4 = new Line(p1, p2);
            line4.Layer = lay;
            block.Entities.Add(line4);

            // 旗帜
            double flagLengh = Math.Sqrt(lineLength * lineLength * 0.5);
            double flagOffset = (lineLength - flagLengh) * 0.5;

            Vec2 a = Vec2.Normalize(new Vec2(1, -1));
            Vec2 pa = p2 + dir * (lineLength - flagLengh);
            Line lineA = new Line(pa, pa + a * flagLengh);
            lineA.Layer = lay;
            block.Entities.Add(lineA);

            Vec2 pb = pa - dir * flagOffset;
            Line lineB = new Line(pb, pb + a * flagLengh);
            lineB.Layer = lay;
            block.Entities.Add(lineB);

            // Because two gaps equal lineLength minus the stroke length, pc lands exactly on p2.
            // The third stroke therefore starts at the top of the right-hand line, and the strokes
            // sit at distances 0.132, 0.066 and 0 along it.
            Vec2 pc = pb - dir * flagOffset;
            Line lineC = new Line(pc, pc + a * flagLengh);
            lineC.Layer = lay;
            block.Entities.Add(lineC);

            return block;
        }

        public Text GetDxfText(Vector3 vec, DxfViewType type, string str, string layerName, double textSize, double rotation = 0, TextAlignment alignment = TextAlignment.BaselineLeft)
        {
            return GetDxfText(GetDxfPosition(vec, type), str, layerName, textSize, rotation, alignment);
        }

        public Text GetDxfText(Vec2 vec, string str, string layerName, double textSize, double rotation = 0, TextAlignment alignment = TextAlignment.BaselineLeft)
        {
            return new Text(str, vec, textSize) { Layer = new Layer(layerName), Rotation = rotation, Alignment = alignment };
        }

        public LwPolyline GetDxfStandardShuiGuan(Vector3 center, DxfViewType type, double width, double height, string layer, double rotation = 0)
        {
            return GetDxfStandardShuiGuan(GetDxfPosition(center, type), width, height, layer, rotation);
        }

        /// <summary>
        /// Builds a closed rectangle width by height centered at the origin, with its corners in
        /// the order top-left, top-right, bottom-right, bottom-left. It is then turned by rotation
        /// degrees and moved to center.
        /// </summary>
        public LwPolyline GetDxfStandardShuiGuan(Vec2 center, double width, double height, string layer, double rotation = 0)
        {
            double wh = width * 0.5;
            double hh = height * 0.5;

            List<Vec2> list = new List<Vec2>();
            Vec2 begin = new Vec2(0);

            list.Add(new Vec2(begin.X - wh, begin.Y + hh));
            list.Add(new Vec2(begin.X + wh, begin.Y + hh));
            list.Add(new Vec2(begin.X + wh, begin.Y - hh));
            list.Add(new Vec2(begin.X - wh, begin.Y - hh));

            LwPolyline line = new LwPolyline(list, true) { Layer = new Layer(layer) };
            // The rectangle is built around the origin first so the rotation turns it about its
            // own center before the translation to center is added.
            line.TransformBy(Matrix3.RotationZ(rotation * MathHelper.DegToRad), new Vec3(center.X, center.Y, 0));

            return line;
        }

        public LwPolyline GetDxfStandardFangShuiTaoGuan(Vector3 pos, DxfViewType type, string layerName, double length_h, double diameter_h, double length_v, double diameter_v = 0.05, double rotation = 0)
        {
            return GetDxfStandardFangShuiTaoGuan(GetDxfPosition(pos, type), layerName, length_h, diameter_h, length_v, diameter_v, rotation);
        }

        /// <summary>
        /// Outlines a plus-shaped closed polyline centered at the origin. The horizontal bar is
        /// length_h long and diameter_h thick, and the vertical bar is length_v long and diameter_v
        /// thick. The walk starts at the upper-left inner corner (-dv, dh), goes around the left
        /// arm, the bottom arm, the right arm and the top arm, and closes there. Note that the
        /// Vector3 overload defaults diameter_v to 0.05, while this overload defaults it to 0.1.
        /// </summary>
        public LwPolyline GetDxfStandardFangShuiTaoGuan(Vec2 pos, string layerName, double length_h, double diameter_h, double length_v, double diameter_v = 0.1, double rotation = 0)
        {
            // 尺寸
            Vec2 center = new Vec2(0);

            double dh = diameter_h * 0.5;
            double dv = diameter_v * 0.5;

            // lh and lv are the arm lengths outside the crossing, so each bar still spans its full
            // length. For example, length_h 1 and diameter_v 0.1 give lh = 0.45, and the left arm
            // reaches x = -0.05 - 0.45 = -0.5.
            double lh = length_h * 0.5 - dv;
            double lv = length_v * 0.5 - dh;

            // 开始绘制三通
            var p = new LwPolyline() { Layer = new Layer(layerName), IsClosed = true };
            // 点0
            center = center + new Vec2(-dv, dh);
            p.Vertexes.Add(new LwPolylineVertex(center));

            // 点1
            center = center + new Vec2(-lh, 0);
            p.Vertexes.Add(new LwPolylineVertex(center));

            // 点2
            center = center + new Vec2(0, -dh * 2);
            p.Vertexes.Add(new LwPolylineVertex(center));

            // 点3
            center = center + new Vec2(lh, 0);
            p.Vertexes.Add(new LwPolylineVertex(center));

            // 点4
            center = center + new Vec2(0, -lv);
            p.Vertexes.Add(new LwPolylineVertex(center));

            // 点5
            center = center + new Vec2(dv * 2, 0);
            p.Vertexes.Add(new LwPolylineVertex(center));

            // 点6
            center = center + new Vec2(0, lv);
            p.Vertexes.Add(new LwPolylineVertex(center));

            // 点7
            center = center + new Vec2(lh, 0);
            p.Vertexes.Add(new LwPolylineVertex(center));

            // 点8
            center = center + new Vec2(0, dh * 2);
            p.Vertexes.Add(new LwPolylineVertex(center));

            // 点9
            center = center + new Vec2(-lh, 0);
            p.Vertexes.Add(new LwPolylineVertex(center));

            // 点10
            center = center + new Vec2(0, lv);
            p.Vertexes.Add(new LwPolylineVertex(center));

            // 点11
            center = center + new Vec2(-dv * 2, 0);
            p.Vertexes.Add(new LwPolylineVertex(center));
            
            // As with the rectangle, the outline is turned about the origin and then moved to pos.
            p.TransformBy(Matrix3.RotationZ(rotation * MathHelper.DegToRad), new Vec3(pos.X, pos.Y, 0));
            return p;
        }

        public List<EntityObject> GetDxfStandardTongFengGuan_Mao(Vector3 pos, DxfViewType type, double width, double height, string layerName, bool mirrorH = false, bool mirrorV = false, double rotation = 0)
        {
            // The shorter Mao overloads set the arc radius to 0.7 times the width.
            return GetDxfStandardTongFengGuan_Mao(GetDxfPosition(pos, type), width, height, width * 0.7, layerName, mirrorH, mirrorV, rotation);
        }

        public List<EntityObject> GetDxfStandardTongFengGuan_Mao(Vec2 pos, double width, double height, string layerName, bool mirrorH = false, bool mirrorV = false, double rotation = 0)
        {
            return GetDxfStandardTongFengGuan_Mao(pos, width, height, width * 0.7, layerName, mirrorH, mirrorV, rotation);
        }

        public List<EntityObject> GetDxfStandardTongFengGuan_Mao(Vector3 pos, DxfViewType type, double width, double height, double radius, string layerName, bool mirrorH = false, bool mirrorV = false, double rotation = 0)
        {
            return GetDxfStandardTongFengGuan_Mao(GetDxfPosition(pos, type), width, height, radius, layerName, mirrorH, mirrorV, rotation);
        }

        /// <summary>
        /// Builds a block with a closed rectangle rising from y = 0 to height, centered on x. On
        /// top of it is a half-circle arc from 0° to 180° and a straight chord joining the arc's
        /// two ends. The block is inserted at pos with the given rotation, and can be mirrored.
        /// </summary>
        public List<EntityObject> GetDxfStandardTongFengGuan_Mao(Vec2 pos, double width, double height, double radius, string layerName, bool mirrorH = false, bool mirrorV = false, double rotation = 0)
        {
            List<EntityObject> list = new List<EntityObject>();
            Layer lay = new Layer(layerName);

            Block block = new Block("TongFengGuanM" + blockID++);

            // 矩形
            Vec2 begin = new Vec2(0);
            var p = new LwPolyline() { Layer = lay, IsClosed = true };
            
            p.Vertexes.Add(new LwPolylineVertex(begin.X - width * 0.5, begin.Y));
            p.Vertexes.Add(new LwPolylineVertex(begin.X - width * 0.5, begin.Y + height));
            p.Vertexes.Add(new LwPolylineVertex(begin.X + width * 0.5, begin.Y + height));
            p.Vertexes.Add(new LwPolylineVertex(begin.X + width * 0.5, begin.Y));
            block.Entities.Add(p);

            // 弧线
            double sAngle = 0;
            double eAngle = 180;
            // The arc center sits half a radius below the rectangle's top. For example, width 1
            // and height 2 give radius 0.7 and center (0,1.65). The arc then peaks at 2.35, and
            // its chord from (-0.7,1.65) to (0.7,1.65) is wider than the rectangle.
            Vec2 arcCenter = begin + new Vec2(0, height) - new Vec2(0, radius * 0.5);
            Arc arc = new Arc(arcCenter, radius, sAngle, eAngle);
            arc.Layer = lay;
            block.Entities.Add(arc);

            double radiance0 = sAngle * MathHelper.DegToRad;
            double radiance1 = eAngle * MathHelper.DegToRad;

            Vec2 point0 = arcCenter + new Vec2(radius * Math.Cos(radiance0), radius * Math.Sin(radiance0));
            Vec2 point1 = arcCenter + new Vec2(radius * Math.Cos(radiance1), radius * Math.Sin(radiance1));
            Line line = new Line(point0, point1);
            line.Layer = lay;
            block.Entities.Add(line);

            

            // 将图纸输出
            Insert insert = new Insert(block) { Layer = lay, Position = new Vec3(pos.X, pos.Y, 0), Rotation = rotation };
            
            // Mirroring is done with negative insert scale. mirrorH sets Y to -1 and flips the
            // symbol top to bottom, while mirrorV sets X to -1 and flips it left to right. Each
            // keeps the other components of the current scale, so both together flip on both axes.
            if(mirrorH || mirrorV)
            {
                if (mirrorH) insert.Scale = new Vec3(insert.Scale.X, -1, insert.Scale.Z);
                if (mirrorV) insert.Scale = new Vec3(-1, insert.Scale.Y, insert.Scale.Z);
            }

            list.Add(insert);
            return list;
        }

        public List<EntityObject> GetDxfStandardTongFengGuan_Wan(Vector3 pos, DxfViewType type, double width, double height, string layerName, bool mirrorH = false, bool mirrorV = false, double rotation = 0)
        {
            return GetDxfStandardTongFengGuan_Wan(GetDxfPosition(pos, type), width, height, width * 0.5, layerName, mirrorH, mirrorV, rotation);
        }

        public List<EntityObject> GetDxfStandardTongFengGuan_Wan(Vec2 pos, double width, double height, string layerName, bool mirrorH = false, bool mirrorV = false, double rotation = 0)
        {
            return GetDxfStandardTongFengGuan_Wan(pos, width, height, width * 0.5, layerName, mirrorH, mirrorV, rotation);
        }

        public List<EntityObject> GetDxfStandardTongFengGuan_Wan(Vector3 pos, DxfViewType type, double width, double height, double radius, string layerName, bool mirrorH = false, bool mirrorV = false, double rotation = 0)
        {
            return GetDxfStandardTongFengGuan_Wan(GetDxfPosition(pos, type), width, height, radius, layerName, mirrorH, mirrorV, rotation);
        }

        /// <summary>
        /// Builds an open U outline rising from y = 0 to height, then two concentric half-circles
        /// that turn both legs back over to the left. A short line closes the ends of the two arcs.
        /// The shorter overloads use half the width as the inner radius.
        /// </summary>
        public List<EntityObject> GetDxfStandardTongFengGuan_Wan(Vec2 pos, double width, double height, double radius, string layerName, bool mirrorH = false, bool mirrorV = false, double rotation = 0)
        {
            List<EntityObject> list = new List<EntityObject>();
            Layer lay = new Layer(layerName);

            Block block = new Block("TongFengGuanW" + blockID++);

            // 点
            Vec2 o = new Vec2(0);
            Vec2 p0 = new Vec2(o.X - width * 0.5, o.Y + height);
            Vec2 p1 = new Vec2(o.X - width * 0.5, o.Y);
            Vec2 p2 = new Vec2(o.X + width * 0.5, o.Y);
            Vec2 p3 = new Vec2(o.X + width * 0.5, o.Y + height);

            var p = new LwPolyline() { Layer = lay, IsClosed = false};
            p.Vertexes.Add(new LwPolylineVertex(p0));
            p.Vertexes.Add(new LwPolylineVertex(p1));
            p.Vertexes.Add(new LwPolylineVertex(p2));
            p.Vertexes.Add(new LwPolylineVertex(p3));
            block.Entities.Add(p);

            // 弧线
            Vec2 center = p0 + new Vec2(-radius, 0);
            double sA = 0;
            double eA = 180;
            Arc arc = new Arc(center, radius, sA, eA);
            arc.Layer = lay;
            block.Entities.Add(arc);

            Arc arc1 = new Arc(center, radius + width, sA, eA);
            arc1.Layer = lay;
            block.Entities.Add(arc1);

            // 直线
            Vec2 ls0 = center - new Vec2(radius + width, 0);
            Vec2 ls1 = center - new Vec2(radius, 0);
            Line line = new Line(ls0, ls1);
            line.Layer = lay;
            block.Entities.Add(line);

            // 将图纸输出
            Insert insert = new Insert(block) { Layer = lay, Position = new Vec3(pos.X, pos.Y, 0), Rotation = rotation };

            if (mirrorH || mirrorV)
            {
                if (mirrorH) insert.Scale = new Vec3(insert.Scale.X, -1, insert.Scale.Z);
                if (mirrorV) insert.Scale = new Vec3(-1, insert.Scale.Y, insert.Scale.Z);
            }

            list.Add(insert);
            return list;
        }

        public List<EntityObject> GetDxfStandardWanTouLaBaKou(Vector3 pos, DxfViewType type, string layerName, double length, double diameter, bool mirrorH = false, bool mirrorV = false, double rotation = 0)
        {
            // Defaults used when not given: the flare height is 2 × diameter, the flare's wide end
            // is 5 × diameter, and the bend radius to the pipe center is 1.5 × diameter.
            return GetDxfStandardWanTouLaBaKou(GetDxfPosition(pos, type), layerName, length, diameter, diameter * 2, diameter * 5, diameter * 1.5, mirrorH, mirrorV, rotation);
        }

        public List<EntityObject> GetDxfStandardWanTouLaBaKou(Vec2 pos, string layerName, double length, double diameter, bool mirrorH = false, bool mirrorV = false, double rotation = 0)
        {
            return GetDxfStandardWanTouLaBaKou(pos, layerName, length, diameter, diameter * 2, diameter * 5, diameter * 1.5, mirrorH, mirrorV, rotation);
        }

        public List<EntityObject> GetDxfStandardWanTouLaBaKou(Vector3 pos, DxfViewType type, string layerName, double length, double diameter, double height_laba, double diameter_laba_bottom, bool mirrorH = false, bool mirrorV = false, double rotation = 0)
        {
            return GetDxfStandardWanTouLaBaKou(GetDxfPosition(pos, type), layerName, length, diameter, height_laba, diameter_laba_bottom, diameter * 1.5, mirrorH, mirrorV, rotation);
        }

        public List<EntityObject> GetDxfStandardWanTouLaBaKou(Vec2 pos, string layerName, double length, double diameter, double height_laba, double diameter_laba_bottom, bool mirrorH = false, bool mirrorV = false, double rotation = 0)
        {
            return GetDxfStandardWanTouLaBaKou(pos, layerName, length, diameter, height_laba, diameter_laba_bottom, diameter * 1.5, mirrorH, mirrorV, rotation);
        }

        public List<EntityObject> GetDxfStandardWanTouLaBaKou(Vector3 pos, DxfViewType type, string layerName, double length, double diameter, double height_laba, double diameter_laba_bottom, double distance_wantou, bool mirrorH = false, bool mirrorV = false, double rotation = 0)
        {
            return GetDxfStandardWanTouLaBaKou(GetDxfPosition(pos, type), layerName, length, diameter, height_laba, diameter_laba_bottom, distance_wantou, mirrorH, mirrorV, rotation);
        }

        /// <summary>
        /// Builds a block with a straight pipe body running right, a quarter-turn bend and a flared
        /// end opening downward. The body is a closed rectangle from x = distance_wantou to
        /// distance_wantou + length, diameter thick. The flare is a trapezoid below (0,
        /// -distance_wantou), widening from diameter to diameter_laba_bottom over height_laba.
        /// </summary>
        public List<EntityObject> GetDxfStandardWanTouLaBaKou(Vec2 pos, string layerName, double length, double diameter, double height_laba, double diameter_laba_bottom, double distance_wantou, bool mirrorH = false, bool mirrorV = false, double rotation = 0)
        {
            List<EntityObject> list = new List<EntityObject>();
            Layer lay = new Layer(layerName);

            Block block = new Block("WanTouLaBaKou" + blockID++);

            // 计算点
            Vec2 centerwan = new Vec2(0);
            Vec2 begin = centerwan + new Vec2(distance_wantou, 0);
            Vec2 centerwan1 = centerwan + new Vec2(0, -distance_wantou);

            // 绘制主干
            var p = new LwPolyline() { Layer = lay, IsClosed = true };

            begin = begin + new Vec2(0, diameter * 0.5);
            p.Vertexes.Add(new LwPolylineVertex(begin));
            begin = begin + new Vec2(length, 0);
            p.Vertexes.Add(new LwPolylineVertex(begin));
            begin = begin + new Vec2(0, -diameter);
            p.Vertexes.Add(new LwPolylineVertex(begin));
            begin = begin + new Vec2(-length, 0);
            p.Vertexes.Add(new LwPolylineVertex(begin));

            block.Entities.Add(p);

            // 绘制喇叭
            var p1 = new LwPolyline() { Layer = lay, IsClosed = true };
            
            p1.Vertexes.Add(new LwPolylineVertex(centerwan1 + new Vec2(-diameter * 0.5, 0)));
            p1.Vertexes.Add(new LwPolylineVertex(centerwan1 + new Vec2(-diameter_laba_bottom * 0.5, -height_laba)));
            p1.Vertexes.Add(new LwPolylineVertex(centerwan1 + new Vec2(diameter_laba_bottom * 0.5, -height_laba)));
            p1.Vertexes.Add(new LwPolylineVertex(centerwan1 + new Vec2(diameter * 0.5, 0)));

            block.Entities.Add(p1);

            // 绘制弯头弧线
            double sA = 90;
            double eA = 180;
            // Both bend arcs share the center (distance_wantou, -distance_wantou) and run from 90°
            // to 180°, with radii distance_wantou ± diameter/2. Example: diameter 0.2 and distance
            // 0.3 give radii 0.4 and 0.2. The larger arc runs (0.3,0.1) → (-0.1,-0.3), joining the
            // body's top-left corner to the flare's left top corner.
            Vec2 arcCenter = centerwan1 + new Vec2(distance_wantou, 0);
            double arcInner = distance_wantou + diameter * 0.5;
            double arcOuter = distance_wantou - diameter * 0.5;

            Arc arcIn = new Arc(arcCenter, arcInner, sA, eA) { Layer = lay };
            Arc arcOut = new Arc(arcCenter, arcOuter, sA, eA) { Layer = lay };

            block.Entities.Add(arcIn);
            block.Entities.Add(arcOut);

            // 将图纸输出
            Insert insert = new Insert(block) { Layer = lay };

            if (mirrorH || mirrorV)
            {
                if (mirrorH) insert.Scale = new Vec3(insert.Scale.X, -1, insert.Scale.Z);
                if (mirrorV) insert.Scale = new Vec3(-1, insert.Scale.Y, insert.Scale.Z);
            }

            insert.Position = new Vec3(pos.X, pos.Y, 0);
            insert.Rotation = rotation;

            list.Add(insert);
            return list;
        }

        /// <summary>
        /// Clones the block of the document's active layout under the new name and wraps it in an
        /// Insert scaled equally on all three axes. This lets a whole generated drawing be placed
        /// into another drawing as one entity.
        /// </summary>
        public Insert GetDocumentEntity(string name, DxfDocument doc, double sacle = 1)
        {
            Block block = (Block)doc.Blocks[doc.Layouts[doc.ActiveLayout].AssociatedBlock.Name].Clone(name);
            return new Insert(block) { Scale = new Vec3(1, 1, 1) * sacle };
        }

        /// <summary>
        /// Each SetDocumentLayer overload changes only a layer the document already holds under
        /// that name. If the name is missing, the call does nothing and raises no error.
        /// </summary>
        public void SetDocumentLayer(DxfDocument doc, string layerName, AciColor color)
        {
            if(doc.Layers.Contains(layerName))
            {
                doc.Layers[layerName].Color = color;
            }
        }

        public void SetDocumentLayer(DxfDocument doc, string layerName, Lineweight lineweight)
        {
            if (doc.Layers.Contains(layerName))
            {
                doc.Layers[layerName].Lineweight = lineweight;
            }
        }

        public void SetDocumentLayer(DxfDocument doc, string layerName, Lineweight lineweight, AciColor color)
        {
            if (doc.Layers.Contains(layerName))
            {
                Layer layer = doc.Layers[layerName];
                layer.Color = color;
                layer.Lineweight = lineweight;
            }
        }

        public void SetDocumentLayer(DxfDocument doc, string layerName, Linetype Linetype)
        {
            if (doc.Layers.Contains(layerName))
            {
                doc.Layers[layerName].Linetype = Linetype;
            }
        }

        /// <summary>
        /// Sets DimScaleOverall to scale on every dimension style. Then, for each dimension in
        /// every block of the document, it divides any DimScaleLinear override by scale. For
        /// example, an override of 1000 from SetDimensionAutoValue becomes 20 at scale 50. Calling
        /// the method twice divides the override twice.
        /// </summary>
        public void SetDocumentDimScale(DxfDocument doc, double scale)
        {
            // 先更改标注样式
            var styles = doc.DimensionStyles;

            foreach(var style in styles)
            {
                style.DimScaleOverall = scale;
            }

            DimensionStyleOverrideType styleOverrideType = DimensionStyleOverrideType.DimScaleLinear;
            var blocks = doc.Blocks;

            foreach (var block in blocks)
            {
                var entities = block.Entities;

                foreach (var entity in entities)
                {
                    if (entity is Dimension)
                    {
                        var dim = entity as Dimension;

                        DimensionStyleOverride value;
                        // The stored override value is unboxed as double, so it must have been set
                        // as a double (such as 1000.0). A boxed int would make the cast throw
                        // InvalidCastException. Dimensions without this override keep their other
                        // settings.
                        if (dim.StyleOverrides.ContainsType(styleOverrideType) && dim.StyleOverrides.TryGetValue(styleOverrideType, out value))
                        {
                            // 获取对应的scale
                            double sf = (double)value.Value;
                            sf = sf / scale;
                            DimensionStyleOverride newValue = new DimensionStyleOverride(styleOverrideType, sf);
                            dim.StyleOverrides[styleOverrideType] = newValue;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// A counter shared by every instance, appended to each generated block name to keep names
        /// distinct. GenerateCad does not reset it, so the numbers keep growing across runs.
        /// </summary>
        static int blockID = 0;

        /// <summary>
        /// Pairs a netDxf block with JSON data that holds its size. width and height read the "w"
        /// and "h" entries each time they are accessed.
        /// </summary>
        public class BlockPrefab
        {
            public string name;
            public netDxf.Blocks.Block block;
            public JsonData json;

            /// <summary>
            /// The value is converted to text and parsed with double.Parse, which uses the current
            /// culture's number format. A missing key or a value that does not parse will fail here
            /// on access.
            /// </summary>
            public double width { get { return double.Parse(json["w"].ToString()); } }
            public double height { get { return double.Parse(json["h"].ToString()); } }

            public BlockPrefab Clone()
            {
                // The block is cloned, so changing the copy's entities leaves the original
                // untouched. The name string and the JsonData object are shared with the original.
                return new BlockPrefab { name = name, block = (Block)block.Clone(), json = json };
            }
        }

        /// <summary>
        /// Maps each drawing name to its document. GetDxfDocument fills it, GenerateCad clears it
        /// at the start of every run, and each key becomes the last part of that drawing's file
        /// name.
        /// </summary>
        public Dictionary<string, DxfDocument> dxf_list = new Dictionary<string, DxfDocument>();

        // 坐标转换矩阵
        [NonSerialized]
        public Matrix4x4 dxf_matrix = Matrix4x4.identity;

        /// <summary>
        /// Selects the plane GetDxfPosition projects onto: Top keeps (x, z), Front keeps (x, y),
        /// Side keeps (-z, y).
        /// </summary>
        public enum DxfViewType
        {
            Top = 0,
            Front = 1,
            Side = 2,
        }

        /// <summary>
        /// Writes each document to persistentDataPath/Dxf/{model name}-{view name}.dxf.
        /// </summary>
        private void DxfOutput()
        {
            string dir = System.IO.Path.Combine(Application.persistentDataPath, "Dxf");
            System.IO.Directory.CreateDirectory(dir);
            // If this object is not a BaseModel, or its modelName is empty, the file name uses
            // name instead.
            string model = (this as BaseModel)?.modelName;
            foreach (var pair in dxf_list)
            {
                // Example: a model named A with a document stored under Top is written as
                // Dxf/A-Top.dxf. Two keys that form the same file name would end up writing the
                // same path.
                string file = System.IO.Path.Combine(dir, (string.IsNullOrEmpty(model) ? name : model) + "-" + pair.Key + ".dxf");
                pair.Value.Save(file);
                Debug.Log("DXF saved: " + file);
            }
        }

        

        /// <summary>
        /// 重写生成CAD方法
        /// </summary>
        public override void GenerateCad()
        {
            // Documents from an earlier run are dropped so each run writes only the drawings it
            // builds now.
            dxf_list.Clear();

            // 默认配置
            DxfConfig.OnDefalutTextStyle = SetDxfTextStyle;
            // The subclass style hooks are installed before GenerateDxf so they are in place while
            // documents are created and filled in this run.
            DxfConfig.OnDefalutDimensionStyle = SetDxfDimensionStyle;

            // 生成Dxf
            GenerateDxf();
            // The order matters: every document must exist and hold its entities before DxfConfig
            // is applied to it, and DxfConfig must be applied before DxfOutput saves the files.
            SetDxfConfig();
            
            DxfOutput();

            //生成完成 释放字体样式
            DxfConfig.OnDefalutTextStyle = null;
            // Clearing the hooks after output means a later caller of DxfConfig does not reach
            // this model's style methods.
            DxfConfig.OnDefalutDimensionStyle = null;
        }

        /// <summary>
        /// 生成Dxf操作，留给子类重写
        /// </summary>
        protected virtual void GenerateDxf()
        {
            
        }

        /// <summary>
        /// Hooks handed to DxfConfig during GenerateCad so a subclass can adjust the default text
        /// style and dimension style. The base versions leave the style unchanged.
        /// </summary>
        protected virtual void SetDxfTextStyle(TextStyle style)
        {

        }

        protected virtual void SetDxfDimensionStyle(DimensionStyle style)
        {

        }

        /// <summary>
        /// 设置DxfDocument
        /// </summary>
        protected virtual void SetDxfConfig()
        {
            // Copies the documents to a list first, so DxfConfig.SetDxfDocument runs on each one
            // without the dictionary being enumerated at the same time.
            List<DxfDocument> list = new List<DxfDocument>();
            foreach(var v in dxf_list.Values)
            {
                list.Add(v);
            }
            foreach(var doc in list)
            {
                DxfConfig.SetDxfDocument(doc);
            }
        }
    }
}
