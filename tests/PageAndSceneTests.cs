using System.Linq;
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

        static string PageMessage(string id, string name)
        {
            return "[page] SendWebMessage(\"{\\\"id\\\":\\\"" + id + "\\\",\\\"name\\\":\\\"" + name + "\\\",\\\"type\\\":\\\"BUILD\\\"}\")";
        }

        [Fact]
        public void ShownAndPickedModelsSendTheirJsonToThePage()
        {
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
            BuildAssistant assistant = Object.Instantiate(bootstrap.buildAssistantPrefabs);
            string second = TestHost.Capture(() =>
            {
                assistant.StartCoroutine(assistant.Display(1, "build-fangkj", ModelType.BUILD, 0));
                Assert.True(TestHost.RunUntil(() => CommonUtils.UiDisplayModel != well && !CommonUtils.UiNeedRebuild, 300));
            });
            Assert.Contains(PageMessage("build-fangkj", Fangkj), second);
            string picked = TestHost.Capture(() =>
            {
                UIDriver.Click("背景/Panel/模型/Button");
                Engine.RunFrame();
                UIDriver.Click("背景/模型选择/List/Item " + well.gameObject.name);
                Assert.True(TestHost.RunUntil(() => CommonUtils.UiDisplayModel == well && !CommonUtils.UiNeedRebuild, 10));
            });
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
            int parts = model.GetComponentsInChildren<BaseObject>().Length;

            Engine.PressKey(KeyCode.Space);
            Engine.RunFrame();
            Engine.ReleaseKey(KeyCode.Space);
            Assert.True(TestHost.RunUntil(() => model.zhiDun != first, 60));
            Engine.RunFrame();
            Assert.True(first == null);
            Assert.Single(Object.FindObjectsOfType<ZhiDunModel>());
            Assert.Equal(parts, model.GetComponentsInChildren<BaseObject>().Length);
            Assert.True(model.zhiDun.GetComponent<MeshFilter>().sharedMesh.vertexCount > 0);
            Assert.Equal("C25砼", model.zhiDun.materialsObj.Name);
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
            Assert.True(built.size.x > 50 && built.size.x < 200);

            // The inspector's flag destroys the hub; the next frames build it again from the stored sizes.
            manager.flag = true;
            Assert.True(TestHost.RunUntil(() => manager.hubGroup != null && manager.hubGroup != hub && manager.hubGroup.xiaoLiChiModel != null, 5));
            ModelGroup.HubGroup rebuilt = manager.hubGroup;
            Assert.Equal(hub.total_zhaKong, rebuilt.total_zhaKong);
            Assert.Equal(new[] { hub.width_kong, hub.width_shuiZha, hub.high_shuiZha, hub.length_puGai, hub.depth_xiaoLiChi, hub.length_xiaoLiChi, hub.length_haiMan },
                new[] { rebuilt.width_kong, rebuilt.width_shuiZha, rebuilt.high_shuiZha, rebuilt.length_puGai, rebuilt.depth_xiaoLiChi, rebuilt.length_xiaoLiChi, rebuilt.length_haiMan });
            Bounds again = Bounds(rebuilt);
            Assert.Equal(built.size.x, again.size.x, 2);
            Assert.Equal(built.size.z, again.size.z, 2);
        }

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
