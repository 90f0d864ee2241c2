/*
 * Drives the main program end to end: each test starts the loader scene with a page address whose
 * id and type pick the record, then uses TestHost.RunUntil to wait until the shown model and its
 * side panel are ready. It then clicks and types through UIDriver by hierarchy path and checks
 * what the UI, camera, saved files and server record hold. Show is the shared entry most tests
 * call first, UiText reads a field at a path, and ServerRecord fetches stored attributes over HTTP
 * so a save is checked at its source. All waits and checks read CommonUtils statics such as
 * UiDisplayModel and UiNeedRebuild.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using Bim.Component;
using Bim.Model;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Bim.Tests
{
    /// <summary>
    /// The main program's jobs, each run from the loader scene as the host starts it,
    /// against the server replacement, through the UI as a user drives it.
    /// </summary>
    public class MainSceneTests
    {
        /// <summary>
        /// Starts the loader on the record named by id and type, and returns only once a model is
        /// shown and no panel rebuild is pending. The id is handed back so a caller can chain it.
        /// </summary>
        internal static string Show(string id, string type = "BUILD")
        {
            // The page address carries the record: the query's id and type are what the loader
            // reads to choose the model.
            TestHost.Start(Host.Scenes.Loader, "http://127.0.0.1/index.html?id=" + id + "&type=" + type);
            // The side panel is filled the frame after the model is shown.
            Assert.True(TestHost.RunUntil(() => CommonUtils.UiDisplayModel != null && !CommonUtils.UiNeedRebuild, 600));
            return id;
        }

        /// <summary>
        /// Reads an input field's text when the object has one, otherwise its Text label. A path
        /// holding neither fails the test on the null component.
        /// </summary>
        static string UiText(string path)
        {
            GameObject go = UIDriver.Find(path);
            InputField input = go.GetComponent<InputField>();
            return input != null ? input.text : go.GetComponent<Text>().text;
        }

        /// <summary>
        /// Asks the server replacement for the record directly, bypassing the UI, and returns only
        /// its "attributes" object. The call blocks on Result, and the type is fixed to BUILD, so
        /// it serves build records only.
        /// </summary>
        static JsonData ServerRecord(string id)
        {
            using (HttpClient client = new HttpClient())
            {
                string body = client.GetStringAsync("http://127.0.0.1:" + TestHost.Port + "/api/bim/attributes?id=" + id + "&type=BUILD").Result;
                return JsonMapper.ToObject(body)["attributes"];
            }
        }

        [Fact]
        public void StartShowsTheProgressUpToFullThenTheModelOfThePageAddress()
        {
            // The progress slider and text belong to the AssetDownload object in the loader scene.
            TestHost.Start(Host.Scenes.Loader, "http://127.0.0.1/index.html?id=build-jianchj&type=BUILD");
            AssetDownload loader = GameObject.Find("AssetDownload").GetComponent<AssetDownload>();
            Slider slider = loader.slider;
            Text text = loader.text;
            List<string> shown = new List<string>();
            // Each frame appends the progress text when it differs from the last entry, so the
            // list holds successive distinct values. Nothing is recorded until the slider exists.
            Assert.True(TestHost.RunUntil(() =>
            {
                if (slider != null && (shown.Count == 0 || shown.Last() != text.text))
                    shown.Add(text.text);
                return CommonUtils.UiDisplayModel != null;
            }, 600));
            // Each step's end is shown: the download at 50 %, the loading at 100 %.
            Assert.Contains("50%", shown);
            Assert.Equal("100%", shown.Last());
            // The downloaded bundle is kept as a file under the persistent data path.
            Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "assets.bundle")));
            Assert.IsType<JianChaJingModel>(CommonUtils.UiDisplayModel);
            Assert.Equal("build-jianchj", CommonUtils.UiDisplayModel.id);
        }

        [Fact]
        public void BuildModelFillsTheSidePanelAndDrawsItsDimensionLabels()
        {
            Show("build-jianchj");
            Assert.Equal("检查井模型", UiText("背景/Panel/模型/Text"));
            // Coordinate fields show the record's values as stored text, not reformatted numbers.
            Assert.Equal("113.2996", UiText("背景/Panel/坐标/TextScript/Input2"));
            Assert.Equal("49.03", UiText("背景/Panel/坐标/TextScript/Input4"));
            // 覆土深 is held in metres and shown in millimetres.
            Assert.Equal("2400", UiText("背景/Panel/控制尺寸/TextScript/覆土深"));
            // The last section starts closed: ShowLastBeijing toggles it when the panel is filled.
            UIDriver.Click("背景/Panel/构件/Button");
            Assert.Equal("C25砼", UIDriver.Find("构件/TextScript/井壁/Layout/DropdownMat").GetComponent<Dropdown>().captionText.text);
            // The label is found by its text; Single makes a duplicated label fail the test.
            RectTransform label = (RectTransform)GameObject.FindObjectsOfType<Text>().Single(t => t.text == "覆土深:2.4m").transform;
            // The label stands at the screen point of its line's midpoint, and moves with the view.
            Vectrosity.VectorLine line = CommonUtils.UiDisplayModel.lineObjects.SelectMany(l => l.GetLineList())
                .Single(l => l.rectTransform == label.parent.parent);
            Vector2 before = label.anchoredPosition;
            foreach (string view in new[] { "三维视图", "顶视图" })
            {
                UIDriver.Click("视图/" + view + "/Button");
                // The condition never holds, so this simply advances the host two steps and lets
                // the camera and labels update.
                TestHost.RunUntil(() => false, 2);
                Vector3 screen = Camera.main.WorldToScreenPoint(line.GetPoint3D01(0.5f));
                // anchoredPosition is measured from the screen centre, so half the screen size is
                // taken off the screen point. For example, a point at x 700 on a 1024 wide screen
                // gives 188. Precision is one decimal place.
                Assert.Equal(screen.x - Screen.width / 2f, label.anchoredPosition.x, 1);
                Assert.Equal(screen.y - Screen.height / 2f, label.anchoredPosition.y, 1);
            }
            // The label must actually have moved between the first and last view, not merely
            // matched both by chance.
            Assert.NotEqual(before, label.anchoredPosition);
        }

        // For every structure type the loader knows: each is shown from the start with a mesh,
        // and no frame throws.
        [Theory]
        [InlineData("build-kaicssz")] [InlineData("build-yuanxxsc")] [InlineData("build-juxxsc")] [InlineData("build-quansh")]
        [InlineData("build-tongjqsh")] [InlineData("build-kaicsdkj")] [InlineData("build-diesh")] [InlineData("build-dilsxlc")]
        [InlineData("build-haim")] [InlineData("build-ganggdc")] [InlineData("build-pug")] [InlineData("build-guf")]
        [InlineData("build-guanj")] [InlineData("build-jieshld")] [InlineData("build-jianchj")] [InlineData("build-pinzhjchj")]
        [InlineData("build-shuibj")] [InlineData("build-pinzhshbj")] [InlineData("build-fenshj")] [InlineData("build-pinzhfshj")]
        [InlineData("build-jianyj")] [InlineData("build-fangkj")] [InlineData("build-gongshj")] [InlineData("build-doup")]
        [InlineData("build-jianych")] [InlineData("build-jjing")] [InlineData("build-prxsszhend")] [InlineData("build-prxxszhend")]
        [InlineData("build-pxlcszhend")] [InlineData("build-pxcqszhend")] [InlineData("build-paij")]
        public void EveryStructureTypeIsShownFromTheStart(string id)
        {
            // Capture collects the log of a show plus 30 further steps. Any frame that threw
            // leaves an "[exception]" entry in it.
            string log = TestHost.Capture(() =>
            {
                Show(id);
                TestHost.RunUntil(() => false, 30);
            });
            Assert.Equal(id, CommonUtils.UiDisplayModel.id);
            // At least one mesh filter under the model must have vertices, so an empty build
            // fails.
            Assert.Contains(CommonUtils.UiDisplayModel.GetComponentsInChildren<MeshFilter>(), f => f.sharedMesh != null && f.sharedMesh.vertexCount > 0);
            Assert.DoesNotContain("[exception]", log);
        }

        [Fact]
        public void EditSaveWritesTheServerRecordAndTheModelIsRebuiltFromIt()
        {
            Show("build-jjing");
            JiJingModel before = (JiJingModel)CommonUtils.UiDisplayModel;
            // The field is typed in millimetres.
            UIDriver.Type("控制尺寸/TextScript/井台宽", "1200");
            UIDriver.Click("背景/Panel/收缩/ButtonSave");
            Assert.True(TestHost.RunUntil(() => GameObject.Find("SaveDialog(Clone)") != null, 10));
            Assert.True(TestHost.RunUntil(() => UiText("SaveDialog(Clone)/Panel/Text") == "保存成功", 100));
            // The server stores metres: 1200 mm becomes "1.2".
            Assert.Equal("1.2", ServerRecord("build-jjing")["width_jingTai"].ToString());
            // The next poll finds the changed record and builds a new model and panel from it.
            Assert.True(TestHost.RunUntil(() => CommonUtils.UiDisplayModel != before && !CommonUtils.UiNeedRebuild, 300));
            Assert.Equal("1200", UiText("控制尺寸/TextScript/井台宽"));
        }

        // What is saved when nothing changed, for text that is no number, and for an empty field.
        [Fact]
        public void SaveSendsZeroForNonNumericMillimetresAndNothingWhenUnchanged()
        {
            Show("build-juxxsc");
            UIDriver.Click("背景/Panel/收缩/ButtonSave");
            Assert.True(TestHost.RunUntil(() => GameObject.Find("SaveDialog(Clone)") != null, 10));
            // An unchanged panel is not sent; the dialog shows a no-update message instead.
            Assert.Equal("数据未更新，无需保存", UiText("SaveDialog(Clone)/Panel/Text"));
            // Waits for the dialog to close by itself, so the next save's dialog is not confused
            // with this one.
            Assert.True(TestHost.RunUntil(() => GameObject.Find("SaveDialog(Clone)") == null, 60));

            // "abc" goes into a millimetre field and an empty string into a field with another
            // unit, so the two conversion paths below are both exercised.
            UIDriver.Type("控制尺寸/TextScript/进人孔墙厚", "abc");
            UIDriver.Type("地基处理/TextScript/地基允许承载力", "");
            UIDriver.Click("背景/Panel/收缩/ButtonSave");
            Assert.True(TestHost.RunUntil(() => GameObject.Find("SaveDialog(Clone)") != null
                && UiText("SaveDialog(Clone)/Panel/Text") == "保存成功", 100));
            JsonData saved = ServerRecord("build-juxxsc");
            // A value shown in mm that does not parse is stored as "0"; other units keep the text.
            Assert.Equal("0", saved["thickness_kong"].ToString());
            // An empty field in a non-millimetre unit is saved as an empty string.
            Assert.Equal("", saved["diJiYingLi"].ToString());
        }

        // The code each model holds for the part (the 排架 hands its own over in
        // GenerateCost), as the server's schema repeats it.
        [Theory]
        [InlineData("build-prxxszhend", "镇墩", "40251")]
        [InlineData("build-paij", "支墩", "40271")]
        public void ComponentModeOpensTheInfoPanelWithTheCostMaterialAndCode(string id, string part, string code)
        {
            Show(id);
            UIDriver.Click("背景/Panel/构件/Button");
            // Outside component mode a row click selects nothing.
            UIDriver.Click("构件/TextScript/" + part);
            TestHost.RunUntil(() => false, 2);
            Assert.Null(GameObject.Find("ComponentPanel(Clone)"));

            // Switching to component mode is what makes a row click select a part.
            UIDriver.Click("背景/切换/构件键/Button");
            UIDriver.Click("构件/TextScript/" + part);
            TestHost.RunUntil(() => false, 2);
            Assert.Equal(DisplayStatusEnum.COMPONENT, CommonUtils.displayStatysEnum);
            Assert.Equal(part, CommonUtils.objSelectName);
            Assert.Equal(part + "构件", UiText("ComponentPanel(Clone)/构件/TitleText"));
            List<string> rows = UIDriver.Find("ComponentPanel(Clone)/Image/Panel/材质").GetComponentsInChildren<Text>().Select(t => t.text).ToList();
            // The grades come from GenerateCost.
            Assert.Equal(new[] { "材质", "材质：C25砼", "定额编码：" + code, "抗冻标号：F200", "抗渗标号：W6" }, rows);
            // The code shown in the panel must match the code held by the part's own component,
            // not just the schema.
            BaseMultiComponent component = CommonUtils.UiDisplayModel.transform.Find(part).GetComponent<BaseMultiComponent>();
            Assert.Equal(code, component.materialsObj.Code);

            UIDriver.Click("ComponentPanel(Clone)/构件/ButtonClose");
            TestHost.RunUntil(() => false, 2);
            Assert.Null(GameObject.Find("ComponentPanel(Clone)"));
        }

        [Fact]
        public void ShapeRouteShowsItsStructuresAtItsPointsAndThePickerSwitchesBetweenThem()
        {
            Show("shape-yuanxing", "SHAPE");
            // The route's structures download separately, so the test waits until both exist.
            Assert.True(TestHost.RunUntil(() => GameObject.FindObjectOfType<FangKongJingModel>() != null
                && GameObject.FindObjectOfType<JianChaJingModel>() != null, 300));
            LinearityGuanDaoModel route = GameObject.FindObjectOfType<LinearityGuanDaoModel>();
            Assert.Equal(4, route.lstPositions.Count);
            // Points 1 and 2 carry build-jianchj and build-fangkj.
            foreach (var pair in new[] { (1, (BaseModel)GameObject.FindObjectOfType<JianChaJingModel>()), (2, GameObject.FindObjectOfType<FangKongJingModel>()) })
            {
                Vector3 at = route.lstPositions[pair.Item1];
                Vector3 structure = pair.Item2.transform.position;
                // Only x and z are compared, within 0.01, so a structure may sit at a different
                // height from its route point.
                Assert.True(Mathf.Abs(at.x - structure.x) < 0.01f && Mathf.Abs(at.z - structure.z) < 0.01f, pair.Item2.name + " at " + structure + ", point " + at);
            }

            UIDriver.Click("背景/Panel/模型/Button");
            TestHost.RunUntil(() => false, 2);
            // The two structures are listed in the order their downloads finished.
            Assert.Equal(new[] { "放空井", "检查井", "圆形管道-圆形管道" },
                UIDriver.Find("背景/模型选择").GetComponentsInChildren<Button>().Select(b => b.GetComponentInChildren<Text>().text)
                    .OrderBy(t => t == "圆形管道-圆形管道").ThenBy(t => t, System.StringComparer.Ordinal).ToArray());
            UIDriver.Click("背景/模型选择/List/Item 检查井");
            Assert.True(TestHost.RunUntil(() => CommonUtils.UiDisplayModel is JianChaJingModel && !CommonUtils.UiNeedRebuild, 30));
            Assert.Equal("检查井模型", UiText("背景/Panel/模型/Text"));
            // Transform.Find reaches inactive children, which GameObject.Find cannot, so hidden
            // panels are checked through the canvas.
            Transform canvas = GameObject.Find("UICanvas(Clone)").transform;
            Assert.False(canvas.Find("背景/模型选择").gameObject.activeSelf);
            Assert.False(canvas.Find("Blocker").gameObject.activeSelf);
            // A route's model mode has no view buttons.
            UIDriver.Click("背景/切换/模型键/Button");
            Assert.False(canvas.Find("视图/三维视图").gameObject.activeSelf);
        }

        [Fact]
        public void ViewsScreenshotAndPanelButtons()
        {
            Show("build-jianchj");
            ModelCamera camera = Camera.main.GetComponent<ModelCamera>();
            // The fixed order used for the colour check, kept apart from the click order below.
            string[] views = { "三维视图", "主视图", "侧视图", "顶视图" };
            // Clicking in a different order makes each step a change from another view.
            foreach (string view in new[] { "顶视图", "主视图", "侧视图", "三维视图" })
            {
                UIDriver.Click("视图/" + view + "/Button");
                TestHost.RunUntil(() => false, 1);
                // Only the button of the current view is white.
                Assert.Equal(views.Select(v => v == view ? '白' : '黑'),
                    views.Select(v => UIDriver.Find("视图/" + v + "/Button").GetComponent<Image>().sprite.name.Last()));
                Assert.Equal(view == "三维视图" ? ModelCamera.VIEW_3D : view == "顶视图" ? ModelCamera.VIEW_TOP
                    : view == "主视图" ? ModelCamera.VIEW_FRONT : ModelCamera.VIEW_SIDE, camera.ViewType);
                // Every view except the 3D one uses an orthographic camera.
                Assert.Equal(view != "三维视图", Camera.main.orthographic);
                Assert.Same(CommonUtils.UiDisplayModel.transform, camera.model);
            }

            UIDriver.Click("视图/截图/Button");
            Assert.True(TestHost.RunUntil(() => GameObject.Find("SaveDialog(Clone)") != null, 10));
            Assert.True(UIDriver.Find("背景").activeInHierarchy);
            // Exactly one screenshot must exist, named with the 截图- prefix, in the DCIM folder.
            string[] shots = Directory.GetFiles(Path.Combine(Application.persistentDataPath, "DCIM"), "截图-*.png");
            Assert.Single(shots);
            byte[] png = File.ReadAllBytes(shots[0]);
            // These are the first four bytes of the standard PNG file signature.
            Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47 }, png.Take(4).ToArray());

            // Collapsing the panel brings up the icon set, and the icon set's own button hides it
            // again.
            UIDriver.Click("背景/Panel/收缩/Button");
            Assert.True(GameObject.Find("UICanvas(Clone)").transform.Find("图标集").gameObject.activeSelf);
            UIDriver.Click("图标集/收缩/Button");
            Assert.False(GameObject.Find("UICanvas(Clone)").transform.Find("图标集").gameObject.activeSelf);
            // A section starts open with its arrow down; the first click closes it.
            UIDriver.Click("背景/Panel/坐标/Button");
            // Looked up through the canvas because the section is now inactive.
            Assert.False(GameObject.Find("UICanvas(Clone)").transform.Find("背景/Panel/坐标/TextScript").gameObject.activeSelf);
            UIDriver.Click("背景/Panel/坐标/Button");
            Assert.True(UIDriver.Find("背景/Panel/坐标/TextScript").activeSelf);

            // The view buttons are hidden outside model mode.
            UIDriver.Click("背景/切换/构件键/Button");
            Assert.False(GameObject.Find("UICanvas(Clone)").transform.Find("视图/三维视图").gameObject.activeSelf);
            UIDriver.Click("背景/切换/模型键/Button");
            Assert.True(UIDriver.Find("视图/三维视图").activeSelf);
        }

        [Fact]
        public void ElevationLabelIsRemovedInComponentModeAndDrawnOnceBackInModelMode()
        {
            Show("build-jianchj");
            UIDriver.Click("背景/切换/构件键/Button");
            TestHost.RunUntil(() => false, 2);
            Assert.DoesNotContain(GameObject.FindObjectsOfType<Text>(), t => t.text == "▼" || t.text.StartsWith("▽"));
            UIDriver.Click("背景/切换/模型键/Button");
            TestHost.RunUntil(() => false, 2);
            // Single checks that returning to model mode draws each elevation label once, not a
            // second copy.
            Assert.Single(GameObject.FindObjectsOfType<Text>(), t => t.text == "▽ 49.03");
            Assert.Single(GameObject.FindObjectsOfType<Text>(), t => t.text == "▼");
        }

        [Fact]
        public void MainCanvasFollowsTheScreenHeight()
        {
            Show("build-jianchj");
            CanvasScaler scaler = GameObject.Find("UICanvas(Clone)").GetComponent<CanvasScaler>();
            // At 1080 pixels high the factor is 1080/576, about 1.875, so the scaler follows the
            // screen height against 576.
            Screen.SetResolution(1920, 1080, false);
            TestHost.RunUntil(() => false, 2);
            Assert.Equal(1080 / 576f, scaler.scaleFactor, 3);
            List<Vectrosity.VectorLine> lines = CommonUtils.UiDisplayModel.lineObjects.SelectMany(l => l.GetLineList()).ToList();
            List<float> widths = lines.Select(l => l.lineWidth).ToList();
            Screen.SetResolution(1024, 500, false);
            TestHost.RunUntil(() => false, 2);
            // At 500 pixels high the factor is exactly 1, not 500/576.
            Assert.Equal(1f, scaler.scaleFactor);
            // Dimension lines keep their width times the scale factor.
            Assert.NotEmpty(lines);
            // Each width recorded at factor 1.875, divided by it, must equal the width now. For
            // example, 3.75 becomes 2, compared to three decimals.
            Assert.Equal(widths.Select(w => Math.Round(w / (1080 / 576f), 3)), lines.Select(l => Math.Round(l.lineWidth, 3)));
            // Restores the larger resolution so later tests start from it.
            Screen.SetResolution(1920, 1080, false);
        }
    }
}
