/*
 * Streams map tiles through one scene-wide terrain component. Worker coroutines started in Start
 * take TerrainEntity objects from per-level queues, lowest index first. Each worker reads a cached
 * texture or elevation file, or fetches it through TerrainDownload, and hands the result back to
 * the entity. Texture loading gives the entity a texture, a material and the shared mesh_1
 * template. Elevation loading gives it a pooled mesh whose vertex heights come from TerrainHGT.
 * Meshes and materials come from Pool objects that are built lazily per AssetType from Resources
 * templates, and Clear tears all of this state down.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace Bim.Terrain
{
    public class TerrainAsset : MonoBehaviour
    {
        /// <summary>
        /// Lazily creates a GameObject named "Terrain" at the origin with identity rotation and
        /// unit scale. Unity runs Awake inside AddComponent, so the level queues already exist when
        /// the getter returns.
        /// </summary>
        public static TerrainAsset Instance
        {
            get
            {
                if (instance == null)
                {
                    var obj = new GameObject("Terrain");
                    obj.transform.position = Vector3.zero;
                    obj.transform.rotation = Quaternion.identity;
                    obj.transform.localScale = Vector3.one;
                    instance = obj.AddComponent<TerrainAsset>();
                }
                return instance;
            }
        }

        /// <summary>
        /// Reading this also creates the singleton if it does not exist yet.
        /// </summary>
        public static Transform TerrainRoot
        {
            get
            {
                return Instance.transform;
            }
        }

        /// <summary>
        /// 模板Cache
        /// </summary>
        public Dictionary<AssetType, UnityEngine.Object> assetTemplate = new Dictionary<AssetType, UnityEngine.Object>();
        /// <summary>
        /// 对象池Cache
        /// </summary>
        public Dictionary<AssetType, Pool> assetPool = new Dictionary<AssetType, Pool>();
        /// <summary>
        /// 格子缓存
        /// </summary>
        public Queue<TerrainCell> cellPool = new Queue<TerrainCell>();
        /// <summary>
        /// 地物排队等候（根据级别优先选择Entity）
        /// </summary>
        public List<LinkedList<TerrainEntity>> entityQueue = new List<LinkedList<TerrainEntity>>();
        /// <summary>
        /// 地形排队等候（根据级别优先选择Entity）
        /// </summary>
        public List<LinkedList<TerrainEntity>> entityTerrainQueue = new List<LinkedList<TerrainEntity>>();
        /// <summary>
        /// 下载器
        /// </summary>
        public TerrainDownload download = new TerrainDownload();
        /// <summary>
        /// 读取数据管理器
        /// </summary>
        public TerrainHGT terrainHGT = new TerrainHGT();
        /// <summary>
        /// TerrainAsset实例
        /// </summary>
        private static TerrainAsset instance;

        /// <summary>
        /// 实例化
        /// </summary>
        private void Awake()
        {
            // Creates one FIFO list per level, 23 in all. AddEntity and AddTerrainEntity index
            // these lists by entity.level, so levels must be 0 to 22.
            for (int i = 0; i < 23; i++)
            {
                entityQueue.Add(new LinkedList<TerrainEntity>());
                entityTerrainQueue.Add(new LinkedList<TerrainEntity>());
            }
        }

        /// <summary>
        /// 加载地物
        /// </summary>
        private void Start()
        {
            // Starts five texture workers that share entityQueue. Each worker is delayed by its
            // index in seconds (0 to 4), so they do not all begin on the same frame.
            for (int i = 0; i < 5; i++)
            {
                StartCoroutine(LoadEntityAsset(i));
            }

            // The elevation workers run under CoroutineDispatcher, so their per-vertex work is
            // time-sliced in 19 ms budgets instead of taking at least one frame per yield.
            for (int i = 0; i < 5; i++)
            {
                StartCoroutine(CoroutineDispatcher(LoadTerrainEntityAsset(i)));
            }
            //导入HGT配置文件
            StartCoroutine(terrainHGT.LoadConfig());
        }

        public void Update()
        {

        }

        /// <summary>
        /// Runs a nested coroutine tree inside a single Unity coroutine. When the current
        /// enumerator yields another IEnumerator, the current one is pushed onto the stack and the
        /// child runs inline. When the child ends, its parent is popped and resumed. Only
        /// YieldInstruction values (such as WaitForSeconds) are passed out to Unity. Plain values
        /// such as 0 do not pause anything; the dispatcher yields a frame only after more than 19
        /// ms have passed since the last yield.
        /// </summary>
        private IEnumerator CoroutineDispatcher(IEnumerator target)
        {
            Stack<IEnumerator> tasks = new Stack<IEnumerator>();
            tasks.Push(target);
            DateTime start = DateTime.Now;
            while (tasks.Count > 0)
            {
                IEnumerator cur = tasks.Pop();
                while (cur.MoveNext())
                {
                    if (cur.Current is IEnumerator)
                    {
                        tasks.Push(cur);
                        cur = (IEnumerator)cur.Current;
                    }
                    if (cur.Current is YieldInstruction)
                        yield return cur.Current;
                    //每一次MoveNext()会让我们的函数往后执行，当执行时间大于19ms时，
                    //我们停止执行MoveNext()，让出cpu
                    if ((DateTime.Now - start).TotalMilliseconds > 19)
                    {
                        //重置计时
                        start = DateTime.Now;
                        yield return 0;
                    }
                }
            }
        }

        /// <summary>
        /// 设置偏移值
        /// </summary>
        /// <param name="lon"></param>
        /// <param name="lat"></param>
        public void SetTerrainOffset(double lon = -1, double lat = -1)
        {
            // The default (-1, -1) means no offset: the root returns to the origin.
            if (lon == -1 && lat == -1)
            {
                transform.position = Vector3.zero;
            }
            else
            {
                StartCoroutine(SetTerrainOffsetDelay(lon, lat));
            }
        }
        /// <summary>
        /// Samples the 12 m elevation at the given point and lowers the root by that height, so the
        /// terrain at that point sits at y = 0. For example, a height of 35 gives a position y of
        /// -35.
        /// </summary>
        private IEnumerator SetTerrainOffsetDelay(double lon, double lat)
        {
            // A one-element array lets GetHGTValue write the height back through its
            // vertices/index parameters.
            Vector3[] result = new Vector3[]
            {
                Vector3.zero
            };
            while (terrainHGT.isError) yield break;
            while (!terrainHGT.isInit) yield return 0;
            // The input point passes through TerrainUtils.GCJ02_To_WGS84 before lookup.
            double[] pos = TerrainUtils.GCJ02_To_WGS84(lon, lat);
            yield return GetHGTValue(TerrainConfig.DataType.HGT_12m, pos[0], pos[1], result, 0);
            transform.position = new Vector3(transform.position.x, -result[0].y, transform.position.z);
        }

        /// <summary>
        /// 添加TerrainEntity
        /// </summary>
        /// <param name="entity"></param>
        public LinkedListNode<TerrainEntity> AddTerrainEntity(TerrainEntity entity)
        {
            // Returns the list node so the caller can later remove the entity in O(1) through
            // RemoveTerrainEntity.
            LinkedListNode<TerrainEntity> node = entityTerrainQueue[entity.level].AddLast(entity);
            return node;
        }
        /// <summary>
        /// 移除TerrainEntity
        /// </summary>
        /// <param name="entity"></param>
        public void RemoveTerrainEntity(LinkedListNode<TerrainEntity> entity)
        {
            // A node whose List is null has already been taken by a worker or removed, so removing
            // it twice is a no-op.
            if (entity.List != null)
            {
                entity.List.Remove(entity);
            }
        }
        /// <summary>
        /// 加载地形（按级别优先）
        /// </summary>
        private IEnumerator LoadTerrainEntityAsset(int i)
        {
            // Elevation worker. It scans from level index 0 upward, takes the head of the first
            // non-empty list and loads it. It then restarts the scan from 0 on the next pass. So
            // if levels 3 and 10 both hold entities, level 3 is served first.
            yield return new WaitForSeconds(i);
            while (true)
            {
                for (int index = 0; index < entityTerrainQueue.Count; index++)
                {
                    LinkedList<TerrainEntity> list = entityTerrainQueue[index];
                    if (list.Count != 0)
                    {
                        TerrainEntity entity = list.First.Value;
                        list.RemoveFirst();
                        yield return LoadTerrainEntityAsset(entity);
                        // The break makes every pass handle at most one entity, so newly queued
                        // lower-index entities can jump ahead.
                        break;
                    }
                }
                yield return 0;
            }
        }
        /// <summary>
        /// 加载地形
        /// </summary>
        private IEnumerator LoadTerrainEntityAsset(TerrainEntity entity)
        {
            // Loads elevation for one entity. Every early exit still calls OnLoadTerrainFinish, so
            // the entity is never left in its loading state.
            entity.StartLoading();
            AssetType meshType;
            int resolution;
            if (!TerrainConfig.GetTerrainMeshInfo(entity, out meshType, out resolution))
            {
                entity.OnLoadTerrainFinish();
                yield break;
            }
            // This loop runs at most once, so it acts as an if: an elevation data error ends the
            // load at once.
            while (terrainHGT.isError)
            {
                entity.OnLoadTerrainFinish();
                yield break;
            }
            while (!terrainHGT.isInit) yield return 0;
            // The HGT source is chosen by the entity's level.
            TerrainConfig.DataType dataType = TerrainConfig.GetDataType(entity.level);
            //创建下载文件路径
            if (!Directory.Exists(TerrainConfig.RootHGT))
            {
                Directory.CreateDirectory(TerrainConfig.RootHGT);
            }
            // A mesh of resolution N has N+1 vertices per side. For example, resolution 16 gives a
            // 17×17 grid of 289 vertices.
            int meshSize = resolution + 1;
            // The tile's corner bounds pass through TerrainUtils.WebMercator_To_WGS84 and then
            // GCJ02_To_WGS84 before height lookup.
            double[] min = TerrainUtils.WebMercator_To_WGS84(entity.mapMinLon, entity.mapMinLat);
            double[] max = TerrainUtils.WebMercator_To_WGS84(entity.mapMaxLon, entity.mapMaxLat);
            min = TerrainUtils.GCJ02_To_WGS84(min[0], min[1]);
            max = TerrainUtils.GCJ02_To_WGS84(max[0], max[1]);
            // The mesh comes from the pool for meshType. Vertices and uvs are copies, so the
            // changes only apply once they are assigned back below.
            Mesh mesh = CreateAsset(meshType) as Mesh;
            Vector3[] vertices = mesh.vertices;
            Vector2[] uvs = mesh.uv;
            //计算每一个网格坐标的高度地图坐标
            for (int x = 0; x < meshSize; x++)
            {
                for (int y = 0; y < meshSize; y++)
                {

                    // Vertices are laid out row-major by y. Each vertex's UV in the 0 to 1 range
                    // places it linearly between the min and max corners. For example, uv (0.5,
                    // 0.25) gives min.lon + 0.5·Δlon and min.lat + 0.25·Δlat.
                    int index = y * meshSize + x;
                    Vector2 uv = uvs[index];
                    double mapLon = (max[0] - min[0]) * uv.x + min[0];
                    double mapLat = (max[1] - min[1]) * uv.y + min[1];
                    // GetHGTValue is yielded as a nested enumerator, which the dispatcher runs
                    // inline. The following yield of 0 only gives up the frame once the 19 ms
                    // budget is spent.
                    yield return GetHGTValue(dataType, mapLon, mapLat, vertices, index);
                    yield return 0;
                }
            }

            //重新赋值给mesh
            mesh.vertices = vertices;
            // Bounds are recalculated because the vertex heights changed.
            mesh.RecalculateBounds();
            // Any mesh from an earlier load goes back to its own pool before the new one is
            // assigned.
            if (entity.mesh != null)
            {
                Instance.DestoryAsset(entity.meshType, entity.mesh);
                entity.mesh = null;
            }
            entity.mesh = mesh;
            entity.meshType = meshType;
            entity.OnLoadTerrainFinish();
        }

        /// <summary>
        /// 获取数据高度
        /// </summary>
        /// <param name="type"></param>
        /// <param name="mapLon"></param>
        /// <param name="mapLat"></param>
        /// <param name="vertices"></param>
        /// <param name="index"></param>
        public IEnumerator GetHGTValue(TerrainConfig.DataType type, double mapLon, double mapLat, Vector3[] vertices, int index)
        {
            // Vector3 is a struct, so pos is a copy and is stored back into vertices[index] at the
            // end.
            Vector3 pos = vertices[index];
            List<TerrainHGT.TerrainInfo> infoList = terrainHGT.GetTerrain(type, mapLon, mapLat);
            // Tries each candidate data source that GetTerrain returns, in order, and stops at the
            // first one that yields a height. If none succeeds, the vertex keeps its original y.
            for (int i = 0; i < infoList.Count; i++)
            {
                TerrainHGT.TerrainInfo terrainInfo = infoList[i];
                int[] ids = terrainHGT.GetIDInfo(mapLon, mapLat, terrainInfo);
                string filename = terrainHGT.GetFileName(ids, terrainInfo);
                string localPath = TerrainConfig.RootHGT + filename;
                string url = TerrainConfig.GetDemUrl(filename);
                //未下载则开启下载
                if (!File.Exists(localPath))
                {
                    var info = download.Add(TerrainDownload.DownloadType.HGT, localPath, url);
                    while (!info.async.isDone)
                    {
                        yield return 0;
                    }
                    UnityWebRequest www = info.www;
                    if (www.isNetworkError || www.isHttpError)
                    {
                        Debug.Log($"hgt:{filename}  {www.error}");
                    }
                    // The finished download entry is removed whether or not the request succeeded.
                    download.Remove(localPath);
                }
                if (terrainHGT.GetHGTValue(filename, mapLon, mapLat, ids, terrainInfo, out pos.y))
                {
                    break;
                }
            }
            vertices[index] = pos;
        }

        /// <summary>
        /// 添加Entity
        /// </summary>
        /// <param name="entity"></param>
        public LinkedListNode<TerrainEntity> AddEntity(TerrainEntity entity)
        {
            // Same per-level queueing as AddTerrainEntity, but on the texture queue.
            LinkedListNode<TerrainEntity> node = entityQueue[entity.level].AddLast(entity);
            return node;
        }
        /// <summary>
        /// 移除Entity
        /// </summary>
        /// <param name="entity"></param>
        public void RemoveEntity(LinkedListNode<TerrainEntity> entity)
        {
            if (entity.List != null)
            {
                entity.List.Remove(entity);
            }
        }
        /// <summary>
        /// 加载地形与模型
        /// </summary>
        private IEnumerator LoadEntityAsset(int i)
        {
            // Texture worker. It uses the same lowest-index-first, one-entity-per-pass scan as the
            // elevation worker, but runs as a plain Unity coroutine, so each nested yield takes at
            // least a frame.
            yield return new WaitForSeconds(i);
            while (true)
            {
                for (int index = 0; index < entityQueue.Count; index++)
                {
                    LinkedList<TerrainEntity> list = entityQueue[index];
                    if (list.Count != 0)
                    {
                        TerrainEntity entity = list.First.Value;
                        list.RemoveFirst();
                        yield return LoadEntityAsset(entity);
                        break;
                    }
                }
                yield return 0;
            }
        }
        /// <summary>
        /// 加载地形与模型
        /// </summary>
        private IEnumerator LoadEntityAsset(TerrainEntity entity)
        {
            entity.StartLoading();
            string url = TerrainConfig.GetTextureUrl(entity.tileX, entity.tileY, entity.level);
            // Tiles are cached on disk as RootTexture/level/tileX/tileY.png. For example, level 5,
            // x 12, y 7 gives ".../5/12/7.png".
            string dir = TerrainConfig.RootTexture + entity.level + "/" + entity.tileX + "/";
            string filename = entity.tileY + ".png";
            string localPath = dir + filename;
            //创建下载文件路径
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            // data stays null when the download fails, and that leaves the entity with a null
            // texture.
            byte[] data = null;
            //未下载则开启下载
            if (!File.Exists(localPath))
            {
                var info = download.Add(TerrainDownload.DownloadType.Texture, localPath, url);
                while (!info.async.isDone)
                {
                    yield return 0;
                }
                UnityWebRequest www = info.www;
                if (www.isNetworkError || www.isHttpError)
                {
                    Debug.Log($"level{entity.level} {entity.tileX}-{entity.tileY}  {www.error}");
                }
                else
                {
                    data = File.ReadAllBytes(localPath);
                }
                download.Remove(localPath);
            }
            else
            {
                data = File.ReadAllBytes(localPath);
            }

            Texture2D texture = data == null ? null : LoadImage(data);
            //赋值
            entity.texture = texture;
            // The material comes from a non-common pool, so it is a separate instance. mesh_1
            // comes from a common pool, so every entity shares the same template mesh.
            entity.material = CreateAsset(AssetType.material) as Material;
            entity.mesh = CreateAsset(AssetType.mesh_1) as Mesh;
            entity.meshType = AssetType.mesh_1;
            entity.OnLoadFinish();
        }

        /// <summary>
        /// 加载贴图
        /// </summary>
        public static Texture2D LoadImage(byte[] data)
        {
            // The 800×600 size is only a starting size: Texture2D.LoadImage resizes the texture to
            // match the decoded image.
            Texture2D tex = new Texture2D(800, 600);
            tex.LoadImage(data);
            return tex;
        }
        /// <summary>
        /// 创建一个Cell
        /// </summary>
        public TerrainCell CreateCell()
        {
            // Reuses a pooled cell when one is available, otherwise allocates a new one.
            if (cellPool.Count > 0)
            {
                return cellPool.Dequeue();
            }
            return new TerrainCell();
        }
        /// <summary>
        /// 销毁一个Cell
        /// </summary>
        public void DestoryCell(TerrainCell cell)
        {
            // At most 100 cells are kept; any cell returned beyond that is dropped and not reused.
            if (cellPool.Count < 100)
            {
                cellPool.Enqueue(cell);
            }
        }
        /// <summary>
        /// 创建一个资源
        /// </summary>
        public UnityEngine.Object CreateAsset(AssetType type)
        {
            // The pool for a type is built on first use.
            KeepPoolExist(type);
            return assetPool[type].Create();
        }
        /// <summary>
        /// 销毁一个资源
        /// </summary>
        public void DestoryAsset(AssetType type, UnityEngine.Object obj)
        {
            //不存在缓存中
            if (!assetPool.ContainsKey(type))
            {
                // An object whose type never had a pool is destroyed at once.
                GameObject.DestroyImmediate(obj);
                return;
            }

            assetPool[type].Destory(obj);
        }
        /// <summary>
        /// Resources下创建
        /// </summary>
        public UnityEngine.Object InstanceResourcesAsset(AssetType type, bool isCommon)
        {
            // Each type's template is loaded once and cached in assetTemplate. A common request
            // returns that shared template itself; any other request returns a fresh Instantiate
            // copy.
            UnityEngine.Object obj = null;
            if (assetTemplate.ContainsKey(type))
            {
                obj = assetTemplate[type];
            }
            else
            {
                obj = AssetLoader.Load(GetAssetResourcesPath(type));
                assetTemplate[type] = obj;
            }
            if (isCommon)
            {
                return obj;
            }
            return GameObject.Instantiate(obj);
        }
        /// <summary>
        /// 确保对象池存在
        /// </summary>
        public void KeepPoolExist(AssetType type)
        {
            // mesh_1 is the only type whose pool is common (it hands out the shared template).
            // Every other type, including the explicitly listed mesh sizes, gets a pool that hands
            // out new copies.
            if (!assetPool.ContainsKey(type))
            {
                Pool pool = new Pool();
                switch (type)
                {
                    case AssetType.mesh_1:
                        {
                            pool.commonType = true;
                            pool.AddListener(() =>
                            {
                                return InstanceResourcesAsset(type, true);
                            });
                        }
                        break;
                    case AssetType.mesh_2:
                    case AssetType.mesh_4:
                    case AssetType.mesh_8:
                    case AssetType.mesh_16:
                    case AssetType.mesh_32:
                    case AssetType.mesh_64:
                        {
                            pool.commonType = false;
                            pool.AddListener(() =>
                            {
                                return InstanceResourcesAsset(type, false);
                            });
                        }
                        break;
                    default:
                        {
                            pool.commonType = false;
                            pool.AddListener(() =>
                            {
                                return InstanceResourcesAsset(type, false);
                            });
                        }
                        break;
                }
                assetPool[type] = pool;
            }
        }
        /// <summary>
        /// 获取地形资源路径（Resources加载方式）
        /// </summary>
        private string GetAssetResourcesPath(AssetType type)
        {
            // Maps each asset type to its Resources name. A type not listed returns null.
            switch (type)
            {
                case AssetType.material:
                    return "TerrainMat";
                case AssetType.mesh_1:
                    return "Terrain_1";
                case AssetType.mesh_2:
                    return "Terrain_2";
                case AssetType.mesh_4:
                    return "Terrain_4";
                case AssetType.mesh_8:
                    return "Terrain_8";
                case AssetType.mesh_16:
                    return "Terrain_16";
                case AssetType.mesh_32:
                    return "Terrain_32";
                case AssetType.mesh_64:
                    return "Terrain_64";
                case AssetType.entity:
                    return "TerrainObj";
            }
            return null;
        }
        /// <summary>
        /// 清理
        /// </summary>
        public void Clear()
        {
            // Dropping the templates only clears the cache references. The pools destroy only the
            // objects still queued in them.
            assetTemplate.Clear();
            foreach (Pool pool in assetPool.Values)
            {
                pool.Clear();
            }
            assetPool.Clear();
            cellPool.Clear();
            for (int i = 0; i < entityQueue.Count; i++)
            {
                LinkedList<TerrainEntity> entity = entityQueue[i];
                var temp = entity.First;
                while (temp != null)
                {
                    // Queued entities that were never loaded are destroyed right away. The
                    // per-level lists are then removed as well.
                    GameObject.DestroyImmediate(temp.Value);
                    temp = temp.Next;
                }
                entity.Clear();
            }
            entityQueue.Clear();
            for (int i = 0; i < entityTerrainQueue.Count; i++)
            {
                LinkedList<TerrainEntity> entity = entityTerrainQueue[i];
                var temp = entity.First;
                while (temp != null)
                {
                    GameObject.DestroyImmediate(temp.Value);
                    temp = temp.Next;
                }
                entity.Clear();
            }
            entityTerrainQueue.Clear();
            terrainHGT.Close();
            download.Close();
        }
        /// <summary>
        /// 干掉
        /// </summary>
        private void OnDestroy()
        {
            Clear();
        }
        public enum AssetType
        {
            material,
            mesh_1,
            mesh_2,
            mesh_4,
            mesh_8,
            mesh_16,
            mesh_32,
            mesh_64,

            entity
        }

        /// <summary>
        /// 对象池
        /// </summary>
        public class Pool
        {
            /// <summary>
            /// Replaces any earlier callback; a pool holds only one creation function.
            /// </summary>
            public void AddListener(Func<UnityEngine.Object> callback)
            {
                OnInstance = callback;
            }
            /// <summary>
            /// 池子当前容量
            /// </summary>
            public int capacity;
            /// <summary>
            /// 创建回调
            /// </summary>
            public Func<UnityEngine.Object> OnInstance = () => { return null; };
            /// <summary>
            /// 对象池
            /// </summary>
            public Queue<UnityEngine.Object> list = new Queue<UnityEngine.Object>();
            /// <summary>
            /// 最大容量
            /// </summary>
            public int maxCount = 1000;
            /// <summary>
            /// 是否为公共单例
            /// </summary>
            public bool commonType;
            /// <summary>
            /// 创建对象
            /// </summary>
            public virtual UnityEngine.Object Create()
            {
                // A common pool never queues anything: it calls OnInstance on every request.
                if (commonType)
                {
                    return OnInstance();
                }
                // A non-common pool reuses queued objects first, and only creates a new one when
                // the queue is empty.
                if (list.Count > 0)
                {
                    return list.Dequeue();
                }
                capacity++;
                return OnInstance();
            }
            /// <summary>
            /// 销毁对象
            /// </summary>
            public virtual void Destory(UnityEngine.Object t)
            {
                // A common pool ignores returned objects, so its shared template is never
                // destroyed here.
                if (!commonType)
                {
                    // Up to maxCount (1000) returned objects are kept for reuse. Any beyond that
                    // are destroyed, and capacity is lowered to match.
                    if (list.Count < maxCount)
                    {
                        list.Enqueue(t);
                    }
                    else
                    {
                        capacity--;
                        GameObject.DestroyImmediate(t);
                    }
                }
            }
            /// <summary>
            /// 清理
            /// </summary>
            public void Clear()
            {
                // Destroys only the queued objects; objects handed out by Create are not tracked.
                while (list.Count > 0)
                {
                    GameObject.DestroyImmediate(list.Dequeue());
                }
            }
        }
    }
}
