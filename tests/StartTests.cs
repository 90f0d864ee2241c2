using Bim.Model;
using UnityEngine;
using Xunit;

namespace Bim.Tests
{
    public class StartTests
    {
        [Fact]
        public void LoaderDownloadsAssetsThenShowsTheModelOfThePageAddress()
        {
            TestHost.Start(Host.Scenes.Loader, "http://127.0.0.1/index.html?id=build-jianchj&type=BUILD");
            Assert.True(TestHost.RunUntil(() => CommonUtils.UiDisplayModel != null));
            Assert.IsType<JianChaJingModel>(CommonUtils.UiDisplayModel);
            Assert.Equal("build-jianchj", CommonUtils.UiDisplayModel.id);
        }
    }
}
