namespace Bim
{
    namespace Terrain
    {
        /// <summary>
        /// Where the terrain height files are served; the address is a setting (Config.xml).
        /// </summary>
        public static class TerrainOSS
        {
            public static string url = "";

            public static string GetUrl(string filename)
            {
                return url + filename;
            }
        }
    }
}
