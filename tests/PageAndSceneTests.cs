/*
 * Drives the running program through a test host and checks what it builds: meshes, materials,
 * part positions and the messages sent to the page. Most tests follow one pattern: start a scene
 * or a single named model, wait with TestHost.RunUntil for the first build, change fields on the
 * model or part, call Rebuild, then compare against references taken before. The waits poll shared
 * static state such as CommonUtils.UiDisplayModel and UiNeedRebuild, and scene lookups through
 * Object.FindObjectOfType. TestHost.Capture collects the log written during a block, so page
 * messages and logged exceptions can be checked afterwards.
 */
using System.Linq;
using Bim.Component;
using Bim.Model;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Bim.Tests
{
    public class PageAndSceneTests
    {
        // 检查井 and 放空井 as LitJson writes them.
        const string Jianchj = "\\\\u68C0\\\\u67E5\\\\u4E95";
        const string Fangkj = "\\\\u653E\\\\u7A7A\\\\u4E95";

        /// <summary>
        /// Builds the exact log line expected when a model's id, name and type go to the page. The
        /// JSON travels inside a quoted string, so every quote in it appears backslash-escaped. The
        /// name must be passed already in its escaped form, as the constants above are.
        /// </summary>
        static string PageMessage(string id, string name)
        {
            return "[page] SendWebMessage(\"{\\\"id\\\":\\\"" + id + "\\\",\\\"name\\\":\\\"" + name + "\\\",\\\"type\\\":\\\"BUILD\\\"}\")";
        }

        /// <summary>
        /// Holds Space for exactly one frame, so the program sees a single key press, then releases
        /// it.
        /// </summary>
        static void Rebuild(System.Func<bool> rebuilt)
        {
            Engine.PressKey(KeyCode.Space);
            Engine.RunFrame();
            Engine.ReleaseKey(KeyCode.Space);
            // The predicate must compare against a reference captured before the press; if nothing
            // is replaced within the bound of 60, the test fails here.
            Assert.True(TestHost.RunUntil(rebuilt, 60));
            // This extra frame lets objects destroyed by the rebuild finish being destroyed, since
            // Unity destroys them only at the end of the frame. Checks such as first == null
            // depend on it.
            Engine.RunFrame();
        }

        [Fact]
        public void ShownAndPickedModelsSendTheirJsonToThePage()
        {
            // The capture wraps the start, so the message sent when the model is first shown lands
            // in shown.
            string shown = TestHost.Capture(() =>
            {
                TestHost.Start(Host.Scenes.Loader, "http://127.0.0.1/index.html?id=build-jianchj&type=BUILD");
                Assert.True(TestHost.RunUntil(() => CommonUtils.UiDisplayModel != null && !CommonUtils.UiNeedRebuild, 1000));
            });
            BaseModel well = CommonUtils.UiDisplayModel;
            Assert.Contains(PageMessage("build-jianchj", Jianchj), shown);

            // A second model shown by the program's own assistant, then the first picked again in the
            // model picker.
            Bootstrap bootstrap = Object.FindObjectOfType<Bootstrap>();
            // A fresh assistant is instantiated from the bootstrap's prefab; its Display coroutine
            // runs on that instance.
            BuildAssistant assistant = Object.Instantiate(bootstrap.buildAssistantPrefabs);
            string second = TestHost.Capture(() =>
            {
                assistant.StartCoroutine(assistant.Display(1, "build-fangkj", ModelType.BUILD, 0));
                // Waits until a different model is displayed and its rebuild flag has cleared.
                // This makes sure the message being checked belongs to the second model.
                Assert.True(TestHost.RunUntil(() => CommonUtils.UiDisplayModel != well && !CommonUtils.UiNeedRebuild, 300));
            });
            Assert.Contains(PageMessage("build-fangkj", Fangkj), second);
            string picked = TestHost.Capture(() =>
            {
                // Opens the model picker, then runs one frame so its list exists before the item
                // is clicked. Each item is found by the shown model's GameObject name.
                UIDriver.Click("背景/Panel/模型/Button");
                Engine.RunFrame();
                UIDriver.Click("背景/模型选择/List/Item " + well.gameObject.name);
                Assert.True(TestHost.RunUntil(() => CommonUtils.UiDisplayModel == well && !CommonUtils.UiNeedRebuild, 10));
            });
            // Picking a model already built sends its message again, with the same id and name as
            // at the start.
            Assert.Contains(PageMessage("build-jianchj", Jianchj), picked);
        }

        [Fact]
        public void GameManagerBuildsAndPricesTheNamedTypeAndRebuildsOnSpace()
        {
            TestHost.StartGame("ZhiDunModel");
            Assert.True(TestHost.RunUntil(() => Object.FindObjectOfType<ZhiDunModel>()?.zhiDun != null, 60));
            ZhiDunModel model = Object.FindObjectOfType<ZhiDunModel>();
            Bim.Component.ZhiDunComponent first = model.zhiDun;
            Assert.True(first.GetComponent<MeshFilter>().sharedMesh.vertexCount > 0);
            Assert.Equal("C25砼", first.materialsObj.Name);
            Assert.Same(model.transform, Camera.main.GetComponent<ModelCamera>().model);
            // The number of parts is counted before the rebuild. Equal counts afterwards mean the
            // old parts were replaced rather than added to.
            int parts = model.GetComponentsInChildren<BaseObject>().Length;

            Rebuild(() => model.zhiDun != first);
            // Unity's overloaded equality makes a destroyed component compare equal to null.
            Assert.True(first == null);
            // Only one model may exist after the rebuild, so the rebuild happened inside the model
            // and did not spawn a second one.
            Assert.Single(Object.FindObjectsOfType<ZhiDunModel>());
            Assert.Equal(parts, model.GetComponentsInChildren<BaseObject>().Length);
            Assert.True(model.zhiDun.GetComponent<MeshFilter>().sharedMesh.vertexCount > 0);
            Assert.Equal("C25砼", model.zhiDun.materialsObj.Name);
        }

        [Fact]
        public void GameManagerPricesTheStepIronsByTheirRungs()
        {
            TestHost.StartGame("TaBuComponent");
            Assert.True(TestHost.RunUntil(() => Object.FindObjectOfType<Bim.Component.TaBuComponent>()?.weight > 0, 60));
            // The expected weight is 5 × 1.58 = 7.9, compared to 3 decimal places.
            Assert.Equal(5 * 1.58f, Object.FindObjectOfType<Bim.Component.TaBuComponent>().weight, 3);
        }

        // A rebuild on Space gives the weir armour the same shape again.
        [Fact]
        public void SpaceRebuildsTheWeirArmourToTheSameShape()
        {
            TestHost.StartGame("TuoFengYanKangChongCengComponent");
            Assert.True(TestHost.RunUntil(() => Object.FindObjectOfType<Bim.Component.TuoFengYanKangChongCengComponent>()?.meshFilter?.sharedMesh != null, 60));
            Bim.Component.TuoFengYanKangChongCengComponent part = Object.FindObjectOfType<Bim.Component.TuoFengYanKangChongCengComponent>();
            Mesh first = part.meshFilter.sharedMesh;

            // The mesh must be a new object, yet its vertices must match element by element, so
            // the rebuild reproduces the same shape.
            Rebuild(() => part.meshFilter.sharedMesh != first);
            Assert.Equal(first.vertices, part.meshFilter.sharedMesh.vertices);
        }

        // A stilling basin 3 wide with 0.3 blocks 0.3 apart from 0.36: four fit (a fifth would end
        // at 1.56).
        [Fact]
        public void StillingBlocksFillTheRowWithoutPassingItsWidth()
        {
            TestHost.StartGame("XiaoLiDunComponent");
            Assert.True(TestHost.RunUntil(() => Object.FindObjectOfType<XiaoLiDunComponent>()?.GetComponent<MeshFilter>().sharedMesh != null, 60));
            XiaoLiDunComponent row = Object.FindObjectOfType<XiaoLiDunComponent>();
            row.width_total = 3f;
            row.startZ = 0.36f;
            row.width = 0.3f;
            row.distanceZ = 0.3f;
            row.layerX = 1;
            // The reference is taken after the fields are set but before the rebuild, so the wait
            // ends only on the mesh built from the new values.
            Mesh first = row.GetComponent<MeshFilter>().sharedMesh;
            Rebuild(() => row.GetComponent<MeshFilter>().sharedMesh != first);
            // The fourth block ends at 0.36 - 1.5 + 3 x 0.6 + 0.3 = 0.96.
            Assert.Equal(0.96f, row.GetComponent<MeshFilter>().sharedMesh.vertices.Max(p => p.z), 3);
        }

        // With a 1 m sill the base block under cut-off wall B is 1 - 0.3 - 0.3 = 0.4 high, as its
        // h2 line says, and the wall stands on it.
        [Fact]
        public void DropSillBaseCarriesTheCutOffWall()
        {
            TestHost.StartGame("DieShuiModel");
            Assert.True(TestHost.RunUntil(() => Object.FindObjectOfType<XiaonengDunComponent>() != null, 60));
            Object.FindObjectOfType<DieShuiModel>().high_weikan = 1f;
            // The wait ends once highJiChu passes 0.35. This tells the new 1 m sill apart from the
            // first build.
            Rebuild(() => Object.FindObjectOfType<XiaonengDunComponent>()?.highJiChu > 0.35f);
            XiaonengDunComponent sill = Object.FindObjectOfType<XiaonengDunComponent>();
            UnityEngine.Component wall = Object.FindObjectOfType<DieShuiModel>().lstComponents.Find(c => c != null && c.name == "齿墙B");
            // Only vertices beyond lengthDing, plus a 0.01 margin that drops vertices lying on
            // that boundary, belong to the base block. Their highest y is its top.
            float baseTop = sill.GetComponent<MeshFilter>().sharedMesh.vertices.Where(p => p.x > sill.lengthDing + 0.01f).Max(p => p.y);
            Assert.Equal(0.4f, baseTop, 3);
            // The sill's position plus the base top must equal the wall's position plus its lowest
            // vertex, so the wall's foot meets the base.
            Assert.Equal(sill.transform.localPosition.y + baseTop, wall.transform.localPosition.y + wall.GetComponent<MeshFilter>().sharedMesh.vertices.Min(p => p.y), 3);
        }

        // Space rebuilds a pipe block from its own fields: a 2000 mm pipe gives the mesh a new
        // block of 2000 mm gets.
        [Theory]
        [InlineData(typeof(ZhenDun1Component))]
        [InlineData(typeof(ZhenDun2Component))]
        [InlineData(typeof(ZhenDun3Component))]
        [InlineData(typeof(ZhenDun4Component))]
        [InlineData(typeof(ZhiDunSingleComponent))]
        public void SpaceRebuildsAPipeBlockForItsNewDiameter(System.Type type)
        {
            TestHost.StartGame(type.Name);
            Assert.True(TestHost.RunUntil(() => (Object.FindObjectOfType(type) as UnityEngine.Component)?.GetComponent<MeshFilter>().sharedMesh != null, 60));
            BaseSingleComponent block = (BaseSingleComponent)Object.FindObjectOfType(type);
            Mesh first = block.GetComponent<MeshFilter>().sharedMesh;
            // The field is set by reflection, so each listed type needs a public instance field
            // named diameter. Without it, GetField returns null and SetValue throws.
            type.GetField("diameter").SetValue(block, 2000f);
            Rebuild(() => block.GetComponent<MeshFilter>().sharedMesh != first);
            // A separate component is given the same diameter and material and built at the
            // origin. Its mesh is the reference the rebuilt block must equal.
            BaseSingleComponent fresh = (BaseSingleComponent)new GameObject().AddComponent(type);
            type.GetField("diameter").SetValue(fresh, 2000f);
            fresh.material = block.material;
            fresh.Generate(Vector3.zero);
            Assert.Equal(fresh.GetComponent<MeshFilter>().sharedMesh.vertices, block.GetComponent<MeshFilter>().sharedMesh.vertices);
        }

        [Fact]
        public void GameManagerBuildsTheLastWallSegmentToTheTotalLength()
        {
            TestHost.StartGame("DangQiangFuXieShiModel");
            Assert.True(TestHost.RunUntil(() => Object.FindObjectOfType<DangQiangFuXieShiModel>()?.qiangTi != null, 60));
            DangQiangFuXieShiModel model = Object.FindObjectOfType<DangQiangFuXieShiModel>();
            // 30 m in 5 m segments with 0.2 m joints: the sixth runs from 26 m to 30 m along the
            // model's own x.
            model.transform.rotation = Quaternion.identity;
            // Renderer bounds are world-aligned. Resetting the rotation first makes bounds.max.x
            // measure along the model's own x.
            Assert.Equal(30f, model.qiangTi.GetComponent<MeshRenderer>().bounds.max.x, 3);
        }

        [Fact]
        public void GameManagerRebuildsTheDouPoBasinAndSillOnceTheSlopeFitsAgain()
        {
            TestHost.StartGame("DouPoModel");
            Assert.True(TestHost.RunUntil(() => Object.FindObjectOfType<DouPoModel>()?.douPo != null, 60));
            DouPoModel model = Object.FindObjectOfType<DouPoModel>();
            foreach (float slope in new[] { 50f, 10f })
            {
                // The reference is re-read on each pass, so each Rebuild waits for a fresh douPo.
                // The loop ends with the 10 m slope in place.
                Bim.Component.DiBanDouPoComponent first = model.douPo;
                model.length_xiePo = slope;
                Rebuild(() => model.douPo != first);
            }
            Assert.Contains(model.GetComponentsInChildren<BaseObject>(), part => part.name == "消力坎");
            Assert.Contains(model.GetComponentsInChildren<BaseObject>(), part => part.name == "消力池");

            // At a slope ratio of 2 the 10 m slope drops 5 m: the basin's top and the sill's foot
            // sit there.
            model.ratio_douPo = 2;
            Bim.Component.DiBanDouPoComponent before = model.douPo;
            Rebuild(() => model.douPo != before);
            Assert.Equal(-5f, model.transform.Find("消力池").GetComponent<MeshRenderer>().bounds.max.y, 3);
            Assert.Equal(-5f, model.transform.Find("消力坎").GetComponent<MeshRenderer>().bounds.min.y, 3);
        }

        // The roof takes the material and code the inspector names for it (mat1, code1), the
        // beams theirs (mat2, code2).
        [Fact]
        public void GameManagerGivesTheDaKouJingRoofAndBeamsTheirOwnMaterials()
        {
            TestHost.StartGame("DaKouJingModel");
            Assert.True(TestHost.RunUntil(() => Object.FindObjectOfType<DaKouJingModel>()?.jingBi != null, 60));
            DaKouJingModel model = Object.FindObjectOfType<DaKouJingModel>();
            // The roof is given mat9 so it can be told apart from the beams, which keep mat2.
            model.mat1 = model.mat9;
            model.code1 = "roof";
            model.code2 = "beam";
            JingBiDaKoujingComponent first = model.jingBi;
            Rebuild(() => model.jingBi != first);
            // Single throws if the name matches no component or several, so each part must exist
            // exactly once.
            BaseMultiComponent roof = model.lstComponents.Single(c => c.name == "顶板");
            BaseMultiComponent beams = model.lstComponents.Single(c => c.name == "顶梁");
            Assert.Same(model.mat9, roof.material);
            Assert.Equal("roof", roof.materialCode);
            Assert.Same(model.mat2, beams.material);
            Assert.Equal("beam", beams.materialCode);
        }

        [Fact]
        public void GameManagerKeepsTheFangKongJingCoverDepthInMillimetres()
        {
            TestHost.StartGame("FangKongJingModel");
            Assert.True(TestHost.RunUntil(() => Object.FindObjectOfType<FangKongJingModel>()?.transform.Find("井壁") != null, 60));
            FangKongJingModel model = Object.FindObjectOfType<FangKongJingModel>();
            Transform first = model.transform.Find("井壁");
            // 2600 mm lies within the 2.4 to 3 m the table gives for a 600 mm pipe: the well goes
            // 2.6 + 0.6 + 0.3 m deep.
            model.high_fuTu = 2600;
            Rebuild(() => model.transform.Find("井壁") != first);
            // The value must read back as 2600 after the rebuild, not converted to metres. The
            // expected floor is -(2.6 + 0.6 + 0.3) = -3.5.
            Assert.Equal(2600f, model.high_fuTu);
            Assert.Equal(-3.5f, model.transform.Find("井壁").GetComponent<MeshRenderer>().bounds.min.y, 3);
        }

        // A rebuild on Space starts the well's layer lists afresh: no destroyed layer is used again.
        [Fact]
        public void GameManagerRebuildsTheTubeWellWithOnlyItsNewLayers()
        {
            string log = TestHost.Capture(() =>
            {
                TestHost.StartGame("GuanJingModel");
                Assert.True(TestHost.RunUntil(() => Object.FindObjectOfType<GuanJingModel>()?.lstLvLiaoCeng.Count > 0, 60));
                GuanJingModel model = Object.FindObjectOfType<GuanJingModel>();
                int layers = model.lstLvLiaoCeng.Count;
                // The key is pressed by hand rather than through Rebuild, because no single
                // reference marks the end of this rebuild. The always-false wait below just lets
                // 60 rounds of frames pass, and its result is ignored.
                Engine.PressKey(KeyCode.Space);
                Engine.RunFrame();
                Engine.ReleaseKey(KeyCode.Space);
                TestHost.RunUntil(() => false, 60);
                Assert.Equal(layers, model.lstLvLiaoCeng.Count);
                // Unity's null check flags any destroyed layer still held in either list.
                Assert.All(model.lstLvLiaoCeng.Concat(model.lstFengBiCeng), c => Assert.False(c == null));
            });
            // A logged exception fails the test even when every assertion inside the capture
            // passed.
            Assert.DoesNotContain("[exception]", log);
        }

        // The gallery's last roof slab is the remainder, and the inlet-hole panels share the 20 m wall.
        [Fact]
        public void GameManagerBuildsTheGalleryRoofAndHolePanelsWithinItsLength()
        {
            TestHost.StartGame("JieShuiLangDaoModel");
            Assert.True(TestHost.RunUntil(() => Object.FindObjectOfType<JieShuiLangDaoModel>()?.lstComponents.Count > 0, 100));
            JieShuiLangDaoModel model = Object.FindObjectOfType<JieShuiLangDaoModel>();
            Assert.Equal(0.3f, model.GetComponentsInChildren<Bim.Component.LiFangTiComponent>().Last(c => c.name == "顶板").length, 3);
            // The inlet panels' lengths must add up to the gallery's full length.
            Assert.Equal(model.length_langDao, model.GetComponentsInChildren<Bim.Component.ShenGuanMeiHuaComponent>().Where(c => c.name == "进水孔").Sum(c => c.length_total), 3);
        }

        [Fact]
        public void WaterMeterWellPipesAndMeterRestOnThePier()
        {
            TestHost.StartGame("ShuiBiaoJingModel");
            Assert.True(TestHost.RunUntil(() => Object.FindObjectOfType<ShuiBiaoJingModel>()?.transform.Find("水表") != null, 60));
            ShuiBiaoJingModel model = Object.FindObjectOfType<ShuiBiaoJingModel>();
            float pierTop = model.transform.Find("支墩").GetComponent<MeshRenderer>().bounds.max.y;
            // The pipe axis is one pipe radius (40 mm) above the pier, near the well floor.
            foreach (Transform part in model.transform)
            {
                if (part.name == "水管" || part.name == "水表")
                    Assert.Equal(pierTop + model.diameter / 2000, part.position.y, 3);
            }
        }

        [Fact]
        public void RoundTankOfACapacityBelow100IsBuilt()
        {
            string log = TestHost.Capture(() =>
            {
                TestHost.StartGame("YuanXingXuShuiChiModel");
                Engine.RunFrame();
                // The capacity is changed after one frame. The wait then looks the model up again
                // on each poll.
                Object.FindObjectOfType<YuanXingXuShuiChiModel>().volume = 70;
                Assert.True(TestHost.RunUntil(() => Object.FindObjectOfType<YuanXingXuShuiChiModel>().dingBan != null, 60));
            });
            Assert.DoesNotContain("[exception]", log);
        }

        [Fact]
        public void HubGroupBuildsAndKeepsItsSizesAfterARebuild()
        {
            TestHost.Start(Host.Scenes.Group);
            ModelGroupManager manager = Object.FindObjectOfType<ModelGroupManager>();
            Assert.True(TestHost.RunUntil(() => manager.hubGroup != null && manager.hubGroup.xiaoLiChiModel != null, 5));
            ModelGroup.HubGroup hub = manager.hubGroup;
            Assert.Same(hub.xiaoLiChiModel.transform, Camera.main.GetComponent<ModelCamera>().model);
            Bounds built = Bounds(hub);
            // The first build's width must fall within a broad 50 to 200 range.
            Assert.True(built.size.x > 50 && built.size.x < 200);

            // The inspector's flag destroys the hub; the next frames build it again from the stored sizes.
            manager.flag = true;
            // The new hub must be a different object from the old one, so the rebuild has really
            // happened.
            Assert.True(TestHost.RunUntil(() => manager.hubGroup != null && manager.hubGroup != hub && manager.hubGroup.xiaoLiChiModel != null, 5));
            ModelGroup.HubGroup rebuilt = manager.hubGroup;
            Assert.Equal(hub.total_zhaKong, rebuilt.total_zhaKong);
            // The seven sizes are compared as arrays, so a change in any one of them fails the
            // test.
            Assert.Equal(new[] { hub.width_kong, hub.width_shuiZha, hub.high_shuiZha, hub.length_puGai, hub.depth_xiaoLiChi, hub.length_xiaoLiChi, hub.length_haiMan },
                new[] { rebuilt.width_kong, rebuilt.width_shuiZha, rebuilt.high_shuiZha, rebuilt.length_puGai, rebuilt.depth_xiaoLiChi, rebuilt.length_xiaoLiChi, rebuilt.length_haiMan });
            Bounds again = Bounds(rebuilt);
            Assert.Equal(built.size.x, again.size.x, 2);
            Assert.Equal(built.size.z, again.size.z, 2);
        }

        [Fact]
        public void HubGroupWithAnOpeningWiderThanAGateSlabIsBuilt()
        {
            TestHost.Start(Host.Scenes.Group);
            ModelGroupManager manager = Object.FindObjectOfType<ModelGroupManager>();
            Assert.True(TestHost.RunUntil(() => manager.hubGroup != null && manager.hubGroup.xiaoLiChiModel != null, 5));
            ModelGroup.HubGroup hub = manager.hubGroup;
            // A 30 m opening leaves room for one bay per gate slab.
            manager.lstparameter[1] = 30000;
            manager.flag = true;
            Assert.True(TestHost.RunUntil(() => manager.hubGroup != null && manager.hubGroup != hub && manager.hubGroup.xiaoLiChiModel != null, 5));
            Assert.Equal(30f, manager.hubGroup.shuiZhaModel.width_kong);
        }

        /// <summary>
        /// Merges the world bounds of every mesh renderer under root. Zero-size bounds are left
        /// out, since merging one would stretch the box out to it. The box starts from the first
        /// kept renderer, so a root with none throws an index error.
        /// </summary>
        static Bounds Bounds(UnityEngine.Component root)
        {
            MeshRenderer[] renderers = root.GetComponentsInChildren<MeshRenderer>().Where(r => r.bounds.size != Vector3.zero).ToArray();
            Bounds all = renderers[0].bounds;
            foreach (MeshRenderer r in renderers)
            {
                all.Encapsulate(r.bounds);
            }
            return all;
        }
    }
}
