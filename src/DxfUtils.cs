/*
 * Reads hatch patterns and symbol blocks from Unity Resources text assets and turns them into new
 * netDxf objects. LoadHatchPattern keeps each .pat file's raw text in a static cache keyed by file
 * name. On every call it scans that text line by line for the named pattern and builds its line
 * definitions. LoadBlock parses a JSON text with LitJson and adds one netDxf entity per element.
 * Number and Point convert JSON numbers of any stored kind to doubles and Vec2 for it. A missing
 * asset, an unknown pattern name or an unknown entity type throws rather than returning null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using LitJson;
using netDxf;
using netDxf.Blocks;
using netDxf.Entities;
using UnityEngine;
using Bim.Model;

namespace Bim
{
    /// <summary>
    /// Loads the drawing resources the DXF models share: hatch patterns from the .pat texts under
    /// Resources/Cad/Hatch and symbol blocks from the JSON texts under Resources/Cad/Block.
    /// </summary>
    public static class DxfUtils
    {
        /// <summary>
        /// Raw .pat text keyed by the file argument, filled on first use and never cleared; only
        /// text is cached, so every call still builds a fresh HatchPattern that callers may change.
        /// </summary>
        static readonly Dictionary<string, string> patFiles = new Dictionary<string, string>();

        /// <summary>
        /// A new pattern (callers set its angle and scale) read from "Cad/Hatch/file": the
        /// "*NAME, description" line, then "angle, x, y, dx, dy [, dashes...]" lines.
        /// </summary>
        public static HatchPattern LoadHatchPattern(string file, string name)
        {
            string text;
            if (!patFiles.TryGetValue(file, out text))
            {
                TextAsset asset = Resources.Load<TextAsset>("Cad/Hatch/" + file);
                if (asset == null)
                {
                    throw new FileNotFoundException("Hatch pattern file not found in Resources.", "Cad/Hatch/" + file);
                }
                text = asset.text;
                patFiles[file] = text;
            }

            HatchPattern pattern = null;
            // Splitting on '\n' leaves '\r' at the end of lines from CRLF files; the Trim on the
            // next line removes it, and TrimStart drops a byte-order mark the asset text may begin
            // with.
            foreach (string raw in text.Split('\n'))
            {
                string line = raw.Trim().TrimStart('\uFEFF');
                // Everything after ';' is a comment, so a line that holds only a comment becomes
                // empty and is skipped.
                int comment = line.IndexOf(';');
                if (comment >= 0)
                {
                    line = line.Substring(0, comment).Trim();
                }
                if (line.Length == 0)
                {
                    continue;
                }
                if (line.StartsWith("*"))
                {
                    // Once the wanted pattern has been found, the next header line ends it, so
                    // lines of later patterns are never read.
                    if (pattern != null)
                    {
                        break;
                    }
                    int comma = line.IndexOf(',');
                    // The id is the text between '*' and the first comma, e.g. "*NAME, text" gives
                    // "NAME"; the match is case-insensitive, but the pattern keeps the file's
                    // spelling.
                    string id = (comma < 0 ? line.Substring(1) : line.Substring(1, comma - 1)).Trim();
                    if (string.Equals(id, name, StringComparison.OrdinalIgnoreCase))
                    {
                        pattern = new HatchPattern(id, comma < 0 ? "" : line.Substring(comma + 1).Trim());
                    }
                }
                else if (pattern != null)
                {
                    // Each comma field must parse as an invariant-culture number or double.Parse
                    // throws, and a line needs at least five fields for v[3] and v[4].
                    double[] v = Array.ConvertAll(line.Split(','), s => double.Parse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture));
                    HatchPatternLineDefinition definition = new HatchPatternLineDefinition
                    {
                        Angle = v[0],
                        Origin = new Vec2(v[1], v[2]),
                        Delta = new Vec2(v[3], v[4])
                    };
                    // Fields after the fifth are the dash lengths in file order; a line with
                    // exactly five fields adds none.
                    for (int i = 5; i < v.Length; i++)
                    {
                        definition.DashPattern.Add(v[i]);
                    }
                    pattern.LineDefinitions.Add(definition);
                }
            }
            // Reached when no header matched name, including for an empty file.
            if (pattern == null)
            {
                throw new ArgumentException(string.Format("Hatch pattern {0} not found in {1}.", name, file), "name");
            }
            return pattern;
        }

        /// <summary>
        /// A new block named name from "Cad/Block/name": {"w", "h", "entities": [...]}, each entity
        /// a line or polyline ("points", "closed"), circle or arc ("center", "radius", "start",
        /// "end" in degrees) or text ("position", "height", "text", "align", "rotation"), all on
        /// layer "0" so they take the insert's layer.
        /// </summary>
        public static DxfModel.BlockPrefab LoadBlock(string name)
        {
            TextAsset asset = Resources.Load<TextAsset>("Cad/Block/" + name);
            if (asset == null)
            {
                throw new FileNotFoundException("Block not found in Resources.", "Cad/Block/" + name);
            }
            // The top-level object must hold an "entities" array; "w" and "h" are not read here
            // but stay in the returned json.
            JsonData json = JsonMapper.ToObject(asset.text);
            Block block = new Block(name);
            JsonData entities = json["entities"];
            for (int i = 0; i < entities.Count; i++)
            {
                JsonData e = entities[i];
                // Type names are matched exactly and case-sensitively; any other value throws, so
                // one bad entity aborts the whole block.
                switch (e["type"].ToString())
                {
                    case "line":
                        // Only the first two points are used; further points are ignored.
                        block.Entities.Add(new netDxf.Entities.Line(Point(e["points"][0]), Point(e["points"][1])));
                        break;
                    case "polyline":
                        List<Vec2> points = new List<Vec2>();
                        for (int j = 0; j < e["points"].Count; j++)
                        {
                            points.Add(Point(e["points"][j]));
                        }
                        // "closed" is optional and defaults to open; when present it must be a
                        // JSON boolean for the cast.
                        block.Entities.Add(new LwPolyline(points, e.ContainsKey("closed") && (bool)e["closed"]));
                        break;
                    case "circle":
                        block.Entities.Add(new Circle(Point(e["center"]), Number(e["radius"])));
                        break;
                    case "arc":
                        block.Entities.Add(new Arc(Point(e["center"]), Number(e["radius"]), Number(e["start"]), Number(e["end"])));
                        break;
                    case "text":
                        block.Entities.Add(new Text(e["text"].ToString(), Point(e["position"]), Number(e["height"]))
                        {
                            Alignment = e.ContainsKey("align") ? (TextAlignment)Enum.Parse(typeof(TextAlignment), e["align"].ToString()) : TextAlignment.BaselineLeft,
                            Rotation = e.ContainsKey("rotation") ? Number(e["rotation"]) : 0
                        });
                        break;
                    default:
                        throw new InvalidDataException("Unknown entity type in block " + name + ": " + e["type"]);
                }
            }
            return new DxfModel.BlockPrefab { name = name, block = block, json = json };
        }

        /// <summary>
        /// LitJson stores a number as int, long or double depending on how it was written, and
        /// casting to another kind throws, so the cast follows the stored kind, e.g. 5 is read as
        /// int and widened to 5.0.
        /// </summary>
        static double Number(JsonData d)
        {
            return d.IsDouble ? (double)d : d.IsLong ? (long)d : (int)d;
        }

        /// <summary>
        /// A point is an array [x, y]; any further elements are ignored.
        /// </summary>
        static Vec2 Point(JsonData d)
        {
            return new Vec2(Number(d[0]), Number(d[1]));
        }
    }
}
