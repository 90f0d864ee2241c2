/*
 * Unity component that owns the root cell and drives the quadtree; once enabled, each Update
 * refreshes the tree around the camera's target position. GenerateTerrain replaces the whole tree
 * and sets the terrain offset, while SetLevel and the inspector fields feed maxLevel and
 * displayLevel into TerrainConfig. Nothing updates until SetEnable(true) is called.
 */
using UnityEngine;

namespace Bim
{
    namespace Terrain
    {
        public class TerrainControl : MonoBehaviour
        {
            public TerrainCell root;
            ModelCamera camera;
            bool isEnable = false;
            public int displayLevel;
            public int maxLevel;

            /// <summary>
            /// Seeds the inspector fields from TerrainConfig before Update starts writing them
            /// back.
            /// </summary>
            private void Awake()
            {
                displayLevel = TerrainConfig.displayLevel;
                maxLevel = TerrainConfig.maxLevel;
            }

            void Start()
            {
                // ORs in bit 20 so the main camera also renders the terrain layer.
                Camera.main.cullingMask |= 1 << TerrainConfig.layer;
                camera = Camera.main.GetComponent<ModelCamera>();
            }

            void Update()
            {
                // Inspector values are copied into TerrainConfig every frame; SetLevel keeps
                // maxLevel in step so its value lasts.
                TerrainConfig.displayLevel = displayLevel;
                TerrainConfig.maxLevel = maxLevel;

                if (isEnable == false)
                {
                    return;
                }
                // The tree is refined around ModelCamera's m_TargetPos.
                UpdateTerrain(camera.m_TargetPos);
            }

            public void SetEnable(bool b)
            {
                isEnable = b;
            }

            public void SetDoublePotPosition(string lng, string lat)
            {
                // Parses with the invariant culture, so "116.5" reads with a dot as the decimal
                // mark under any system locale; malformed text throws FormatException.
                SetDoublePotPosition(System.Convert.ToDouble(lng, System.Globalization.CultureInfo.InvariantCulture), System.Convert.ToDouble(lat, System.Globalization.CultureInfo.InvariantCulture));
            }

            public void SetDoublePotPosition(double lng, double lat)
            {
                CommonUtils.SetDoublePotPosition(lng, lat);
            }

            public void GenerateTerrain(string lng, string lat, bool offset)
            {
                GenerateTerrain(System.Convert.ToDouble(lng, System.Globalization.CultureInfo.InvariantCulture), System.Convert.ToDouble(lat, System.Globalization.CultureInfo.InvariantCulture), offset);
            }
            /// <summary>
            /// Ignored while disabled. Tears down the old tree, builds a fresh root, runs one
            /// update at the world origin with maxLevel, then sets the offset, or -1, -1 when
            /// offset is false.
            /// </summary>
            public void GenerateTerrain(double lng, double lat, bool offset)
            {
                if (isEnable == false)
                {
                    return;
                }

                if (root != null)
                {
                    root.DestorySelf();
                }
                root = null;
                root = TerrainCell.CreateRoot();
                root.UpdateTerrain(Vector3.zero, TerrainConfig.maxLevel);
                if (offset)
                {
                    TerrainAsset.Instance.SetTerrainOffset(lng, lat);
                }
                else
                {
                    TerrainAsset.Instance.SetTerrainOffset(-1, -1);
                }
            }

            public void UpdateTerrain(Vector3 pos)
            {
                if (root != null)
                {
                    root.UpdateTerrain(pos, TerrainConfig.maxLevel);
                }
            }

            public void SetLevel(int level)
            {
                maxLevel = level;
                TerrainConfig.maxLevel = level;
            }

            /// <summary>
            /// Creates a new GameObject on every call; it does not return an existing instance.
            /// </summary>
            public static TerrainControl GetInstance()
            {
                GameObject go = new GameObject("TerrainControl");
                return go.AddComponent<TerrainControl>(); 
            }
        }
    }
}
