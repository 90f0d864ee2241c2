// Stand-in for netDxf's table objects (colours, line weights, layers, line types, text and dimension styles).
using System;
using System.Collections.Generic;

namespace netDxf
{
    /// <summary>
    /// AutoCAD colour index (1 red, 2 yellow, 7 white/black, 256 by layer).
    /// </summary>
    public class AciColor
    {
        /// <summary>
        /// Any short is accepted here, including 0, 256 and negatives. netDxf's constructor throws
        /// ArgumentOutOfRangeException for an index outside 1 to 255.
        /// </summary>
        public AciColor(short index)
        {
            Index = index;
        }

        public short Index { get; }

        public static AciColor Yellow => new AciColor(2);
        internal static AciColor Default => new AciColor(7);
    }

    /// <summary>
    /// Line weight in hundredths of a millimetre; negative values are the special ones.
    /// </summary>
    public enum Lineweight
    {
        Default = -3,
        ByBlock = -2,
        ByLayer = -1,
        W0 = 0, W5 = 5, W9 = 9, W13 = 13, W15 = 15, W18 = 18, W20 = 20, W25 = 25, W30 = 30, W35 = 35, W40 = 40,
        W50 = 50, W53 = 53, W60 = 60, W70 = 70, W80 = 80, W90 = 90, W100 = 100, W106 = 106, W120 = 120,
        W140 = 140, W158 = 158, W200 = 200, W211 = 211,
    }
}

namespace netDxf.Tables
{
    /// <summary>
    /// A layer table entry. Entities carry their own Layer objects; the document keeps the first
    /// one of each name and writes its colour, line type and line weight.
    /// </summary>
    public class Layer
    {
        /// <summary>
        /// Any name is accepted here, including null and empty. netDxf throws when a table name is
        /// null, empty or holds invalid characters.
        /// </summary>
        public Layer(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public AciColor Color { get; set; } = AciColor.Default;
        public Lineweight Lineweight { get; set; } = Lineweight.Default;
        public Linetype Linetype { get; set; } = Linetype.Continuous;
    }

    /// <summary>
    /// A line type: dash lengths (positive drawn, negative gap) in drawing units.
    /// </summary>
    public class Linetype
    {
        public Linetype(string name, string description, params double[] segments)
        {
            Name = name;
            Description = description;
            Segments = new List<double>(segments);
        }

        public string Name { get; }
        public string Description { get; }
        public List<double> Segments { get; }

        public static Linetype Continuous => new Linetype("Continuous", "Solid line");
        public static Linetype Dashed => new Linetype("Dashed", "Dashed __ __ __ __ __ __ __ __ __ __ __ __ __ _", 0.5, -0.25);
    }

    public class TextStyle
    {
        public TextStyle(string name, string font)
        {
            Name = name;
            FontFile = font;
        }

        public string Name { get; }
        public string FontFile { get; set; }
    }

    public enum DimensionStyleTextVerticalPlacement
    {
        Centered = 0,
        Above = 1,
        Outside = 2,
        JIS = 3,
        Below = 4,
    }

    /// <summary>
    /// The dimension variables a style holds and an override may replace.
    /// </summary>
    public enum DimensionStyleOverrideType
    {
        DimScaleOverall,
        DimScaleLinear,
        LengthPrecision,
        DimRoundoff,
        TextHeight,
        FitTextInside,
        FitDimLineForce,
        TextVerticalPlacement,
        TextOffset,
        ArrowSize,
        ExtLineFixed,
        ExtLineExtend,
        ExtLineFixedLength,
        ExtLineOffset,
        DimArrow1,
        DimArrow2,
        ExtLine1Off,
        ExtLine2Off,
    }

    public class DimensionStyleOverride
    {
        public DimensionStyleOverride(DimensionStyleOverrideType type, object value)
        {
            Type = type;
            Value = value;
        }

        public DimensionStyleOverrideType Type { get; }
        public object Value { get; }
    }

    /// <summary>
    /// A dimension style. Its values are kept by override type, so a dimension's overrides and the
    /// style answer the same questions (see Get).
    /// </summary>
    public class DimensionStyle
    {
        readonly Dictionary<DimensionStyleOverrideType, object> values = new Dictionary<DimensionStyleOverrideType, object>
        {
            { DimensionStyleOverrideType.DimScaleOverall, 1.0 },
            { DimensionStyleOverrideType.DimScaleLinear, 1.0 },
            { DimensionStyleOverrideType.LengthPrecision, (short)4 },
            { DimensionStyleOverrideType.DimRoundoff, 0.0 },
            { DimensionStyleOverrideType.TextHeight, 0.18 },
            { DimensionStyleOverrideType.FitTextInside, false },
            { DimensionStyleOverrideType.FitDimLineForce, false },
            { DimensionStyleOverrideType.TextVerticalPlacement, DimensionStyleTextVerticalPlacement.Centered },
            { DimensionStyleOverrideType.TextOffset, 0.09 },
            { DimensionStyleOverrideType.ArrowSize, 0.18 },
            { DimensionStyleOverrideType.ExtLineFixed, false },
            { DimensionStyleOverrideType.ExtLineExtend, 0.18 },
            { DimensionStyleOverrideType.ExtLineFixedLength, 1.0 },
            { DimensionStyleOverrideType.ExtLineOffset, 0.0625 },
            { DimensionStyleOverrideType.DimArrow1, null },
            { DimensionStyleOverrideType.DimArrow2, null },
            { DimensionStyleOverrideType.ExtLine1Off, false },
            { DimensionStyleOverrideType.ExtLine2Off, false },
        };

        public DimensionStyle(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public double DimScaleOverall { get => GetDouble(DimensionStyleOverrideType.DimScaleOverall); set => values[DimensionStyleOverrideType.DimScaleOverall] = value; }
        /// <summary>
        /// This setter stores any value, including zero and negatives. netDxf's TextHeight setter
        /// throws ArgumentOutOfRangeException for a value that is not greater than zero.
        /// </summary>
        public double TextHeight { get => GetDouble(DimensionStyleOverrideType.TextHeight); set => values[DimensionStyleOverrideType.TextHeight] = value; }
        public DimensionStyleTextVerticalPlacement TextVerticalPlacement
        {
            get => (DimensionStyleTextVerticalPlacement)values[DimensionStyleOverrideType.TextVerticalPlacement];
            set => values[DimensionStyleOverrideType.TextVerticalPlacement] = value;
        }
        public bool FitDimLineForce { get => (bool)values[DimensionStyleOverrideType.FitDimLineForce]; set => values[DimensionStyleOverrideType.FitDimLineForce] = value; }
        public double TextOffset { get => GetDouble(DimensionStyleOverrideType.TextOffset); set => values[DimensionStyleOverrideType.TextOffset] = value; }
        public double ArrowSize { get => GetDouble(DimensionStyleOverrideType.ArrowSize); set => values[DimensionStyleOverrideType.ArrowSize] = value; }
        public bool ExtLineFixed { get => (bool)values[DimensionStyleOverrideType.ExtLineFixed]; set => values[DimensionStyleOverrideType.ExtLineFixed] = value; }
        public double ExtLineExtend { get => GetDouble(DimensionStyleOverrideType.ExtLineExtend); set => values[DimensionStyleOverrideType.ExtLineExtend] = value; }
        public double ExtLineFixedLength { get => GetDouble(DimensionStyleOverrideType.ExtLineFixedLength); set => values[DimensionStyleOverrideType.ExtLineFixedLength] = value; }
        public double ExtLineOffset { get => GetDouble(DimensionStyleOverrideType.ExtLineOffset); set => values[DimensionStyleOverrideType.ExtLineOffset] = value; }

        double GetDouble(DimensionStyleOverrideType type)
        {
            return Convert.ToDouble(values[type]);
        }

        /// <summary>
        /// The style's own value of a variable.
        /// </summary>
        internal object Get(DimensionStyleOverrideType type)
        {
            return values[type];
        }
    }
}
