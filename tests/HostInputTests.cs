/*
 * Tests that drive the running host through its own text input lines (click, mouse, drag, wheel,
 * resize, page, set, gui, frames) and check what each reaches: camera, canvas scale, selection,
 * page messages, the hub group and drawn marks. Feed hands each line to Host.Program.Execute and
 * then steps as many frames as it returns, so a line's effects settle before the next line is
 * given. Each test first sets up its scene with MainSceneTests.Show or TestHost.Start.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Bim.Tests
{
    /// <summary>
    /// The jobs that only the mouse, the window, the page, the inspector or an immediate-mode button
    /// reach, fed as the host's own input lines.
    /// </summary>
    public class HostInputTests
    {
        static void Feed(params string[] lines)
        {
            foreach (string line in lines)
            {
                // Execute's return value is the number of frames to step; zero or less steps none.
                for (int n = Host.Program.Execute(line); n > 0; n--)
                {
                    Host.Program.Frame();
                }
            }
        }

        // Once the camera has come to the well, 980-990,632 is on the lid of its shaft, which
        // stands just above the ground.
        [Fact]
        public void LeftDragPansRightDragOrbitsTheWheelZoomsAndOnlyAClickSelects()
        {
            MainSceneTests.Show("build-jianchj");
            ModelCamera camera = Camera.main.GetComponent<ModelCamera>();
            // The 60 frames let the camera reach the well before the pointer moves to 985,632,
            // mid-lid.
            Feed("click 背景/切换/构件键/Button", "frames 60", "mouse 985 632", "frames 1");
            Assert.Equal("筒盖", CommonUtils.objSelectName);
            // Clearing the selection lets the later Null check show that the drag selected
            // nothing.
            CommonUtils.objSelect = null;
            Vector3 target = camera.m_TargetNewPos;
            // Pressed and released on the lid, 10 pixels apart: a pan, not a click.
            Feed("drag 0 980 632 990 632 5");
            Assert.True(camera.m_TargetNewPos.x > target.x);
            Assert.Null(CommonUtils.objSelect);
            float yaw = camera.m_Yaw;
            // A 40 pixel right-button drag is expected to add 60 degrees of yaw, 1.5 per pixel.
            Feed("drag 1 980 632 1020 632 5");
            Assert.Equal(yaw + 60, camera.m_Yaw, 2);
            float distance = camera.GetDistance();
            Feed("wheel 0.5");
            Assert.True(camera.GetDistance() < distance);
        }

        [Fact]
        public void AResizeRescalesTheMainCanvas()
        {
            MainSceneTests.Show("build-jianchj");
            CanvasScaler scaler = GameObject.Find("UICanvas(Clone)").GetComponent<CanvasScaler>();
            try
            {
                Feed("resize 1280 720");
                // At 720 pixels high the expected factor is 720 / 576 = 1.25.
                Assert.Equal(720 / 576f, scaler.scaleFactor, 3);
            }
            finally
            {
                // Restores the 1920 x 1080 window even when the assertion fails, so later tests
                // start from it.
                Screen.SetResolution(1920, 1080, false);
            }
        }

        [Fact]
        public void APageMessageReachesOnWebMessage()
        {
            MainSceneTests.Show("build-jianchj");
            Assert.Contains("web消息: {\"cmd\":\"hello\"}", TestHost.Capture(() => Feed("page {\"cmd\":\"hello\"}")));
        }

        [Fact]
        public void SettingTheHubSizesAndFlagRebuildsTheHubWithThem()
        {
            TestHost.Start(Host.Scenes.Group);
            ModelGroupManager manager = Object.FindObjectOfType<ModelGroupManager>();
            Feed("frames 2");
            ModelGroup.HubGroup hub = manager.hubGroup;
            // Setting flag and stepping one frame should replace the hub; the 8000 given is
            // expected back as a width of 8.
            Feed("set ModelGroupManager ModelGroupManager.lstparameter[1] 8000", "set ModelGroupManager ModelGroupManager.flag true", "frames 1");
            Assert.NotSame(hub, manager.hubGroup);
            Assert.Equal(8f, manager.hubGroup.width_kong);
        }

        // The immediate-mode buttons of LineYuanChuanFangComponent.
        [Fact]
        public void GuiButtonsDrawAndRemoveTheThicknessMarks()
        {
            TestHost.StartGame("LineYuanChuanFangComponent");
            Feed("frames 30", "gui 显示厚度刻度");
            Transform lines = GameObject.Find("VectorCanvas").transform;
            // After the show button, VectorCanvas's first three children are two rays and a
            // coordinate line; the cancel button must remove all of them.
            Assert.Equal(new[] { "Ray", "Ray", "CoorLine" }, new[] { lines.GetChild(0).name, lines.GetChild(1).name, lines.GetChild(2).name });
            Feed("gui 取消厚度刻度");
            Assert.Equal(0, lines.childCount);
        }
    }
}
