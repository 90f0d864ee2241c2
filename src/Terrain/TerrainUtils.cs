using System;

namespace Bim
{
    namespace Terrain
    {
        /// <summary>
        /// Coordinate conversions of the terrain. Map coordinates are Web Mercator normalised to
        /// -1..1 on both axes (TerrainCell's root box); tiles are numbered from the top left.
        /// </summary>
        public static class TerrainUtils
        {
            const double KRASOVSKY_A = 6378245.0;
            const double KRASOVSKY_EE = 0.00669342162296594323;

            /// <summary>
            /// Normalised Web Mercator x/y to [lng, lat] in degrees.
            /// </summary>
            public static double[] WebMercator_To_WGS84(double x, double y)
            {
                double lng = x * 180.0;
                double lat = Math.Atan(Math.Sinh(y * Math.PI)) * 180.0 / Math.PI;
                return new double[] { lng, lat };
            }

            /// <summary>
            /// Normalised Web Mercator x/y to the [x, y] index of the tile holding it at that level.
            /// </summary>
            public static int[] WebMercator_To_MapIndex(double x, double y, int level)
            {
                int count = 1 << level;
                int tileX = (int)Math.Floor((x + 1.0) * 0.5 * count);
                int tileY = (int)Math.Floor((1.0 - y) * 0.5 * count);
                tileX = Math.Max(0, Math.Min(count - 1, tileX));
                tileY = Math.Max(0, Math.Min(count - 1, tileY));
                return new int[] { tileX, tileY };
            }

            /// <summary>
            /// GCJ-02 [lng, lat] to WGS-84, by taking off the offset GCJ-02 adds at the point.
            /// Points outside China carry no offset and come back unchanged.
            /// </summary>
            public static double[] GCJ02_To_WGS84(double lng, double lat)
            {
                if (lng < 72.004 || lng > 137.8347 || lat < 0.8293 || lat > 55.8271)
                {
                    return new double[] { lng, lat };
                }
                double dLat = TransformLat(lng - 105.0, lat - 35.0);
                double dLng = TransformLng(lng - 105.0, lat - 35.0);
                double radLat = lat / 180.0 * Math.PI;
                double magic = Math.Sin(radLat);
                magic = 1 - KRASOVSKY_EE * magic * magic;
                double sqrtMagic = Math.Sqrt(magic);
                dLat = (dLat * 180.0) / ((KRASOVSKY_A * (1 - KRASOVSKY_EE)) / (magic * sqrtMagic) * Math.PI);
                dLng = (dLng * 180.0) / (KRASOVSKY_A / sqrtMagic * Math.Cos(radLat) * Math.PI);
                return new double[] { lng - dLng, lat - dLat };
            }

            static double TransformLat(double x, double y)
            {
                double ret = -100.0 + 2.0 * x + 3.0 * y + 0.2 * y * y + 0.1 * x * y + 0.2 * Math.Sqrt(Math.Abs(x));
                ret += (20.0 * Math.Sin(6.0 * x * Math.PI) + 20.0 * Math.Sin(2.0 * x * Math.PI)) * 2.0 / 3.0;
                ret += (20.0 * Math.Sin(y * Math.PI) + 40.0 * Math.Sin(y / 3.0 * Math.PI)) * 2.0 / 3.0;
                ret += (160.0 * Math.Sin(y / 12.0 * Math.PI) + 320 * Math.Sin(y * Math.PI / 30.0)) * 2.0 / 3.0;
                return ret;
            }

            static double TransformLng(double x, double y)
            {
                double ret = 300.0 + x + 2.0 * y + 0.1 * x * x + 0.1 * x * y + 0.1 * Math.Sqrt(Math.Abs(x));
                ret += (20.0 * Math.Sin(6.0 * x * Math.PI) + 20.0 * Math.Sin(2.0 * x * Math.PI)) * 2.0 / 3.0;
                ret += (20.0 * Math.Sin(x * Math.PI) + 40.0 * Math.Sin(x / 3.0 * Math.PI)) * 2.0 / 3.0;
                ret += (150.0 * Math.Sin(x / 12.0 * Math.PI) + 300.0 * Math.Sin(x / 30.0 * Math.PI)) * 2.0 / 3.0;
                return ret;
            }
        }
    }
}
