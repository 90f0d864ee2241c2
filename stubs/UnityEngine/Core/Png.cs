// Stand-in for Unity's native PNG codec (used by Texture2D.LoadImage/EncodeToPNG): zlib through System.IO.Compression.
// Decodes grey, grey+alpha, RGB, RGBA (8/16 bit) and palette (1-8 bit, tRNS) images, not interlaced.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    internal static class Png
    {
        private static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
        private static uint[] s_CrcTable;

        /// <summary>Pixels bottom row first (Unity's order).</summary>
        internal static bool Decode(byte[] data, out int width, out int height, out Color32[] pixels, out bool hasAlpha)
        {
            width = height = 0;
            pixels = null;
            hasAlpha = false;
            try
            {
                return DecodeInner(data, out width, out height, out pixels, out hasAlpha);
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static bool DecodeInner(byte[] data, out int width, out int height, out Color32[] pixels, out bool hasAlpha)
        {
            width = height = 0;
            pixels = null;
            hasAlpha = false;
            if (data.Length < 8)
            {
                return false;
            }
            // Only data that starts with the PNG signature gets past this check, while Unity's
            // Texture2D.LoadImage also reads JPG data.
            for (int i = 0; i < 8; i++)
            {
                if (data[i] != Signature[i])
                {
                    return false;
                }
            }
            int bitDepth = 0, colorType = 0, interlace = 0;
            byte[] palette = null;
            byte[] trns = null;
            MemoryStream idat = new MemoryStream();
            int pos = 8;
            while (pos + 8 <= data.Length)
            {
                int len = (int)ReadU32(data, pos);
                string type = System.Text.Encoding.ASCII.GetString(data, pos + 4, 4);
                int start = pos + 8;
                if (start + len > data.Length)
                {
                    return false;
                }
                switch (type)
                {
                    case "IHDR":
                        width = (int)ReadU32(data, start);
                        height = (int)ReadU32(data, start + 4);
                        bitDepth = data[start + 8];
                        colorType = data[start + 9];
                        interlace = data[start + 12];
                        break;
                    case "PLTE":
                        palette = new byte[len];
                        Array.Copy(data, start, palette, 0, len);
                        break;
                    case "tRNS":
                        trns = new byte[len];
                        Array.Copy(data, start, trns, 0, len);
                        break;
                    case "IDAT":
                        idat.Write(data, start, len);
                        break;
                }
                pos = start + len + 4;
                if (type == "IEND")
                {
                    break;
                }
            }
            if (width <= 0 || height <= 0 || interlace != 0)
            {
                return false;
            }
            int channels;
            switch (colorType)
            {
                case 0: channels = 1; break;
                case 2: channels = 3; break;
                case 3: channels = 1; break;
                case 4: channels = 2; break;
                case 6: channels = 4; break;
                default: return false;
            }
            if (colorType == 3 && palette == null)
            {
                return false;
            }
            int bitsPerPixel = channels * bitDepth;
            int stride = (width * bitsPerPixel + 7) / 8;
            int bpp = Math.Max(1, bitsPerPixel / 8);
            byte[] raw;
            idat.Position = 0;
            using (ZLibStream z = new ZLibStream(idat, CompressionMode.Decompress))
            using (MemoryStream outStream = new MemoryStream())
            {
                z.CopyTo(outStream);
                raw = outStream.ToArray();
            }
            if (raw.Length < (stride + 1) * height)
            {
                return false;
            }
            byte[] image = new byte[stride * height];
            byte[] prev = new byte[stride];
            for (int y = 0; y < height; y++)
            {
                int filter = raw[y * (stride + 1)];
                int src = y * (stride + 1) + 1;
                int dst = y * stride;
                for (int x = 0; x < stride; x++)
                {
                    int a = x >= bpp ? image[dst + x - bpp] : 0;
                    int b = prev[x];
                    int c = x >= bpp ? prev[x - bpp] : 0;
                    int v = raw[src + x];
                    switch (filter)
                    {
                        case 1: v += a; break;
                        case 2: v += b; break;
                        case 3: v += (a + b) >> 1; break;
                        case 4: v += Paeth(a, b, c); break;
                    }
                    image[dst + x] = (byte)v;
                }
                Array.Copy(image, dst, prev, 0, stride);
            }
            hasAlpha = colorType == 4 || colorType == 6 || trns != null;
            pixels = new Color32[width * height];
            for (int y = 0; y < height; y++)
            {
                int row = y * stride;
                int outRow = (height - 1 - y) * width;
                for (int x = 0; x < width; x++)
                {
                    Color32 px;
                    switch (colorType)
                    {
                        case 0:
                        {
                            int g = Sample(image, row, x, bitDepth);
                            byte gv = Scale(g, bitDepth);
                            byte alpha = 255;
                            if (trns != null && trns.Length >= 2 && g == ((trns[0] << 8) | trns[1]))
                            {
                                alpha = 0;
                            }
                            px = new Color32(gv, gv, gv, alpha);
                            break;
                        }
                        case 2:
                        {
                            int r = Sample(image, row, x * 3, bitDepth);
                            int g = Sample(image, row, x * 3 + 1, bitDepth);
                            int b = Sample(image, row, x * 3 + 2, bitDepth);
                            byte alpha = 255;
                            if (trns != null && trns.Length >= 6 && r == ((trns[0] << 8) | trns[1]) && g == ((trns[2] << 8) | trns[3]) && b == ((trns[4] << 8) | trns[5]))
                            {
                                alpha = 0;
                            }
                            px = new Color32(Scale(r, bitDepth), Scale(g, bitDepth), Scale(b, bitDepth), alpha);
                            break;
                        }
                        case 3:
                        {
                            int i = Sample(image, row, x, bitDepth);
                            byte alpha = trns != null && i < trns.Length ? trns[i] : (byte)255;
                            if (i * 3 + 2 >= palette.Length)
                            {
                                px = new Color32(0, 0, 0, alpha);
                            }
                            else
                            {
                                px = new Color32(palette[i * 3], palette[i * 3 + 1], palette[i * 3 + 2], alpha);
                            }
                            break;
                        }
                        case 4:
                        {
                            byte g = Scale(Sample(image, row, x * 2, bitDepth), bitDepth);
                            byte a = Scale(Sample(image, row, x * 2 + 1, bitDepth), bitDepth);
                            px = new Color32(g, g, g, a);
                            break;
                        }
                        default:
                        {
                            px = new Color32(
                                Scale(Sample(image, row, x * 4, bitDepth), bitDepth),
                                Scale(Sample(image, row, x * 4 + 1, bitDepth), bitDepth),
                                Scale(Sample(image, row, x * 4 + 2, bitDepth), bitDepth),
                                Scale(Sample(image, row, x * 4 + 3, bitDepth), bitDepth));
                            break;
                        }
                    }
                    pixels[outRow + x] = px;
                }
            }
            return true;
        }

        // The index-th sample of a row (bit depths 1, 2, 4, 8, 16).
        private static int Sample(byte[] image, int row, int index, int bitDepth)
        {
            switch (bitDepth)
            {
                case 8:
                    return image[row + index];
                case 16:
                    return (image[row + index * 2] << 8) | image[row + index * 2 + 1];
                default:
                {
                    int bit = index * bitDepth;
                    int b = image[row + (bit >> 3)];
                    int shift = 8 - bitDepth - (bit & 7);
                    return (b >> shift) & ((1 << bitDepth) - 1);
                }
            }
        }

        private static byte Scale(int v, int bitDepth)
        {
            switch (bitDepth)
            {
                case 1: return (byte)(v * 255);
                case 2: return (byte)(v * 85);
                case 4: return (byte)(v * 17);
                case 16: return (byte)(v >> 8);
                default: return (byte)v;
            }
        }

        private static int Paeth(int a, int b, int c)
        {
            int p = a + b - c;
            int pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
            if (pa <= pb && pa <= pc)
            {
                return a;
            }
            return pb <= pc ? b : c;
        }

        private static uint ReadU32(byte[] d, int p)
        {
            return (uint)(d[p] << 24 | d[p + 1] << 16 | d[p + 2] << 8 | d[p + 3]);
        }

        /// <summary>8-bit RGBA (or RGB) PNG from pixels stored bottom row first.</summary>
        internal static byte[] Encode(int width, int height, Color32[] pixels, bool alpha)
        {
            int channels = alpha ? 4 : 3;
            int stride = width * channels;
            byte[] raw = new byte[(stride + 1) * height];
            for (int y = 0; y < height; y++)
            {
                int srcRow = (height - 1 - y) * width;
                int dst = y * (stride + 1);
                raw[dst++] = 0;
                for (int x = 0; x < width; x++)
                {
                    Color32 c = pixels[srcRow + x];
                    raw[dst++] = c.r;
                    raw[dst++] = c.g;
                    raw[dst++] = c.b;
                    if (alpha)
                    {
                        raw[dst++] = c.a;
                    }
                }
            }
            byte[] compressed;
            using (MemoryStream ms = new MemoryStream())
            {
                using (ZLibStream z = new ZLibStream(ms, CompressionLevel.Optimal, true))
                {
                    z.Write(raw, 0, raw.Length);
                }
                compressed = ms.ToArray();
            }
            using (MemoryStream png = new MemoryStream())
            {
                png.Write(Signature, 0, 8);
                byte[] ihdr = new byte[13];
                WriteU32(ihdr, 0, (uint)width);
                WriteU32(ihdr, 4, (uint)height);
                ihdr[8] = 8;
                ihdr[9] = (byte)(alpha ? 6 : 2);
                WriteChunk(png, "IHDR", ihdr);
                WriteChunk(png, "IDAT", compressed);
                WriteChunk(png, "IEND", new byte[0]);
                return png.ToArray();
            }
        }

        private static void WriteU32(byte[] d, int p, uint v)
        {
            d[p] = (byte)(v >> 24);
            d[p + 1] = (byte)(v >> 16);
            d[p + 2] = (byte)(v >> 8);
            d[p + 3] = (byte)v;
        }

        private static void WriteChunk(Stream s, string type, byte[] body)
        {
            byte[] len = new byte[4];
            WriteU32(len, 0, (uint)body.Length);
            s.Write(len, 0, 4);
            byte[] t = System.Text.Encoding.ASCII.GetBytes(type);
            s.Write(t, 0, 4);
            s.Write(body, 0, body.Length);
            uint crc = Crc(Crc(0xFFFFFFFFu, t), body) ^ 0xFFFFFFFFu;
            byte[] c = new byte[4];
            WriteU32(c, 0, crc);
            s.Write(c, 0, 4);
        }

        private static uint Crc(uint crc, byte[] bytes)
        {
            if (s_CrcTable == null)
            {
                uint[] table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++)
                    {
                        c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    }
                    table[n] = c;
                }
                s_CrcTable = table;
            }
            foreach (byte b in bytes)
            {
                crc = s_CrcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }
            return crc;
        }
    }
}
