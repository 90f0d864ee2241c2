using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Bim.Terrain;
using UnityEngine;
using Xunit;

namespace Bim.Tests
{
    /// <summary>
    /// Map tiles and height rasters streamed into terrain meshes under the models.
    /// The server's raster is the plane 20 + 200(lng-113.2) + 100(lat-23.0) m in WGS-84; the
    /// program places tiles and models in GCJ-02 (the map tiles' frame).
    /// </summary>
    public class TerrainTests
    {
        static double Ground(double lng, double lat)
        {
            return 20.0 + 200.0 * (lng - 113.2) + 100.0 * (lat - 23.0);
        }

        /// <summary>
        /// The ground height the raster gives under a scene point: scene x/z back to GCJ-02 lng/lat
        /// through the shared origin (CommonUtils maps both linearly), then to WGS-84.
        /// </summary>
        static double GroundUnder(Vector3 world, out double lng, out double lat)
        {
            double x0, z0, x1, z1;
            CommonUtils.LatLngConvertToTransform(113.3, 23.1, out x0, out z0);
            CommonUtils.LatLngConvertToTransform(113.31, 23.11, out x1, out z1);
            lng = 113.3 + (world.x - x0) * 0.01 / (x1 - x0);
            lat = 23.1 + (world.z - z0) * 0.01 / (z1 - z0);
            double[] wgs = TerrainUtils.GCJ02_To_WGS84(lng, lat);
            return Ground(wgs[0], wgs[1]);
        }

        static TerrainEntity[] LoadedTerrain()
        {
            return UnityEngine.Object.FindObjectsOfType<TerrainEntity>()
                .Where(e => e.entityLoadType == (TerrainEntity.EntityType.Tile | TerrainEntity.EntityType.Terrain)).ToArray();
        }

        [Fact]
        public void ModelShownFromStartGetsTerrainWithRasterHeightsAndCachedTiles()
        {
            TestHost.Start(Host.Scenes.Loader, "http://127.0.0.1/index.html?id=build-jianchj&type=BUILD");
            Assert.True(TestHost.RunUntil(() => CommonUtils.UiDisplayModel != null));
            // Every level 15..19 around the model has tiles with heights, and the model stands on a
            // level-19 tile.
            Vector3 model = CommonUtils.UiDisplayModel.transform.position;
            RaycastHit hit = new RaycastHit();
            Assert.True(TestHost.RunUntil(() => LoadedTerrain().Select(e => e.level).Distinct().Count() == 5
                && Physics.Raycast(new Ray(new Vector3(model.x, 1000, model.z), Vector3.down), out hit, 2000, 1 << TerrainConfig.layer)
                && hit.collider.GetComponent<TerrainEntity>().level == 19, 1500));

            int checkedVertices = 0;
            foreach (TerrainEntity entity in LoadedTerrain())
            {
                foreach (Vector3 v in entity.GetComponent<MeshFilter>().sharedMesh.vertices)
                {
                    Vector3 world = entity.transform.TransformPoint(v);
                    double lng, lat;
                    Assert.Equal(GroundUnder(world, out lng, out lat), world.y, 0.01);
                    checkedVertices++;
                }
                Assert.True(File.Exists(TerrainConfig.RootTexture + entity.level + "/" + entity.tileX + "/" + entity.tileY + ".png"));
            }
            Assert.True(checkedVertices > 100);
            Assert.NotEmpty(Directory.GetFiles(TerrainConfig.RootHGT + "HGT_12m/gz", "*.dat"));
            Assert.Empty(Directory.GetFiles(TerrainConfig.RootPath, "*.download", SearchOption.AllDirectories));

            // The downward ray on the terrain layer meets the level-19 tile that holds the model's
            // position (113.2996, 23.0992) on the map, at the raster's height there.
            double hitLng, hitLat;
            Assert.Equal(GroundUnder(hit.point, out hitLng, out hitLat), hit.point.y, 0.01);
            // The model's base (its designElevation) stands on that ground.
            Assert.Equal(hit.point.y, model.y, 0.03);
            TerrainEntity under = hit.collider.GetComponent<TerrainEntity>();
            Assert.Equal(new[] { 427148, 227553 }, new[] { under.tileX, under.tileY });
        }

        [Fact]
        public void LinearityCameraIsKeptAboveTheTerrain()
        {
            TestHost.Start(Host.Scenes.Loader, "http://127.0.0.1/index.html?id=shape-juxq&type=SHAPE");
            Assert.True(TestHost.RunUntil(() => CommonUtils.UiDisplayModel != null && CommonUtils.UiDisplayModel.ModelType == ModelType.LINEARITY));
            ModelCamera camera = Camera.main.GetComponent<ModelCamera>();
            Assert.True(TestHost.RunUntil(() => LoadedTerrain().Any(e => e.level == 19), 1500));
            // The route's first point (its ele) lies on the ground under it.
            Vector3 first = CommonUtils.UiDisplayModel.lstPositions[0];
            RaycastHit ground;
            Assert.True(Physics.Raycast(new Ray(new Vector3(first.x, 1000, first.z), Vector3.down), out ground, 2000, 1 << TerrainConfig.layer));
            Assert.Equal(ground.point.y, first.y, 0.03);

            // Sinks the orbit target 100 m: the camera would go under the ground, and the downward
            // ray on the terrain layer lifts it to 0.5 m above the ground under it.
            camera.m_TargetPos = camera.m_TargetNewPos = camera.m_TargetPos - Vector3.up * 100;
            // The build defines UNITY_STANDALONE (Bim.csproj), so LateUpdate takes this desktop
            // path, which holds the terrain check.
            camera.LateUpdate_PC();
            Vector3 position = camera.transform.position;
            double lng, lat;
            Assert.Equal(GroundUnder(position, out lng, out lat) + 0.5, position.y, 0.01);
        }

        [Fact]
        public void TerrainOffsetPutsTheGroundAtTheGivenPointToZero()
        {
            // No model id: the main scene starts with terrain on and nothing shown.
            TestHost.Start(Host.Scenes.Loader, "http://127.0.0.1/index.html");
            Assert.True(TestHost.RunUntil(() => UnityEngine.Object.FindObjectOfType<Bootstrap>() != null && CommonUtils.terrainControl != null));
            TestHost.RunUntil(() => false, 2);

            CommonUtils.terrainControl.SetDoublePotPosition(113.3, 23.1);
            CommonUtils.terrainControl.GenerateTerrain(113.3, 23.1, true);
            double[] wgs = TerrainUtils.GCJ02_To_WGS84(113.3, 23.1);
            Assert.True(TestHost.RunUntil(() => TerrainAsset.TerrainRoot.position.y != 0, 300));
            Assert.Equal(-Ground(wgs[0], wgs[1]), TerrainAsset.TerrainRoot.position.y, 0.01);

            // Without the offset the ground keeps its own heights.
            CommonUtils.terrainControl.GenerateTerrain(113.3, 23.1, false);
            Assert.Equal(0f, TerrainAsset.TerrainRoot.position.y);

            // At depth 0 the root is drawn as a leaf, though it has no parent to hand over to.
            CommonUtils.terrainControl.maxLevel = 0;
            string log = TestHost.Capture(() => TestHost.RunUntil(() => false, 5));
            CommonUtils.terrainControl.maxLevel = TerrainConfig.maxLevel = 19;
            Assert.DoesNotContain("Exception", log);
        }

        [Fact]
        public void ConversionsAndTileIndexAtKnownPoints()
        {
            // Normalised Web Mercator -1..1 to degrees.
            Assert.Equal(new[] { 0.0, 0.0 }, TerrainUtils.WebMercator_To_WGS84(0, 0));
            double[] corner = TerrainUtils.WebMercator_To_WGS84(1, 1);
            Assert.Equal(180.0, corner[0], 9);
            Assert.Equal(85.0511287798, corner[1], 9);
            double y = 0.13195834475865498; // lat 23.1
            double[] guangzhou = TerrainUtils.WebMercator_To_WGS84(113.3 / 180.0, y);
            Assert.Equal(113.3, guangzhou[0], 9);
            Assert.Equal(23.1, guangzhou[1], 9);

            // Tiles counted from the top left (slippy map numbering).
            Assert.Equal(new[] { 26696, 14221 }, TerrainUtils.WebMercator_To_MapIndex(113.3 / 180.0, y, 15));
            Assert.Equal(new[] { 427149, 227551 }, TerrainUtils.WebMercator_To_MapIndex(113.3 / 180.0, y, 19));
            Assert.Equal(new[] { 0, 0 }, TerrainUtils.WebMercator_To_MapIndex(-1, 1, 3));

            // GCJ-02 lies about 600 m east and 300 m south of WGS-84 in Guangzhou, north-east in
            // Beijing; outside China there is no offset.
            double[] wgs = TerrainUtils.GCJ02_To_WGS84(113.3, 23.1);
            Assert.InRange(113.3 - wgs[0], 0.005, 0.006);
            Assert.InRange(wgs[1] - 23.1, 0.002, 0.003);
            double[] beijing = TerrainUtils.GCJ02_To_WGS84(116.404, 39.915);
            Assert.InRange(116.404 - beijing[0], 0.006, 0.0065);
            Assert.InRange(39.915 - beijing[1], 0.001, 0.0015);
            Assert.Equal(new[] { 2.35, 48.85 }, TerrainUtils.GCJ02_To_WGS84(2.35, 48.85));
        }

        [Fact]
        public void HeightFileSamplesAreReadBilinearlyAndNoDataOrMissingFilesGiveNone()
        {
            string dir = Path.Combine(Path.GetTempPath(), "bim-tests", "hgt-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "info.xml"), BimServer.TerrainRaster.InfoXml());
            Application.SetPersistentDataPath(dir);
            string oldUrl = TerrainOSS.url;
            TerrainHGT hgt = new TerrainHGT();
            CultureInfo culture = CultureInfo.CurrentCulture;
            try
            {
                TerrainOSS.url = new Uri(dir + "/").AbsoluteUri;
                // A locale with decimal commas reads the catalogue's dotted numbers all the same.
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                Run(hgt.LoadConfig());
                Assert.True(hgt.isInit);
                Assert.False(hgt.isError);

                // Tile 512-512 holds pixels 512..768 from the north-west corner (113.2, 23.2).
                double lng = 113.3123, lat = 23.0777;
                TerrainHGT.TerrainInfo info = hgt.GetTerrain(TerrainConfig.DataType.HGT_12m, lng, lat).Single();
                int[] ids = hgt.GetIDInfo(lng, lat, info);
                Assert.Equal(new[] { 561, 611, 512, 512 }, ids);
                string file = hgt.GetFileName(ids, info);
                Assert.Equal("HGT_12m/gz/512-512.dat", file);
                float height;
                Assert.False(hgt.GetHGTValue(file, lng, lat, ids, info, out height));

                byte[] tile = BimServer.TerrainRaster.Tile(file);
                Directory.CreateDirectory(TerrainConfig.RootHGT + "HGT_12m/gz");
                File.WriteAllBytes(TerrainConfig.RootHGT + file, tile);
                Assert.True(hgt.GetHGTValue(file, lng, lat, ids, info, out height));
                Assert.Equal(Ground(lng, lat), height, 3);

                // A no-data sample (the type's largest value) at one of the four corners.
                string nodata = "HGT_12m/gz/0-0.dat";
                byte[] tile0 = BimServer.TerrainRaster.Tile(nodata);
                Buffer.BlockCopy(BitConverter.GetBytes(float.MaxValue), 0, tile0, ((100 + 1) * 257 + 100) * 4, 4);
                File.WriteAllBytes(TerrainConfig.RootHGT + nodata, tile0);
                double nlng = 113.2 + 100.5 * 0.0002, nlat = 23.2 - 100.5 * 0.0002;
                int[] nids = hgt.GetIDInfo(nlng, nlat, info);
                Assert.Equal(nodata, hgt.GetFileName(nids, info));
                Assert.False(hgt.GetHGTValue(nodata, nlng, nlat, nids, info, out height));

                // Outside the raster there is no source at all.
                Assert.Empty(hgt.GetTerrain(TerrainConfig.DataType.HGT_12m, 113.5, 23.1));
            }
            finally
            {
                hgt.Close();
                TerrainOSS.url = oldUrl;
                CultureInfo.CurrentCulture = culture;
            }

            // A terrain host without info.xml ends the wait with an error, so tiles finish flat.
            TerrainHGT missing = new TerrainHGT();
            TerrainOSS.url = new Uri(Path.Combine(dir, "none") + "/").AbsoluteUri;
            try
            {
                Run(missing.LoadConfig());
            }
            finally
            {
                TerrainOSS.url = oldUrl;
            }
            Assert.True(missing.isInit);
            Assert.True(missing.isError);
        }

        /// <summary>Runs a coroutine outside the frame loop, waiting on the operations it yields.</summary>
        static void Run(System.Collections.IEnumerator routine)
        {
            while (routine.MoveNext())
            {
                AsyncOperation operation = routine.Current as AsyncOperation;
                while (operation != null && !operation.isDone)
                {
                    Thread.Sleep(1);
                }
            }
        }
    }
}
