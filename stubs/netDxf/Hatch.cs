// Stand-in for netDxf's hatches: the pattern, its line families and the boundary paths.
using System;
using System.Collections.Generic;

namespace netDxf.Entities
{
    public enum HatchType
    {
        UserDefined = 0,
        Predefined = 1,
        Custom = 2,
    }

    /// <summary>
    /// One family of parallel pattern lines, as in a .pat file: angle (degrees), origin, delta
    /// (x along the line, y between lines) and the dash lengths (negative = gap).
    /// </summary>
    public class HatchPatternLineDefinition
    {
        public double Angle { get; set; }
        public Vec2 Origin { get; set; }
        public Vec2 Delta { get; set; }
        public List<double> DashPattern { get; private set; } = new List<double>();

        internal HatchPatternLineDefinition Copy()
        {
            var copy = (HatchPatternLineDefinition)MemberwiseClone();
            copy.DashPattern = new List<double>(DashPattern);
            return copy;
        }
    }

    /// <summary>
    /// A hatch pattern; Angle (degrees) and Scale apply to all its lines.
    /// </summary>
    public class HatchPattern
    {
        public HatchPattern(string name, string description)
        {
            Name = name;
            Description = description;
        }

        public string Name { get; }
        public string Description { get; }
        public double Angle { get; set; }
        public double Scale { get; set; } = 1.0;
        public HatchType Type { get; set; } = HatchType.Custom;
        public List<HatchPatternLineDefinition> LineDefinitions { get; private set; } = new List<HatchPatternLineDefinition>();

        internal HatchPattern Copy()
        {
            var copy = (HatchPattern)MemberwiseClone();
            copy.LineDefinitions = LineDefinitions.ConvertAll(l => l.Copy());
            return copy;
        }
    }

    /// <summary>
    /// One closed loop of the hatch boundary, made of the given entities (a closed polyline, a
    /// circle, or lines and arcs end to end).
    /// </summary>
    public class HatchBoundaryPath
    {
        public HatchBoundaryPath(IEnumerable<EntityObject> edges)
        {
            Entities = new List<EntityObject>(edges);
        }

        public List<EntityObject> Entities { get; private set; }

        internal HatchBoundaryPath Copy()
        {
            return new HatchBoundaryPath(Entities.ConvertAll(e => (EntityObject)e.Clone()));
        }
    }

    /// <summary>
    /// A pattern-filled area. An associative hatch also shows its boundary entities (the file
    /// writes those beside it unless they are in the drawing already).
    /// </summary>
    public class Hatch : EntityObject
    {
        public Hatch(HatchPattern pattern, IEnumerable<HatchBoundaryPath> paths, bool associative)
        {
            Pattern = pattern;
            BoundaryPaths = new List<HatchBoundaryPath>(paths);
            Associative = associative;
        }

        public HatchPattern Pattern { get; private set; }
        public List<HatchBoundaryPath> BoundaryPaths { get; private set; }
        public bool Associative { get; }

        protected override void CopyParts()
        {
            Pattern = Pattern.Copy();
            BoundaryPaths = BoundaryPaths.ConvertAll(p => p.Copy());
        }

        public override void TransformBy(Matrix3 m, Vec3 t)
        {
            foreach (var path in BoundaryPaths)
            {
                foreach (var e in path.Entities)
                {
                    e.TransformBy(m, t);
                }
            }
            Pattern.Scale *= m.LengthScale;
            Pattern.Angle = EntityObject.TransformAngle(m, Pattern.Angle);
        }
    }
}
