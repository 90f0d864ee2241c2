/*
 * Unity component for one tile's renderable: it holds the texture, material and mesh for a cell,
 * tracks which layers were requested and which have loaded, and registers itself with
 * TerrainAsset's load queues. The tile layer finishes through OnLoadFinish, which then queues the
 * height layer if it was requested, and OnLoadTerrainFinish completes that layer. DestoryAsset
 * releases resources at once, but while a load is in progress it defers leaving the queues and
 * returning the GameObject until the load callback runs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Bim
{
    namespace Terrain
    {
        public class TerrainEntity : MonoBehaviour
        {
            MeshFilter meshFilter;
            MeshRenderer meshRenderer;
            MeshCollider meshCollider;

            public double mapMinLon;
            public double mapMaxLon;
            public double mapMinLat;
            public double mapMaxLat;
            public int level;
            public int tileX;
            public int tileY;

            public Texture texture;
            public Material material;
            public Mesh mesh;
            public TerrainAsset.AssetType meshType;
            public enum EntityType
            {
                None = 0,
                Tile = 1,
                Terrain = 2,
            }
            /// <summary>
            /// Requested layers, set by TerrainCell.CreateEntity. entityLoadType holds the finished
            /// ones, and the tile counts as loaded when the second covers the first.
            /// </summary>
            public EntityType entityType = EntityType.None;
            public EntityType entityLoadType = EntityType.None;
            /// <summary>
            /// Set by StartLoading; while it is true, DestoryAsset only marks isDelayCollect.
            /// </summary>
            bool isLoading = false;
            bool isDelayCollect = false;
            /// <summary>
            /// Nodes in TerrainAsset's queues, kept so removal needs no search; null when not
            /// queued.
            /// </summary>
            LinkedListNode<TerrainEntity> entityQueuePtr;
            LinkedListNode<TerrainEntity> entityTerrainQueuePtr;

            /// <summary>
            /// Adds the mesh components itself and puts the object on TerrainConfig.layer, which
            /// TerrainControl adds to the camera's culling mask.
            /// </summary>
            private void Awake()
            {
                meshFilter = gameObject.AddComponent<MeshFilter>();
                meshRenderer = gameObject.AddComponent<MeshRenderer>();
                meshCollider = gameObject.AddComponent<MeshCollider>();
                gameObject.layer = TerrainConfig.layer;
            }

            /// <summary>
            /// Swaps in the height mesh for rendering and collision, then finishes any teardown
            /// requested during the load.
            /// </summary>
            public void OnLoadTerrainFinish()
            {
                meshFilter.sharedMesh = mesh;
                meshCollider.sharedMesh = mesh;

                isLoading = false;
                entityLoadType |= EntityType.Terrain;

                if (isDelayCollect == true)
                {
                    DestoryAsset();
                    isDelayCollect = false;
                }
            }

            /// <summary>
            /// Binds the texture to the material before assigning the material to the renderer. The
            /// height layer is queued only if no teardown is pending, so a dropped tile never goes
            /// on to load terrain.
            /// </summary>
            public void OnLoadFinish()
            {
                material.mainTexture = texture;
                meshFilter.sharedMesh = mesh;
                meshRenderer.material = material;
                meshCollider.sharedMesh = mesh;

                isLoading = false;
                entityLoadType |= EntityType.Tile;

                if (isDelayCollect == true)
                {
                    DestoryAsset();
                    isDelayCollect = false;
                }
                else
                {
                    if ((entityType & EntityType.Terrain) == EntityType.Terrain)
                    {
                        this.entityTerrainQueuePtr = TerrainAsset.Instance.AddTerrainEntity(this);
                    }
                }
            }

            public void StartLoading()
            {
                isLoading = true;
            }

            public void RequestAsset()
            {
                this.entityQueuePtr = TerrainAsset.Instance.AddEntity(this);
            }

            /// <summary>
            /// Resources are released first in every case. If a load is running, the rest waits for
            /// its callback, which calls this again with isLoading already false. Type bits are
            /// reset only on that full path.
            /// </summary>
            public void DestoryAsset()
            {
                gameObject.SetActive(false);
                gameObject.name = "destroyed";
                if (texture != null)
                {
                    // DestroyImmediate frees the texture now rather than at the end of the frame.
                    Object.DestroyImmediate(texture);
                    texture = null;
                }

                if (material != null)
                {
                    material.mainTexture = null;
                    TerrainAsset.Instance.DestoryAsset(TerrainAsset.AssetType.material, material);
                    material = null;
                }

                if (mesh != null)
                {
                    TerrainAsset.Instance.DestoryAsset(this.meshType, mesh);
                    mesh = null;
                }

                meshFilter.sharedMesh = null;
                meshRenderer.material = null;
                meshCollider.sharedMesh = null;

                if (isLoading == true)
                {
                    isDelayCollect = true;
                    return;
                }

                if (this.entityQueuePtr != null)
                {
                    TerrainAsset.Instance.RemoveEntity(entityQueuePtr);
                    entityQueuePtr = null;
                }

                if (this.entityTerrainQueuePtr != null)
                {
                    TerrainAsset.Instance.RemoveTerrainEntity(entityTerrainQueuePtr);
                    entityTerrainQueuePtr = null;
                }

                // The GameObject is handed back to TerrainAsset instead of being destroyed here.
                TerrainAsset.Instance.DestoryAsset(TerrainAsset.AssetType.entity, gameObject);

                entityType = EntityType.None;
                entityLoadType = EntityType.None;
            }
        }
    }
}
