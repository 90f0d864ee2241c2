/*
 * Builds a DXF catalogue of hatch patterns when the scene starts. Start first turns the
 * inspector's scale lists into lookup maps. It then parses each listed PAT file with
 * LoadHatchPattern, which appends one Info per pattern and applies the scale overrides from the
 * maps. Finally it lays out each pattern as a hatched square with five caption lines in a grid,
 * saves the document and optionally opens it. The maps must be filled before any file is loaded,
 * because the overrides are applied during loading.
 */
using netDxf;
using netDxf.Entities;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public class DxfPattern : MonoBehaviour
{
    /// <summary>
    /// One parsed pattern. id is a running number across all loaded files, name is the text after
    /// the asterisk, and scale holds the final value after overrides.
    /// </summary>
    public class Info
    {
        public int id;
        public string file;
        public string name;                // the pattern name
        public string description;         // a short description or comment about the pattern
        public float scale;
        public HatchPattern pattern;
    }

    public string outputName;

    /// <summary>
    /// fileScale is read by the same index as fileList, so it needs at least as many entries; the
    /// same holds for each Name/Value list pair below.
    /// </summary>
    public List<string> fileList = new List<string>();
    public List<float> fileScale = new List<float>();

    public List<string> patternScaleName = new List<string>();
    public List<float> patternScaleValue = new List<float>();
    /// <summary>
    /// Keys have the form "file|patternName", matching the key built in LoadHatchPattern.
    /// </summary>
    Dictionary<string, float> patternScaleMap = new Dictionary<string, float>();

    public List<string> indexScaleName = new List<string>();
    public List<float> indexScaleValue = new List<float>();
    Dictionary<int, float> indexScaleMap = new Dictionary<int, float>();

    /// <summary>
    /// Next id to hand out; it keeps counting across files, so ids are unique within one run.
    /// </summary>
    int patternID;

    public bool open = false;
    List<Info> patterns = new List<Info>();

    DxfDocument doc = new DxfDocument();

    // Use this for initialization
    void Start()
    {

        for (int i = 0; i < this.patternScaleName.Count; i++)
        {
            this.patternScaleMap[this.patternScaleName[i]] = this.patternScaleValue[i];
        }

        for (int i = 0; i < this.indexScaleName.Count; i++)
        {
            var key = this.indexScaleName[i];
            var value = this.indexScaleValue[i];

            // Each key lists ids or inclusive ranges separated by '|': "3|5-7" gives ids 3, 5, 6
            // and 7 the value. Later entries overwrite earlier ones, and any part that is not an
            // integer makes int.Parse throw.
            string[] sp = key.Split('|');
            foreach (var item in sp)
            {
                string[] sk = item.Split('-');
                if (sk.Length == 1)
                {
                    this.indexScaleMap[int.Parse(sk[0])] = value;
                }
                else if (sk.Length == 2)
                {
                    int from = int.Parse(sk[0]);
                    int to = int.Parse(sk[1]);

                    for (int j = from; j <= to; j++)
                    {
                        this.indexScaleMap[j] = value;
                    }
                }
            }
        }

        for (int i = 0; i < this.fileList.Count; i++)
        {
            this.LoadHatchPattern(this.fileList[i], this.fileScale[i]);
        }

        // Layout units: w is the square's side, secondary is the caption height, number is the
        // squares per row, third is the gap between columns, fourth is extra space below the
        // captions, and dis is the gap between caption lines.
        float w = 5;
        float secondary = 0.5f;
        int number = 10;
        float third = 4;
        float fourth = 2;
        float dis = 0.1f;

        netDxf.Vec2 start = new Vec2(0, 0);
        int column = 0, row = 0;
        // The column pitch is 5+4 = 9, and the row pitch is 5 + 0.5 + 2.5 + 2 = 10, which fits the
        // square plus five captions.
        float xx = w + third;
        float yy = w + dis * 5 + secondary * 5 + fourth;

        foreach (var item in this.patterns)
        {
            netDxf.Vec2 location = new Vec2(start.X + xx * column, start.Y - yy * row);

            netDxf.Entities.LwPolyline p = new netDxf.Entities.LwPolyline(new List<Vec2>()
            {
                new Vec2(location.X,location.Y-0),
                new Vec2(location.X+w,location.Y-0),
                new Vec2(location.X+w,location.Y-w),
                new Vec2(location.X+0,location.Y-w),
            }, true);

            // The scale is copied onto the pattern just before the hatch is made, so the hatch
            // uses the value after all overrides.
            item.pattern.Scale = item.scale;
            List<HatchBoundaryPath> boundaryPaths = new List<HatchBoundaryPath>();
            boundaryPaths.Add(new HatchBoundaryPath(new List<EntityObject>() { p }));

            Hatch hatch = new Hatch(item.pattern, boundaryPaths, true);
            doc.AddEntity(hatch);

            // The first caption sits 5.6 below the square's top and each further one 0.6 lower, so
            // the fifth lands at 8.0, inside the 10-unit row pitch.
            location.Y -= w + dis + 0.5;
            netDxf.Entities.Text text = new netDxf.Entities.Text(item.file, location, secondary);
            doc.AddEntity(text);
            location.Y -= secondary + dis;
            netDxf.Entities.Text t0 = new netDxf.Entities.Text(item.name, location, secondary);
            doc.AddEntity(t0);
            location.Y -= secondary + dis;
            netDxf.Entities.Text t2 = new netDxf.Entities.Text(item.pattern.Description, location, secondary);
            doc.AddEntity(t2);
            location.Y -= secondary + dis;
            netDxf.Entities.Text t3 = new netDxf.Entities.Text(item.scale.ToString(), location, secondary);
            doc.AddEntity(t3);
            location.Y -= secondary + dis;
            netDxf.Entities.Text t1 = new netDxf.Entities.Text(item.id.ToString(), location, secondary);
            doc.AddEntity(t1);


            //去下一行
            column++;
            if (column >= number)
            {
                column = 0;
                row++;
            }
        }

        // The file is written under Application.dataPath as outputName plus ".dxf", and OpenURL
        // hands the same path to the system.
        doc.Save(Application.dataPath + "/" + outputName + ".dxf");
        if (open)
        {
            Application.OpenURL(Application.dataPath + "/" + outputName + ".dxf");
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Parses a PAT text asset found at Resources/Cad/Hatch/file. The asset must exist, because
    /// text.bytes is read without a check. Each pattern found becomes an Info with the given scale
    /// unless an override applies.
    /// </summary>
    public void LoadHatchPattern(string file,
        float scale)
    {
        string str = String.Format("Cad/Hatch/{0}", file);
        var text = Resources.Load<TextAsset>(str);

        using (MemoryStream stream = new MemoryStream(text.bytes))
        {
            // The last argument lets a byte-order mark take precedence over the UTF-8 default.
            using (StreamReader reader = new StreamReader(stream, Encoding.UTF8, true))
            {
                // pattern line validation
                bool lineOk = true;
                // lineOk turns false when the inner loop has already read the next pattern's
                // header into readLine. The outer loop then reuses that line instead of reading
                // past it, so back-to-back patterns are kept.
                string readLine = null;
                while (!reader.EndOfStream)
                {
                    // do not read a new line if the line definition is not complete
                    if (lineOk)
                    {
                        readLine = reader.ReadLine();
                    }
                    else
                    {
                        lineOk = true;
                    }
                    if (readLine == null) throw new FileLoadException("Unknown error reading pat file.", file);
                    // Lines that do not start with an asterisk, such as ';' comments and blank
                    // lines, fall through the check below and are skipped.
                    readLine = readLine.Trim();

                    // the pattern definition starts with an asterisk followed by the pattern name
                    // when saving the DXF file this will be the name of the hatch pattern
                    if (readLine.StartsWith("*")) // start defining a pattern
                    {
                        // separate the pattern ID and the pattern description if any
                        string id;
                        string description;
                        int commaIndex = readLine.IndexOf(',');
                        if (commaIndex != -1)
                        {
                            // "*BRICK,Brick pattern" gives id "BRICK" and description "Brick
                            // pattern"; without a comma, the whole rest of the line is the id and
                            // a fixed default description is used.
                            id = readLine.Substring(1, commaIndex - 1);
                            description = readLine.Substring(commaIndex + 1, readLine.Length - commaIndex - 1);
                            description = description.Trim();
                        }
                        else
                        {
                            id = readLine.Substring(1, readLine.Length - 1);
                            description = "无";
                        }

                        // read next line to start adding line definitions
                        readLine = reader.ReadLine();
                        // A header on the last line leaves nothing to read, so ReadLine returns
                        // null and loading fails here.
                        if (readLine == null) throw new FileLoadException("Unknown error reading PAT file.", file);
                        readLine = readLine.Trim();

                        // Angle, BasePoint, Offset, DashLengthItem, DashLengthItem ..., 
                        // Angle - Line angle
                        // BasePoint - X,Y value of Base Point
                        // Offset - X,Y offset values for dashed lines
                        // DashLengthItem - Series of values for solid & blank lengths (repeated as needed)

                        // create the hatch pattern
                        HatchPattern pattern = new HatchPattern(id, description);
                        // read the line definitions
                        while (!string.IsNullOrEmpty(readLine) && !readLine.StartsWith("*") && !readLine.StartsWith(";"))
                        {
                            // get the line definition parameters
                            string[] parameters = readLine.Split(',');
                            // the line definition lines must contain at least 5 values
                            if (parameters.Length < 5) throw new FileLoadException("The hatch pattern definition lines must contain at least 5 values.", file);

                            // the line angle
                            double angle = double.Parse(parameters[0], NumberStyles.Float, CultureInfo.InvariantCulture);
                            // X,Y BasePoint of the pattern definition
                            Vec2 origin = new Vec2(
                                double.Parse(parameters[1], NumberStyles.Float, CultureInfo.InvariantCulture),
                                double.Parse(parameters[2], NumberStyles.Float, CultureInfo.InvariantCulture));
                            // X,Y offset values for the dashed lines
                            Vec2 delta = new Vec2(
                                double.Parse(parameters[3], NumberStyles.Float, CultureInfo.InvariantCulture),
                                double.Parse(parameters[4], NumberStyles.Float, CultureInfo.InvariantCulture));

                            // The values are parsed with the invariant culture, so '.' is the
                            // decimal separator whatever the locale. "45, 0,0, 0,0.125" gives
                            // angle 45, origin (0,0), delta (0,0.125) and an empty DashPattern.
                            HatchPatternLineDefinition linedef = new HatchPatternLineDefinition
                            {
                                Angle = angle,
                                Origin = origin,
                                Delta = delta
                            };
                            // read the dash pattern
                            for (int i = 5; i < parameters.Length; i++)
                            {
                                linedef.DashPattern.Add(double.Parse(parameters[i], NumberStyles.Float, CultureInfo.InvariantCulture));
                            }
                            pattern.LineDefinitions.Add(linedef);
                            // A pattern gets the UserDefined type only once it has at least one
                            // line definition.
                            pattern.Type = HatchType.UserDefined;

                            // At end of file, readLine keeps the last definition line, which does
                            // not start with '*', so lineOk ends true and the outer loop stops.
                            if (reader.EndOfStream) break;

                            readLine = reader.ReadLine();
                            if (readLine == null) throw new FileLoadException("Unknown error reading PAT file.", file);
                            readLine = readLine.Trim();
                        }

                        Info info = new Info();
                        info.id = patternID++;
                        info.file = file;
                        info.name = id;

                        info.description = description;
                        info.pattern = pattern;
                        info.scale = scale;

                        // Override order: the file's scale first, then a matching "file|name"
                        // entry, then an id entry, so the id entry wins when both exist.
                        string key = file + "|" + id;
                        if (this.patternScaleMap.ContainsKey(key))
                        {
                            info.scale = this.patternScaleMap[key];
                        }
                        if (this.indexScaleMap.ContainsKey(info.id))
                        {
                            info.scale = this.indexScaleMap[info.id];
                        }

                        this.patterns.Add(info);

                        // A header line read by the loop above must be handled as the next pattern
                        // rather than thrown away.
                        if (readLine.StartsWith("*")) lineOk = false;
                        else lineOk = true;
                    }
                }
            }
        }
    }
}
