// Stand-in for netDxf's dimensions, leaders and arrowheads; each dimension works out its measured
// value and the drawing (lines, arrows, text) that the DXF file shows for it.
using System;
using System.Collections.Generic;
using System.Globalization;
using netDxf.Blocks;
using netDxf.Collections;
using netDxf.Tables;

namespace netDxf.Entities
{
    public static class DimensionArrowhead
    {
        /// <summary>
        /// The empty arrowhead block: no arrow is drawn.
        /// </summary>
        public static Block None => new Block("_NONE");
    }

    /// <summary>
    /// A filled triangle (the DXF SOLID), used for arrowheads.
    /// </summary>
    internal class Solid : EntityObject
    {
        public Vec2[] Points;

        protected override void CopyParts()
        {
            Points = (Vec2[])Points.Clone();
        }

        public override void TransformBy(Matrix3 m, Vec3 t)
        {
            Points = Array.ConvertAll(Points, p => m.Apply(p, t));
        }
    }

    /// <summary>
    /// The variables in force for one dimension or leader: its overrides, else the style's.
    /// Lengths are already multiplied by the overall scale.
    /// </summary>
    internal class DimVars
    {
        readonly DimensionStyleOverrideDictionary overrides;
        readonly DimensionStyle style;

        public DimVars(DimensionStyleOverrideDictionary overrides, DimensionStyle style)
        {
            this.overrides = overrides;
            this.style = style;
        }

        public object Get(DimensionStyleOverrideType type)
        {
            return overrides != null && overrides.TryGetValue(type, out var v) ? v.Value : style.Get(type);
        }

        public double Double(DimensionStyleOverrideType type) => Convert.ToDouble(Get(type));
        public bool Bool(DimensionStyleOverrideType type) => Convert.ToBoolean(Get(type));
        public double Scale => Double(DimensionStyleOverrideType.DimScaleOverall) == 0 ? 1 : Double(DimensionStyleOverrideType.DimScaleOverall);
        public double Length(DimensionStyleOverrideType type) => Double(type) * Scale;
        public bool TextAbove => (DimensionStyleTextVerticalPlacement)Get(DimensionStyleOverrideType.TextVerticalPlacement) != DimensionStyleTextVerticalPlacement.Centered;

        /// <summary>
        /// Whether the arrowhead is the empty block.
        /// </summary>
        public bool NoArrow(DimensionStyleOverrideType type) => Get(type) is Block b && b.Name == "_NONE";

        /// <summary>
        /// A length as shown: × DIMLFAC, rounded to DIMRND, with DIMDEC decimals.
        /// </summary>
        public string FormatLength(double measurement)
        {
            double value = measurement * Double(DimensionStyleOverrideType.DimScaleLinear);
            double round = Double(DimensionStyleOverrideType.DimRoundoff);
            if (round > 0)
            {
                value = Math.Round(value / round, MidpointRounding.AwayFromZero) * round;
            }
            int decimals = Convert.ToInt32(Get(DimensionStyleOverrideType.LengthPrecision));
            value = Math.Round(value, decimals, MidpointRounding.AwayFromZero);
            return value.ToString("F" + decimals, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Base of the dimensions. UserText null or empty shows the measured value; "&lt;&gt;" in it stands
    /// for the measured value.
    /// </summary>
    public abstract class Dimension : EntityObject
    {
        public string UserText { get; set; }
        public DimensionStyleOverrideDictionary StyleOverrides { get; private set; } = new DimensionStyleOverrideDictionary();

        /// <summary>
        /// The measured value in drawing units (degrees for angles).
        /// </summary>
        public abstract double Measurement { get; }

        protected override void CopyParts()
        {
            StyleOverrides = StyleOverrides.Copy();
        }

        /// <summary>
        /// The measured value as the style formats it (prefix included).
        /// </summary>
        internal abstract string MeasuredText(DimVars v);

        /// <summary>
        /// The text the drawing shows.
        /// </summary>
        internal string DisplayText(DimVars v)
        {
            string measured = MeasuredText(v);
            return string.IsNullOrEmpty(UserText) ? measured : UserText.Replace("<>", measured);
        }

        /// <summary>
        /// The lines, arrows and text that show this dimension; textPosition is where its text
        /// sits.
        /// </summary>
        internal abstract List<EntityObject> Build(DimVars v, out Vec2 textPosition);

        internal static void AddArrow(List<EntityObject> list, DimVars v, DimensionStyleOverrideType which, Vec2 tip, Vec2 towardTail)
        {
            if (v.NoArrow(which))
            {
                return;
            }
            double size = v.Length(DimensionStyleOverrideType.ArrowSize);
            Vec2 d = Vec2.Normalize(towardTail);
            Vec2 n = new Vec2(-d.Y, d.X) * (size / 6);
            Vec2 tail = tip + d * size;
            list.Add(new Solid { Points = new[] { tip, tail + n, tail - n, tail - n } });
        }

        /// <summary>
        /// Text along direction (degrees), turned to read left to right or upwards, lifted by the
        /// text gap when the style puts text above the line.
        /// </summary>
        internal static MText AddText(List<EntityObject> list, DimVars v, string text, Vec2 at, double direction)
        {
            direction = ((direction % 360) + 360) % 360;
            if (direction > 90.000001 && direction <= 270.000001)
            {
                direction -= 180;
            }
            double a = direction * MathHelper.DegToRad;
            Vec2 up = new Vec2(-Math.Sin(a), Math.Cos(a));
            double gap = v.Length(DimensionStyleOverrideType.TextOffset);
            MText m = new MText(text, v.TextAbove ? at + up * gap : at, v.Length(DimensionStyleOverrideType.TextHeight))
            {
                Rotation = direction,
                AttachmentPoint = (short)(v.TextAbove ? 8 : 5),
            };
            list.Add(m);
            return m;
        }

        /// <summary>
        /// An extension line from origin towards the dimension line point (DIMEXO/DIMEXE, or the
        /// fixed length DIMFXL measured back from the dimension line).
        /// </summary>
        internal static void AddExtensionLine(List<EntityObject> list, DimVars v, DimensionStyleOverrideType off, Vec2 origin, Vec2 onDimLine, Vec2 fallback)
        {
            if (v.Bool(off))
            {
                return;
            }
            double length = Vec2.Distance(origin, onDimLine);
            Vec2 e = length > 1e-12 ? (onDimLine - origin) / length : fallback;
            double exo = v.Length(DimensionStyleOverrideType.ExtLineOffset);
            double fixedLength = v.Length(DimensionStyleOverrideType.ExtLineFixedLength);
            Vec2 start = origin + e * exo;
            if (v.Bool(DimensionStyleOverrideType.ExtLineFixed) && fixedLength < length - exo)
            {
                start = onDimLine - e * fixedLength;
            }
            list.Add(new Line(start, onDimLine + e * v.Length(DimensionStyleOverrideType.ExtLineExtend)));
        }
    }

    /// <summary>
    /// Distance between two points measured along the direction Rotation (degrees); the dimension
    /// line runs Offset to the left of that direction from the points' midpoint.
    /// </summary>
    public class LinearDimension : Dimension
    {
        public LinearDimension(Vec2 firstPoint, Vec2 secondPoint, double offset, double rotation)
        {
            FirstReferencePoint = firstPoint;
            SecondReferencePoint = secondPoint;
            Offset = offset;
            Rotation = rotation;
        }

        public Vec2 FirstReferencePoint { get; set; }
        public Vec2 SecondReferencePoint { get; set; }
        public double Offset { get; set; }
        public double Rotation { get; set; }

        Vec2 Direction => Vec2.Rotate(Vec2.UnitX, Rotation * MathHelper.DegToRad);
        Vec2 Normal => Vec2.Rotate(Vec2.UnitX, (Rotation + 90) * MathHelper.DegToRad);
        Vec2 Reference => (FirstReferencePoint + SecondReferencePoint) * 0.5 + Normal * Offset;

        /// <summary>
        /// The point of the dimension line level with p.
        /// </summary>
        internal Vec2 OnDimensionLine(Vec2 p)
        {
            Vec2 r = Reference;
            return r + Direction * Vec2.DotProduct(p - r, Direction);
        }

        public override double Measurement => Math.Abs(Vec2.DotProduct(SecondReferencePoint - FirstReferencePoint, Direction));

        internal override string MeasuredText(DimVars v) => v.FormatLength(Measurement);

        internal override List<EntityObject> Build(DimVars v, out Vec2 textPosition)
        {
            List<EntityObject> list = new List<EntityObject>();
            Vec2 d1 = OnDimensionLine(FirstReferencePoint);
            Vec2 d2 = OnDimensionLine(SecondReferencePoint);
            list.Add(new Line(d1, d2));
            AddExtensionLine(list, v, DimensionStyleOverrideType.ExtLine1Off, FirstReferencePoint, d1, Normal);
            AddExtensionLine(list, v, DimensionStyleOverrideType.ExtLine2Off, SecondReferencePoint, d2, Normal);
            Vec2 along = Vec2.Distance(d1, d2) > 1e-12 ? d2 - d1 : Direction;
            AddArrow(list, v, DimensionStyleOverrideType.DimArrow1, d1, along);
            AddArrow(list, v, DimensionStyleOverrideType.DimArrow2, d2, -along);
            MText text = AddText(list, v, DisplayText(v), (d1 + d2) * 0.5, Rotation);
            textPosition = text.Position;
            return list;
        }

        public override void TransformBy(Matrix3 m, Vec3 t)
        {
            Vec2 reference = m.Apply(Reference, t);
            FirstReferencePoint = m.Apply(FirstReferencePoint, t);
            SecondReferencePoint = m.Apply(SecondReferencePoint, t);
            Rotation = TransformAngle(m, Rotation);
            Offset = Vec2.DotProduct(reference - (FirstReferencePoint + SecondReferencePoint) * 0.5, Normal);
        }
    }

    /// <summary>
    /// Radius of a circle, drawn from the centre towards Rotation (degrees).
    /// </summary>
    public class RadialDimension : Dimension
    {
        public RadialDimension(Circle circle, double rotation)
        {
            Center = circle.Center;
            Radius = circle.Radius;
            Rotation = rotation;
        }

        public Vec2 Center { get; set; }
        public double Radius { get; set; }
        public double Rotation { get; set; }

        internal Vec2 ChordPoint => Center + Vec2.Rotate(Vec2.UnitX, Rotation * MathHelper.DegToRad) * Radius;

        public override double Measurement => Radius;

        internal override string MeasuredText(DimVars v) => "R" + v.FormatLength(Measurement);

        internal override List<EntityObject> Build(DimVars v, out Vec2 textPosition)
        {
            List<EntityObject> list = new List<EntityObject>();
            Vec2 p = ChordPoint;
            list.Add(new Line(Center, p));
            AddArrow(list, v, DimensionStyleOverrideType.DimArrow2, p, Center - p);
            textPosition = AddText(list, v, DisplayText(v), (Center + p) * 0.5, Rotation).Position;
            return list;
        }

        public override void TransformBy(Matrix3 m, Vec3 t)
        {
            Center = m.Apply(Center, t);
            Radius *= m.LengthScale;
            Rotation = TransformAngle(m, Rotation);
        }
    }

    /// <summary>
    /// Diameter of a circle, drawn through the centre along Rotation (degrees).
    /// </summary>
    public class DiametricDimension : Dimension
    {
        public DiametricDimension(Circle circle, double rotation)
        {
            Center = circle.Center;
            Radius = circle.Radius;
            Rotation = rotation;
        }

        public Vec2 Center { get; set; }
        public double Radius { get; set; }
        public double Rotation { get; set; }

        internal Vec2 ChordPoint => Center + Vec2.Rotate(Vec2.UnitX, Rotation * MathHelper.DegToRad) * Radius;
        internal Vec2 FarPoint => Center - Vec2.Rotate(Vec2.UnitX, Rotation * MathHelper.DegToRad) * Radius;

        public override double Measurement => Radius * 2;

        internal override string MeasuredText(DimVars v) => "%%c" + v.FormatLength(Measurement);

        internal override List<EntityObject> Build(DimVars v, out Vec2 textPosition)
        {
            List<EntityObject> list = new List<EntityObject>();
            Vec2 p1 = FarPoint, p2 = ChordPoint;
            list.Add(new Line(p1, p2));
            AddArrow(list, v, DimensionStyleOverrideType.DimArrow1, p1, p2 - p1);
            AddArrow(list, v, DimensionStyleOverrideType.DimArrow2, p2, p1 - p2);
            textPosition = AddText(list, v, DisplayText(v), Center, Rotation).Position;
            return list;
        }

        public override void TransformBy(Matrix3 m, Vec3 t)
        {
            Center = m.Apply(Center, t);
            Radius *= m.LengthScale;
            Rotation = TransformAngle(m, Rotation);
        }
    }

    /// <summary>
    /// Angle between two lines, shown by an arc of radius |Offset| about their intersection
    /// (the smaller of the two angles; a negative offset takes the opposite one).
    /// </summary>
    public class Angular2LineDimension : Dimension
    {
        public Angular2LineDimension(Line firstLine, Line secondLine, double offset)
            : this(firstLine.StartPoint, firstLine.EndPoint, secondLine.StartPoint, secondLine.EndPoint, offset)
        {
        }

        public Angular2LineDimension(Vec2 startFirstLine, Vec2 endFirstLine, Vec2 startSecondLine, Vec2 endSecondLine, double offset)
        {
            StartFirstLine = startFirstLine;
            EndFirstLine = endFirstLine;
            StartSecondLine = startSecondLine;
            EndSecondLine = endSecondLine;
            Offset = offset;
        }

        public Vec2 StartFirstLine { get; set; }
        public Vec2 EndFirstLine { get; set; }
        public Vec2 StartSecondLine { get; set; }
        public Vec2 EndSecondLine { get; set; }
        public double Offset { get; set; }

        internal Vec2 Center
        {
            get
            {
                Vec2 d1 = EndFirstLine - StartFirstLine;
                Vec2 d2 = EndSecondLine - StartSecondLine;
                double cross = Vec2.CrossProduct(d1, d2);
                if (Math.Abs(cross) < 1e-12)
                {
                    return StartFirstLine;
                }
                return StartFirstLine + d1 * (Vec2.CrossProduct(StartSecondLine - StartFirstLine, d2) / cross);
            }
        }

        /// <summary>
        /// Start angle and counter-clockwise sweep of the arc, in radians.
        /// </summary>
        void Span(out double start, out double sweep)
        {
            double a1 = Vec2.Angle(EndFirstLine - StartFirstLine);
            double a2 = Vec2.Angle(EndSecondLine - StartSecondLine);
            sweep = a2 - a1;
            if (sweep < 0)
            {
                sweep += 2 * Math.PI;
            }
            start = a1;
            if (sweep > Math.PI)
            {
                start = a2;
                sweep = 2 * Math.PI - sweep;
            }
            if (Offset < 0)
            {
                start += Math.PI;
            }
        }

        public override double Measurement
        {
            get
            {
                Span(out _, out double sweep);
                return sweep * MathHelper.RadToDeg;
            }
        }

        /// <summary>
        /// A point of the dimension arc (its middle).
        /// </summary>
        internal Vec2 ArcPoint
        {
            get
            {
                Span(out double start, out double sweep);
                return Center + Vec2.Rotate(Vec2.UnitX, start + sweep / 2) * Math.Abs(Offset);
            }
        }

        internal override string MeasuredText(DimVars v) => Math.Round(Measurement, 2).ToString("0.##", CultureInfo.InvariantCulture) + "°";

        internal override List<EntityObject> Build(DimVars v, out Vec2 textPosition)
        {
            List<EntityObject> list = new List<EntityObject>();
            Span(out double start, out double sweep);
            double r = Math.Abs(Offset);
            Vec2 c = Center;
            list.Add(new Arc(c, r, start * MathHelper.RadToDeg, (start + sweep) * MathHelper.RadToDeg));
            Vec2 ps = c + Vec2.Rotate(Vec2.UnitX, start) * r;
            Vec2 pe = c + Vec2.Rotate(Vec2.UnitX, start + sweep) * r;
            AddArrow(list, v, DimensionStyleOverrideType.DimArrow1, ps, Vec2.Rotate(Vec2.UnitX, start + Math.PI / 2));
            AddArrow(list, v, DimensionStyleOverrideType.DimArrow2, pe, Vec2.Rotate(Vec2.UnitX, start + sweep - Math.PI / 2));
            double mid = start + sweep / 2;
            textPosition = AddText(list, v, DisplayText(v), ArcPoint, mid * MathHelper.RadToDeg - 90).Position;
            return list;
        }

        public override void TransformBy(Matrix3 m, Vec3 t)
        {
            StartFirstLine = m.Apply(StartFirstLine, t);
            EndFirstLine = m.Apply(EndFirstLine, t);
            StartSecondLine = m.Apply(StartSecondLine, t);
            EndSecondLine = m.Apply(EndSecondLine, t);
            Offset *= m.LengthScale;
        }
    }

    /// <summary>
    /// A leader line through Vertexes (arrow at the first) with its text by the last segment.
    /// </summary>
    public class Leader : EntityObject
    {
        public Leader(string text, IEnumerable<Vec2> vertexes)
        {
            Vertexes = new List<Vec2>(vertexes);
            Annotation = new MText(text ?? "", Vertexes[Vertexes.Count - 1], 0);
        }

        public List<Vec2> Vertexes { get; private set; }
        public bool ShowArrowhead { get; set; } = true;
        public bool HasHookline { get; set; }
        public EntityObject Annotation { get; private set; }
        public DimensionStyleOverrideDictionary StyleOverrides { get; private set; } = new DimensionStyleOverrideDictionary();

        protected override void CopyParts()
        {
            Vertexes = new List<Vec2>(Vertexes);
            Annotation = (EntityObject)Annotation.Clone();
            StyleOverrides = StyleOverrides.Copy();
        }

        /// <summary>
        /// The text placed for writing: above the last segment, starting at its first point and
        /// running the way the segment runs (text height and gap from the style).
        /// </summary>
        internal MText PlacedText(DimVars v)
        {
            MText text = (MText)Annotation;
            if (string.IsNullOrEmpty(text.Value))
            {
                return null;
            }
            Vec2 last = Vertexes[Vertexes.Count - 1];
            Vec2 knee = Vertexes.Count > 1 ? Vertexes[Vertexes.Count - 2] : last;
            bool right = last.X >= knee.X;
            double gap = v.Length(DimensionStyleOverrideType.TextOffset);
            return new MText(text.Value, knee + new Vec2(0, gap), v.Length(DimensionStyleOverrideType.TextHeight))
            {
                Layer = text.Layer,
                AttachmentPoint = (short)(right ? 7 : 9),
            };
        }

        public override void TransformBy(Matrix3 m, Vec3 t)
        {
            Vertexes = Vertexes.ConvertAll(p => m.Apply(p, t));
            Annotation.TransformBy(m, t);
        }
    }
}
