// Stand-in for netDxf's drawing entities (lines, polylines, circles, arcs, texts, wipeouts, inserts).
using System;
using System.Collections.Generic;
using netDxf.Blocks;
using netDxf.Tables;

namespace netDxf.Entities
{
    /// <summary>
    /// Base of every entity: its layer, a deep copy, and a plane transform p' = M·p + t.
    /// </summary>
    public abstract class EntityObject
    {
        public Layer Layer { get; set; } = new Layer("0");

        public virtual object Clone()
        {
            EntityObject copy = (EntityObject)MemberwiseClone();
            copy.CopyParts();
            return copy;
        }

        /// <summary>
        /// Replaces the copy's mutable parts (lists, nested objects) with copies of its own.
        /// </summary>
        protected virtual void CopyParts()
        {
        }

        public abstract void TransformBy(Matrix3 transformation, Vec3 translation);

        /// <summary>
        /// Angle in degrees of the direction at angleDeg after the transform.
        /// </summary>
        internal static double TransformAngle(Matrix3 m, double angleDeg)
        {
            double a = angleDeg * MathHelper.DegToRad;
            return Vec2.Angle(m.Apply(new Vec2(Math.Cos(a), Math.Sin(a)))) * MathHelper.RadToDeg;
        }
    }

    public class Line : EntityObject
    {
        public Line(Vec2 startPoint, Vec2 endPoint)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
        }

        public Vec2 StartPoint { get; set; }
        public Vec2 EndPoint { get; set; }

        public override void TransformBy(Matrix3 m, Vec3 t)
        {
            StartPoint = m.Apply(StartPoint, t);
            EndPoint = m.Apply(EndPoint, t);
        }
    }

    public class LwPolylineVertex
    {
        public LwPolylineVertex(Vec2 position)
        {
            Position = position;
        }

        public LwPolylineVertex(double x, double y) : this(new Vec2(x, y))
        {
        }

        public Vec2 Position { get; set; }
    }

    public class LwPolyline : EntityObject
    {
        public LwPolyline()
        {
        }

        public LwPolyline(IEnumerable<Vec2> vertexes, bool isClosed)
        {
            foreach (var v in vertexes)
            {
                Vertexes.Add(new LwPolylineVertex(v));
            }
            IsClosed = isClosed;
        }

        public List<LwPolylineVertex> Vertexes { get; private set; } = new List<LwPolylineVertex>();
        public bool IsClosed { get; set; }

        protected override void CopyParts()
        {
            Vertexes = Vertexes.ConvertAll(v => new LwPolylineVertex(v.Position));
        }

        public override void TransformBy(Matrix3 m, Vec3 t)
        {
            foreach (var v in Vertexes)
            {
                v.Position = m.Apply(v.Position, t);
            }
        }
    }

    public class Circle : EntityObject
    {
        public Circle(Vec2 center, double radius)
        {
            Center = center;
            Radius = radius;
        }

        public Vec2 Center { get; set; }
        public double Radius { get; set; }

        public override void TransformBy(Matrix3 m, Vec3 t)
        {
            Center = m.Apply(Center, t);
            Radius *= m.LengthScale;
        }
    }

    /// <summary>
    /// Counter-clockwise arc from StartAngle to EndAngle (degrees).
    /// </summary>
    public class Arc : EntityObject
    {
        public Arc(Vec2 center, double radius, double startAngle, double endAngle)
        {
            Center = center;
            Radius = radius;
            StartAngle = startAngle;
            EndAngle = endAngle;
        }

        public Vec2 Center { get; set; }
        public double Radius { get; set; }
        public double StartAngle { get; set; }
        public double EndAngle { get; set; }

        /// <summary>
        /// precision points from the start to the end of the arc (both ends included), relative to
        /// the centre.
        /// </summary>
        public List<Vec2> PolygonalVertexes(int precision)
        {
            if (precision < 2)
            {
                throw new ArgumentOutOfRangeException(nameof(precision), "The arc precision must be greater or equal to two.");
            }
            double start = StartAngle * MathHelper.DegToRad;
            double end = EndAngle * MathHelper.DegToRad;
            if (end < start)
            {
                end += 2 * Math.PI;
            }
            double delta = (end - start) / (precision - 1);
            List<Vec2> list = new List<Vec2>();
            for (int i = 0; i < precision; i++)
            {
                double a = start + delta * i;
                list.Add(new Vec2(Radius * Math.Cos(a), Radius * Math.Sin(a)));
            }
            return list;
        }

        public override void TransformBy(Matrix3 m, Vec3 t)
        {
            Center = m.Apply(Center, t);
            Radius *= m.LengthScale;
            double s = TransformAngle(m, StartAngle);
            double e = TransformAngle(m, EndAngle);
            // A mirror turns the arc round.
            StartAngle = m.Det2 < 0 ? e : s;
            EndAngle = m.Det2 < 0 ? s : e;
        }
    }

    public enum TextAlignment
    {
        BaselineLeft,
        BaselineCenter,
        BaselineRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        TopLeft,
        TopCenter,
        TopRight,
    }

    /// <summary>
    /// One line of text; Rotation in degrees.
    /// </summary>
    public class Text : EntityObject
    {
        public Text(string text, Vec2 position, double height)
        {
            Value = text;
            Position = position;
            Height = height;
        }

        public string Value { get; set; }
        public Vec2 Position { get; set; }
        public double Height { get; set; }
        public TextAlignment Alignment { get; set; } = TextAlignment.BaselineLeft;
        public double Rotation { get; set; }

        public override void TransformBy(Matrix3 m, Vec3 t)
        {
            Position = m.Apply(Position, t);
            Height *= m.LengthScale;
            Rotation = TransformAngle(m, Rotation);
        }
    }

    /// <summary>
    /// Paragraph text, used for leader annotations and dimension texts. AttachmentPoint follows
    /// DXF (1 top left .. 9 bottom right).
    /// </summary>
    public class MText : EntityObject
    {
        public MText(string text, Vec2 position, double height)
        {
            Value = text;
            Position = position;
            Height = height;
        }

        public string Value { get; set; }
        public Vec2 Position { get; set; }
        public double Height { get; set; }
        public double Rotation { get; set; }
        public short AttachmentPoint { get; set; } = 1;

        public override void TransformBy(Matrix3 m, Vec3 t)
        {
            Position = m.Apply(Position, t);
            Height *= m.LengthScale;
            Rotation = TransformAngle(m, Rotation);
        }
    }

    /// <summary>
    /// A polygon that hides what lies under it.
    /// </summary>
    public class Wipeout : EntityObject
    {
        public Wipeout(IEnumerable<Vec2> vertexes)
        {
            Vertexes = new List<Vec2>(vertexes);
        }

        public List<Vec2> Vertexes { get; private set; }

        protected override void CopyParts()
        {
            Vertexes = new List<Vec2>(Vertexes);
        }

        public override void TransformBy(Matrix3 m, Vec3 t)
        {
            Vertexes = Vertexes.ConvertAll(v => m.Apply(v, t));
        }
    }

    /// <summary>
    /// A block reference: the block's entities scaled, then rotated (degrees), then moved to
    /// Position.
    /// </summary>
    public class Insert : EntityObject
    {
        public Insert(Block block)
        {
            Block = block;
        }

        public Block Block { get; private set; }
        public Vec3 Position { get; set; }
        public double Rotation { get; set; }
        public Vec3 Scale { get; set; } = new Vec3(1, 1, 1);

        /// <summary>
        /// The plane part of scale → rotate.
        /// </summary>
        internal Matrix3 Matrix => Matrix3.RotationZ(Rotation * MathHelper.DegToRad) * Matrix3.Scale(Scale.X, Scale.Y, Scale.Z);

        /// <summary>
        /// Copies of the block's entities placed as this insert places them. Entities on layer
        /// "0" take the insert's layer.
        /// </summary>
        public List<EntityObject> Explode()
        {
            List<EntityObject> list = new List<EntityObject>();
            Matrix3 m = Matrix;
            foreach (var e in Block.Entities)
            {
                EntityObject copy = (EntityObject)e.Clone();
                copy.TransformBy(m, Position);
                if (copy.Layer == null || copy.Layer.Name == "0")
                {
                    copy.Layer = Layer;
                }
                list.Add(copy);
            }
            return list;
        }

        public override void TransformBy(Matrix3 m, Vec3 t)
        {
            Vec2 p = m.Apply(new Vec2(Position.X, Position.Y), t);
            Position = new Vec3(p.X, p.Y, Position.Z + t.Z);
            double s = m.LengthScale;
            Rotation = TransformAngle(m, Rotation);
            Scale = new Vec3(Scale.X * s, Scale.Y * s * (m.Det2 < 0 ? -1 : 1), Scale.Z * s);
        }
    }
}
