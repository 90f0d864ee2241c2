// Stand-in for the map-tile host's images: one plain grey 256x256 PNG, encoded here.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace BimServer
{
    public static class PngTile
    {
        public const int Size = 256;
        public const byte Grey = 0x80;

        public static readonly byte[] Blank = Encode(Size, Size, Grey);

        /// <summary>8-bit RGB, no interlace, filter 0 on every row.</summary>
        private static byte[] Encode(int width, int height, byte grey)
        {
            byte[] raw = new byte[height * (1 + width * 3)];
            for (int y = 0; y < height; y++)
            {
                int row = y * (1 + width * 3);
                raw[row] = 0;
                for (int i = 1; i <= width * 3; i++)
                {
                    raw[row + i] = grey;
                }
            }
            byte[] idat;
            using (MemoryStream z = new MemoryStream())
            {
                using (ZLibStream zlib = new ZLibStream(z, CompressionLevel.Optimal, true))
                {
                    zlib.Write(raw, 0, raw.Length);
                }
                idat = z.ToArray();
            }
            using (MemoryStream png = new MemoryStream())
            {
                png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
                byte[] ihdr = new byte[13];
                WriteBigEndian(ihdr, 0, (uint)width);
                WriteBigEndian(ihdr, 4, (uint)height);
                ihdr[8] = 8;    // bit depth
                ihdr[9] = 2;    // colour type RGB
                Chunk(png, "IHDR", ihdr);
                Chunk(png, "IDAT", idat);
                Chunk(png, "IEND", new byte[0]);
                return png.ToArray();
            }
        }

        private static void Chunk(Stream png, string type, byte[] data)
        {
            byte[] head = new byte[8];
            WriteBigEndian(head, 0, (uint)data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            png.Write(head, 0, 8);
            png.Write(data, 0, data.Length);
            uint crc = Crc32(head, 4, 4, 0xFFFFFFFFu);
            crc = Crc32(data, 0, data.Length, crc) ^ 0xFFFFFFFFu;
            byte[] tail = new byte[4];
            WriteBigEndian(tail, 0, crc);
            png.Write(tail, 0, 4);
        }

        private static uint Crc32(byte[] data, int offset, int count, uint crc)
        {
            for (int i = offset; i < offset + count; i++)
            {
                crc ^= data[i];
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
                }
            }
            return crc;
        }

        private static void WriteBigEndian(byte[] buffer, int offset, uint value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }
    }
}
