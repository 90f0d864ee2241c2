// Stand-in for UnityEngine.Material, Shader and TextAsset (property storage only; nothing is drawn).
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
        internal readonly HashSet<string> m_Properties;

        private Shader(string name, params string[] properties)
        {
            RawName = name;
            m_Properties = new HashSet<string>(properties);
        }

        /// <summary>
        /// Always 2000 in this stub; Unity takes a shader's queue from its Queue tag, so
        /// Sprites/Default and UI/Default, which are tagged Transparent, report 3000 there.
        /// </summary>
        public int renderQueue { get; private set; } = 2000;

        /// <summary>Any shader name is found; the usual built-in ones declare their usual properties.</summary>
        public static Shader Find(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            Shader s;
            if (!s_Shaders.TryGetValue(name, out s))
            {
                switch (name)
                {
                    case "Standard":
                    case "Standard (Specular setup)":
                        s = new Shader(name, "_Color", "_MainTex", "_Cutoff", "_Glossiness", "_GlossMapScale", "_Metallic", "_MetallicGlossMap",
                            "_BumpScale", "_BumpMap", "_Parallax", "_ParallaxMap", "_OcclusionStrength", "_OcclusionMap", "_EmissionColor",
                            "_EmissionMap", "_DetailMask", "_DetailAlbedoMap", "_DetailNormalMapScale", "_DetailNormalMap", "_Mode", "_SrcBlend",
                            "_DstBlend", "_ZWrite", "_SpecColor", "_SpecGlossMap");
                        break;
                    case "Unlit/Color":
                        s = new Shader(name, "_Color");
                        break;
                    case "Unlit/Texture":
                        s = new Shader(name, "_MainTex");
                        break;
                    case "UI/Default":
                    case "Sprites/Default":
                        s = new Shader(name, "_MainTex", "_Color", "_StencilComp", "_Stencil", "_StencilOp", "_StencilWriteMask", "_StencilReadMask", "_ColorMask");
                        break;
                    // Any unknown name still gives a new shader with _Color and _MainTex here,
                    // unlike Unity, where Shader.Find returns null for a shader it cannot find.
                    default:
                        s = new Shader(name, "_Color", "_MainTex");
                        break;
                }
                s_Shaders[name] = s;
            }
            return s;
        }
    }

    public class Material : Object
    {
        private static Material s_Default;
        private Shader m_Shader;
        private readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();
        private readonly HashSet<string> m_Keywords = new HashSet<string>();
        private int m_RenderQueue = -1;

        public Material(Shader shader)
        {
            RawName = "";
            m_Shader = shader;
        }

        public Material(Material source)
        {
            RawName = source.RawName;
            m_Shader = source.m_Shader;
            foreach (KeyValuePair<string, object> kv in source.m_Values)
            {
                m_Values[kv.Key] = kv.Value;
            }
            m_Keywords.UnionWith(source.m_Keywords);
            m_RenderQueue = source.m_RenderQueue;
            enableInstancing = source.enableInstancing;
        }

        internal static Material DefaultMaterial
        {
            get
            {
                if (s_Default == null || s_Default.m_Destroyed)
                {
                    s_Default = new Material(Shader.Find("Standard"));
                    s_Default.RawName = "Default-Material";
                }
                return s_Default;
            }
        }

        public int renderQueue
        {
            get { return m_RenderQueue >= 0 ? m_RenderQueue : m_Shader != null ? m_Shader.renderQueue : 2000; }
            set { m_RenderQueue = value; }
        }

        public bool enableInstancing { get; set; }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public bool HasProperty(string name)
        {
            return m_Shader != null && m_Shader.m_Properties.Contains(name);
        }

        private T Get<T>(string name, T fallback)
        {
            object v;
            return m_Values.TryGetValue(name, out v) && v is T t ? t : fallback;
        }

        public void SetColor(string name, Color value) { m_Values[name] = value; }
        public Color GetColor(string name) { return Get(name, Color.white); }
        public void SetFloat(string name, float value) { m_Values[name] = value; }
        public void SetTexture(string name, Texture value) { m_Values[name] = value; }
        public Texture GetTexture(string name) { return Get<Texture>(name, null); }
    }

    public class TextAsset : Object
    {
        private readonly byte[] m_Bytes;

        public TextAsset() : this(new byte[0])
        {
        }

        internal TextAsset(byte[] bytes)
        {
            RawName = "";
            m_Bytes = bytes ?? new byte[0];
        }

        /// <summary>The bytes as UTF-8 text (a leading byte-order mark is skipped).</summary>
        public string text
        {
            get
            {
                int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
            }
        }

        public byte[] bytes
        {
            get { return (byte[])m_Bytes.Clone(); }
        }

        public override string ToString()
        {
            return text;
        }
    }
}
