/*
 * Keeps a quadtree of map cells, each splitting its parent's map bounds into four quadrants and
 * carrying matching world-space X/Z bounds, and decides on each update which cells exist and which
 * tiles show. UpdateTerrain walks the tree breadth-first from the root. A cell in view below the
 * target level gets four children. In-view children are queued for the same test, and out-of-view
 * children lose their subtrees and keep only their own entity. Visibility is first recorded in
 * each cell's activeEntity flag and only then pushed to the GameObjects in a second pass over the
 * tree; both passes share one static queue that each drains before returning.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Bim
{
    namespace Terrain
    {
        public class TerrainCell
        {
            /// <summary>
            /// Map bounds of the root cell. Each level halves both spans, so a level-3 cell is 2/8
            /// = 0.25 wide on each axis.
            /// </summary>
            public const double MAX_LON = 1;
            public const double MIN_LON = -1;
            public const double MAX_LAT = 1;
            public const double MIN_LAT = -1;

            /// <summary>
            /// Quadrants are separate bits so UpdateTerrain can OR the in-view children into one
            /// value, with root (0) doubling as the empty set; leftTop plus rightDown gives 1 | 8 =
            /// 9.
            /// </summary>
            public enum Type
            {
                root = 0,
                leftTop = 1,
                rightTop = 1 << 1,
                leftDown = 1 << 2,
                rightDown = 1 << 3,
            }
            /// <summary>
            /// Null only for the root built by CreateRoot; UpdateTerrain uses it both to recognise
            /// the root and to swap the parent's tile for the children's.
            /// </summary>
            public TerrainCell parent;
            public int level;
            public Type type;
            /// <summary>
            /// The four children are created together by KeepChildrenExist, cleared together by
            /// DestoryChildren, and stay null past TerrainConfig.maxLevel.
            /// </summary>
            public TerrainCell leftTop;
            public TerrainCell leftDown;
            public TerrainCell rightTop;
            public TerrainCell rightDown;
            /// <summary>
            /// Map-space bounds, set in Init by halving the parent's; min sides are inclusive and
            /// max sides exclusive in CheckPointInTileRange.
            /// </summary>
            public double maxMapLon;
            public double minMapLon;
            public double maxMapLat;
            public double minMapLat;
            /// <summary>
            /// World-space X/Z bounds converted from the map bounds in Init; they drive the view
            /// test and the entity's position and scale.
            /// </summary>
            private double maxPosX;
            private double minPosX;
            private double maxPosZ;
            private double minPosZ;
            /// <summary>
            /// Null until CreateEntity runs and again after DestoryEntity; CheckEntity treats null
            /// as nothing left to load.
            /// </summary>
            public TerrainEntity entity;
            /// <summary>
            /// Wanted visibility, written by SetEntityActive during the update pass and applied to
            /// the GameObject only in UpdateTerrainEntityActive.
            /// </summary>
            private bool activeEntity;

            /// <summary>
            /// Passes the center of the map bounds, which lies strictly inside the cell, together
            /// with this cell's level; CreateEntity reads index 0 as tile X and index 1 as tile Y.
            /// </summary>
            public int[] GetTileID()
            {
                double posLon = (maxMapLon + minMapLon) * 0.5;
                double posLat = (maxMapLat + minMapLat) * 0.5;
                return TerrainUtils.WebMercator_To_MapIndex(posLon, posLat, level);
            }

            /// <summary>
            /// Shared by both traversals and by every instance; each traversal empties it before
            /// returning, so nothing carries over between calls.
            /// </summary>
            private static Queue<TerrainCell> cellQueue = new Queue<TerrainCell>();
            /// <summary>
            /// Runs the flag pass first and the activation pass second, so a parent turned off and
            /// its children turned on change on screen in the same call.
            /// </summary>
            public void UpdateTerrain(Vector3 pos, int level)
            {
                UpdateTerrain(this, pos, level);
                UpdateTerrainEntityActive(this);
            }

            /// <summary>
            /// Visits every cell still in the tree, in view or not, so cells outside the view keep
            /// re-applying the flag they last had.
            /// </summary>
            public static void UpdateTerrainEntityActive(TerrainCell terrainCell)
            {
                if (terrainCell == null)
                {
                    return;
                }

                cellQueue.Enqueue(terrainCell);
                while(cellQueue.Count > 0)
                {
                    TerrainCell cell = cellQueue.Dequeue();
                    if (cell.entity != null)
                    {
                        // The object is created inactive in CreateEntity, and this call is what
                        // shows it.
                        cell.entity.gameObject.SetActive(cell.activeEntity);
                    }

                    if (cell.leftTop != null)
                    {
                        cellQueue.Enqueue(cell.leftTop);
                    }
                    if (cell.leftDown != null)
                    {
                        cellQueue.Enqueue(cell.leftDown);
                    }
                    
                    if (cell.rightTop != null)
                    {
                        cellQueue.Enqueue(cell.rightTop);
                    }
                    if (cell.rightDown != null)
                    {
                        cellQueue.Enqueue(cell.rightDown);
                    }
                }
            }
            /// <summary>
            /// Cells outside the view range are dequeued and left untouched: their children, entity
            /// and flag stay as they were. Only in-view cells change, and only in-view children are
            /// queued. The level argument is the deepest level to subdivide to.
            /// </summary>
            public static void UpdateTerrain(TerrainCell terrainCell, Vector3 pos, int level)
            {
                if (terrainCell == null)
                {
                    return;
                }

                cellQueue.Enqueue(terrainCell);
                while(cellQueue.Count > 0)
                {
                    TerrainCell cell = cellQueue.Dequeue();
                    TerrainCell.Type type = TerrainCell.Type.root;
                    if (cell.CheckPointInViewRange(pos, level))
                    {
                        // Either branch leaves the four children all present or all null. The
                        // quadrant branches below rely on that when they dereference children
                        // whose bit is clear.
                        if (cell.level < level)
                        {
                            cell.KeepChildrenExist();
                        }
                        else
                        {
                            cell.DestoryChildren();
                        }

                        // Each child is tested with its own level's view size, so deeper children
                        // need the position closer: at level 19 the square reaches 100 units from
                        // pos, at 18 it reaches 300.
                        if (cell.leftTop != null && cell.leftTop.CheckPointInViewRange(pos, level))
                        {
                            type |= TerrainCell.Type.leftTop;
                        }
                        if (cell.leftDown != null && cell.leftDown.CheckPointInViewRange(pos, level))
                        {
                            type |= TerrainCell.Type.leftDown;
                        }
                        
                        if (cell.rightTop != null && cell.rightTop.CheckPointInViewRange(pos, level))
                        {
                            type |= TerrainCell.Type.rightTop;
                        }
                        if (cell.rightDown != null && cell.rightDown.CheckPointInViewRange(pos, level))
                        {
                            type |= TerrainCell.Type.rightDown;
                        }

                        if (type == TerrainCell.Type.root)//根节点没有子节点需要显示
                        {
                            // No child is in view, so this cell becomes a leaf: its subtree is
                            // dropped and its own tile is requested.
                            cell.DestoryChildren();
                            cell.CreateEntity();

                            // Swaps the parent's tile for its four children only once all children
                            // report loaded, so the area never goes blank while children stream
                            // in. The root has no parent, so it shows its own tile once loaded.
                            if (cell.parent == null)
                            {
                                if (cell.CheckEntity())
                                {
                                    cell.SetEntityActive(true);
                                }
                            }
                            else if (cell.level <= TerrainConfig.displayLevel && cell.parent.CheckChildrenEntity())
                            {
                                cell.parent.SetEntityActive(false);
                                cell.parent.SetChildrenEntityActive(true);
                            }
                            else if (cell.parent.CheckEntity())
                            {
                                // Children are not all loaded here, so the children stay hidden
                                // and the parent's tile stays on, but only when the parent is
                                // within displayLevel. If neither the children nor the parent have
                                // loaded, no flag changes.
                                if (cell.parent.level <= TerrainConfig.displayLevel)
                                {
                                    cell.parent.SetEntityActive(true);
                                }
                                cell.parent.SetChildrenEntityActive(false);
                            }
                        }
                        else
                        {
                            // This cell keeps its own tile requested even though children are in
                            // view, so that it can stand in for them in the swap below.
                            cell.CreateEntity();
                            if (cell.parent == null)
                            {
                                if (cell.CheckEntity())
                                {
                                    cell.SetEntityActive(true);
                                }
                            }
                            else
                            {
                                if (cell.level <= TerrainConfig.displayLevel && cell.parent.CheckChildrenEntity())
                                {
                                    cell.parent.SetEntityActive(false);
                                    cell.parent.SetChildrenEntityActive(true);
                                }
                                else if (cell.parent.CheckEntity())
                                {
                                    if (cell.parent.level <= TerrainConfig.displayLevel)
                                    {
                                        cell.parent.SetEntityActive(true);
                                    }
                                    cell.parent.SetChildrenEntityActive(false);
                                }
                            }

                            // An out-of-view child is not descended into; its subtree is dropped
                            // and it keeps only its own tile. For type 9 (leftTop and rightDown),
                            // leftDown and rightTop take this path and the other two are queued.
                            if ((type & TerrainCell.Type.leftTop) != TerrainCell.Type.leftTop)
                            {
                                cell.leftTop.DestoryChildren();
                                cell.leftTop.CreateEntity();
                            }
                            else
                            {
                                cellQueue.Enqueue(cell.leftTop);
                            }
                            if ((type & TerrainCell.Type.leftDown) != TerrainCell.Type.leftDown)
                            {
                                cell.leftDown.DestoryChildren();
                                cell.leftDown.CreateEntity();
                            }
                            else
                            {
                                cellQueue.Enqueue(cell.leftDown);
                            }

                            if ((type & TerrainCell.Type.rightTop) != TerrainCell.Type.rightTop)
                            {
                                cell.rightTop.DestoryChildren();
                                cell.rightTop.CreateEntity();
                            }
                            else
                            {
                                cellQueue.Enqueue(cell.rightTop);
                            }
                            if ((type & TerrainCell.Type.rightDown) != TerrainCell.Type.rightDown)
                            {
                                cell.rightDown.DestoryChildren();
                                cell.rightDown.CreateEntity();
                            }
                            else
                            {
                                cellQueue.Enqueue(cell.rightDown);
                            }
                        }
                    }
                }
            }
            public static void UpdateTerrain2(TerrainCell terrainCell, Vector3 pos, int level)
            {
                if (terrainCell == null)
                {
                    return;
                }
                cellQueue.Enqueue(terrainCell);
                while(cellQueue.Count > 0)
                {
                    TerrainCell cell = cellQueue.Dequeue();
                    TerrainCell.Type type = TerrainCell.Type.root;
                    if (cell.CheckPointInViewRange(pos, level))
                    {
                        if (cell.level < level)
                        {
                            cell.KeepChildrenExist();
                        }
                        else
                        {
                            cell.DestoryChildren();
                        }

                        
                        if (cell.leftTop != null && cell.leftTop.CheckPointInViewRange(pos, level))
                        {
                            type |= TerrainCell.Type.leftTop;
                        }
                        if (cell.leftDown != null && cell.leftDown.CheckPointInViewRange(pos, level))
                        {
                            type |= TerrainCell.Type.leftDown;
                        }
                        
                        if (cell.rightTop != null && cell.rightTop.CheckPointInViewRange(pos, level))
                        {
                            type |= TerrainCell.Type.rightTop;
                        }
                        if (cell.rightDown != null && cell.rightDown.CheckPointInViewRange(pos, level))
                        {
                            type |= TerrainCell.Type.rightDown;
                        }

                        if (type == TerrainCell.Type.root)//根节点没有子节点需要显示
                        {
                            cell.DestoryChildren();
                            cell.CreateEntity();
                            if (cell.CheckEntity())
                            {
                                cell.SetEntityActive(true);
                            }
                        }
                        else
                        {
                            cell.DestoryEntity();

                            if ((type & TerrainCell.Type.leftTop) != TerrainCell.Type.leftTop)
                            {
                                cell.leftTop.DestoryChildren();
                                cell.leftTop.CreateEntity();
                                // Out-of-view children are shown on their own once loaded, not
                                // through a parent swap.
                                if (cell.leftTop.CheckEntity())
                                {
                                    cell.leftTop.SetEntityActive(true);
                                }
                            }
                            else
                            {
                                cellQueue.Enqueue(cell.leftTop);
                            }
                            if ((type & TerrainCell.Type.leftDown) != TerrainCell.Type.leftDown)
                            {
                                cell.leftDown.DestoryChildren();
                                cell.leftDown.CreateEntity();
                                if (cell.leftDown.CheckEntity())
                                {
                                    cell.leftDown.SetEntityActive(true);
                                }
                            }
                            else
                            {
                                cellQueue.Enqueue(cell.leftDown);
                            }

                            if ((type & TerrainCell.Type.rightTop) != TerrainCell.Type.rightTop)
                            {
                                cell.rightTop.DestoryChildren();
                                cell.rightTop.CreateEntity();
                                if (cell.rightTop.CheckEntity())   
                                {
                                    cell.rightTop.SetEntityActive(true);
                                }
                            }
                            else
                            {
                                cellQueue.Enqueue(cell.rightTop);
                            }
                            if ((type & TerrainCell.Type.rightDown) != TerrainCell.Type.rightDown)
                            {
                                cell.rightDown.DestoryChildren();
                                cell.rightDown.CreateEntity();
                                if (cell.rightDown.CheckEntity())
                                {
                                    cell.rightDown.SetEntityActive(true);
                                }
                            }
                            else
                            {
                                cellQueue.Enqueue(cell.rightDown);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Tests overlap between the cell's world box and a square of half-size
            /// GetViewRange(cell level) around pos, by checking whether any corner of either box
            /// lies inside the other. With pos (0, 0, 0) at level 19 the square is [-100, 100) in x
            /// and z. A cell spanning x 50 to 150 and z 0 to 100 has its min corner (50, 0) inside,
            /// so it counts as in view.
            /// </summary>
            public bool CheckPointInViewRange(Vector3 pos, int level)
            {
                double viewSize = TerrainConfig.GetViewRange(this.level, level);
                double viewMinX = pos.x - viewSize;
                double viewMaxX = pos.x + viewSize;
                double viewMinZ = pos.z - viewSize;
                double viewMaxZ = pos.z + viewSize;

                if (AABBContainPoint(minPosX, maxPosX, minPosZ, maxPosZ, viewMinX, viewMinZ))
                {
                    return true;
                }
                if (AABBContainPoint(minPosX, maxPosX, minPosZ, maxPosZ, viewMinX, viewMaxZ))
                {
                    return true;
                }
                if (AABBContainPoint(minPosX, maxPosX, minPosZ, maxPosZ, viewMaxX, viewMinZ))
                {
                    return true;
                }
                if (AABBContainPoint(minPosX, maxPosX, minPosZ, maxPosZ, viewMaxX, viewMaxZ))
                {
                    return true;
                }

                if (AABBContainPoint(viewMinX, viewMaxX, viewMinZ, viewMaxZ, minPosX, minPosZ))
                {
                    return true;
                }
                if (AABBContainPoint(viewMinX, viewMaxX, viewMinZ, viewMaxZ, minPosX, maxPosZ))
                {
                    return true;
                }
                if (AABBContainPoint(viewMinX, viewMaxX, viewMinZ, viewMaxZ, maxPosX, minPosZ))
                {
                    return true;
                }
                if (AABBContainPoint(viewMinX, viewMaxX, viewMinZ, viewMaxZ, maxPosX, maxPosZ))
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Half-open on both axes: a point exactly on the max edge is outside, so boxes that
            /// only touch along an edge do not overlap through that corner.
            /// </summary>
            private bool AABBContainPoint(double minX, double maxX, double minZ, double maxZ, double x, double z)
            {
                return x >= minX && x < maxX && z >= minZ && z < maxZ;
            }

            /// <summary>
            /// Map-space test against this cell's bounds. Because it is half-open, a point on the
            /// edge two siblings share belongs to exactly one of them.
            /// </summary>
            public bool CheckPointInTileRange(double x, double y)
            {
                return x >= minMapLon && x < maxMapLon && y >= minMapLat && y < maxMapLat;
            }
            
            /// <summary>
            /// The same half-open test in world space, using only X and Z of pos.
            /// </summary>
            public bool CheckPointInTileRange(Vector3 pos)
            {
                return pos.x >= minPosX && pos.x < maxPosX && pos.z >= minPosZ && pos.z < maxPosZ;
            }

            /// <summary>
            /// Dereferences all four children; UpdateTerrain only calls it on a cell's parent,
            /// which has its children at that point.
            /// </summary>
            public void SetChildrenEntityActive(bool b)
            {
                leftTop.SetEntityActive(b);
                leftDown.SetEntityActive(b);
                rightTop.SetEntityActive(b);
                rightDown.SetEntityActive(b);
            }

            /// <summary>
            /// Only records the flag; nothing is shown or hidden until UpdateTerrainEntityActive
            /// runs.
            /// </summary>
            public void SetEntityActive(bool b)
            {
                activeEntity = b;
            }

            /// <summary>
            /// True only when every child's entity is null or has finished loading every layer it
            /// requested.
            /// </summary>
            private bool CheckChildrenEntity()
            {
                return leftTop.CheckEntity() && leftDown.CheckEntity() && rightTop.CheckEntity() && rightDown.CheckEntity();
            }

            /// <summary>
            /// Compares loaded bits with requested bits. Requested Tile | Terrain (3) with only
            /// Tile loaded (1) gives 1 &amp; 3 = 1, not 3, so the result is false. A cell with no
            /// entity reports true because there is nothing to wait for.
            /// </summary>
            private bool CheckEntity()
            {
                if (entity == null)
                {
                    return true;
                }

                return (entity.entityType & entity.entityLoadType) == entity.entityType;
            }

            /// <summary>
            /// Returns early when an entity already exists, so repeated updates do not request the
            /// same tile again. The display settings are checked before that, so a change of
            /// setting can still destroy the entity.
            /// </summary>
            private void CreateEntity()
            {
                if (TerrainConfig.displayType == TerrainEntity.EntityType.None)
                {
                    if (entity != null)
                    {
                        DestoryEntity();
                    }

                    return;
                }

                bool terrain = false;
                // terrain ends up true only when Terrain display is on and the level is in the
                // TerrainConfig.CheckEntityTerrain range (15 to 19).
                if ((TerrainConfig.displayType & TerrainEntity.EntityType.Terrain) == TerrainEntity.EntityType.Terrain)
                {
                    terrain = TerrainConfig.CheckEntityTerrain(level);
                }
                // With Terrain as the only display type, cells outside that level range get no
                // entity at all; if Tile were set as well, they would still get a flat tile.
                if(TerrainConfig.displayType == TerrainEntity.EntityType.Terrain && terrain == false)
                {
                    if (entity != null)
                    {
                        DestoryEntity();
                    }

                    return;
                }

                if (entity != null)
                {
                    return;
                }

                GameObject entityObject = TerrainAsset.Instance.CreateAsset(TerrainAsset.AssetType.entity) as GameObject;
                // The name is the level and quadrant, for example "3-leftTop", and is not unique,
                // since many cells share both.
                entityObject.name = level + "-" + type.ToString();
                entityObject.transform.SetParent(TerrainAsset.TerrainRoot);
                // Starts hidden; only the activation pass shows it, once the update pass decides
                // it should be visible.
                entityObject.gameObject.SetActive(false);

                Vector3 pos = Vector3.zero;
                // Placed at the center of the world box and scaled to its size; Abs keeps the
                // scale positive if the map-to-world conversion reverses an axis. A box from x 100
                // to 300 gives x 200 and scale 200.
                pos.x = (float)(0.5 * (maxPosX + minPosX));
                pos.y = 0;
                pos.z = (float)(0.5 * (maxPosZ + minPosZ));
                Vector3 scale = Vector3.one;
                scale.x = Mathf.Abs((float)(maxPosX - minPosX));
                scale.y = 1;
                scale.z = Mathf.Abs((float)(maxPosZ - minPosZ));
                entityObject.transform.localPosition = pos;
                entityObject.transform.localScale = scale;

                entity = entityObject.GetComponent<TerrainEntity>();

                int[] tile = GetTileID();
                entity.tileX = tile[0];
                entity.tileY = tile[1];
                entity.level = level;
                entity.mapMinLon = minMapLon;
                entity.mapMaxLon = maxMapLon;
                entity.mapMinLat = minMapLat;
                entity.mapMaxLat = maxMapLat;
                // ORs in the requested layers, which CheckEntity later compares with
                // entityLoadType.
                entity.entityType |= TerrainEntity.EntityType.Tile | (terrain ? TerrainEntity.EntityType.Terrain : TerrainEntity.EntityType.None);

                // Queued last, once the tile index, level and bounds are set on the entity.
                entity.RequestAsset();
            }

            /// <summary>
            /// Drops the reference at once, even though TerrainEntity may finish its teardown
            /// later, after a load already in flight completes.
            /// </summary>
            private void DestoryEntity()
            {
                if (entity == null)
                {
                    return;
                }

                entity.DestoryAsset();
                entity = null;
            }
            /// <summary>
            /// Each overload call clears its field through ref, so the order of the four calls does
            /// not matter.
            /// </summary>
            private void DestoryChildren()
            {
                DestoryChildren(ref leftDown);
                DestoryChildren(ref leftTop);
                DestoryChildren(ref rightDown);
                DestoryChildren(ref rightTop);
            }

            /// <summary>
            /// Depth-first: grandchildren go before the child's own entity, then the cell is handed
            /// back to TerrainAsset and the parent's field is nulled through ref.
            /// </summary>
            private void DestoryChildren(ref TerrainCell cell)
            {
                if (cell != null)
                {
                    cell.DestoryChildren();
                    cell.DestoryEntity();
                    TerrainAsset.Instance.DestoryCell(cell);
                    cell = null;
                }
            }

            /// <summary>
            /// Unlike DestoryChildren this cannot null the caller's reference, so
            /// TerrainControl.GenerateTerrain drops its root itself.
            /// </summary>
            public void DestorySelf()
            {
                DestoryChildren();
                DestoryEntity();
                TerrainAsset.Instance.DestoryCell(this);
            }

            /// <summary>
            /// Creates only missing quadrants, so existing children and their entities survive
            /// repeated updates.
            /// </summary>
            public void KeepChildrenExist()
            {
                if (leftTop == null)
                {
                    leftTop = CreateChild(Type.leftTop);
                }
                if (rightTop == null)
                {
                    rightTop = CreateChild(Type.rightTop);
                }
                if (leftDown == null)
                {
                    leftDown = CreateChild(Type.leftDown);
                }
                if (rightDown == null)
                {
                    rightDown = CreateChild(Type.rightDown);
                }
            }

            /// <summary>
            /// Returns null when the child would exceed TerrainConfig.maxLevel; a level-19 cell
            /// with maxLevel 19 gets no children.
            /// </summary>
            public TerrainCell CreateChild(Type t)
            {
                if (level + 1 > TerrainConfig.maxLevel)
                {
                    return null;
                }
                TerrainCell cell = TerrainAsset.Instance.CreateCell();
                cell.Init(this, t);
                return cell;
            }

            /// <summary>
            /// The root is built with new, whereas children come from TerrainAsset.CreateCell.
            /// </summary>
            public static TerrainCell CreateRoot()
            {
                TerrainCell cell = new TerrainCell();
                cell.Init(null, Type.root);
                return cell;
            }

            /// <summary>
            /// A child takes one quadrant of the parent's map box, split at its center. With a
            /// parent spanning [-1, 1] on both axes, leftTop gets lon [-1, 0] and lat [0, 1], and
            /// rightDown gets lon [0, 1] and lat [-1, 0]. The world box is then derived from the
            /// map corners.
            /// </summary>
            public void Init(TerrainCell p, Type t)
            {
                if (t == Type.root)
                {
                    parent = p;
                    level = 0;
                    type = t;

                    maxMapLon = MAX_LON;
                    minMapLon = MIN_LON;
                    maxMapLat = MAX_LAT;
                    minMapLat = MIN_LAT;
                }
                else
                {
                    parent = p;
                    level = p.level + 1;
                    type = t;
                    
                    double centerX = (p.maxMapLon + p.minMapLon) * 0.5;
                    double centerY = (p.maxMapLat + p.minMapLat) * 0.5;

                    switch (type)
                    {
                        case TerrainCell.Type.root:
                            break;
                        case TerrainCell.Type.leftTop:
                            minMapLon = p.minMapLon;
                            maxMapLon = centerX;
                            minMapLat = centerY;
                            maxMapLat = p.maxMapLat;
                            break;
                        case TerrainCell.Type.rightTop:
                            minMapLon = centerX;
                            maxMapLon = p.maxMapLon;
                            minMapLat = centerY;
                            maxMapLat = p.maxMapLat;
                            break;
                        case TerrainCell.Type.leftDown:
                            minMapLon = p.minMapLon;
                            maxMapLon = centerX;
                            minMapLat = p.minMapLat;
                            maxMapLat = centerY;
                            break;
                        case TerrainCell.Type.rightDown:
                            minMapLon = centerX;
                            maxMapLon = p.maxMapLon;
                            minMapLat = p.minMapLat;
                            maxMapLat = centerY;
                            break;
                        default:
                            break;
                    }
                }

                // Reset so a newly initialised cell starts hidden until an update enables it.
                activeEntity = false;
                
                // The min and max map corners are converted separately through
                // TerrainUtils.WebMercator_To_WGS84 and then CommonUtils.LatLngConvertToTransform,
                // with indices 0 and 1 passed on in that order.
                double[] minPos = TerrainUtils.WebMercator_To_WGS84(minMapLon, minMapLat);
                double[] maxPos = TerrainUtils.WebMercator_To_WGS84(maxMapLon, maxMapLat);
                CommonUtils.LatLngConvertToTransform(minPos[0], minPos[1], out minPosX, out minPosZ);
                CommonUtils.LatLngConvertToTransform(maxPos[0], maxPos[1], out maxPosX, out maxPosZ);
            }
        }
    }
}
