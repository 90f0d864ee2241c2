// Stand-in for the terrain host: info.xml and the height rasters that src/Terrain/TerrainHGT.cs reads.
using System;
using System.Globalization;

namespace BimServer
{
    /// <summary>
    /// One raster "gz" of type HGT_12m, Float32 (GDAL type 6), little-endian, covering lng
    /// 113.2..113.4 and lat 23.0..23.2 with 0.0002 degree pixels (1001 x 1001 samples), cut into
    /// tiles of 256 pixels. Tile "&lt;idX&gt;-&lt;idY&gt;.dat" holds (256+1) x (256+1) samples, row by row from
    /// the north, sample (c, r) being pixel (idX + c, idY + r); the heights come from Ground().
    /// </summary>
    public static class TerrainRaster
    {
        public const string Type = "HGT_12m";
        public const string Name = "gz";
        public const int DataType = 6;
        public const int Width = 1001;
        public const int Height = 1001;
        public const double Left = 113.2;
        public const double Top = 23.2;
        public const double XPixel = 0.0002;
        public const double YPixel = -0.0002;
        public const int TileSize = 256;

        /// <summary>Height in metres: a gentle plane, 50 m at lng 113.3, lat 23.1.</summary>
        public static double Ground(double lng, double lat)
        {
            return 20.0 + 200.0 * (lng - 113.2) + 100.0 * (lat - 23.0);
        }

        public static string InfoXml()
        {
            return string.Format(CultureInfo.InvariantCulture,
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<terrain>\n  <item type=\"{0}\" name=\"{1}\" dataType=\"{2}\" w=\"{3}\" h=\"{4}\" left=\"{5}\" top=\"{6}\" xPixel=\"{7}\" yPixel=\"{8}\" xRot=\"0\" yRot=\"0\" tileSize=\"{9}\"/>\n</terrain>\n",
                Type, Name, DataType, Width, Height, Left, Top, XPixel, YPixel, TileSize);
        }

        /// <summary>The tile at "&lt;type&gt;/&lt;name&gt;/&lt;idX&gt;-&lt;idY&gt;.dat", or null when there is none.</summary>
        public static byte[] Tile(string path)
        {
            string[] parts = path.Split('/');
            if (parts.Length != 3 || parts[0] != Type || parts[1] != Name || !parts[2].EndsWith(".dat"))
            {
                return null;
            }
            string[] ids = parts[2].Substring(0, parts[2].Length - 4).Split('-');
            int idX, idY;
            if (ids.Length != 2 || !int.TryParse(ids[0], out idX) || !int.TryParse(ids[1], out idY))
            {
                return null;
            }
            if (idX < 0 || idY < 0 || idX >= Width || idY >= Height || idX % TileSize != 0 || idY % TileSize != 0)
            {
                return null;
            }
            int size = TileSize + 1;
            byte[] data = new byte[size * size * 4];
            for (int r = 0; r < size; r++)
            {
                for (int c = 0; c < size; c++)
                {
                    double lng = Left + (idX + c) * XPixel;
                    double lat = Top + (idY + r) * YPixel;
                    float h = (float)Ground(lng, lat);
                    byte[] bytes = BitConverter.GetBytes(h);
                    if (!BitConverter.IsLittleEndian)
                    {
                        Array.Reverse(bytes);
                    }
                    Buffer.BlockCopy(bytes, 0, data, (r * size + c) * 4, 4);
                }
            }
            return data;
        }
    }
}
