using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Bim.Tests
{
    /// <summary>
    /// CAD sheets written as DXF files: the drawing models through the GameManager scene, and the
    /// hatch-pattern sheet of the DxfPattern scene. Each file is read back by a second parse of its
    /// code/value pairs.
    /// </summary>
    public class DxfTests
    {
        [Theory]
        [InlineData("JiJingModel", "主视图|A-A|俯视图|合并")]
        [InlineData("JuXingXuShuiChiModel", "俯视图|主视图")]
        [InlineData("JianChaJingYuZhiModel", "主视图")]
        [InlineData("JieShuiLangDaoModel", "取水口平面结构图|1-1剖面图|2-2剖面图|3-3剖面图|4-4剖面图|盖板滤孔大样")]
        [InlineData("QuanShiTongJiaoModel", "平面图|A-A剖面图|B-B剖面图")]
        [InlineData("ZhenDun2Model", "俯视图|I-I|Ⅱ-Ⅱ")]
        public void GameManagerSceneWritesEachSheetOfTheModelAsADxfThatReadsBack(string type, string views)
        {
            // The capture covers the start and the wait, so an "[exception]" logged while any
            // sheet is written fails the check below.
            string log = TestHost.Capture(() =>
            {
                TestHost.StartGame(type);
                Assert.True(TestHost.RunUntil(() => Directory.Exists(Dir()), 300));
            });
            Assert.DoesNotContain("[exception]", log);

            foreach (string view in views.Split('|'))
            {
                // The file name is the instance name Unity gives an instantiated prefab, with its
                // "(Clone)" suffix, then the view name.
                string file = Path.Combine(Dir(), type + "(Clone)-" + view + ".dxf");
                Assert.Contains("DXF saved: " + file, log);
                Dxf dxf = Dxf.Read(file);
                // All six sections must appear once each and in this order; the reader lists them
                // in file order.
                Assert.Equal(new[] { "HEADER", "CLASSES", "TABLES", "BLOCKS", "ENTITIES", "OBJECTS" }, dxf.Sections);
                Assert.NotEmpty(dxf.Entities.Where(e => e.Type == "LWPOLYLINE" || e.Type == "LINE"));

                // The annotation layer is yellow (SetDxfConfig), and every entity's layer is in the table once.
                Assert.Equal("2", dxf.Layers.Single(l => l.Value(2) == "标注").Value(62));
                // An entity with no layer code gives null, which no layer name matches, so it
                // fails here too.
                Assert.Empty(dxf.Entities.Select(e => e.Value(8)).Distinct().Except(dxf.Layers.Select(l => l.Value(2))));

                // Inserted blocks and hatch patterns are in the file.
                foreach (Dxf.Group insert in dxf.Entities.Where(e => e.Type == "INSERT"))
                {
                    // The indexer throws when no BLOCK record carries the inserted name, so a
                    // missing block fails as well as an empty one.
                    Assert.NotEmpty(dxf.Blocks[insert.Value(2)]);
                }
                Assert.All(dxf.Entities.Where(e => e.Type == "HATCH"), h => Assert.False(string.IsNullOrEmpty(h.Value(2))));

                // Every dimension shows its own text, or its measurement as its overrides format it.
                List<Dxf.Group> dimensions = dxf.Entities.Where(e => e.Type == "DIMENSION").ToList();
                Assert.NotEmpty(dimensions);
                foreach (Dxf.Group dim in dimensions)
                {
                    // Code 2 of a dimension names its own block; the shown text is every MTEXT
                    // value of that block joined in block order.
                    string text = string.Join("", dxf.Blocks[dim.Value(2)].Where(e => e.Type == "MTEXT").Select(e => e.Value(1)));
                    // With no text of its own the dimension shows the measurement alone; otherwise
                    // each "<>" takes it, so "L=<>" with "1.50" reads "L=1.50".
                    Assert.Equal(dim.Value(1)?.Replace("<>", dxf.MeasuredText(dim)) ?? dxf.MeasuredText(dim), text);
                }
            }
        }

        [Fact]
        public void SpaceRegeneratesTheSheetsFromEmptyDocumentsRatherThanAddingToTheLastOnes()
        {
            TestHost.StartGame("JiJingModel");
            string file = Path.Combine(Dir(), "JiJingModel(Clone)-主视图.dxf");
            Assert.True(TestHost.RunUntil(() => File.Exists(file), 300));
            List<string> first = Dxf.Read(file).Entities.Select(e => e.Type).ToList();

            // Deleting the file first means the wait below only ends on a new write.
            File.Delete(file);
            Engine.PressKey(KeyCode.Space);
            Engine.RunFrame();
            Engine.ReleaseKey(KeyCode.Space);
            Assert.True(TestHost.RunUntil(() => File.Exists(file), 300));
            // A document added to rather than emptied would list the first run's entities again,
            // and the list would grow.
            Assert.Equal(first, Dxf.Read(file).Entities.Select(e => e.Type).ToList());
        }

        [Fact]
        public void HatchPatternsAndBlocksAreReadByNameAsNewObjectsAndAnUnknownNameFails()
        {
            TestHost.Start(Host.Scenes.Pattern);
            // The named pattern only (not the next one in its file), whatever the case of the name.
            netDxf.Entities.HatchPattern pebbles = DxfUtils.LoadHatchPattern("acad2", "卵石");
            netDxf.Entities.HatchPattern ansi = DxfUtils.LoadHatchPattern("acad2", "ansi31");
            Assert.Equal("ANSI31", ansi.Name);
            Assert.Single(ansi.LineDefinitions);
            Assert.Equal(45, ansi.LineDefinitions[0].Angle);
            Assert.NotEmpty(pebbles.LineDefinitions);
            Assert.NotEqual(ansi.LineDefinitions.Count, pebbles.LineDefinitions.Count);
            // The models set a scale on each pattern they load: one hatch's scale never reaches another.
            ansi.Scale = 20;
            // A fresh load still has scale 1 after the first was set to 20, so each call returns a
            // new pattern object.
            Assert.Equal(1, DxfUtils.LoadHatchPattern("acad2", "ANSI31").Scale);
            Assert.Throws<ArgumentException>(() => DxfUtils.LoadHatchPattern("acad2", "no such pattern"));
            Assert.Throws<FileNotFoundException>(() => DxfUtils.LoadHatchPattern("no such file", "ANSI31"));

            // Every block the models insert ships and reads.
            foreach (string name in new[] { "公司Logo", "坡比", "坡比x2", "锁", "闸阀", "地面线", "管道左", "管道右", "止推环" })
            {
                Bim.Model.DxfModel.BlockPrefab block = DxfUtils.LoadBlock(name);
                Assert.Equal(name, block.block.Name);
                Assert.NotEmpty(block.block.Entities);
            }
            Assert.Throws<FileNotFoundException>(() => DxfUtils.LoadBlock("no such block"));
        }

        [Fact]
        public void DxfPatternSceneLaysOutEveryPatternOfItsFilesInASheetUnderTheDataPath()
        {
            TestHost.Start(Host.Scenes.Pattern);
            // This sheet goes under the data path, not under the persistent path the models use.
            string file = Application.dataPath + "/HatchPatterns.dxf";
            File.Delete(file);
            Assert.True(TestHost.RunUntil(() => File.Exists(file), 10));

            // Pattern headers start with "*" and the name runs up to the first comma, so "*NAME,
            // text" gives "NAME"; a header with no comma makes Substring throw.
            List<string> names = new[] { "acad2", "acadiso" }
                .SelectMany(f => File.ReadAllLines(Path.Combine(Application.dataPath, "Resources", "Cad", "Hatch", f + ".pat")))
                .Where(l => l.StartsWith("*")).Select(l => l.Substring(1, l.IndexOf(',') - 1).Trim()).ToList();
            Dxf dxf = Dxf.Read(file);
            List<Dxf.Group> hatches = dxf.Entities.Where(e => e.Type == "HATCH").ToList();
            // Hatches must follow the files' order, acad2 before acadiso, with no pattern skipped
            // or added.
            Assert.Equal(names, hatches.Select(h => h.Value(2)));
            // A pattern hatch (70 = 0) with its line definitions (78), each under a label with its name.
            Assert.All(hatches, h => Assert.True(h.Value(70) == "0" && int.Parse(h.Value(78)) > 0));
            List<string> labels = dxf.Entities.Where(e => e.Type == "TEXT").Select(e => e.Value(1)).ToList();
            // Five TEXT entities per pattern, and each name among them.
            Assert.Equal(5 * names.Count, labels.Count);
            Assert.Empty(names.Except(labels));
        }

        static string Dir()
        {
            return Path.Combine(Application.persistentDataPath, "Dxf");
        }

        /// <summary>
        /// A second reading of a written file: its code/value pairs grouped into sections, table
        /// records, blocks and entities.
        /// </summary>
        class Dxf
        {
            public class Group
            {
                public string Type;
                public List<(int code, string value)> Pairs = new List<(int, string)>();

                /// <summary>
                /// A 1001 code starts extended data, so values there never answer a code lookup; an
                /// absent code gives null.
                /// </summary>
                public string Value(int code)
                {
                    foreach (var p in Pairs)
                    {
                        if (p.code == 1001)
                        {
                            break;
                        }
                        if (p.code == code)
                        {
                            return p.value;
                        }
                    }
                    return null;
                }

                /// <summary>
                /// A DIMVAR of the ACAD DSTYLE extended data (1070 code, then its value).
                /// </summary>
                public string Override(int dimvar)
                {
                    // With no DSTYLE pair, start is -1 and the loop guard returns null at once.
                    int start = Pairs.FindIndex(p => p.code == 1000 && p.value == "DSTYLE");
                    // Reads from the second pair after DSTYLE in steps of two, so a 1070 code
                    // counts only at an even offset from there.
                    for (int i = start + 2; start >= 0 && i + 1 < Pairs.Count; i += 2)
                    {
                        if (Pairs[i].code == 1070 && Pairs[i].value == dimvar.ToString())
                        {
                            return Pairs[i + 1].value;
                        }
                    }
                    return null;
                }
            }

            public List<string> Sections = new List<string>();
            public List<Group> Layers = new List<Group>();
            public List<Group> DimStyles = new List<Group>();
            public Dictionary<string, List<Group>> Blocks = new Dictionary<string, List<Group>>();
            public List<Group> Entities = new List<Group>();

            public static Dxf Read(string file)
            {
                string[] lines = File.ReadAllLines(file);
                // An odd line count means a code with no value.
                Assert.True(lines.Length % 2 == 0, "code/value pairs");
                List<(int code, string value)> pairs = new List<(int, string)>();
                for (int i = 0; i < lines.Length; i += 2)
                {
                    // Codes are trimmed because writers pad them; values are kept exactly as
                    // written.
                    pairs.Add((int.Parse(lines[i].Trim()), lines[i + 1]));
                }
                Assert.Equal((0, "EOF"), pairs[pairs.Count - 1]);

                Dxf dxf = new Dxf();
                string section = null;
                List<Group> block = null;
                Group current = null;
                for (int i = 0; i < pairs.Count; i++)
                {
                    var (code, value) = pairs[i];
                    if (code != 0)
                    {
                        // Pairs outside any record, such as header variables and table headers,
                        // have no group and are dropped.
                        current?.Pairs.Add((code, value));
                        continue;
                    }
                    current = null;
                    if (value == "SECTION")
                    {
                        // The section name is the next pair; consuming it here keeps it out of
                        // every group.
                        section = pairs[++i].value;
                        dxf.Sections.Add(section);
                    }
                    else if (value == "ENDSEC" || value == "EOF" || value == "TABLE" || value == "ENDTAB")
                    {
                        // These markers only end the current group; ENDSEC also closes any block
                        // left open.
                        block = value == "ENDSEC" ? null : block;
                    }
                    else if (section == "TABLES")
                    {
                        current = new Group { Type = value };
                        (value == "LAYER" ? dxf.Layers : value == "DIMSTYLE" ? dxf.DimStyles : new List<Group>()).Add(current);
                    }
                    else if (section == "BLOCKS" && value == "BLOCK")
                    {
                        current = new Group { Type = value };
                        block = new List<Group>();
                        // The block header is read ahead so its name (code 2) is known before the
                        // entities that follow; a repeated name replaces the earlier block.
                        while (pairs[i + 1].code != 0)
                        {
                            current.Pairs.Add(pairs[++i]);
                        }
                        dxf.Blocks[current.Value(2)] = block;
                        current = null;
                    }
                    else if (section == "BLOCKS" && value == "ENDBLK")
                    {
                        // ENDBLK's own pairs are dropped, and entities after it are not added to
                        // any block until the next BLOCK.
                        block = null;
                    }
                    else if (section == "BLOCKS" && block != null)
                    {
                        current = new Group { Type = value };
                        block.Add(current);
                    }
                    else if (section == "ENTITIES")
                    {
                        current = new Group { Type = value };
                        dxf.Entities.Add(current);
                    }
                }
                return dxf;
            }

            /// <summary>
            /// The measurement (42) as the dimension style and the dimension's overrides show it:
            /// × DIMLFAC (144), rounded to DIMRND (45), DIMDEC (271) decimals; degrees for angles.
            /// </summary>
            public string MeasuredText(Group dim)
            {
                double measured = Number(dim.Value(42));
                // The low three bits of code 70 give the dimension type: 2 angular, 3 diameter, 4
                // radius.
                int type = int.Parse(dim.Value(70)) & 7;
                if (type == 2)
                {
                    // Angles use no style values: two decimals with trailing zeros dropped, so
                    // 45.5 reads "45.5°".
                    return Math.Round(measured, 2).ToString("0.##", CultureInfo.InvariantCulture) + "°";
                }
                // Single throws when the named style is missing or appears twice.
                Group style = DimStyles.Single(s => s.Value(2) == dim.Value(3));
                // The dimension's override wins over its style, then the defaults 1, 0 and 4
                // decimals.
                double factor = Number(dim.Override(144) ?? style.Value(144) ?? "1");
                double round = Number(dim.Override(45) ?? style.Value(45) ?? "0");
                int decimals = int.Parse(dim.Override(271) ?? style.Value(271) ?? "4");
                double value = measured * factor;
                if (round > 0)
                {
                    // Rounds to the nearest multiple of DIMRND: 12.34 × 2 = 24.68 with DIMRND 0.5
                    // gives 24.5.
                    value = Math.Round(value / round, MidpointRounding.AwayFromZero) * round;
                }
                string text = Math.Round(value, decimals, MidpointRounding.AwayFromZero).ToString("F" + decimals, CultureInfo.InvariantCulture);
                // The radius prefix is "R" and the diameter prefix is "%%c", so 24.5 at 2 decimals
                // on a radius reads "R24.50".
                return (type == 4 ? "R" : type == 3 ? "%%c" : "") + text;
            }

            static double Number(string s)
            {
                // Invariant culture, so "1.5" parses the same whatever the machine's locale.
                return double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
            }
        }
    }
}
