// Stand-in for UnityEngine.Texture, Texture2D (pixels in memory, real PNG LoadImage/EncodeToPNG), RenderTexture,
// Sprite, ScreenCapture and the texture enums. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5,
        RGB565 = 7,
        R16 = 9,
        DXT1 = 10,
    }

    public enum RenderTextureFormat
    {
        ARGB32 = 0,
        Default = 7,
    }

    public enum FilterMode
    {
        Bilinear = 1,
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
    }

    public enum SpriteMeshType
    {
        Tight = 1
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;
    }

    public sealed class Texture2D : Texture
    {
        private int m_Width;
        private int m_Height;
        private Color32[] m_Pixels;
        private TextureFormat m_Format;
        private readonly bool m_MipChain;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true, false)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height, textureFormat, mipChain, false)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear)
        {
            RawName = "";
            m_Width = Math.Max(0, width);
            m_Height = Math.Max(0, height);
            m_Format = textureFormat;
            m_MipChain = mipChain;
            m_Pixels = new Color32[m_Width * m_Height];
            Color32 fill = new Color32(205, 205, 205, 205);
            for (int i = 0; i < m_Pixels.Length; i++)
            {
                m_Pixels[i] = fill;
            }
        }

        public override int width
        {
            get { return m_Width; }
            set { throw new NotSupportedException("a Texture2D keeps the width it was made with"); }
        }

        public override int height
        {
            get { return m_Height; }
            set { throw new NotSupportedException("a Texture2D keeps the height it was made with"); }
        }

        /// <summary>
        /// Apply uploads nothing in this stub, unlike Unity, which sends the changed pixels to the
        /// GPU; here the pixel array is the texture's only copy.
        /// </summary>
        public void Apply()
        {
        }

        /// <summary>Reads pixels of the active render target: nothing is rendered here, so the area becomes opaque black.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            ReadPixels(source, destX, destY, true);
        }

        /// <summary>
        /// This stub ignores recalculateMipMaps and the x and y of source, keeps no mip levels, and
        /// silently skips pixels that fall outside the texture; Unity reads from source's position
        /// in the active render target and can rebuild the mip levels.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            int w = (int)source.width, h = (int)source.height;
            Color32 black = new Color32(0, 0, 0, 255);
            for (int j = 0; j < h; j++)
            {
                for (int i = 0; i < w; i++)
                {
                    int x = destX + i, y = destY + j;
                    if (x >= 0 && y >= 0 && x < m_Width && y < m_Height)
                    {
                        m_Pixels[y * m_Width + x] = black;
                    }
                }
            }
        }

        /// <summary>Decodes a PNG into this texture (resizing it). On failure: false, and an 8x8 red image as in Unity.</summary>
        public bool LoadImage(byte[] data)
        {
            return LoadImage(data, false);
        }

        /// <summary>
        /// markNonReadable is ignored and only PNG data is decoded; Unity also accepts JPG data
        /// and, when markNonReadable is true, drops the CPU copy of the pixels.
        /// </summary>
        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            int w, h;
            bool alpha;
            Color32[] pixels;
            if (data != null && Png.Decode(data, out w, out h, out pixels, out alpha))
            {
                m_Width = w;
                m_Height = h;
                m_Pixels = pixels;
                m_Format = alpha ? TextureFormat.RGBA32 : TextureFormat.RGB24;
                return true;
            }
            m_Width = 8;
            m_Height = 8;
            m_Pixels = new Color32[64];
            for (int i = 0; i < 64; i++)
            {
                m_Pixels[i] = new Color32(255, 0, 0, 255);
            }
            m_Format = TextureFormat.RGBA32;
            return false;
        }

        public byte[] EncodeToPNG()
        {
            bool alpha = m_Format != TextureFormat.RGB24 && m_Format != TextureFormat.RGB565 && m_Format != TextureFormat.DXT1 && m_Format != TextureFormat.R16;
            return Png.Encode(m_Width, m_Height, m_Pixels, alpha);
        }

        internal Texture2D Copy()
        {
            Texture2D t = new Texture2D(m_Width, m_Height, m_Format, m_MipChain);
            t.RawName = RawName;
            t.m_Pixels = (Color32[])m_Pixels.Clone();
            t.filterMode = filterMode;
            t.wrapMode = wrapMode;
            return t;
        }
    }

    public class RenderTexture : Texture
    {
        private static readonly List<RenderTexture> s_Pool = new List<RenderTexture>();

        public static RenderTexture active { get; set; }

        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        private bool m_Created;

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            RawName = "";
            this.width = width;
            this.height = height;
            this.depth = depth;
            this.format = format;
        }

        /// <summary>
        /// Allocates nothing in this stub and always returns true; Unity creates the GPU resource
        /// here.
        /// </summary>
        public bool Create()
        {
            m_Created = true;
            return true;
        }

        /// <summary>
        /// Released textures wait in a pool that never shrinks; Unity destroys temporaries that go
        /// unused for a few frames.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format)
        {
            for (int i = 0; i < s_Pool.Count; i++)
            {
                RenderTexture rt = s_Pool[i];
                if (rt.width == width && rt.height == height && rt.depth == depthBuffer && rt.format == format && !rt.m_Destroyed)
                {
                    s_Pool.RemoveAt(i);
                    return rt;
                }
            }
            RenderTexture r = new RenderTexture(width, height, depthBuffer, format);
            r.RawName = "TempBuffer";
            r.Create();
            return r;
        }

        public static void ReleaseTemporary(RenderTexture temp)
        {
            if (temp != null && !s_Pool.Contains(temp))
            {
                s_Pool.Add(temp);
            }
        }
    }

    public sealed class Sprite : Object
    {
        private Texture2D m_Texture;
        private Rect m_Rect;
        private Vector2 m_Pivot;
        private float m_PixelsPerUnit = 100f;
        private Vector4 m_Border;

        private Sprite()
        {
        }

        public Texture2D texture
        {
            get { return m_Texture; }
        }

        public Rect rect
        {
            get { return m_Rect; }
        }

        /// <summary>The pivot in pixels from the rect's bottom-left corner.</summary>
        public Vector2 pivot
        {
            get { return m_Pivot; }
        }

        public float pixelsPerUnit
        {
            get { return m_PixelsPerUnit; }
        }

        public Vector4 border
        {
            get { return m_Border; }
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return Create(texture, rect, pivot, pixelsPerUnit, 0, SpriteMeshType.Tight, Vector4.zero);
        }

        /// <summary>pivot is relative to the rect (0..1), as in Unity.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border)
        {
            if (texture == null)
            {
                Debug.LogError("Sprite.Create: texture is null.");
                return null;
            }
            if (rect.xMin < 0 || rect.yMin < 0 || rect.xMax > texture.width || rect.yMax > texture.height)
            {
                Debug.LogError("Sprite.Create: the rect reaches past the texture");
                return null;
            }
            Sprite s = new Sprite();
            s.RawName = texture.RawName;
            s.m_Texture = texture;
            s.m_Rect = rect;
            s.m_Pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
            s.m_PixelsPerUnit = pixelsPerUnit;
            s.m_Border = border;
            return s;
        }
    }

    public static class ScreenCapture
    {
        /// <summary>Nothing is rendered here: a blank (opaque black) texture of the screen's size.</summary>
        public static Texture2D CaptureScreenshotAsTexture()
        {
            Texture2D t = new Texture2D(Screen.width, Screen.height, TextureFormat.RGBA32, false);
            t.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            return t;
        }
    }
}
