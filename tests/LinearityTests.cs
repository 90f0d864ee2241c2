using System;
using System.Collections.Generic;
using System.Linq;
using Bim.Component;
using Bim.Model;
using UnityEngine;
using Xunit;

namespace Bim.Tests
{
    /// <summary>
    /// The linear-route parts (LinearityBaseComponent, LinearityPlacementComponent,
    /// TiMianLinearityComponent, UXingLinearityComponent) and the two models ZhenDun1Model and
    /// GongShuiJingModel, each through the program's own path (Generate, then GenerateCost).
    /// </summary>
    public class LinearityTests
    {
        /// <summary>
        /// The world-space vertices of every mesh under the model.
        /// </summary>
        static List<Vector3> WorldVertices(UnityEngine.Component model)
        {
            List<Vector3> points = new List<Vector3>();
            foreach (MeshFilter filter in model.GetComponentsInChildren<MeshFilter>())
            {
                if (filter.sharedMesh != null && filter.sharedMesh.triangles.Length > 0)
                    points.AddRange(filter.sharedMesh.vertices.Select(p => filter.transform.TransformPoint(p)));
            }
            return points;
        }

        static float FlatDistanceToRoute(Vector3 p, List<Vector3> route)
        {
            float best = float.MaxValue;
            Vector2 q = new Vector2(p.x, p.z);
            for (int i = 1; i < route.Count; i++)
            {
                Vector2 a = new Vector2(route[i - 1].x, route[i - 1].z);
                Vector2 b = new Vector2(route[i].x, route[i].z);
                float t = Mathf.Clamp01(Vector2.Dot(q - a, b - a) / (b - a).sqrMagnitude);
                best = Mathf.Min(best, (a + (b - a) * t - q).magnitude);
            }
            return best;
        }

        /// <summary>
        /// The mesh is not empty, no part of it strays more than reach from the route, and it runs
        /// the route's whole length: each end point has mesh within reach.
        /// </summary>
        static void AssertFollowsRoute(List<Vector3> mesh, List<Vector3> route, float reach)
        {
            Assert.NotEmpty(mesh);
            Assert.All(mesh, p => Assert.True(FlatDistanceToRoute(p, route) < reach, "vertex " + p + " is off the route"));
            foreach (Vector3 end in new[] { route[0], route[route.Count - 1] })
            {
                Assert.Contains(mesh, p => new Vector2(p.x - end.x, p.z - end.z).magnitude < reach && Mathf.Abs(p.y - end.y) < reach);
            }
        }

        // Every linear type LineAssistant knows, from the start: its SHAPE record has four points
        // and no attributes, so the model runs on its defaults.
        [Theory]
        [InlineData("shape-juxq", typeof(LinearityJuXingModel))]
        [InlineData("shape-tixq", typeof(LinearityTiXingQuModel))]
        [InlineData("shape-uxq", typeof(LinearityUXingModel))]
        [InlineData("shape-yuanxing", typeof(LinearityGuanDaoModel))]
        [InlineData("shape-fuxsidq", typeof(LinearityDangQiangFuXieShiModel))]
        [InlineData("shape-yangxsidq", typeof(LinearityDangQiangYangXieShiModel))]
        [InlineData("shape-hengzsidq", typeof(LinearityDangQiangHengZhongShiModel))]
        [InlineData("shape-bingwxsidq", typeof(LinearityDangQiangBingXiangShiModel))]
        [InlineData("shape-anpsidq", typeof(LinearityDangQiangAnPoModel))]
        public void ShapeRecordShowsItsSectionSweptAlongTheRoute(string id, Type type)
        {
            TestHost.Start(Host.Scenes.Loader, "http://127.0.0.1/index.html?id=" + id + "&type=SHAPE");
            Assert.True(TestHost.RunUntil(() => CommonUtils.UiDisplayModel != null && CommonUtils.UiDisplayModel.id == id, 1500));
            BaseModel model = CommonUtils.UiDisplayModel;
            Assert.IsType(type, model);
            Assert.Equal(ModelType.LINEARITY, model.ModelType);
            Assert.Equal(4, model.lstPositions.Count);
            AssertFollowsRoute(WorldVertices(model), model.lstPositions, 15);
        }

        // The two structures BuildAssistant now instantiates, from the start, on their defaults.
        [Fact]
        public void ZhenDun1RecordShowsTheBlockOnItsBeddingAndReplacedFoundation()
        {
            TestHost.Start(Host.Scenes.Loader, "http://127.0.0.1/index.html?id=build-prxsszhend&type=BUILD");
            Assert.True(TestHost.RunUntil(() => CommonUtils.UiDisplayModel != null, 1500));
            ZhenDun1Model model = Assert.IsType<ZhenDun1Model>(CommonUtils.UiDisplayModel);
            Assert.Equal(new[] { "镇墩", "垫层", "换基" }, model.lstComponents.Select(c => c.name));
            Assert.Equal(new[] { "镇墩", "垫层", "换基" }, model.LstMats.Select(m => m.name));
            // GenerateCost ran: each part carries its material and a cost code.
            Assert.All(new BaseMultiComponent[] { model.zhenDun, model.dianCeng, model.huanJi }, c =>
            {
                Assert.Equal(c.material.name, c.materialsObj.Name);
                Assert.False(string.IsNullOrEmpty(c.materialsObj.Code));
            });

            // Plan: the replaced foundation overhangs the 3 x 3 block by 0.5 on each side. Height:
            // from the cover over the rising pipe (its bottom 1.5 tan 30° up at the block's end,
            // 1 + 0.8 across it) down to under the foundation (0.5 + 0.6 + 2 + 0.1 + 0.3 below the
            // pipe's centre).
            Bounds b = Bounds(WorldVertices(model));
            Vector3 at = model.transform.position;
            Assert.Equal(4f, b.size.x, 2);
            Assert.Equal(4f, b.size.z, 2);
            Assert.Equal(at.y - 0.5f + 1.5f * Mathf.Tan(Mathf.PI / 6) + 1.8f * Mathf.Cos(Mathf.PI / 6), b.max.y, 2);
            Assert.Equal(at.y - 3.5f, b.min.y, 2);
            Assert.Equal(at.x, b.center.x, 2);
            Assert.Equal(at.z, b.center.z, 2);
        }

        [Fact]
        public void GongShuiJingRecordShowsCoverWallAndSlabDownTheShaft()
        {
            TestHost.Start(Host.Scenes.Loader, "http://127.0.0.1/index.html?id=build-gongshj&type=BUILD");
            Assert.True(TestHost.RunUntil(() => CommonUtils.UiDisplayModel != null, 1500));
            GongShuiJingModel model = Assert.IsType<GongShuiJingModel>(CommonUtils.UiDisplayModel);
            Assert.Equal(new[] { "井盖", "井壁", "底板" }, model.lstComponents.Select(c => c.name));

            // The slab (1 + 2 x 0.24 + 2 x 0.1 wide) is the widest part; the cover's top is at the
            // design elevation and the slab's underside 3 + 0.2 below it.
            Bounds b = Bounds(WorldVertices(model));
            Vector3 at = model.transform.position;
            Assert.Equal(1.68f, b.size.x, 2);
            Assert.Equal(1.68f, b.size.z, 2);
            Assert.Equal(at.y, b.max.y, 2);
            Assert.Equal(at.y - 3.2f, b.min.y, 2);
            // The shaft is open: its axis, under the cover, crosses none of the well's parts.
            Assert.False(Physics.Raycast(new Ray(at + new Vector3(0, -0.2f, 0), Vector3.down), 2.5f, ~(1 << Bim.Terrain.TerrainConfig.layer)));
        }

        // The assembled inspection well's valve sits in the shaft on its pier (top 2.8 - 0.3 down),
        // not above the cover.
        [Fact]
        public void PinZhJChJRecordShowsTheValveOnThePierInTheShaft()
        {
            TestHost.Start(Host.Scenes.Loader, "http://127.0.0.1/index.html?id=build-pinzhjchj&type=BUILD");
            Assert.True(TestHost.RunUntil(() => CommonUtils.UiDisplayModel != null, 1500));
            JianChaJingYuZhiModel model = Assert.IsType<JianChaJingYuZhiModel>(CommonUtils.UiDisplayModel);
            Bounds valve = Bounds(WorldVertices(model.transform.Find("闸阀")));
            Vector3 at = model.transform.position;
            Assert.InRange(valve.min.y, at.y - 2.5f - 0.01f, at.y - 2.4f);
            Assert.True(valve.max.y < at.y - 2f);
        }

        static Bounds Bounds(List<Vector3> points)
        {
            Assert.NotEmpty(points);
            Bounds b = new Bounds(points[0], Vector3.zero);
            foreach (Vector3 p in points)
                b.Encapsulate(p);
            return b;
        }

        /// <summary>
        /// A model as the GameManager scene holds it (prefab fields and materials wired by the
        /// host), instantiated on a route, with the inspector values the setup gives it.
        /// </summary>
        static T OnRoute<T>(List<Vector3> route, Action<T> setup = null) where T : BaseModel
        {
            TestHost.StartGame(typeof(T).Name);
            Assert.True(TestHost.RunUntil(() => CommonUtils.materialsStandardFactory != null, 50));
            GameManager manager = GameObject.Find("GameManager").GetComponent<GameManager>();
            T model = (T)UnityEngine.Object.Instantiate(manager.objectPrefabs);
            setup?.Invoke(model);
            model.lstPositions = route;
            model.Generate(route[0]);
            model.GenerateCost();
            return model;
        }

        // A bank of ratio 0, as the inspector may hold it, stands upright: its lines, drawn as a
        // pick draws them, mark its height with no run along the ground.
        [Fact]
        public void UprightBankDrawsItsHeightLine()
        {
            List<Vector3> route = new List<Vector3> { new Vector3(0, 0, 0), new Vector3(20, 0, 0), new Vector3(20, 0, 20) };
            LinearityDangQiangAnPoModel model = OnRoute<LinearityDangQiangAnPoModel>(route, bank => bank.ratioPo = 0);
            BaseMultiComponent bank = model.lstComponents.Single(c => c.name == "岸坡");
            bank.lineObjects.ForEach(line => line.StartDrawLine());
            Assert.Contains(UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>(), t => t.text == "高h:1000mm");
        }

        // LinearitySuiDongModel is reached by no loader and has no route of its own, so it is
        // placed on one here, on its defaults.
        [Fact]
        public void SuiDongModelLinesTheTunnelAlongTheRouteWithSeepagePipesAtEachStep()
        {
            // The model places itself at the route's first point.
            List<Vector3> route = new List<Vector3> { new Vector3(16, 2, 8), new Vector3(56, 2, 8), new Vector3(86, 3, 38), new Vector3(86, 3, 88) };
            LinearitySuiDongModel model = OnRoute<LinearitySuiDongModel>(route);
            foreach (string part in new[] { "顶拱", "侧墙", "底板", "外壁" })
            {
                Transform child = model.transform.Find(part);
                Assert.NotNull(child);
                AssertFollowsRoute(WorldVertices(child), route, 4);
            }
            // Rows of seepage pipes every 4 m along the ~131 m centre line (its corners rounded
            // with 15.3 m), the first at the start.
            Transform pipes = model.transform.Find("渗管");
            Assert.NotNull(pipes);
            AssertFollowsRoute(WorldVertices(pipes), route, 4);
            List<Vector3> rows = pipes.Cast<Transform>().Where(t => t.gameObject.activeSelf && t.name.StartsWith("go_"))
                .OrderBy(t => int.Parse(t.name.Substring(5))).Select(t => t.position).ToList();
            Assert.Equal(33, rows.Count);
            Assert.Equal(route[0], rows[0]);
            for (int i = 1; i < rows.Count; i++)
                Assert.InRange(Vector3.Distance(rows[i - 1], rows[i]), 3.95f, 4.0001f);
        }

        // A three-point route is one swept segment, closed at both ends: a closed mesh holds the
        // same volume whatever origin it is measured from.
        [Fact]
        public void SuiDongModelOnOneSegmentClosesItsLiningAtBothEnds()
        {
            List<Vector3> route = new List<Vector3> { new Vector3(0, 0, 0), new Vector3(40, 0, 0), new Vector3(40, 0, 40) };
            LinearitySuiDongModel model = OnRoute<LinearitySuiDongModel>(route);
            foreach (string part in new[] { "顶拱", "侧墙", "底板" })
            {
                Mesh mesh = model.transform.Find(part).GetComponent<MeshFilter>().sharedMesh;
                Mesh moved = new Mesh();
                moved.vertices = mesh.vertices.Select(p => p + new Vector3(100, 100, 100)).ToArray();
                moved.subMeshCount = mesh.subMeshCount;
                for (int s = 0; s < mesh.subMeshCount; s++)
                    moved.SetTriangles(mesh.GetTriangles(s), s);
                float volume = Volume.GetInstance().VolumeOfMesh(mesh);
                Assert.Equal(volume, Volume.GetInstance().VolumeOfMesh(moved), volume * 0.01f);
            }
        }

        // The sweep's rules: pieces join where the last one ended, corners are rounded with the
        // radius (the centre line runs 15 + 2 x 7.85 arc + 10 + 15 m here), and the swept solid is
        // closed and faces out, so its volume is the section's area times that length. A closed
        // outline (the channel: 2.5 x 2 less its 1 x 2 bore) and a tube (the pipe: 12-sided rings
        // 0.5 and 0.52 m) take different branches.
        [Theory]
        [InlineData("channel", 3f)]
        [InlineData("pipe", 0.0612f)]
        public void SweptSolidHoldsItsSectionAreaAlongTheRoundedCentreLine(string kind, float area)
        {
            TestHost.Start(Host.Scenes.Game);
            Assert.True(TestHost.RunUntil(() => CommonUtils.buildMesh != null, 50));
            List<Vector3> route = new List<Vector3> { new Vector3(0, 0, 0), new Vector3(20, 0, 0), new Vector3(20, 0, 20), new Vector3(40, 0, 20) };
            BaseMultiComponent part;
            if (kind == "pipe")
            {
                GuanDaoLinearityComponent pipe = new GameObject(kind).AddComponent<GuanDaoLinearityComponent>();
                pipe.lstThreePositions = CommonUtils.OffsetLstV3Position(route, true);
                pipe.thickness = 0.02f;
                pipe.radiusCorner = 5;
                part = pipe;
            }
            else
            {
                JuXingLinearityComponent channel = new GameObject(kind).AddComponent<JuXingLinearityComponent>();
                channel.lstThreePositions = CommonUtils.OffsetLstV3Position(route, true);
                channel.radiusCorner = 5;
                part = channel;
            }
            part.Generate(Vector3.zero);
            float length = 15 + 5 * Mathf.PI / 2 + 10 + 5 * Mathf.PI / 2 + 15;
            Assert.Equal(area * length, Volume.GetInstance().VolumeOfMesh(part.meshFilter.sharedMesh), area * length * 0.01f);
            AssertFollowsRoute(WorldVertices(part), route, 2.5f);
        }
    }
}
