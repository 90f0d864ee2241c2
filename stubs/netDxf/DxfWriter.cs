// Stand-in for netDxf's DXF writer: an ASCII DXF (AutoCAD 2010, AC1024) of a DxfDocument.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using netDxf.Blocks;
using netDxf.Entities;
using netDxf.Tables;

namespace netDxf
{
    /// <summary>
    /// Writes HEADER, CLASSES, TABLES, BLOCKS, ENTITIES and OBJECTS with handles and owners as the
    /// DXF reference gives them. Dimensions get an anonymous block (*Dn) drawing their lines,
    /// arrows and measured text; their style overrides go in as ACAD DSTYLE extended data.
    /// </summary>
    internal class DxfWriter
    {
        static readonly Dictionary<DimensionStyleOverrideType, (short code, int xcode)> DimVarCodes = new Dictionary<DimensionStyleOverrideType, (short, int)>
        {
            { DimensionStyleOverrideType.DimScaleOverall, (40, 1040) },
            { DimensionStyleOverrideType.ArrowSize, (41, 1040) },
            { DimensionStyleOverrideType.ExtLineOffset, (42, 1040) },
            { DimensionStyleOverrideType.ExtLineExtend, (44, 1040) },
            { DimensionStyleOverrideType.DimRoundoff, (45, 1040) },
            { DimensionStyleOverrideType.ExtLineFixedLength, (49, 1040) },
            { DimensionStyleOverrideType.ExtLine1Off, (75, 1070) },
            { DimensionStyleOverrideType.ExtLine2Off, (76, 1070) },
            { DimensionStyleOverrideType.TextVerticalPlacement, (77, 1070) },
            { DimensionStyleOverrideType.TextHeight, (140, 1040) },
            { DimensionStyleOverrideType.DimScaleLinear, (144, 1040) },
            { DimensionStyleOverrideType.TextOffset, (147, 1040) },
            { DimensionStyleOverrideType.FitDimLineForce, (172, 1070) },
            { DimensionStyleOverrideType.FitTextInside, (174, 1070) },
            { DimensionStyleOverrideType.LengthPrecision, (271, 1070) },
            { DimensionStyleOverrideType.ExtLineFixed, (290, 1070) },
            { DimensionStyleOverrideType.DimArrow1, (343, 1005) },
            { DimensionStyleOverrideType.DimArrow2, (344, 1005) },
        };

        readonly DxfDocument doc;
        readonly StringBuilder sb = new StringBuilder();
        readonly List<Block> blocks = new List<Block>();
        readonly Dictionary<string, string> blockRecord = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<Dimension, (Block block, Vec2 textPosition)> dimensionBlocks = new Dictionary<Dimension, (Block, Vec2)>();
        readonly List<Linetype> linetypes = new List<Linetype>();
        int handle;
        double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;

        string vportTable, ltypeTable, layerTable, styleTable, viewTable, ucsTable, appidTable, dimstyleTable, blockRecordTable;
        string rootDictionary, groupDictionary, layoutDictionary, plotStyleDictionary, plotStyleNormal, modelLayout, paperLayout;
        string textStyleHandle, dimStyleHandle;

        public DxfWriter(DxfDocument doc)
        {
            this.doc = doc;
        }

        string Next()
        {
            return (++handle).ToString("X");
        }

        void W(int code, string value)
        {
            sb.Append(code.ToString(CultureInfo.InvariantCulture).PadLeft(3)).Append("\r\n").Append(value ?? "").Append("\r\n");
        }

        void W(int code, double value)
        {
            W(code, value.ToString("R", CultureInfo.InvariantCulture));
        }

        void W(int code, int value)
        {
            W(code, value.ToString(CultureInfo.InvariantCulture));
        }

        void Point(int code, Vec2 p)
        {
            W(code, p.X);
            W(code + 10, p.Y);
            W(code + 20, 0.0);
        }

        /// <summary>
        /// Returns the whole drawing as one ASCII string, whereas netDxf's DxfWriter writes to a
        /// stream given to it and can also write binary DXF.
        /// </summary>
        public string Write()
        {
            Prepare();
            W(0, "SECTION"); W(2, "CLASSES"); WriteClasses(); W(0, "ENDSEC");
            W(0, "SECTION"); W(2, "TABLES"); WriteTables(); W(0, "ENDSEC");
            W(0, "SECTION"); W(2, "BLOCKS"); WriteBlocks(); W(0, "ENDSEC");
            W(0, "SECTION"); W(2, "ENTITIES");
            WriteEntities(doc.ModelSpace, blockRecord[doc.ModelSpace.Name]);
            W(0, "ENDSEC");
            W(0, "SECTION"); W(2, "OBJECTS"); WriteObjects(); W(0, "ENDSEC");
            W(0, "EOF");
            string body = sb.ToString();
            sb.Clear();
            WriteHeader();
            return sb.ToString() + body;
        }

        /// <summary>
        /// Builds the dimension blocks, gathers blocks and line types, hands out the handles that
        /// are referred to before they are written, and measures the drawing.
        /// </summary>
        void Prepare()
        {
            foreach (var b in doc.Blocks)
            {
                blocks.Add(b);
            }
            DimensionStyle standard = doc.DimensionStyles.Standard;
            int count = 0;
            for (int i = 0; i < blocks.Count; i++)
            {
                foreach (var e in blocks[i].Entities)
                {
                    Dimension dim = e as Dimension;
                    if (dim == null || dimensionBlocks.ContainsKey(dim))
                    {
                        continue;
                    }
                    Block block = new Block("*D" + (++count));
                    block.Entities.AddRange(dim.Build(new DimVars(dim.StyleOverrides, standard), out Vec2 textPosition));
                    dimensionBlocks[dim] = (block, textPosition);
                    foreach (var o in dim.StyleOverrides.Values)
                    {
                        if (o.Value is Block arrow && !blocks.Exists(b => string.Equals(b.Name, arrow.Name, StringComparison.OrdinalIgnoreCase)))
                        {
                            blocks.Add(arrow);
                        }
                    }
                }
            }
            foreach (var pair in dimensionBlocks)
            {
                blocks.Add(pair.Value.block);
            }

            linetypes.Add(new Linetype("ByBlock", ""));
            linetypes.Add(new Linetype("ByLayer", ""));
            linetypes.Add(Linetype.Continuous);
            foreach (var layer in doc.Layers)
            {
                if (!linetypes.Exists(l => string.Equals(l.Name, layer.Linetype.Name, StringComparison.OrdinalIgnoreCase)))
                {
                    linetypes.Add(layer.Linetype);
                }
            }

            vportTable = Next(); ltypeTable = Next(); layerTable = Next(); styleTable = Next(); viewTable = Next();
            ucsTable = Next(); appidTable = Next(); dimstyleTable = Next(); blockRecordTable = Next();
            rootDictionary = Next(); groupDictionary = Next(); layoutDictionary = Next(); plotStyleDictionary = Next();
            plotStyleNormal = Next(); modelLayout = Next(); paperLayout = Next();
            textStyleHandle = Next(); dimStyleHandle = Next();
            foreach (var b in blocks)
            {
                blockRecord[b.Name] = Next();
            }

            foreach (var e in doc.ModelSpace.Entities)
            {
                Measure(e);
            }
            if (minX > maxX)
            {
                minX = minY = 0;
                maxX = maxY = 10;
            }
        }

        void Include(Vec2 p)
        {
            if (double.IsNaN(p.X) || double.IsNaN(p.Y) || double.IsInfinity(p.X) || double.IsInfinity(p.Y))
            {
                return;
            }
            minX = Math.Min(minX, p.X); minY = Math.Min(minY, p.Y);
            maxX = Math.Max(maxX, p.X); maxY = Math.Max(maxY, p.Y);
        }

        void Measure(EntityObject e)
        {
            switch (e)
            {
                case Line l: Include(l.StartPoint); Include(l.EndPoint); break;
                case LwPolyline p: p.Vertexes.ForEach(v => Include(v.Position)); break;
                case Circle c: Include(c.Center - new Vec2(c.Radius)); Include(c.Center + new Vec2(c.Radius)); break;
                case Arc a: Include(a.Center - new Vec2(a.Radius)); Include(a.Center + new Vec2(a.Radius)); break;
                case Text t: Include(t.Position); break;
                case Wipeout w: w.Vertexes.ForEach(Include); break;
                case Insert i: Include(new Vec2(i.Position.X, i.Position.Y)); break;
                case Hatch h: h.BoundaryPaths.ForEach(path => path.Entities.ForEach(Measure)); break;
                case Leader l: l.Vertexes.ForEach(Include); break;
                case Dimension d: Include(dimensionBlocks[d].textPosition); break;
            }
        }

        void WriteHeader()
        {
            W(0, "SECTION"); W(2, "HEADER");
            // The header values here are fixed (version AC1024, code page, insertion units in
            // meters, metric measurement), whereas netDxf's writer takes the version and header
            // variables from the document's DrawingVariables.
            W(9, "$ACADVER"); W(1, "AC1024");
            W(9, "$DWGCODEPAGE"); W(3, "ANSI_936");
            W(9, "$INSBASE"); Point(10, Vec2.Zero);
            W(9, "$EXTMIN"); Point(10, new Vec2(minX, minY));
            W(9, "$EXTMAX"); Point(10, new Vec2(maxX, maxY));
            W(9, "$LTSCALE"); W(40, 1.0);
            W(9, "$TEXTSTYLE"); W(7, doc.TextStyle.Name);
            W(9, "$CLAYER"); W(8, "0");
            W(9, "$DIMSTYLE"); W(2, doc.DimensionStyles.Standard.Name);
            W(9, "$LUNITS"); W(70, 2);
            W(9, "$INSUNITS"); W(70, (int)Units.DrawingUnits.Meters);
            W(9, "$MEASUREMENT"); W(70, 1);
            W(9, "$LWDISPLAY"); W(290, 1);
            W(9, "$HANDSEED"); W(5, (handle + 1).ToString("X"));
            W(0, "ENDSEC");
        }

        void WriteClasses()
        {
            Class("ACDBDICTIONARYWDFLT", "AcDbDictionaryWithDefault", "ObjectDBX Classes", 0, 1, false);
            Class("ACDBPLACEHOLDER", "AcDbPlaceHolder", "ObjectDBX Classes", 0, 1, false);
            Class("LAYOUT", "AcDbLayout", "ObjectDBX Classes", 0, 2, false);
            if (HasWipeout())
            {
                Class("WIPEOUT", "AcDbWipeout", "WipeOut|AutoCAD Express Tool|expresstools@autodesk.com", 127, 0, true);
            }
        }

        bool HasWipeout()
        {
            foreach (var b in blocks)
            {
                if (b.Entities.Exists(e => e is Wipeout))
                {
                    return true;
                }
            }
            return false;
        }

        void Class(string name, string cpp, string app, int flags, int instances, bool entity)
        {
            W(0, "CLASS"); W(1, name); W(2, cpp); W(3, app); W(90, flags); W(91, instances); W(280, 0); W(281, entity ? 1 : 0);
        }

        void Table(string name, string h, int count)
        {
            W(0, "TABLE"); W(2, name); W(5, h); W(330, "0"); W(100, "AcDbSymbolTable"); W(70, count);
        }

        string Record(string type, string table, string subclass, string name)
        {
            string h = Next();
            W(0, type); W(type == "DIMSTYLE" ? 105 : 5, h); W(330, table);
            W(100, "AcDbSymbolTableRecord"); W(100, subclass); W(2, name); W(70, 0);
            return h;
        }

        void WriteTables()
        {
            // VPORT: the active view shows the whole drawing.
            Table("VPORT", vportTable, 1);
            Record("VPORT", vportTable, "AcDbViewportTableRecord", "*Active");
            W(10, 0.0); W(20, 0.0); W(11, 1.0); W(21, 1.0);
            W(12, (minX + maxX) / 2); W(22, (minY + maxY) / 2);
            W(13, 0.0); W(23, 0.0); W(14, 1.0); W(24, 1.0); W(15, 1.0); W(25, 1.0);
            W(16, 0.0); W(26, 0.0); W(36, 1.0); W(17, 0.0); W(27, 0.0); W(37, 0.0);
            W(40, Math.Max(maxY - minY, (maxX - minX) / 1.5) * 1.1 + 1e-6); W(41, 1.5); W(42, 50.0);
            W(43, 0.0); W(44, 0.0); W(50, 0.0); W(51, 0.0);
            W(71, 0); W(72, 100); W(73, 1); W(74, 3); W(75, 0); W(76, 0); W(77, 0); W(78, 0);
            W(281, 0); W(65, 1); W(110, 0.0); W(120, 0.0); W(130, 0.0); W(111, 1.0); W(121, 0.0); W(131, 0.0);
            W(112, 0.0); W(122, 1.0); W(132, 0.0); W(79, 0); W(146, 0.0);
            W(0, "ENDTAB");

            Table("LTYPE", ltypeTable, linetypes.Count);
            foreach (var lt in linetypes)
            {
                Record("LTYPE", ltypeTable, "AcDbLinetypeTableRecord", lt.Name);
                W(3, lt.Description); W(72, 65); W(73, lt.Segments.Count);
                double total = 0;
                lt.Segments.ForEach(s => total += Math.Abs(s));
                W(40, total);
                foreach (var s in lt.Segments)
                {
                    W(49, s); W(74, 0);
                }
            }
            W(0, "ENDTAB");

            List<Layer> layers = new List<Layer>(doc.Layers);
            Table("LAYER", layerTable, layers.Count);
            foreach (var layer in layers)
            {
                Record("LAYER", layerTable, "AcDbLayerTableRecord", layer.Name);
                W(62, layer.Color.Index); W(6, layer.Linetype.Name); W(370, (int)layer.Lineweight); W(390, plotStyleNormal);
            }
            W(0, "ENDTAB");

            // Only the document's single TextStyle becomes a STYLE record, whereas netDxf writes
            // every text style in the document's TextStyles table.
            Table("STYLE", styleTable, 1);
            W(0, "STYLE"); W(5, textStyleHandle); W(330, styleTable);
            W(100, "AcDbSymbolTableRecord"); W(100, "AcDbTextStyleTableRecord"); W(2, doc.TextStyle.Name); W(70, 0);
            W(40, 0.0); W(41, 1.0); W(50, 0.0); W(71, 0); W(42, 0.2); W(3, doc.TextStyle.FontFile); W(4, "");
            W(0, "ENDTAB");

            // VIEW and UCS tables always go out empty here, while netDxf writes the document's
            // views and UCSs into them.
            Table("VIEW", viewTable, 0);
            W(0, "ENDTAB");
            Table("UCS", ucsTable, 0);
            W(0, "ENDTAB");

            // ACAD is the only APPID registered here, whereas netDxf writes every application
            // registered in the document.
            Table("APPID", appidTable, 1);
            Record("APPID", appidTable, "AcDbRegAppTableRecord", "ACAD");
            W(0, "ENDTAB");

            DimensionStyle style = doc.DimensionStyles.Standard;
            // Only the Standard dimension style is written, and only the variables listed in
            // DimVarCodes; netDxf writes every dimension style with its full set of variables.
            Table("DIMSTYLE", dimstyleTable, 1);
            W(100, "AcDbDimStyleTable"); W(71, 1); W(340, dimStyleHandle);
            W(0, "DIMSTYLE"); W(105, dimStyleHandle); W(330, dimstyleTable);
            W(100, "AcDbSymbolTableRecord"); W(100, "AcDbDimStyleTableRecord"); W(2, style.Name); W(70, 0);
            foreach (var pair in DimVarCodes)
            {
                object value = style.Get(pair.Key);
                if (value == null)
                {
                    continue;
                }
                if (pair.Value.xcode == 1040)
                {
                    W(pair.Value.code, Convert.ToDouble(value));
                }
                else if (pair.Value.xcode == 1070)
                {
                    W(pair.Value.code, ShortOf(value));
                }
            }
            W(277, 2);
            W(340, textStyleHandle);
            W(0, "ENDTAB");

            Table("BLOCK_RECORD", blockRecordTable, blocks.Count);
            foreach (var b in blocks)
            {
                W(0, "BLOCK_RECORD"); W(5, blockRecord[b.Name]); W(330, blockRecordTable);
                W(100, "AcDbSymbolTableRecord"); W(100, "AcDbBlockTableRecord"); W(2, b.Name);
                W(340, b == doc.ModelSpace ? modelLayout : b == doc.PaperSpace ? paperLayout : "0");
                W(70, 0); W(280, 1); W(281, 0);
            }
            W(0, "ENDTAB");
        }

        static int ShortOf(object value)
        {
            if (value is bool b)
            {
                return b ? 1 : 0;
            }
            return Convert.ToInt32(value);
        }

        void WriteBlocks()
        {
            foreach (var b in blocks)
            {
                string owner = blockRecord[b.Name];
                bool paper = b == doc.PaperSpace;
                W(0, "BLOCK"); W(5, Next()); W(330, owner); W(100, "AcDbEntity");
                if (paper)
                {
                    W(67, 1);
                }
                W(8, LayerName(b.Layer)); W(100, "AcDbBlockBegin"); W(2, b.Name);
                W(70, b.Name.StartsWith("*D") ? 1 : 0);
                Point(10, Vec2.Zero);
                W(3, b.Name); W(1, "");
                if (b != doc.ModelSpace && b != doc.PaperSpace)
                {
                    WriteEntities(b, owner);
                }
                W(0, "ENDBLK"); W(5, Next()); W(330, owner); W(100, "AcDbEntity");
                if (paper)
                {
                    W(67, 1);
                }
                W(8, LayerName(b.Layer)); W(100, "AcDbBlockEnd");
            }
        }

        void WriteEntities(Block container, string owner)
        {
            HashSet<EntityObject> present = new HashSet<EntityObject>(container.Entities);
            foreach (var e in container.Entities)
            {
                WriteEntity(e, owner, present);
            }
        }

        static string LayerName(Layer layer)
        {
            return layer == null || string.IsNullOrEmpty(layer.Name) ? "0" : layer.Name;
        }

        string Begin(string type, EntityObject e, string owner)
        {
            string h = Next();
            W(0, type); W(5, h); W(330, owner); W(100, "AcDbEntity"); W(8, LayerName(e.Layer));
            return h;
        }

        void WriteEntity(EntityObject e, string owner, HashSet<EntityObject> present)
        {
            // An entity of any type not matched below writes nothing here, while netDxf's writer
            // outputs every entity kind it supports, such as ellipses, splines and points.
            switch (e)
            {
                case Line line:
                    Begin("LINE", e, owner); W(100, "AcDbLine");
                    Point(10, line.StartPoint); Point(11, line.EndPoint);
                    break;
                case LwPolyline poly:
                    Begin("LWPOLYLINE", e, owner); W(100, "AcDbPolyline");
                    W(90, poly.Vertexes.Count); W(70, poly.IsClosed ? 1 : 0); W(43, 0.0);
                    foreach (var v in poly.Vertexes)
                    {
                        W(10, v.Position.X); W(20, v.Position.Y);
                    }
                    break;
                case Circle circle:
                    Begin("CIRCLE", e, owner); W(100, "AcDbCircle");
                    Point(10, circle.Center); W(40, circle.Radius);
                    break;
                case Arc arc:
                    Begin("ARC", e, owner); W(100, "AcDbCircle");
                    Point(10, arc.Center); W(40, arc.Radius);
                    W(100, "AcDbArc"); W(50, arc.StartAngle); W(51, arc.EndAngle);
                    break;
                case Text text:
                    WriteText(text, owner);
                    break;
                case MText mtext:
                    WriteMText(mtext, owner, null);
                    break;
                case Solid solid:
                    Begin("SOLID", e, owner); W(100, "AcDbTrace");
                    for (int i = 0; i < 4; i++)
                    {
                        Point(10 + i, solid.Points[i]);
                    }
                    break;
                case Wipeout wipeout:
                    WriteWipeout(wipeout, owner);
                    break;
                case Insert insert:
                    Begin("INSERT", e, owner); W(100, "AcDbBlockReference"); W(2, insert.Block.Name);
                    W(10, insert.Position.X); W(20, insert.Position.Y); W(30, insert.Position.Z);
                    W(41, insert.Scale.X); W(42, insert.Scale.Y); W(43, insert.Scale.Z); W(50, insert.Rotation);
                    break;
                case Hatch hatch:
                    WriteHatch(hatch, owner, present);
                    break;
                case Dimension dim:
                    WriteDimension(dim, owner);
                    break;
                case Leader leader:
                    WriteLeader(leader, owner);
                    break;
            }
        }

        void WriteText(Text text, string owner)
        {
            int h = 0, v = 0;
            switch (text.Alignment)
            {
                case TextAlignment.BaselineCenter: h = 1; break;
                case TextAlignment.BaselineRight: h = 2; break;
                case TextAlignment.MiddleLeft: v = 2; break;
                case TextAlignment.MiddleCenter: h = 1; v = 2; break;
                case TextAlignment.MiddleRight: h = 2; v = 2; break;
                case TextAlignment.TopLeft: v = 3; break;
                case TextAlignment.TopCenter: h = 1; v = 3; break;
                case TextAlignment.TopRight: h = 2; v = 3; break;
            }
            Begin("TEXT", text, owner); W(100, "AcDbText");
            Point(10, text.Position); W(40, text.Height); W(1, OneLine(text.Value)); W(50, text.Rotation);
            W(7, doc.TextStyle.Name); W(72, h);
            if (h != 0 || v != 0)
            {
                Point(11, text.Position);
            }
            W(100, "AcDbText"); W(73, v);
        }

        static string OneLine(string s)
        {
            return (s ?? "").Replace("\r", "").Replace("\n", " ");
        }

        string WriteMText(MText text, string owner, string reactor)
        {
            string h = Next();
            W(0, "MTEXT"); W(5, h);
            if (reactor != null)
            {
                W(102, "{ACAD_REACTORS"); W(330, reactor); W(102, "}");
            }
            W(330, owner); W(100, "AcDbEntity"); W(8, LayerName(text.Layer)); W(100, "AcDbMText");
            Point(10, text.Position); W(40, text.Height); W(41, 0.0); W(71, text.AttachmentPoint); W(72, 1);
            string value = (text.Value ?? "").Replace("\r", "").Replace("\n", "\\P");
            while (value.Length > 250)
            {
                W(3, value.Substring(0, 250));
                value = value.Substring(250);
            }
            W(1, value); W(7, doc.TextStyle.Name);
            double a = text.Rotation * MathHelper.DegToRad;
            W(11, Math.Cos(a)); W(21, Math.Sin(a)); W(31, 0.0);
            return h;
        }

        /// <summary>
        /// A wipeout is an image of 1×1 pixel over the polygon's bounding box, clipped by the
        /// polygon in pixel coordinates (-0.5..0.5, y down).
        /// </summary>
        void WriteWipeout(Wipeout wipeout, string owner)
        {
            double x0 = double.MaxValue, y0 = double.MaxValue, x1 = double.MinValue, y1 = double.MinValue;
            foreach (var p in wipeout.Vertexes)
            {
                x0 = Math.Min(x0, p.X); y0 = Math.Min(y0, p.Y); x1 = Math.Max(x1, p.X); y1 = Math.Max(y1, p.Y);
            }
            double w = Math.Max(x1 - x0, 1e-9), h = Math.Max(y1 - y0, 1e-9);
            Begin("WIPEOUT", wipeout, owner); W(100, "AcDbWipeout"); W(90, 0);
            Point(10, new Vec2(x0, y0));
            W(11, w); W(21, 0.0); W(31, 0.0);
            W(12, 0.0); W(22, h); W(32, 0.0);
            W(13, 1.0); W(23, 1.0);
            W(340, "0"); W(70, 7); W(280, 1); W(281, 50); W(282, 50); W(283, 0); W(360, "0");
            W(71, 2);
            List<Vec2> loop = new List<Vec2>(wipeout.Vertexes);
            if (loop.Count > 0)
            {
                loop.Add(loop[0]);
            }
            W(91, loop.Count);
            foreach (var p in loop)
            {
                W(14, (p.X - x0) / w - 0.5); W(24, 0.5 - (p.Y - y0) / h);
            }
        }

        void WriteHatch(Hatch hatch, string owner, HashSet<EntityObject> present)
        {
            // An associative hatch shows its boundary: those entities not drawn already go in beside it.
            if (hatch.Associative)
            {
                foreach (var path in hatch.BoundaryPaths)
                {
                    foreach (var edge in path.Entities)
                    {
                        if (!present.Contains(edge))
                        {
                            WriteEntity(edge, owner, present);
                        }
                    }
                }
            }
            HatchPattern pattern = hatch.Pattern;
            Begin("HATCH", hatch, owner); W(100, "AcDbHatch");
            Point(10, Vec2.Zero); W(210, 0.0); W(220, 0.0); W(230, 1.0);
            W(2, pattern.Name); W(70, 0); W(71, 0); W(91, hatch.BoundaryPaths.Count);
            for (int i = 0; i < hatch.BoundaryPaths.Count; i++)
            {
                WriteBoundaryPath(hatch.BoundaryPaths[i].Entities, i == 0 ? 1 : 0);
            }
            W(75, 0); W(76, (int)pattern.Type); W(52, pattern.Angle); W(41, pattern.Scale); W(77, 0);
            W(78, pattern.LineDefinitions.Count);
            double patternAngle = pattern.Angle * MathHelper.DegToRad;
            foreach (var line in pattern.LineDefinitions)
            {
                double angle = line.Angle + pattern.Angle;
                Vec2 origin = Vec2.Rotate(line.Origin * pattern.Scale, patternAngle);
                Vec2 delta = Vec2.Rotate(line.Delta * pattern.Scale, angle * MathHelper.DegToRad);
                W(53, angle); W(43, origin.X); W(44, origin.Y); W(45, delta.X); W(46, delta.Y);
                W(79, line.DashPattern.Count);
                foreach (var dash in line.DashPattern)
                {
                    W(49, dash * pattern.Scale);
                }
            }
            W(98, 0);
        }

        /// <summary>
        /// One closed polyline is written as a polyline path; anything else as line/arc edges.
        /// </summary>
        void WriteBoundaryPath(List<EntityObject> entities, int external)
        {
            if (entities.Count == 1 && entities[0] is LwPolyline single)
            {
                W(92, 2 | external); W(72, 0); W(73, 1); W(93, single.Vertexes.Count);
                foreach (var v in single.Vertexes)
                {
                    W(10, v.Position.X); W(20, v.Position.Y);
                }
                W(97, 0);
                return;
            }
            List<Action> edges = new List<Action>();
            foreach (var e in entities)
            {
                switch (e)
                {
                    case Line l:
                        edges.Add(() => { W(72, 1); W(10, l.StartPoint.X); W(20, l.StartPoint.Y); W(11, l.EndPoint.X); W(21, l.EndPoint.Y); });
                        break;
                    case LwPolyline p:
                        int n = p.Vertexes.Count;
                        for (int i = 0; i < (p.IsClosed ? n : n - 1); i++)
                        {
                            Vec2 a = p.Vertexes[i].Position, b = p.Vertexes[(i + 1) % n].Position;
                            edges.Add(() => { W(72, 1); W(10, a.X); W(20, a.Y); W(11, b.X); W(21, b.Y); });
                        }
                        break;
                    case Circle c:
                        edges.Add(() => { W(72, 2); W(10, c.Center.X); W(20, c.Center.Y); W(40, c.Radius); W(50, 0.0); W(51, 360.0); W(73, 1); });
                        break;
                    case Arc a:
                        edges.Add(() => { W(72, 2); W(10, a.Center.X); W(20, a.Center.Y); W(40, a.Radius); W(50, a.StartAngle); W(51, a.EndAngle); W(73, 1); });
                        break;
                }
            }
            W(92, external); W(93, edges.Count);
            edges.ForEach(write => write());
            W(97, 0);
        }

        void WriteDimension(Dimension dim, string owner)
        {
            var (block, textPosition) = dimensionBlocks[dim];
            DimVars v = new DimVars(dim.StyleOverrides, doc.DimensionStyles.Standard);
            Begin("DIMENSION", dim, owner); W(100, "AcDbDimension"); W(2, block.Name);
            switch (dim)
            {
                case LinearDimension l: Point(10, l.OnDimensionLine(l.SecondReferencePoint)); break;
                case RadialDimension r: Point(10, r.Center); break;
                case DiametricDimension d: Point(10, d.FarPoint); break;
                case Angular2LineDimension a: Point(10, a.EndSecondLine); break;
            }
            Point(11, textPosition);
            int type = dim is Angular2LineDimension ? 2 : dim is DiametricDimension ? 3 : dim is RadialDimension ? 4 : 0;
            W(70, type | 32); W(71, v.TextAbove ? 8 : 5); W(42, dim.Measurement);
            if (!string.IsNullOrEmpty(dim.UserText))
            {
                W(1, OneLine(dim.UserText));
            }
            W(3, doc.DimensionStyles.Standard.Name);
            switch (dim)
            {
                case LinearDimension l:
                    W(100, "AcDbAlignedDimension"); Point(13, l.FirstReferencePoint); Point(14, l.SecondReferencePoint);
                    W(50, l.Rotation); W(100, "AcDbRotatedDimension");
                    break;
                case RadialDimension r:
                    W(100, "AcDbRadialDimension"); Point(15, r.ChordPoint); W(40, 0.0);
                    break;
                case DiametricDimension d:
                    W(100, "AcDbDiametricDimension"); Point(15, d.ChordPoint); W(40, 0.0);
                    break;
                case Angular2LineDimension a:
                    W(100, "AcDb2LineAngularDimension");
                    Point(13, a.StartFirstLine); Point(14, a.EndFirstLine); Point(15, a.StartSecondLine); Point(16, a.ArcPoint);
                    break;
            }
            WriteOverrides(dim.StyleOverrides);
        }

        /// <summary>
        /// Style overrides as ACAD DSTYLE extended data (DIMSAH on when an arrow is set apart).
        /// </summary>
        void WriteOverrides(Collections.DimensionStyleOverrideDictionary overrides)
        {
            List<DimensionStyleOverride> list = new List<DimensionStyleOverride>(overrides.Values);
            if (list.Count == 0)
            {
                return;
            }
            W(1001, "ACAD"); W(1000, "DSTYLE"); W(1002, "{");
            bool separateArrows = false;
            foreach (var o in list)
            {
                var (code, xcode) = DimVarCodes[o.Type];
                W(1070, code);
                if (xcode == 1005)
                {
                    separateArrows = true;
                    W(1005, o.Value is Block b && blockRecord.TryGetValue(b.Name, out var h) ? h : "0");
                }
                else if (xcode == 1040)
                {
                    W(1040, Convert.ToDouble(o.Value));
                }
                else
                {
                    W(1070, ShortOf(o.Value));
                }
            }
            if (separateArrows)
            {
                W(1070, 173); W(1070, 1);
            }
            W(1002, "}");
        }

        void WriteLeader(Leader leader, string owner)
        {
            DimVars v = new DimVars(leader.StyleOverrides, doc.DimensionStyles.Standard);
            MText text = leader.PlacedText(v);
            string h = Begin("LEADER", leader, owner); W(100, "AcDbLeader");
            W(3, doc.DimensionStyles.Standard.Name);
            W(71, leader.ShowArrowhead ? 1 : 0); W(72, 0); W(73, text != null ? 0 : 3);
            int count = leader.Vertexes.Count;
            bool right = count < 2 || leader.Vertexes[count - 1].X >= leader.Vertexes[count - 2].X;
            W(74, right ? 1 : 0); W(75, leader.HasHookline ? 1 : 0);
            W(40, text != null ? text.Height : 0.0); W(41, 0.0);
            W(76, count);
            foreach (var p in leader.Vertexes)
            {
                Point(10, p);
            }
            string annotation = text != null ? (handle + 1).ToString("X") : null;
            if (annotation != null)
            {
                W(340, annotation);
            }
            W(210, 0.0); W(220, 0.0); W(230, 1.0);
            W(211, 1.0); W(221, 0.0); W(231, 0.0);
            WriteOverrides(leader.StyleOverrides);
            if (text != null)
            {
                WriteMText(text, owner, h);
            }
        }

        void WriteObjects()
        {
            W(0, "DICTIONARY"); W(5, rootDictionary); W(330, "0"); W(100, "AcDbDictionary"); W(281, 1);
            W(3, "ACAD_GROUP"); W(350, groupDictionary);
            W(3, "ACAD_LAYOUT"); W(350, layoutDictionary);
            W(3, "ACAD_PLOTSTYLENAME"); W(350, plotStyleDictionary);
            W(0, "DICTIONARY"); W(5, groupDictionary); W(330, rootDictionary); W(100, "AcDbDictionary"); W(281, 1);
            W(0, "DICTIONARY"); W(5, layoutDictionary); W(330, rootDictionary); W(100, "AcDbDictionary"); W(281, 1);
            W(3, "Layout1"); W(350, paperLayout);
            W(3, "Model"); W(350, modelLayout);
            W(0, "ACDBDICTIONARYWDFLT"); W(5, plotStyleDictionary); W(330, rootDictionary); W(100, "AcDbDictionary"); W(281, 1);
            W(3, "Normal"); W(350, plotStyleNormal); W(100, "AcDbDictionaryWithDefault"); W(340, plotStyleNormal);
            W(0, "ACDBPLACEHOLDER"); W(5, plotStyleNormal); W(330, plotStyleDictionary);
            // Only the Model and Layout1 layouts are written here, whereas netDxf writes each
            // layout in the document's Layouts collection.
            WriteLayout(modelLayout, "Model", 0, doc.ModelSpace);
            WriteLayout(paperLayout, "Layout1", 1, doc.PaperSpace);
        }

        void WriteLayout(string h, string name, int tab, Block block)
        {
            W(0, "LAYOUT"); W(5, h); W(330, layoutDictionary);
            W(100, "AcDbPlotSettings"); W(1, ""); W(2, "none_device"); W(4, ""); W(6, "");
            for (int code = 40; code <= 49; code++)
            {
                W(code, 0.0);
            }
            W(140, 0.0); W(141, 0.0); W(142, 1.0); W(143, 1.0);
            W(70, tab == 0 ? 1712 : 688); W(72, 1); W(73, 0); W(74, 5); W(7, ""); W(75, 16); W(76, 0); W(77, 2); W(78, 300);
            W(147, 1.0); W(148, 0.0); W(149, 0.0);
            W(100, "AcDbLayout"); W(1, name); W(70, 1); W(71, tab);
            W(10, 0.0); W(20, 0.0); W(11, 420.0); W(21, 297.0);
            Point(12, Vec2.Zero);
            W(14, minX); W(24, minY); W(34, 0.0);
            W(15, maxX); W(25, maxY); W(35, 0.0);
            W(146, 0.0);
            Point(13, Vec2.Zero);
            W(16, 1.0); W(26, 0.0); W(36, 0.0);
            W(17, 0.0); W(27, 1.0); W(37, 0.0);
            W(76, 0);
            W(330, blockRecord[block.Name]);
        }
    }
}
