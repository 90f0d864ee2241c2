// Stand-in for netDxf's DxfDocument, its collections, blocks and layouts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using netDxf.Blocks;
using netDxf.Collections;
using netDxf.Entities;
using netDxf.Objects;
using netDxf.Tables;

namespace netDxf.Header
{
    public enum DxfVersion
    {
        /// <summary>AC1024.</summary>
        AutoCad2010,
    }
}

namespace netDxf.Units
{
    /// <summary>
    /// Drawing units ($INSUNITS); the models draw in metres.
    /// </summary>
    public enum DrawingUnits
    {
        Unitless = 0,
        Millimeters = 4,
        Meters = 6,
    }
}

namespace netDxf
{
    /// <summary>
    /// A drawing: model space (and an empty paper space), the layers, blocks and styles its
    /// entities use. Save writes it as an ASCII DXF file.
    /// </summary>
    public class DxfDocument
    {
        readonly Block modelSpace = new Block("*Model_Space");
        readonly Block paperSpace = new Block("*Paper_Space");

        public DxfDocument() : this(Header.DxfVersion.AutoCad2010)
        {
        }

        /// <summary>
        /// The "Standard" dimension and text styles come from the host's DxfConfig when there is
        /// one (the fork read DxfConfig.DefaultDimensionStyle / DefaultTextStyle here, so the hooks
        /// a model installs around GenerateDxf shape its documents).
        /// </summary>
        public DxfDocument(Header.DxfVersion version)
        {
            Version = version;
            Layers.Register(new Layer("0"));
            Blocks.Register(modelSpace);
            Blocks.Register(paperSpace);
            Layouts.Add(new Layout("Model", modelSpace));
            Layouts.Add(new Layout("Layout1", paperSpace));
            DimensionStyles.Add(HostDefault("DefaultDimensionStyle") as DimensionStyle ?? new DimensionStyle("Standard"));
            TextStyle = HostDefault("DefaultTextStyle") as TextStyle ?? new TextStyle("Standard", "txt");
        }

        public Header.DxfVersion Version { get; }
        public Layers Layers { get; } = new Layers();
        public BlockRecords Blocks { get; } = new BlockRecords();
        public Layouts Layouts { get; } = new Layouts();
        public DimensionStyles DimensionStyles { get; } = new DimensionStyles();
        public string ActiveLayout { get; set; } = "Model";
        internal TextStyle TextStyle { get; }
        internal Block ModelSpace => modelSpace;
        internal Block PaperSpace => paperSpace;

        public void AddEntity(EntityObject entity)
        {
            modelSpace.Entities.Add(entity);
            Register(entity);
        }

        public void AddEntity(IEnumerable<EntityObject> entities)
        {
            foreach (var e in entities)
            {
                AddEntity(e);
            }
        }

        /// <summary>
        /// Writes the drawing to file (overwriting it).
        /// </summary>
        public bool Save(string file)
        {
            // Entities may have been added to blocks after their inserts: register everything again.
            foreach (var block in new List<Block>(Blocks))
            {
                foreach (var e in block.Entities)
                {
                    Register(e);
                }
            }
            System.IO.File.WriteAllText(file, new DxfWriter(this).Write(), new System.Text.UTF8Encoding(false));
            return true;
        }

        /// <summary>
        /// Adds the entity's layer (first of each name wins) and, for inserts, the block and what it
        /// holds.
        /// </summary>
        internal void Register(EntityObject e)
        {
            Layers.Register(e.Layer);
            switch (e)
            {
                case Insert insert:
                    if (Blocks.Register(insert.Block))
                    {
                        Layers.Register(insert.Block.Layer);
                        foreach (var child in insert.Block.Entities)
                        {
                            Register(child);
                        }
                    }
                    break;
                case Hatch hatch:
                    foreach (var path in hatch.BoundaryPaths)
                    {
                        foreach (var edge in path.Entities)
                        {
                            Layers.Register(edge.Layer);
                        }
                    }
                    break;
                case Leader leader:
                    if (leader.Annotation != null)
                    {
                        Layers.Register(leader.Annotation.Layer);
                    }
                    break;
            }
        }

        static object HostDefault(string property)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType("DxfConfig", false);
                if (type != null)
                {
                    return type.GetProperty(property, BindingFlags.Public | BindingFlags.Static)?.GetValue(null);
                }
            }
            return null;
        }
    }
}

namespace netDxf.Objects
{
    public class Layout
    {
        public Layout(string name, Block block)
        {
            Name = name;
            AssociatedBlock = block;
        }

        public string Name { get; }
        public Block AssociatedBlock { get; }
    }
}

namespace netDxf.Blocks
{
    /// <summary>
    /// A named group of entities with its origin at (0, 0).
    /// </summary>
    public class Block
    {
        public Block(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public Layer Layer { get; set; } = new Layer("0");
        public EntityCollection Entities { get; } = new EntityCollection();

        public object Clone()
        {
            return Clone(Name);
        }

        /// <summary>
        /// A copy with its own copies of the entities (nested inserts keep their blocks).
        /// </summary>
        public object Clone(string newName)
        {
            Block copy = new Block(newName) { Layer = Layer };
            foreach (var e in Entities)
            {
                copy.Entities.Add((EntityObject)e.Clone());
            }
            return copy;
        }
    }
}

namespace netDxf.Collections
{
    public class EntityCollection : List<EntityObject>
    {
    }

    /// <summary>
    /// Layers by name, in the order first met.
    /// </summary>
    public class Layers : IEnumerable<Layer>
    {
        readonly List<Layer> list = new List<Layer>();
        readonly Dictionary<string, Layer> byName = new Dictionary<string, Layer>(StringComparer.OrdinalIgnoreCase);

        public bool Contains(string name)
        {
            return byName.ContainsKey(name);
        }

        public Layer this[string name] => byName.TryGetValue(name, out var layer) ? layer : null;

        internal void Register(Layer layer)
        {
            if (layer == null || string.IsNullOrEmpty(layer.Name) || byName.ContainsKey(layer.Name))
            {
                return;
            }
            byName[layer.Name] = layer;
            list.Add(layer);
        }

        public IEnumerator<Layer> GetEnumerator() => list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => list.GetEnumerator();
    }

    /// <summary>
    /// Model space, paper space and every block an insert brought in, by name.
    /// </summary>
    public class BlockRecords : IEnumerable<Block>
    {
        readonly List<Block> list = new List<Block>();
        readonly Dictionary<string, Block> byName = new Dictionary<string, Block>(StringComparer.OrdinalIgnoreCase);

        public Block this[string name] => byName.TryGetValue(name, out var block) ? block : null;

        /// <summary>
        /// False when a block of that name is already there (that one is kept).
        /// </summary>
        internal bool Register(Block block)
        {
            if (block == null || byName.ContainsKey(block.Name))
            {
                return false;
            }
            byName[block.Name] = block;
            list.Add(block);
            return true;
        }

        public IEnumerator<Block> GetEnumerator() => list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => list.GetEnumerator();
    }

    public class Layouts : IEnumerable<Layout>
    {
        readonly List<Layout> list = new List<Layout>();

        public Layout this[string name] => list.Find(l => string.Equals(l.Name, name, StringComparison.OrdinalIgnoreCase));

        internal void Add(Layout layout)
        {
            list.Add(layout);
        }

        public IEnumerator<Layout> GetEnumerator() => list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => list.GetEnumerator();
    }

    public class DimensionStyles : IEnumerable<DimensionStyle>
    {
        readonly List<DimensionStyle> list = new List<DimensionStyle>();

        internal void Add(DimensionStyle style)
        {
            list.Add(style);
        }

        internal DimensionStyle Standard => list[0];

        public IEnumerator<DimensionStyle> GetEnumerator() => list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => list.GetEnumerator();
    }

    /// <summary>
    /// A dimension's (or leader's) own values for style variables, one per type.
    /// </summary>
    public class DimensionStyleOverrideDictionary
    {
        readonly Dictionary<DimensionStyleOverrideType, DimensionStyleOverride> map = new Dictionary<DimensionStyleOverrideType, DimensionStyleOverride>();

        public bool ContainsType(DimensionStyleOverrideType type)
        {
            return map.ContainsKey(type);
        }

        public DimensionStyleOverride this[DimensionStyleOverrideType type]
        {
            get => map[type];
            set => map[type] = value;
        }

        public void Add(DimensionStyleOverrideType type, object value)
        {
            map.Add(type, new DimensionStyleOverride(type, value));
        }

        public bool TryGetValue(DimensionStyleOverrideType type, out DimensionStyleOverride value)
        {
            return map.TryGetValue(type, out value);
        }

        internal IEnumerable<DimensionStyleOverride> Values => map.Values;

        internal DimensionStyleOverrideDictionary Copy()
        {
            var copy = new DimensionStyleOverrideDictionary();
            foreach (var pair in map)
            {
                copy.map[pair.Key] = pair.Value;
            }
            return copy;
        }
    }
}
