/*
 * Holds the global terrain settings as mutable static fields and lookups: subdivision and display
 * depth, storage paths, tile address formatting, per-level view sizes, which levels get height
 * meshes and the mesh resolution for each level. TerrainControl overwrites maxLevel and
 * displayLevel every frame.
 */
using UnityEngine;

namespace Bim
{
    namespace Terrain
    {
        public static class TerrainConfig
        {
            /// <summary>
            /// Deepest level cells split to; CreateChild refuses any level above it.
            /// </summary>
            public static int maxLevel = 19;
            /// <summary>
            /// Levels deeper than this never replace their parent's tile, and a parent deeper than
            /// this is not shown as a fallback.
            /// </summary>
            public static int displayLevel = 19;
            public static string RootPath
            {
                get
                {
                    // Under Unity's persistent data folder, so downloaded files remain between
                    // runs.
                    return Application.persistentDataPath + "/Terrain/";
                }
            }
            public static string RootTexture
            {
                get
                {
                    return RootPath + "Texture/";
                }
            }
            public static string RootHGT
            {
                get
                {
                    return RootPath + "HGT/";
                }
            }
            public static string GetDemUrl(string filename)
            {
                return TerrainOSS.GetUrl(filename);
            }
            /// <summary>
            /// Map-tile address template ({0} x, {1} y, {2} level); Config.xml may replace it.
            /// </summary>
            public static string textureUrl = "http://mt2.google.cn/vt/lyrs=s&hl=zh-CN&gl=cn&x={0}&y={1}&z={2}";
            /// <summary>
            /// Fills {0}, {1} and {2} with x, y and level, so x 3, y 5, level 4 put 3, 5 and 4 into
            /// those slots.
            /// </summary>
            public static string GetTextureUrl(int x, int y, int level)
            {
                return string.Format(textureUrl, x, y, level);
            }

            public enum DataType
            {
                HGT_12m = 0,
                HGT_30m = 1,
                HGT_90m = 2,
                HGT_250m = 3,
                HGT_450m = 4,
                HGT_1800m = 5,
                HGT_5m = 6,
            }
            /// <summary>
            /// Returns HGT_12m for every level.
            /// </summary>
            public static DataType GetDataType(int level)
            {
                return DataType.HGT_12m;
            }
            /// <summary>
            /// Half-size of the square view box, chosen by cell level: 1024 at 17, 300 at 18, 100
            /// at 19, and 1024 for all other levels.
            /// </summary>
            public static double GetViewRange(int level, int maxLevel)
            {
                switch (level)
                {
                    case 17:
                        return 1024;
                    case 18:
                        return 300;
                    case 19:
                        return 100;
                    default:
                        return 1024;
                }
            }
            /// <summary>
            /// Unity layer 20. TerrainEntity puts its objects on it, and TerrainControl adds it to
            /// the main camera's culling mask.
            /// </summary>
            public static int layer = 20;

            public static TerrainEntity.EntityType displayType = TerrainEntity.EntityType.Terrain;

            /// <summary>
            /// Levels 15 to 19 inclusive get a height mesh.
            /// </summary>
            public static bool CheckEntityTerrain(int level)
            {
                return level <= 19 && level >= 15;
            }

            /// <summary>
            /// Picks the mesh asset and grid resolution by level: 4 at 19, 8 at 17 and 18, 4
            /// otherwise. It returns true in every case.
            /// </summary>
            public static bool GetTerrainMeshInfo(TerrainEntity entity, out TerrainAsset.AssetType type, out int resolution)
            {
                if (entity.level == 19)
                {
                    type = TerrainAsset.AssetType.mesh_4;
                    resolution = 4;
                    return true;
                }
                else if (entity.level == 18)
                {
                    type = TerrainAsset.AssetType.mesh_8;
                    resolution = 8;
                    return true;
                }
                else if (entity.level == 17)
                {
                    type = TerrainAsset.AssetType.mesh_8;
                    resolution = 8;
                    return true;
                }

                type = TerrainAsset.AssetType.mesh_4;
                resolution = 4;
                return true;
            }
        }
    }
}
