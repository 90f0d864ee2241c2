/*
 * Builds and drives the property-editing canvas for whichever model CommonUtils.UiDisplayModel
 * points at. Start loads sprites, creates the materials factory and calls CreatMainUi, which
 * instantiates the UICanvas prefab, caches its panels and wires the fixed buttons. Update polls
 * shared CommonUtils state each frame; when UiNeedRebuild is set it parses the model's corresponds
 * and fills the coordinate, attribute, component and fitting sections with generated input fields,
 * dropdowns and toggles. Each edit goes through doJsonDataValue, which converts millimetre input
 * back to the stored unit and queues the correspond in saveParamters. A save coroutine later posts
 * the queue as JSON to CommonUtils.HTTP_URL + "attributes".
 */
using Bim.Component;
using Bim.Model;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
namespace Bim
{
    /// <summary>
    /// Start stores this instance in CommonUtils.UiManager, so other code reaches the manager
    /// through that static. Most fields below are re-found from a fresh canvas each time
    /// CreatMainUi runs, so references taken from an earlier canvas are no longer valid afterwards.
    /// </summary>
    public class UIManager : MonoBehaviour, IDynamicScreen
    {
        /// <summary>
        /// Root of the instantiated UICanvas. CreatMainUi destroys the previous one before creating
        /// a new one, so only one canvas exists at a time, and every Find path in this class is
        /// relative to it.
        /// </summary>
        private GameObject uiObject;
        /// <summary>
        /// Expanded and collapsed arrow sprites. ClickBeiJingButton and OpenOrCloseComponentLst
        /// compare an Image's current sprite with go to decide whether a section or row is open, so
        /// the sprite itself carries the open or closed state.
        /// </summary>
        private Sprite go;
        private Sprite back;
        //右侧Start
        private GameObject beiJingPanel;
        private GameObject tuJiPanel;
        private Button shouSuoButtonL;
        private Button shouSuoButtonR;
        private Button saveButton;
        private Button closeButton;
        private Button componentButton;
        private Button modelButton;
        private Button modelGroupButton;
        private Sprite componentWhite;
        private Sprite componentBlack;
        private Sprite modelWhite;
        private Sprite modelBlack;
        private Sprite modelGroupWhite;
        private Sprite modelGroupBlack;
        /// <summary>
        /// Cleared whenever a section opens or closes or the UI is rebuilt; the next Update then
        /// re-hides empty sections, recomputes the scroll height and sets the flag back to true, so
        /// that work runs once per change rather than every frame.
        /// </summary>
        private bool beiJingFlag = false;
        private RectTransform beiJingRect;
        private RectTransform tuJiRect;
        private RectTransform changeRect;
        /// <summary>
        /// Horizontal offsets in canvas units used by the collapse buttons: the 背景 panel slides
        /// left by widthBeiJing, and the 切换 row moves right by widthTuJi so it stays visible beside
        /// the icon strip, which CreatMainUi also sizes to widthTuJi.
        /// </summary>
        private float widthBeiJing = 272.0f;
        private float widthTuJi = 42.0f;
        private float widthBiaoTi = 256f;
        /// <summary>
        /// Set false by OpenOrCloseComponentLst so the following Update recomputes the panel height
        /// once and sets it back to true.
        /// </summary>
        private bool GouJianFlag = true;
        /// <summary>
        /// Geometry of generated rows: 24 high, 8 apart, 60 wide, placed 144 from the left. Row j's
        /// top sits at -(8*(j+1) + 24*j); for j = 2 that is -(24 + 48) = -72, and for j = 0 it is
        /// -8.
        /// </summary>
        private float highAttribute = 24f;
        private float widthAttribute = 60f;
        private float posXAttribute = 144f;
        private float distanceAttribute = 8f;
        /// <summary>
        /// Height of one row in the JSON-array editors for 过滤器H, 滤料H, 井壁管H and 封闭物H, which use a
        /// taller prefab than single fields; 柱高h rows also add it to beiJingHigh.
        /// </summary>
        private float highGuanJing = 56f;
        private RectTransform panelRect;
        /// <summary>
        /// Seven section panels in a fixed order, and the indices are hardcoded elsewhere: 0 holds
        /// coordinates, 1 to 3 the three attribute lists, 4 the other components, 5 the normal
        /// components and 6 the standard components.
        /// </summary>
        private List<GameObject> lstBeiJing;
        /// <summary>
        /// Eight icon-strip entries; they are only used to attach ButtonMouse to each entry's
        /// button.
        /// </summary>
        private List<GameObject> lstTuJi;
        /// <summary>
        /// Coordinate corresponds. inputFieldEndPosition writes rotation to index 0, position to
        /// index 1 and elevation to index 2, so edits to those inputs reach these entries by
        /// position.
        /// </summary>
        private List<Correspond> lstCoor;
        private List<Correspond> lstYaoSu;
        private List<Correspond> lstChiCun;
        private List<Correspond> lstDiJi;
        private List<Correspond> lstNormalGouJian;
        private List<Correspond> lstStandardGouJian;
        private List<Correspond> lstOtherGouJian;
        /// <summary>
        /// Holds the three attribute lists in section order so SetToModelInputField can pair list i
        /// with section i + 1.
        /// </summary>
        private ArrayList lstModel;
        /// <summary>
        /// Pending edits. doJsonDataValue updates an entry whose Name matches instead of adding a
        /// second one, so each name appears at most once; the save coroutines clear the list only
        /// after an HTTP 200 reply.
        /// </summary>
        private List<Correspond> saveParamters;
        /// <summary>
        /// Model children whose transform name matched a componentName correspond of type
        /// component, in match order; that order defines the rows of section 5 and is also searched
        /// by ClickGouJianButton.
        /// </summary>
        private List<BaseMultiComponent> lstNormalModelChild;
        /// <summary>
        /// Per-row header objects for sections 6, 4 and 5 respectively; row j's header and the
        /// matching component ArrayList's entry j refer to the same row, which
        /// OpenOrCloseComponentLst relies on.
        /// </summary>
        private List<GameObject> lstNormalButtonMat = new List<GameObject>();
        private List<GameObject> lstStandardButtonMat = new List<GameObject>();
        private List<GameObject> lstOtherButtonMat = new List<GameObject>();
        /// <summary>
        /// Each entry is the List&lt;Correspond&gt; behind one row. Click handlers find their row
        /// with IndexOf, which compares references, so the entries must be the same list instances
        /// the row closures captured.
        /// </summary>
        private ArrayList lstNormalComponent = new ArrayList();
        private ArrayList lstStandardComponent = new ArrayList();
        private ArrayList lstOtherComponent = new ArrayList();
        private Sprite view3DBlack;
        private Sprite view3DWhite;
        private Sprite viewFrontBlack;
        private Sprite viewFrontWhite;
        private Sprite viewSideBlack;
        private Sprite viewSideWhite;
        private Sprite viewTopBlack;
        private Sprite viewTopWhite;
        private float viewBeiJing = 271.0f;
        private float viewTuJi = 41.0f;
        private bool saveButtonFalg = true;//特殊值，临时处理保存按钮显示问题
        /// <summary>
        /// Last page-selected object name that Update has already opened in the component list, so
        /// the same selection is not processed again.
        /// </summary>
        private string objSelectName;
        private RectTransform viewPanel;
        private RectTransform capturePanel;
        private Button view3D;
        private Button viewTop;
        private Button viewSide;
        private Button viewFront;
        private Button captureScreen;
        /// <summary>
        /// Saved activeSelf of the 背景, 图标集 and 视图 panels while a capture hides them; an empty list
        /// means no capture is in progress.
        /// </summary>
        private List<bool> capturePanelState = new List<bool>();
        private RectTransform screenPanel;
        private RectTransform btnScreenMax;
        private RectTransform btnScreenMin;
        private RectTransform infoPanel;
        private Text infoGCMC;
        private Text infoTM;
        private Text infoTH;
        private Text infoSJDW;
        private Text infoSJSJ;
        /// <summary>
        /// Reset by CreatMainUi; the first rebuild after that sends model.SendMouseMessage once and
        /// then sets it.
        /// </summary>
        private bool initLine = false;
        //右侧End
        private Dictionary<string, Dropdown> dropdownMap = new Dictionary<string, Dropdown>();
        /// <summary>
        /// Reassigned from CommonUtils.UiDisplayModel at the top of every Update, so all builders
        /// and handlers act on the currently displayed model.
        /// </summary>
        private Model.BaseModel model;

        //更换模型使用
        private CanvasBlocker blocker;
        private ModelSelectPanel modelSelect;
        private Button modelSelectButton;
        private CanvasScaler canvasScaler ;
        /// <summary>
        /// Root VerticalLayout of 背景/Panel; CreatMainUi registers the 模型 header, the seven sections
        /// and the 收缩 row as its children in that order.
        /// </summary>
        private VerticalLayout layoutPanel;
        // Start is called before the first frame update
        void Start()
        {
            // An EventSystem is instantiated from a prefab so the uGUI controls on the canvas
            // receive pointer input.
            Instantiate(AssetLoader.Load("Prefabs/EventSystem"));
            go = AssetLoader.Load<Sprite>("Sprits/箭头下");
            back = AssetLoader.Load<Sprite>("Sprits/箭头右");
            componentWhite = AssetLoader.Load<Sprite>("Sprits/构件白");
            componentBlack = AssetLoader.Load<Sprite>("Sprits/构件黑");
            modelWhite = AssetLoader.Load<Sprite>("Sprits/模型白");
            modelBlack = AssetLoader.Load<Sprite>("Sprits/模型黑");
            modelGroupWhite = AssetLoader.Load<Sprite>("Sprits/模型组白");
            modelGroupBlack = AssetLoader.Load<Sprite>("Sprits/模型组黑");
            view3DBlack = AssetLoader.Load<Sprite>("Sprits/三维黑");
            view3DWhite = AssetLoader.Load<Sprite>("Sprits/三维白");
            viewFrontBlack = AssetLoader.Load<Sprite>("Sprits/主视图黑");
            viewFrontWhite = AssetLoader.Load<Sprite>("Sprits/主视图白");
            viewSideBlack = AssetLoader.Load<Sprite>("Sprits/左视图黑");
            viewSideWhite = AssetLoader.Load<Sprite>("Sprits/左视图白");
            viewTopBlack = AssetLoader.Load<Sprite>("Sprits/顶视图黑");
            viewTopWhite = AssetLoader.Load<Sprite>("Sprits/顶视图白");
            GameObject materialsFactoryObj = Instantiate(AssetLoader.Load<GameObject>("Prefabs/MaterialsFactory"));
            materialsFactoryObj.name = "MaterialsFactory";
            // The factory and this manager are published through static CommonUtils fields for
            // code that holds no direct reference to them.
            CommonUtils.materialsFactory = materialsFactoryObj.GetComponent<MaterialsFactory>();
            CommonUtils.UiManager = this;
            CommonUtils.materialsStandardFactory = MaterialsStandardFactory.GetInstance();
            // CreatMainUi runs last because its UpdateDisplayStatus call assigns the mode button
            // sprites loaded above.
            CreatMainUi();
        }

        /// <summary>
        /// Rebuilds the whole canvas; it also runs after a successful linear save. All cached
        /// references are looked up again in the new prefab. The generated property rows are not
        /// built here; they appear on the next Update in which UiNeedRebuild is set.
        /// </summary>
        public void CreatMainUi()
        {
            if (null != uiObject)
            {
                // InputFieldEx assets are released before the old canvas is destroyed, so they are
                // not left behind with it.
                DestroyInputAsset(uiObject);
                Destroy(uiObject);
            }
            uiObject = (GameObject)Instantiate(AssetLoader.Load("Prefabs/UICanvas"));
            CommonUtils.uiObject = uiObject;
            SetToMouseUIShift();
            beiJingPanel = uiObject.transform.Find("背景").gameObject;
            tuJiPanel = uiObject.transform.Find("图标集").gameObject;
            beiJingRect = beiJingPanel.GetComponent<RectTransform>();
            tuJiRect = tuJiPanel.GetComponent<RectTransform>();
            panelRect = uiObject.transform.Find("背景/Panel").gameObject.GetComponent<RectTransform>();
            // The scrolling panel starts at the top of its range.
            panelRect.anchoredPosition = Vector2.zero;
            // Both side panels are anchored to the left edge with a top-left pivot, so setting
            // anchoredPosition.x in the collapse handlers shifts them horizontally by exactly that
            // amount.
            SetToRectPosition(beiJingRect);
            SetToRectPosition(tuJiRect);
            tuJiRect.sizeDelta = new Vector2(widthTuJi, tuJiRect.sizeDelta.y);
            lstTuJi = new List<GameObject>();
            lstTuJi.Add(uiObject.transform.Find("图标集/模型").gameObject);
            lstTuJi.Add(uiObject.transform.Find("图标集/坐标").gameObject);
            lstTuJi.Add(uiObject.transform.Find("图标集/水利要素").gameObject);
            lstTuJi.Add(uiObject.transform.Find("图标集/控制尺寸").gameObject);
            lstTuJi.Add(uiObject.transform.Find("图标集/地基处理").gameObject);
            lstTuJi.Add(uiObject.transform.Find("图标集/开挖回填").gameObject);
            lstTuJi.Add(uiObject.transform.Find("图标集/构件").gameObject);
            lstTuJi.Add(uiObject.transform.Find("图标集/配件").gameObject);

            // The order of these Find calls fixes the section indices used by
            // SetToBeiJingComponentPosition, SetToModelInputField and Update.
            lstBeiJing = new List<GameObject>();
            lstBeiJing.Add(uiObject.transform.Find("背景/Panel/坐标").gameObject);
            lstBeiJing.Add(uiObject.transform.Find("背景/Panel/水利要素").gameObject);
            lstBeiJing.Add(uiObject.transform.Find("背景/Panel/控制尺寸").gameObject);
            lstBeiJing.Add(uiObject.transform.Find("背景/Panel/地基处理").gameObject);
            lstBeiJing.Add(uiObject.transform.Find("背景/Panel/开挖回填").gameObject);
            lstBeiJing.Add(uiObject.transform.Find("背景/Panel/构件").gameObject);
            lstBeiJing.Add(uiObject.transform.Find("背景/Panel/配件").gameObject);

            // Layout children are registered in display order: the 模型 header, the seven sections,
            // then the 收缩 row with the save and collapse buttons.
            layoutPanel = panelRect.gameObject.GetComponent<VerticalLayout>();
            layoutPanel.AddChild(uiObject.transform.Find("背景/Panel/模型").gameObject.GetComponent<VerticalLayout>());
            for (int i =0;i< lstBeiJing.Count; i++)
                layoutPanel.AddChild(lstBeiJing[i].GetComponent<VerticalLayout>());
            layoutPanel.AddChild(uiObject.transform.Find("背景/Panel/收缩").gameObject.GetComponent<VerticalLayout>());

            // Section headers get click toggles and icon buttons get hover behaviour; both helpers
            // read lstBeiJing and lstTuJi filled just above.
            SetToBeiJingButtonComponent();
            SetToTujiButtonComponent();

            saveButton = uiObject.transform.Find("背景/Panel/收缩/ButtonSave").gameObject.GetComponent<Button>();
            saveButton.onClick.AddListener(() => { ClickSaveButton(); });
            shouSuoButtonL = uiObject.transform.Find("背景/Panel/收缩/Button").gameObject.GetComponent<Button>();
            shouSuoButtonL.onClick.AddListener(() => { ClickShouSuoLButton(); });
            shouSuoButtonR = uiObject.transform.Find("图标集/收缩/Button").gameObject.GetComponent<Button>();
            shouSuoButtonR.onClick.AddListener(() => { ClickShouSuoRButton(); });
            componentButton = uiObject.transform.Find("背景/切换/构件键/Button").gameObject.GetComponent<Button>();
            componentButton.onClick.AddListener(() => { ClickComponentButton(); });
            modelButton = uiObject.transform.Find("背景/切换/模型键/Button").gameObject.GetComponent<Button>();
            modelButton.onClick.AddListener(() => { ClickModelButton(); });
            modelGroupButton = uiObject.transform.Find("背景/切换/模型组/Button").gameObject.GetComponent<Button>();
            modelGroupButton.onClick.AddListener(() => { ClickModelGroupButton(); });
            changeRect = uiObject.transform.Find("背景/切换").gameObject.GetComponent<RectTransform>();
            saveParamters = new List<Correspond>();
            viewPanel = uiObject.transform.Find("视图").gameObject.GetComponent<RectTransform>();
            view3D = uiObject.transform.Find("视图/三维视图/Button").gameObject.GetComponent<Button>();
            viewSide = uiObject.transform.Find("视图/侧视图/Button").gameObject.GetComponent<Button>();
            viewFront = uiObject.transform.Find("视图/主视图/Button").gameObject.GetComponent<Button>();
            viewTop = uiObject.transform.Find("视图/顶视图/Button").gameObject.GetComponent<Button>();
            // Each view button passes its own view name to SwitchCameraView; the names must match
            // what ModelCamera.SwitchCamera accepts.
            view3D.onClick.AddListener(() => { SwitchCameraView("View3D"); });
            viewSide.onClick.AddListener(() => { SwitchCameraView("ViewSide"); });
            viewFront.onClick.AddListener(() => { SwitchCameraView("ViewFront"); });
            viewTop.onClick.AddListener(() => { SwitchCameraView("ViewTop"); });
            screenPanel = uiObject.transform.Find("全屏").gameObject.GetComponent<RectTransform>();
            btnScreenMax = uiObject.transform.Find("全屏/最大化").gameObject.GetComponent<RectTransform>();
            btnScreenMin = uiObject.transform.Find("全屏/最小化").gameObject.GetComponent<RectTransform>();

            // These buttons only swap the icons and forward the request to the hosting page
            // through webMessage; UpdateScreenPanel then sets the icons from Screen.fullScreen
            // every LateUpdate.
            btnScreenMax.GetComponentInChildren<Button>().onClick.AddListener(() => { SetFullScreen(true); });
            btnScreenMin.GetComponentInChildren<Button>().onClick.AddListener(() => { SetFullScreen(false); });
            capturePanel = uiObject.transform.Find("视图/截图").gameObject.GetComponent<RectTransform>();
            captureScreen = uiObject.transform.Find("视图/截图/Button").gameObject.GetComponent<Button>();
            captureScreen.onClick.AddListener(() => { CaptureScreen(); });

            infoPanel = uiObject.transform.Find("图例").gameObject.GetComponent<RectTransform>();
            infoGCMC = uiObject.transform.Find("图例/Top/工程名称/Text").gameObject.GetComponent<Text>();
            infoTM = uiObject.transform.Find("图例/Center/图名/Text").gameObject.GetComponent<Text>();
            infoTH = uiObject.transform.Find("图例/Center/图号/Text").gameObject.GetComponent<Text>();
            infoSJDW = uiObject.transform.Find("图例/Bottom/设计单位/Text").gameObject.GetComponent<Text>();
            infoSJSJ = uiObject.transform.Find("图例/Bottom/设计时间/Text").gameObject.GetComponent<Text>();

            modelSelect = uiObject.transform.Find("背景/模型选择").gameObject.GetComponent<ModelSelectPanel>();
            modelSelectButton = uiObject.transform.Find("背景/Panel/模型/Button").gameObject.GetComponent<Button>();
            blocker = uiObject.transform.Find("Blocker").gameObject.GetComponent<CanvasBlocker>();
            modelSelectButton.onClick.AddListener(OnModelSelectClick);

            // The scaler's scaleFactor converts screen pixels to canvas units in CountPanelHigh.
            canvasScaler = uiObject.gameObject.GetComponent<CanvasScaler>();
            // The camera is reset for the new canvas only when the main camera carries a
            // ModelCamera.
            ModelCamera mc = Camera.main.GetComponent<ModelCamera>();
            if (null != mc)
                mc.ResetCamera();
            // Reapplies the display mode stored in CommonUtils, so a rebuilt canvas keeps the
            // current mode's button states.
            UpdateDisplayStatus(CommonUtils.displayStatysEnum);
            initLine = false;
        }

        /// <summary>
        /// Runs from LateUpdate every frame. The 全屏 panel is hidden and the maximise or minimise
        /// icon is chosen from Screen.fullScreen, so the icons follow the real screen state even
        /// when a SetFullScreen request did not change it. Nothing happens before CreatMainUi has
        /// run.
        /// </summary>
        private void UpdateScreenPanel()
        {
            if (screenPanel == null)
                return;
            screenPanel.gameObject.SetActive(false);

            btnScreenMax.gameObject.SetActive(!Screen.fullScreen);
            btnScreenMin.gameObject.SetActive(Screen.fullScreen);
        }
        /// <summary>
        /// b true requests fullscreen: the minimise icon is shown at once, before the page
        /// responds.
        /// </summary>
        private void SetFullScreen(bool b)
        {
            btnScreenMax.gameObject.SetActive(!b);     btnScreenMin.gameObject.SetActive(b);
            CommonUtils.webMessage.SetWebFullScreen(b);
        }
        /// <summary>
        /// Gathers BaseModel components from the root objects of the active scene only, without
        /// searching their children, opens the selector with the current model marked, and
        /// registers OnSwitchModel for the choice.
        /// </summary>
        void OnModelSelectClick()
        {
            Scene scene = SceneManager.GetActiveScene();

            List<Model.BaseModel> models = new List<Model.BaseModel>();

            foreach (GameObject obj in scene.GetRootGameObjects())
            {
                var m = obj.GetComponent<Model.BaseModel>();
                if (m != null)
                    models.Add(m);
            }

            modelSelect.Active(true);
            modelSelect.UpdateData(models, model);
            modelSelect.OnSwitchModel = OnSwitchModel;

            // Opening the blocker registers the close action: when it runs, the selector is hidden
            // and its entries cleared.
            blocker.Open(() =>
            {
                modelSelect.Active(false);
                modelSelect.Clear();
            });
        }

        /// <summary>
        /// Choosing a different model switches to model mode on that target; choosing the current
        /// one only recentres the camera. The blocker is invoked after either branch.
        /// </summary>
        void OnSwitchModel(Model.BaseModel last,Model.BaseModel target)
        {
            if (last != target)
                ClickModelButton(target);
            else
            {
                //更换摄像机目标点
                ModelCamera mc = Camera.main.GetComponent<ModelCamera>();
                if (null != mc)
                    mc.ResetCamera();
            }

            blocker.Invoke();
        }

        /// <summary>
        /// 销毁所有的InputFieldEx的原生asset资源
        /// </summary>
        /// <param name="root">父节点</param>
        private void DestroyInputAsset(GameObject root)
        {
            // Passing true includes inactive children, so fields in collapsed sections are covered
            // too.
            InputFieldEx[] inputFiledArry = root.GetComponentsInChildren<InputFieldEx>(true);

            foreach (var field in inputFiledArry)
            {
                field.DestroyAsset();
            }
        }

        /// <summary>
        /// Anchors stretch vertically along the left edge (anchorMin (0,0), anchorMax (0,1)), the
        /// pivot moves to the top-left corner, and rotation and scale are reset to identity.
        /// </summary>
        private void SetToRectPosition(RectTransform rectTransform)
        {
            rectTransform.anchorMin = Vector2.zero;
            rectTransform.anchorMax = Vector2.up;
            rectTransform.pivot = Vector2.up;
            rectTransform.localRotation = Quaternion.Euler(0, 0, 0);
            rectTransform.localScale = new Vector3(1, 1, 1);
        }

        /// <summary>
        /// 创建背景面板上的模块
        /// </summary>
        private void SetToBeiJingButtonComponent()
        {
            // Each section header toggles its own TextScript body; btn and text are declared
            // inside the loop, so each listener captures its own pair.
            for (int i = 0; i < lstBeiJing.Count; i++)
            {
                Button btn = lstBeiJing[i].transform.Find("Button").GetComponent<Button>();
                Text text = lstBeiJing[i].transform.Find("TextScript").GetComponent<Text>();
                btn.onClick.AddListener(() => { ClickBeiJingButton(btn, text); });
            }
        }
        /// <summary>
        /// Anything other than the go sprite counts as closed, so the click opens the section; a go
        /// sprite closes it. Clearing beiJingFlag makes the next Update recompute the scroll
        /// height.
        /// </summary>
        private void ClickBeiJingButton(Button button, Text text)
        {
            Image image = button.transform.Find("BG").GetComponent<Image>();
            if (image.sprite != go)
            {
                image.sprite = go;
                text.gameObject.SetActive(true);
            }
            else
            {
                image.sprite = back;
                text.gameObject.SetActive(false);
            }
            beiJingFlag = false;
        }

        /// <summary>
        /// 创建图标集上的模块
        /// </summary>
        private void SetToTujiButtonComponent()
        {
            // Only ButtonMouse hover behaviour is attached here; no click listener is added to the
            // icon buttons.
            for (int i = 0; i < lstTuJi.Count; i++)
            {
                GameObject button = lstTuJi[i].transform.Find("Button").GetComponent<Button>().gameObject;
                button.AddComponent<ButtonMouse>();
            }
        }

        private void SetToMouseUIShift()
        {
            uiObject.gameObject.AddComponent<UIButtonMouse>();
        }

        /// <summary>
        /// Collapse: the icon strip appears, the 背景 panel moves left by its full width, the 切换 row
        /// moves right to sit beside the strip, and the view panel's left edge moves to the strip's
        /// width. ClickShouSuoRButton undoes each of these steps.
        /// </summary>
        private void ClickShouSuoLButton()
        {
            tuJiPanel.gameObject.SetActive(true);
            beiJingRect.anchoredPosition = new Vector2(-widthBeiJing, beiJingRect.anchoredPosition.y);
            changeRect.anchoredPosition = new Vector2(widthTuJi, 0);
            viewPanel.offsetMin = new Vector2(viewTuJi, viewPanel.offsetMin.y);
        }
        private void ClickShouSuoRButton()
        {
            tuJiPanel.gameObject.SetActive(false);
            beiJingRect.anchoredPosition = new Vector2(0, beiJingRect.anchoredPosition.y);
            changeRect.anchoredPosition = new Vector2(0, 0);
            viewPanel.offsetMin = new Vector2(viewBeiJing, viewPanel.offsetMin.y);
        }
        /// <summary>
        /// Switches to component mode and removes the lines drawn for the displayed model, reading
        /// CommonUtils.UiDisplayModel directly.
        /// </summary>
        public void ClickComponentButton()
        {
            CommonUtils.displayStatysEnum = DisplayStatusEnum.COMPONENT;
            UpdateDisplayStatus(CommonUtils.displayStatysEnum);
            List<LineObject> lstLine = CommonUtils.UiDisplayModel.lineObjects;
            for (int j = 0; j < lstLine.Count; j++)
            {
                lstLine[j].DestroyLine();
            }
        }
        /// <summary>
        /// Switches to model mode, closes any component panel and removes the selected object's
        /// lines. SendMouseMessage goes to target when given, otherwise to the current model;
        /// OnSwitchModel passes the newly chosen model.
        /// </summary>
        public void ClickModelButton(Model.BaseModel target = null)
        {
            CommonUtils.displayStatysEnum = DisplayStatusEnum.MODEL;
            UpdateDisplayStatus(CommonUtils.displayStatysEnum);
            ComponentUIPanel.DestroyComponentPanel();
            if (CommonUtils.objSelect != null)
            {
                List<LineObject> lstLine = CommonUtils.objSelect.GetComponent<BaseObject>().lineObjects;
                for (int j = 0; j < lstLine.Count; j++)
                {
                    lstLine[j].DestroyLine();
                }
            }
            Model.BaseModel targetModel = target == null ? model : target;
            if (targetModel != null)
                targetModel.SendMouseMessage();
        }
        public void ClickModelGroupButton()
        {
            CommonUtils.displayStatysEnum = DisplayStatusEnum.MODELGROUP;
            UpdateDisplayStatus(CommonUtils.displayStatysEnum);
            ComponentUIPanel.DestroyComponentPanel();

        }
        /// <summary>
        /// Exactly one of the three mode buttons becomes non-interactable with its white sprite
        /// while the others turn black. The camera view buttons are shown only in model mode when
        /// CommonUtils.modelType is BUILD. Outside model mode the info panel is hidden and its
        /// texts emptied.
        /// </summary>
        private void UpdateDisplayStatus(DisplayStatusEnum status)
        {
            switch (status)
            {
                case DisplayStatusEnum.COMPONENT:
                    componentButton.interactable = false;
                    modelButton.interactable = true;
                    modelGroupButton.interactable = true;
                    componentButton.GetComponent<Image>().sprite = componentWhite;
                    modelButton.GetComponent<Image>().sprite = modelBlack;
                    modelGroupButton.GetComponent<Image>().sprite = modelGroupBlack;
                    OpenCameraViewPanel(false);
                    break;
                case DisplayStatusEnum.MODEL:
                    componentButton.interactable = true;
                    modelButton.interactable = false;
                    modelGroupButton.interactable = true;
                    componentButton.GetComponent<Image>().sprite = componentBlack;
                    modelButton.GetComponent<Image>().sprite = modelWhite;
                    modelGroupButton.GetComponent<Image>().sprite = modelGroupBlack;
                    OpenCameraViewPanel(CommonUtils.modelType == ModelType.BUILD ? true : false);
                    break;
                case DisplayStatusEnum.MODELGROUP:
                    componentButton.interactable = true;
                    modelButton.interactable = true;
                    modelGroupButton.interactable = false;
                    componentButton.GetComponent<Image>().sprite = componentBlack;
                    modelButton.GetComponent<Image>().sprite = modelBlack;
                    modelGroupButton.GetComponent<Image>().sprite = modelGroupWhite;
                    OpenCameraViewPanel(false);
                    break;
            }
            if (status != DisplayStatusEnum.MODEL)
                SetInfoPanel(false,"","","","","");
        }
        //捕获截图时隐藏面板
        public void SetCaptureState(bool b)
        {
            //捕获时
            if (b)
            {
                // Starting a capture saves the three panels' activeSelf before hiding them; the
                // empty check keeps a second start call, made before the end call, from
                // overwriting the saved states with the hidden ones.
                if (capturePanelState.Count <= 0)
                {
                    capturePanelState.Add(beiJingPanel.gameObject.activeSelf);
                    capturePanelState.Add(tuJiPanel.gameObject.activeSelf);
                    capturePanelState.Add(viewPanel.gameObject.activeSelf);
                    beiJingPanel.gameObject.SetActive(false);
                    tuJiPanel.gameObject.SetActive(false);
                    viewPanel.gameObject.SetActive(false);
                }
            }
            else
            {
                // Ending a capture restores the saved flags in the order they were stored, then
                // empties the list so the next capture records afresh.
                if (capturePanelState.Count >= 2)
                {
                    beiJingPanel.gameObject.SetActive(capturePanelState[0]);
                    tuJiPanel.gameObject.SetActive(capturePanelState[1]);
                    viewPanel.gameObject.SetActive(capturePanelState[2]);
                    capturePanelState.Clear();
                }
            }
        }
        /// <summary>
        /// Looks up a scene object named CaptureScreen on every click; if none exists the click
        /// does nothing.
        /// </summary>
        private void CaptureScreen()
        {
            GameObject captuerScreenObject= GameObject.Find("CaptureScreen");
            if (captuerScreenObject != null)
            {
                captuerScreenObject.GetComponent<CaptureScreen>().Capture();
            }
        }
        /// <summary>
        /// After the switch, the buttons are re-highlighted from the camera's reported ViewType
        /// rather than from the requested type.
        /// </summary>
        private void SwitchCameraView(string type)
        {
            ModelCamera cam = Camera.main.gameObject.GetComponent<ModelCamera>();
            if (cam != null)
                cam.SwitchCamera(type);
            UpdateCameraViewButton();
        }
        /// <summary>
        /// The active view's button gets its white sprite and the rest get black ones, so at most
        /// one view button is highlighted.
        /// </summary>
        private void UpdateCameraViewButton()
        {
            string viewType = Camera.main.GetComponent<ModelCamera>().ViewType;
            view3D.GetComponent<Image>().sprite = viewType == ModelCamera.VIEW_3D ? view3DWhite : view3DBlack;
            viewFront.GetComponent<Image>().sprite = viewType == ModelCamera.VIEW_FRONT ? viewFrontWhite : viewFrontBlack;
            viewSide.GetComponent<Image>().sprite = viewType == ModelCamera.VIEW_SIDE ? viewSideWhite : viewSideBlack;
            viewTop.GetComponent<Image>().sprite = viewType == ModelCamera.VIEW_TOP ? viewTopWhite : viewTopBlack;
        }
        /// <summary>
        /// Arguments fill the 工程名称, 图名, 图号, 设计单位 and 设计时间 texts in that order; this class calls it
        /// only to hide and empty the panel.
        /// </summary>
        private void SetInfoPanel(bool b,string gjmc,string tm,string th,string sjdw,string sjsj)
        {
            infoPanel.gameObject.SetActive(b);
            infoGCMC.text = gjmc;
            infoTM.text = tm;
            infoTH.text = th;
            infoSJDW.text = sjdw;
            infoSJSJ.text = sjsj;
        }
        /// <summary>
        /// Toggles the parent object of each view button, and refreshes the highlighting only when
        /// the buttons are being shown.
        /// </summary>
        private void OpenCameraViewPanel(bool b)
        {
            view3D.transform.parent.gameObject.SetActive(b);
            viewFront.transform.parent.gameObject.SetActive(b);
            viewSide.transform.parent.gameObject.SetActive(b);
            viewTop.transform.parent.gameObject.SetActive(b);
            if (b)
                UpdateCameraViewButton();
        }
        /// <summary>
        /// Picks the last active section in list order and invokes its header click, which flips
        /// that section's open state just as a user click would.
        /// </summary>
        private void ShowLastBeijing()
        {
            GameObject beijing = null;
            for (int j = 0; j < lstBeiJing.Count; j++)
            {
                if (lstBeiJing[j].activeSelf)
                    beijing = lstBeiJing[j];
            }
            if (beijing != null)
            {
                beijing.transform.Find("Button").GetComponent<Button>().onClick.Invoke();
            }
        }
        /// <summary>
        /// 设置背景列表位置
        /// </summary>
        private void SetToBeiJingComponentPosition()
        {
            // Deactivates each section whose backing list is empty; index 0 (coordinates) is never
            // hidden. Sections are only ever deactivated here, never reactivated. It reads the
            // lists filled by ModelDataPrase.
            for (int i = 0; i < lstBeiJing.Count; i++)
            {
                if (i == 0)
                { }
                else if (i == 1)
                {
                    if (lstYaoSu.Count == 0)
                        lstBeiJing[i].SetActive(false);
                }
                else if (i == 2)
                {
                    if (lstChiCun.Count == 0)
                        lstBeiJing[i].SetActive(false);
                }
                else if (i == 3)
                {
                    if (lstDiJi.Count == 0)
                        lstBeiJing[i].SetActive(false);
                }
                else if (i == 4)
                {
                    // Index 4 is checked against lstOtherGouJian and index 5 against
                    // lstNormalGouJian, matching the lists Update uses to fill those sections.
                    if (lstOtherGouJian.Count == 0)
                        lstBeiJing[i].SetActive(false);
                }
                else if (i == 5)
                {
                    if (lstNormalGouJian.Count == 0)
                        lstBeiJing[i].SetActive(false);
                }
                else if (i == 6)
                {
                    if (lstStandardGouJian.Count == 0)
                        lstBeiJing[i].SetActive(false);
                }
            }
        }
        /// <summary>
        /// 设置坐标列表数据
        /// </summary>
        private void SetToPositionInputField()
        {
            // Values containing a comma become two inputs and other values one input. For example,
            // "10,20", "30,40" and "5" fill Input0 to Input4 in that order; inputFieldEndPosition
            // later treats codes 0 and 1 as rotation parts, 2 and 3 as position parts, and 4 as
            // elevation.
            lstCoor = new List<Correspond>();
            List<string> lstValue = new List<string>();
            lstCoor = model.GetKeyUiValue("coor");
            GameObject positionPanel = lstBeiJing[0].transform.Find("TextScript").gameObject;
            VerticalLayout layout = positionPanel.gameObject.GetComponent<VerticalLayout>();
            layout.AutoParent();
            for (int i = 0; i < lstCoor.Count; i++)
            {
                string value = lstCoor[i].Value;
                // Only the first two comma-separated parts are used; a third part is never shown.
                if (value.Contains(","))
                {
                    lstValue.Add(value.Split(',')[0]);
                    lstValue.Add(value.Split(',')[1]);
                }
                else
                {
                    lstValue.Add(value);
                }
            }
            for (int i = 0; i < lstValue.Count; i++)
            {
                string code = i.ToString();
                // The panel must already contain a child named Input plus the index for every
                // value, since none is created here.
                InputField inputField = positionPanel.transform.Find("Input" + code).GetComponent<InputField>();
                Transform tip = inputField.transform.Find("Panel").transform;
                Text inputText = tip.Find("TextValue").GetComponent<Text>();
                // code is declared inside the loop, so each listener keeps its own index together
                // with the field it edits.
                inputField.onEndEdit.AddListener((string text) => { inputFieldEndPosition(code, inputField); });
                inputField.text = lstValue[i];
                inputText.text = lstValue[i];
                // The tip overlay is shown on every row for LINEARITY models and only on the first
                // two rows for POINTBUILD models; otherwise it keeps the prefab's state.
                if (model.ModelType == ModelType.LINEARITY)
                {
                    tip.gameObject.SetActive(true);
                }
                else if (i == 0 || i == 1)
                {
                    if (model.ModelType == ModelType.POINTBUILD)
                        tip.gameObject.SetActive(true);
                }
                VerticalLayout vLayout = inputField.gameObject.AddComponent<VerticalLayout>();
                layout.AddChild(vLayout);
            }
        }
        /// <summary>
        /// 解析模型数据
        /// </summary>
        private void ModelDataPrase()
        {
            // Reads the three attribute lists by key and the three head-component lists by type.
            // For each componentName correspond, every transform under the model is scanned for a
            // name equal to its Remark; the first match ends the scan, and only matches of type
            // component are recorded.
            lstYaoSu = model.GetKeyUiValue("hydraulics");
            lstChiCun = model.GetKeyUiValue("dimension");
            lstDiJi = model.GetKeyUiValue("structure");
            lstOtherGouJian = model.GetHeadComponentCorresponds(Model.CorrespondsType.other);
            lstNormalGouJian = model.GetHeadComponentCorresponds(Model.CorrespondsType.component);
            lstStandardGouJian = model.GetHeadComponentCorresponds(Model.CorrespondsType.standardcomponent);
            lstNormalModelChild = new List<BaseMultiComponent>();
            List<Correspond> lstKeyComponentName = model.GetKeyUiValue("componentName");
            foreach (var componentName in lstKeyComponentName)
            {
                Transform[] ts = model.GetComponentsInChildren<Transform>();
                foreach (var t in ts)
                {
                    if (componentName.Remark == t.name)
                    {
                        BaseMultiComponent modelChild = t.GetComponent<BaseMultiComponent>();
                        var type = componentName.CorrespondType;
                        switch (type)
                        {
                            case Model.CorrespondsType.component:
                                lstNormalModelChild.Add(modelChild);
                                break;
                        }
                        break;
                    }
                }
            }
            // Clearing here means dependency lookups during this rebuild see only dropdowns
            // created in it.
            dropdownMap.Clear();
        }
        /// <summary>
        /// 设置模型数据列表跳转位置
        /// </summary>
        private void SetToModelInputField()
        {
            lstModel = new ArrayList();
            lstModel.Add(lstYaoSu);
            lstModel.Add(lstChiCun);
            lstModel.Add(lstDiJi);
            //添加要素，尺寸，地基
            for (int i = 0; i < lstModel.Count; i++)
            {
                List<Correspond> lstTmp = (List<Correspond>)lstModel[i];
                // Attribute list i goes to section i + 1, since section 0 holds the coordinates.
                GameObject positionPanel = lstBeiJing[i + 1].transform.Find("TextScript").gameObject;
                VerticalLayout layout = positionPanel.GetComponent<VerticalLayout>();
                layout.AutoParent();
                for (int j = 0; j < lstTmp.Count; j++)
                {
                    string code = j.ToString();
                    string remake = lstTmp[j].Remark;
                    string unit = lstTmp[j].Unit;
                    string uiUnit = lstTmp[j].UiUnit;
                    string select = lstTmp[j].Select;
                    string strValue = lstTmp[j].Value;
                    GameObject loadObject = null;
                    // An empty Select gives a free input field; otherwise a dropdown is built from
                    // the comma-separated Select text.
                    if (string.IsNullOrEmpty(select))
                    {
                        GameObject load = (GameObject)Instantiate(AssetLoader.Load("Prefabs/InputFieldPrefabs"));
                        Text tipText = load.gameObject.transform.Find("TextName").GetComponent<Text>();
                        Text unitText = load.gameObject.transform.Find("TextUnit").GetComponent<Text>();
                        load.name = remake;
                        load.transform.SetParent(positionPanel.transform);
                        load.GetComponent<RectTransform>().sizeDelta = new Vector2(widthAttribute, highAttribute);
                        // Rows are spaced by index, e.g. the fourth row (j = 3) sits at -(8*4 +
                        // 24*3) = -104.
                        load.GetComponent<RectTransform>().anchoredPosition = new Vector2(posXAttribute, -(distanceAttribute * (j + 1) + highAttribute * (j)));
                        InputField inputField = load.GetComponent<InputField>();
                        //模型数据单位为矩
                        if (unit != null && unit.Equals("m"))
                        {
                            uiUnit = "mm";
                            // An empty or non-numeric value is shown as it is rather than
                            // failing to convert.
                            try
                            {
                                if (strValue != "")
                                    strValue = (Convert.ToSingle(strValue) * 1000).ToString();
                            }
                            catch { }
                        }
                        else
                        {
                            uiUnit = unit;
                        }
                        inputField.text = strValue;
                        tipText.text = remake + ":";
                        unitText.text = uiUnit;
                        // UiUnit is written back to the correspond because doJsonDataValue decides
                        // from it whether to convert.
                        lstTmp[j].UiUnit = uiUnit;
                        // The listener reads inputField.text rather than its argument; both hold
                        // the submitted text.
                        inputField.onEndEdit.AddListener((string text) => { inputFieldEndComponent(lstTmp, code, inputField.text); });
                        loadObject = load;
                    }
                    else
                    {
                        // Options list the current value first, so index 0 shows it, then every
                        // other Select entry: Select "A,B,C" with value "B" gives B, A, C. Values
                        // on this dropdown path are not unit-converted.
                        string[] arry = select.Split(',');
                        GameObject load = (GameObject)Instantiate(AssetLoader.Load("Prefabs/DropdownPrefabs"));
                        Text tipText = load.gameObject.transform.Find("TextName").GetComponent<Text>();
                        Text unitText = load.gameObject.transform.Find("TextUnit").GetComponent<Text>();
                        load.name = "Dropdown" + j;
                        load.transform.SetParent(positionPanel.transform);
                        load.GetComponent<RectTransform>().sizeDelta = new Vector2(widthAttribute, highAttribute);
                        load.GetComponent<RectTransform>().anchoredPosition = new Vector2(posXAttribute, -(distanceAttribute * (j + 1) + highAttribute * (j)));
                        Dropdown dropdown = load.transform.GetComponent<Dropdown>();
                        dropdown.options.Clear();
                        tipText.text = remake + ":";
                        unitText.text = unit;
                        // OnSelect stores the selected option's text into correspond j of this
                        // list.
                        dropdown.onValueChanged.AddListener((int value) => { OnSelect(lstTmp, code, dropdown); });
                        Dropdown.OptionData data = new Dropdown.OptionData();
                        data.text = strValue;
                        dropdown.options.Add(data);
                        for (int _j = 0; _j < arry.Length; _j++)
                        {
                            if (arry[_j] == strValue)
                                continue;
                            Dropdown.OptionData tmpData = new Dropdown.OptionData();
                            tmpData.text = arry[_j];
                            dropdown.options.Add(tmpData);
                        }
                        dropdown.captionText.text = strValue;
                        loadObject = load;
                    }

                    VerticalLayout vLayout = loadObject.AddComponent<VerticalLayout>();
                    vLayout.usePersonalSize = true;
                    layout.AddChild(vLayout);
                }
            }
        }

        /// <summary>
        /// Sorts by Remark: 型号 or 材质 becomes matName, 定额编号 or 定额编码 becomes matCode, 选用 becomes
        /// check, and all others go to other in their original order. A later correspond in the
        /// same category replaces an earlier one, and a missing category stays null.
        /// </summary>
        private void SpiltCorrespondList(List<Correspond> list, out Correspond matName, out Correspond matCode, out Correspond check, out List<Correspond> other)
        {
            matName = null;
            matCode = null;
            check = null;
            other = new List<Correspond>();
            for (int j = 0; j < list.Count; j++)
            {
                Correspond correspond = list[j];
                if (correspond.Remark == "型号" || correspond.Remark == "材质")
                {
                    matName = correspond;
                }
                else if (correspond.Remark == "定额编号" || correspond.Remark == "定额编码")
                {
                    matCode = correspond;
                }
                else if (correspond.Remark == "选用")
                {
                    check = correspond;
                }
                else
                {
                    other.Add(correspond);
                }
            }

        }

        /// <summary>
        /// 配件setting设置
        /// </summary>
        private void SetStandardComponentOfModelInputField(List<GameObject> lstButtonMat, ArrayList lstComponent, List<Correspond> lstGouJian, int beiJingIndex)
        {
            // Builds section 4 or 6 depending on the lists passed. The lists are cleared and
            // refilled in row order, so row j's header and its correspond list share index j,
            // which ClickPeiJianButton relies on.
            lstButtonMat.Clear();
            lstComponent.Clear();
            GameObject positionStandardPanel = lstBeiJing[beiJingIndex].transform.Find("TextScript").GetComponent<Text>().gameObject;
            VerticalLayout standLayout = positionStandardPanel.GetComponent<VerticalLayout>();
            standLayout.AutoParent();
            for (int j = 0; j < lstGouJian.Count; j++)
            {
                Correspond gouJian = lstGouJian[j];
                // Each head correspond's Remark names the component whose own corresponds are
                // fetched for that row.
                List<Correspond> lstTmp = model.GetLstComponentCorresponds(gouJian.Remark, true);
                lstComponent.Add(lstTmp);
                Correspond correspondMatName, correspondCheck, correspondMatCode;
                List<Correspond> other;
                SpiltCorrespondList(lstTmp, out correspondMatName, out correspondMatCode, out correspondCheck, out other);
                GameObject load = (GameObject)Instantiate(AssetLoader.Load("Prefabs/ComponentMatPrefabs"));
                string name = gouJian.Remark;
                load.transform.Find("TextName").GetComponent<Text>().text = name;
                load.name = name;
                load.transform.SetParent(positionStandardPanel.transform);
                // Rows step by 8 + 24 = 32, so row 3 starts at -96.
                load.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -(distanceAttribute + highAttribute) * j);
                // The arrow image is shown only when the row has extra fields to expand.
                if (other.Count > 0)
                    load.transform.Find("Image").gameObject.SetActive(true);
                else
                    load.transform.Find("Image").gameObject.SetActive(false);
                Toggle toggle = load.transform.Find("Check").GetComponent<Toggle>();
                // Without a 选用 correspond the toggle is disabled and its background drawn at half
                // alpha; otherwise it reflects the stored value and writes "True" or "False" back
                // on change.
                if (correspondCheck == null)
                {
                    toggle.enabled = false;
                    Image bg = toggle.transform.Find("Background").GetComponent<Image>();
                    Color color = bg.color;
                    color.a = 0.5f;
                    bg.color = color;
                }
                else
                {
                    // Only "True" or "False" text in any case is read as a state; another stored
                    // value leaves the toggle off.
                    bool isChecked;
                    bool.TryParse(correspondCheck.Value, out isChecked);
                    toggle.isOn = isChecked;
                    toggle.onValueChanged.AddListener((bool value) => { doJsonDataValue(correspondCheck, value.ToString()); });
                }
                // The row lists are passed in, so one handler serves both sections 4 and 6.
                load.transform.GetComponent<Button>().onClick.AddListener(() => { ClickPeiJianButton(lstTmp, lstButtonMat, lstComponent); });
                lstButtonMat.Add(load);
                Dropdown dropdownMat = load.transform.Find("Layout/DropdownMat").GetComponent<Dropdown>();
                Dropdown dropdownCode = load.transform.Find("Layout/DropdownCode").GetComponent<Dropdown>();
                // The material dropdown is read-only when there is no Select text, is a live
                // option list when there is, and is blank when no material correspond exists.
                if (null != correspondMatName)
                {
                    if (string.IsNullOrEmpty(correspondMatName.Select))
                    {
                        dropdownMat.transform.Find("Arrow").gameObject.SetActive(false);
                        dropdownMat.enabled = false;
                        dropdownMat.captionText.text = correspondMatName.Value;
                    }
                    else
                    {
                        string[] selectList = correspondMatName.Select.Split(',');
                        dropdownMat.ClearOptions();
                        List<string> lstMatNameSelect = new List<string>();
                        // A null or empty value becomes an empty first option, so index 0 always
                        // holds the current value.
                        lstMatNameSelect.Add(string.IsNullOrEmpty(correspondMatName.Value) ? "" : correspondMatName.Value);


                        for (int _j = 0; _j < selectList.Length; _j++)
                        {
                            if (selectList[_j] == correspondMatName.Value)
                                continue;
                            lstMatNameSelect.Add(selectList[_j]);
                        }
                        dropdownMat.AddOptions(lstMatNameSelect);
                        dropdownMat.value = 0;
                        // Choosing an option writes its text straight to the material correspond.
                        dropdownMat.onValueChanged.AddListener((int idx) =>
                        {
                            string targetCode = dropdownMat.options[idx].text;
                            doJsonDataValue(correspondMatName, targetCode);
                        });
                    }
                }
                else
                {
                    dropdownMat.enabled = false;
                    dropdownMat.transform.Find("Arrow").gameObject.SetActive(false);
                    dropdownMat.captionText.text = "";
                }
                // The code dropdown only displays the stored value; it gets no options and no
                // listener.
                if (null != correspondMatCode)
                {
                    dropdownCode.captionText.text = correspondMatCode.Value;
                }
                else
                    dropdownCode.captionText.text = "";
                // The header joins the section layout, and its TextScript body, laid out with a
                // fixed child size of 32, is nested inside the header's layout before the body
                // rows are built.
                VerticalLayout layout = load.AddComponent<VerticalLayout>();
                layout.usePersonalSize = true;
                layout.updatePosition = true;
                standLayout.AddChild(layout);

                Text textScript = load.transform.Find("TextScript").GetComponent<Text>();
                VerticalLayout vlayout = textScript.gameObject.AddComponent<VerticalLayout>();
                vlayout.updateSize = true;
                vlayout.useConstChildSize = true;
                vlayout.constChildSize = 32f;
                layout.AddChild(vlayout);
                SetStandardSingleComponent(other, textScript, vlayout);

            }

        }
        /// <summary>
        /// 单配件设置
        /// </summary>
        /// <param name="lstCorresponds">对应List</param>
        /// <param name="text">Text节点</param>
        private void SetStandardSingleComponent(List<Correspond> lstCorresponds, Text text, VerticalLayout parentLayout)
        {
            // Builds one row per correspond under text. floorOffsetY starts at 4 and grows by 32
            // per row, so rows sit at -4, -36, -68; beiJingHigh accumulates the same step starting
            // from 8.
            float beiJingHigh = distanceAttribute;
            float floorOffsetY = 4f;
            for (int j = 0; j < lstCorresponds.Count; j++)
            {
                // An empty UiUnit is filled from Unit, with m displayed as mm. The correspond
                // itself is changed, so later doJsonDataValue calls convert edits back to metres.
                if (string.IsNullOrEmpty(lstCorresponds[j].UiUnit))
                {
                    lstCorresponds[j].UiUnit = lstCorresponds[j].Unit;
                    if (lstCorresponds[j].Unit == "m")
                        lstCorresponds[j].UiUnit = "mm";
                }
                string code = j.ToString();
                string remake = lstCorresponds[j].Remark;
                string keyValue = lstCorresponds[j].Value;
                string unit = lstCorresponds[j].Unit;
                string uiUnit = lstCorresponds[j].UiUnit;
                // As on the component path, the conversion is skipped when the value does not
                // parse, so a non-numeric value is shown as it is.
                try
                {
                    // With unit m shown as mm, "0.25" is displayed as "250".
                    if (unit == "m" && uiUnit == "mm")
                        keyValue = (Convert.ToSingle(keyValue) * 1000).ToString();
                }
                catch { }
                GameObject loadObject = null;
                if (!string.IsNullOrEmpty(lstCorresponds[j].Select))
                {
                    // Select may hold several option sets separated by @. Without Depend only the
                    // first set is used. With Depend the set is chosen by the parent correspond's
                    // current select index: Select "a,b@c,d" with parent index 1 gives c, d.
                    string[] selectList = lstCorresponds[j].Select.Split('@');
                    string[] arry = new string[0];
                    if (string.IsNullOrEmpty(lstCorresponds[j].Depend))
                    {
                        arry = selectList[0].Split(',');
                    }
                    else
                    {
                        Correspond targetCorrespond = lstCorresponds[j];
                        string dependName = targetCorrespond.Depend;
                        CorrespondPair dependCorrespond = model.correspondsMap.ContainsKey(dependName) ? model.correspondsMap[dependName] : null;
                        int dependIdx = dependCorrespond != null ? dependCorrespond.GetCorrespondSelectIndex() : -1;
                        Dropdown dependDropdown = dropdownMap.ContainsKey(dependName) ? dropdownMap[dependName] : null;
                        // If the parent is missing from correspondsMap or dropdownMap, or its
                        // index is out of range, arry stays empty and the dropdown offers only the
                        // current value.
                        if (dependIdx != -1 && dependIdx < selectList.Length && dependDropdown != null)
                        {
                            arry = selectList[dependIdx].Split(',');
                            // When the parent dropdown changes, this dropdown's options are
                            // replaced by the matching set, or a single empty option, the
                            // selection is reset to 0, and that first option is queued as the new
                            // value. These options are neither unit-converted nor led by the
                            // current value.
                            dependDropdown.onValueChanged.AddListener((int idx) =>
                            {
                                // The dropdown is found again by Name through dropdownMap, so its
                                // entry has to exist by the time the parent fires.
                                Dropdown curDropdwon = dropdownMap[targetCorrespond.Name];
                                int idx2 = dependCorrespond.GetCorrespondSelectIndex();
                                if (idx2 != -1 && idx2 < selectList.Length)
                                {
                                    curDropdwon.ClearOptions();
                                    curDropdwon.AddOptions(selectList[idx2].Split(',').ToList());
                                    curDropdwon.value = 0;
                                }
                                else
                                {
                                    curDropdwon.ClearOptions();
                                    curDropdwon.AddOptions(new List<string>() { "" });
                                    curDropdwon.value = 0;
                                }
                                doJsonDataValue(targetCorrespond, curDropdwon.options[0].text);
                            });
                        }
                    }
                    GameObject load = (GameObject)Instantiate(AssetLoader.Load("Prefabs/DropdownPrefabs"));
                    Text tipText = load.gameObject.transform.Find("TextName").GetComponent<Text>();
                    Text unitText = load.gameObject.transform.Find("TextUnit").GetComponent<Text>();
                    load.name = "Dropdown" + j;
                    load.transform.SetParent(text.transform);
                    // The dropdown is 100 wide when there is no unit label and 60 wide otherwise.
                    load.GetComponent<RectTransform>().sizeDelta = new Vector2(string.IsNullOrEmpty(uiUnit) ? 100 : 60 , highAttribute);
                    load.GetComponent<RectTransform>().anchoredPosition = new Vector2(posXAttribute, -floorOffsetY);
                    floorOffsetY = floorOffsetY + highAttribute + distanceAttribute;
                    beiJingHigh = beiJingHigh + highAttribute + distanceAttribute;
                    Dropdown dropdown = load.transform.GetComponent<Dropdown>();
                    dropdown.options.Clear();
                    tipText.text = remake + ":";
                    unitText.text = uiUnit;
                    List<string> lstkv = new List<string>();
                    dropdown.ClearOptions();
                    lstkv.Add(keyValue);
                    // Entries equal to the stored raw value are skipped, since that value already
                    // sits first; the rest are converted to mm where needed. Value "0.5" with set
                    // "0.5,1" gives 500 and 1000.
                    for (int _j = 0; _j < arry.Length; _j++)
                    {
                        string value = arry[_j];
                        if (value == lstCorresponds[j].Value)
                            continue;
                        if (unit == "m" && uiUnit == "mm")
                        {
                            value = (Convert.ToSingle(value) * 1000).ToString();
                        }
                        lstkv.Add(value);
                    }
                    dropdown.AddOptions(lstkv);
                    dropdown.value = 0;
                    // j is copied to correspondIndex so each listener keeps its own row index.
                    int correspondIndex = j;
                    dropdown.onValueChanged.AddListener((int idx) =>
                    {
                        string targetCode = dropdown.options[idx].text;
                        doJsonDataValue(lstCorresponds[correspondIndex], targetCode);
                    });
                    loadObject = load;
                    // Registered by Name so later dependent dropdowns built in this rebuild can
                    // link to it.
                    dropdownMap[lstCorresponds[j].Name] = dropdown;
                }
                else
                {
                    GameObject load = (GameObject)Instantiate(AssetLoader.Load("Prefabs/InputFieldPrefabs"));
                    Text tipText = load.gameObject.transform.Find("TextName").GetComponent<Text>();
                    Text unitText = load.gameObject.transform.Find("TextUnit").GetComponent<Text>();
                    load.name = remake;
                    load.transform.SetParent(text.transform);
                    load.GetComponent<RectTransform>().sizeDelta = new Vector2(widthAttribute, highAttribute);
                    load.GetComponent<RectTransform>().anchoredPosition = new Vector2(posXAttribute, -floorOffsetY);
                    floorOffsetY = floorOffsetY + highAttribute + distanceAttribute;
                    beiJingHigh = beiJingHigh + highAttribute + distanceAttribute;
                    InputField inputField = load.GetComponent<InputField>();
                    inputField.text = keyValue;
                    tipText.text = remake + ":";
                    unitText.text = uiUnit;
                    inputField.onEndEdit.AddListener((string input) => { inputFieldEndComponent(lstCorresponds, code, inputField.text); });
                    loadObject = load;
                }
                VerticalLayout vLayout = loadObject.AddComponent<VerticalLayout>();
                parentLayout.AddChild(vLayout);
            }
        }
        /// <summary>
        /// 构件setting设置
        /// </summary>
        private void SetComponentOfModelInputField()
        {
            // Same row structure as the fitting sections but for section 5: rows come from
            // lstNormalModelChild and their corresponds are fetched by the child's name. New lists
            // are allocated rather than cleared.
            lstNormalButtonMat = new List<GameObject>();
            lstNormalComponent = new ArrayList();
            GameObject positionUIPanel = lstBeiJing[5].transform.Find("TextScript").GetComponent<Text>().gameObject;
            VerticalLayout gouJianlayout = positionUIPanel.GetComponent<VerticalLayout>();
            gouJianlayout.AutoParent();
            for (int i = 0; i < lstNormalModelChild.Count; i++)
            {
                List<Correspond> lstTmp = model.GetLstComponentCorresponds(lstNormalModelChild[i].name, true);
                lstNormalComponent.Add(lstTmp);
                Correspond correspondCheck, correspondMatName, correspondMatCode;
                List<Correspond> other;
                SpiltCorrespondList(lstTmp, out correspondMatName, out correspondMatCode, out correspondCheck, out other);
                GameObject load = (GameObject)Instantiate(AssetLoader.Load("Prefabs/ComponentMatPrefabs"));
                string name = lstNormalModelChild[i].name;
                load.transform.Find("TextName").GetComponent<Text>().text = name;
                load.name = name;
                load.transform.SetParent(positionUIPanel.transform);
                load.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -(distanceAttribute + highAttribute) * i);
                if (other.Count > 0)
                    load.transform.Find("Image").gameObject.SetActive(true);
                else
                    load.transform.Find("Image").gameObject.SetActive(false);
                Toggle toggle = load.transform.Find("Check").GetComponent<Toggle>();
                if (correspondCheck == null)
                {
                    toggle.enabled = false;
                    Image bg = toggle.transform.Find("Background").GetComponent<Image>();
                    Color color = bg.color;
                    color.a = 0.5f;
                    bg.color = color;
                }
                else
                {
                    bool isChecked;
                    bool.TryParse(correspondCheck.Value, out isChecked);
                    toggle.isOn = isChecked;
                    toggle.onValueChanged.AddListener((bool value) => { doJsonDataValue(correspondCheck, value.ToString()); });
                }
                // Clicking the row opens it and also selects the matching model child in the
                // scene.
                load.transform.GetComponent<Button>().onClick.AddListener(() => { ClickGouJianButton(lstTmp); });
                lstNormalButtonMat.Add(load);
                Dropdown dropdownMat = load.transform.Find("Layout/DropdownMat").GetComponent<Dropdown>();
                dropdownMat.ClearOptions();
                Dropdown dropdownCode = load.transform.Find("Layout/DropdownCode").GetComponent<Dropdown>();
                dropdownCode.ClearOptions();
                if (null != correspondMatName)
                {
                    if (string.IsNullOrEmpty(correspondMatName.Select))
                    {
                        dropdownMat.transform.Find("Arrow").gameObject.SetActive(false);
                        dropdownMat.enabled = false;
                        dropdownMat.captionText.text = correspondMatName.Value;
                    }
                    else
                    {
                        string[] selectList = correspondMatName.Select.Split(',');
                        List<string> lstMatNameSelect = new List<string>();
                        lstMatNameSelect.Add(correspondMatName.Value);
                        for (int j = 0; j < selectList.Length; j++)
                        {
                            if (selectList[j] == correspondMatName.Value)
                                continue;
                            lstMatNameSelect.Add(selectList[j]);
                        }
                        dropdownMat.AddOptions(lstMatNameSelect);
                        dropdownMat.value = 0;
                        dropdownMat.onValueChanged.AddListener((int value) =>
                        {
                            // Reads dropdownMat.value instead of the argument; both hold the new
                            // index.
                            string targetCode = dropdownMat.options[dropdownMat.value].text;
                            doJsonDataValue(correspondMatName, targetCode);
                        });
                    }
                }
                else
                {
                    dropdownMat.enabled = false;
                    dropdownMat.transform.Find("Arrow").gameObject.SetActive(false);
                    dropdownMat.captionText.text = "";
                }
                if (null != correspondMatCode)
                    dropdownCode.captionText.text = correspondMatCode.Value;
                else
                    dropdownCode.captionText.text = "";
                VerticalLayout layout = load.AddComponent<VerticalLayout>();
                layout.usePersonalSize = true;
                layout.updatePosition = true;
                gouJianlayout.AddChild(layout);

                Text textScript = load.transform.Find("TextScript").GetComponent<Text>();
                VerticalLayout vlayout = textScript.gameObject.AddComponent<VerticalLayout>();
                vlayout.updateSize = true;
                vlayout.useConstChildSize = true;
                vlayout.constChildSize = 32f;
                layout.AddChild(vlayout);
                SetToUISingleComponent(other, textScript, vlayout);
            }
        }
        /// <summary>
        /// 单构件设置
        /// </summary>
        /// <param name="lstCorresponds">对应List</param>
        /// <param name="text">Text节点</param>
        private void SetToUISingleComponent(List<Correspond> lstCorresponds, Text text,VerticalLayout parentLayout)
        {
            // Like SetStandardSingleComponent, but Remarks containing 柱高h, 过滤器H, 滤料H, 井壁管H or 封闭物H
            // hold a JSON array and get several rows each; lstTargetGameObject collects every row
            // built for one correspond.
            float beiJingHigh = distanceAttribute;
            float floorOffsetY = 4f;
            for (int j = 0; j < lstCorresponds.Count; j++)
            {
                if (string.IsNullOrEmpty(lstCorresponds[j].UiUnit))
                {
                    lstCorresponds[j].UiUnit = lstCorresponds[j].Unit;
                    if (lstCorresponds[j].Unit == "m")
                        lstCorresponds[j].UiUnit = "mm";
                }
                string code = j.ToString();
                string remake = lstCorresponds[j].Remark;
                string keyValue = lstCorresponds[j].Value;
                string unit = lstCorresponds[j].Unit;
                string uiUnit = lstCorresponds[j].UiUnit;
                try
                {
                    if (unit == "m" && uiUnit == "mm")
                        keyValue = (Convert.ToSingle(keyValue) * 1000).ToString();
                }
                catch { }
                List<GameObject> lstTargetGameObject = new List<GameObject>();

                // 柱高h holds a JSON array of numbers in metres; each element gets its own mm input
                // labelled with a 1-based suffix, e.g. [1.2, 0.8] shows 1200 and 800.
                if (remake.Contains("柱高h"))
                {
                    // Parsed once per correspond; every listener for this Remark shares lstparam,
                    // so each edit changes one element and queues the whole array serialised
                    // again.
                    JsonData lstparam = JsonMapper.ToObject(keyValue);
                    beiJingHigh += highGuanJing * lstparam.Count;
                    for (int k = 0; k < lstparam.Count; k++)
                    {
                        string index = k.ToString();
                        GameObject load = (GameObject)Instantiate(AssetLoader.Load("Prefabs/InputFieldPrefabs"));
                        Text tipText = load.gameObject.transform.Find("TextName").GetComponent<Text>();
                        Text unitText = load.gameObject.transform.Find("TextUnit").GetComponent<Text>();
                        load.transform.SetParent(text.transform);
                        load.GetComponent<RectTransform>().sizeDelta = new Vector2(widthAttribute, highAttribute);
                        load.GetComponent<RectTransform>().anchoredPosition = new Vector2(posXAttribute, -floorOffsetY);
                        floorOffsetY = floorOffsetY + highAttribute + distanceAttribute;
                        beiJingHigh = beiJingHigh + highAttribute + distanceAttribute;
                        InputField inputField = load.GetComponent<InputField>();
                        string tmpValue = lstparam[k].ToString();

                        // Elements are always multiplied by 1000 here, without the unit check used
                        // for plain fields.
                        tmpValue = (Convert.ToSingle(tmpValue) * 1000).ToString();

                        inputField.text = tmpValue;
                        tipText.text = remake + (k + 1) + ":";
                        unitText.text = "mm";
                        inputField.onEndEdit.AddListener((string input) =>
                        {
                            string targetValue = inputField.text;
                            // An edit of 950 becomes 0.95 at this element's index, and the array
                            // is serialised and queued under this correspond's code.
                            targetValue = (Convert.ToSingle(targetValue) / 1000).ToString();
                            lstparam[Convert.ToInt16(index)] = targetValue;
                            targetValue = JsonMapper.ToJson(lstparam);
                            inputFieldEndComponent(lstCorresponds, code, targetValue);
                        });
                        lstTargetGameObject.Add(load);
                    }
                }
                else if (remake.Contains("过滤器H") || remake.Contains("滤料H"))
                {
                    // Each element is an object whose MaxLimit and MinLimit, in metres, are edited
                    // in millimetres as a start and end pair; labels are 1-based and each row
                    // advances floorOffsetY by highGuanJing.
                    JsonData lstparam = JsonMapper.ToObject(keyValue);
                    beiJingHigh += highGuanJing * lstparam.Count;
                    for (int k = 0; k < lstparam.Count; k++)
                    {
                        string index = k.ToString();
                        GameObject load = (GameObject)Instantiate(AssetLoader.Load("Prefabs/GuanJingInputPrefabs"));
                        load.transform.SetParent(text.transform);
                        load.GetComponent<RectTransform>().sizeDelta = new Vector2(widthBiaoTi, highGuanJing);
                        load.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -floorOffsetY);
                        floorOffsetY += highGuanJing;
                        InputField inputStart = load.gameObject.transform.Find("InputStart").GetComponent<InputField>();
                        InputField inputEnd = load.gameObject.transform.Find("InputEnd").GetComponent<InputField>();
                        Text tipText = load.gameObject.transform.Find("TextName").GetComponent<Text>();
                        tipText.text = remake + (k + 1) + ":";
                        JsonData tmpJson = lstparam[k];
                        string widthValue = tmpJson["MaxLimit"].ToString();
                        string pianchaValue = tmpJson["MinLimit"].ToString();
                        inputStart.text = (Convert.ToSingle(widthValue) * 1000).ToString();
                        inputEnd.text = (Convert.ToSingle(pianchaValue) * 1000).ToString();
                        // Changing the start input writes MaxLimit back in metres and queues the
                        // whole array; the end input below does the same for MinLimit.
                        inputStart.onEndEdit.AddListener((string input) =>
                        {
                            string maxValue = inputStart.text;
                            maxValue = (Convert.ToSingle(maxValue) / 1000).ToString();
                            JsonData json = lstparam[Convert.ToInt16(index)];
                            json["MaxLimit"] = maxValue;
                            lstparam[Convert.ToInt16(index)] = json;
                            string targetValue = lstparam.ToJson();
                            inputFieldEndComponent(lstCorresponds, code, targetValue);
                        });
                        inputEnd.onEndEdit.AddListener((string input) =>
                        {
                            string minValue = inputEnd.text;
                            minValue = (Convert.ToSingle(minValue) / 1000).ToString();
                            JsonData json = lstparam[Convert.ToInt16(index)];
                            json["MinLimit"] = minValue;
                            lstparam[Convert.ToInt16(index)] = json;
                            string targetValue = lstparam.ToJson();
                            inputFieldEndComponent(lstCorresponds, code, targetValue);
                        });
                        lstTargetGameObject.Add(load);
                    }
                }
                else if (remake.Contains("井壁管H") || remake.Contains("封闭物H"))
                {
                    // Same MaxLimit and MinLimit pairs but as read-only texts, with 0-based
                    // labels; no listener is attached.
                    JsonData lstparam = JsonMapper.ToObject(keyValue);
                    beiJingHigh += highGuanJing * lstparam.Count;
                    for (int k = 0; k < lstparam.Count; k++)
                    {
                        GameObject load = (GameObject)Instantiate(AssetLoader.Load("Prefabs/GuanJingTextPrefabs"));
                        load.transform.SetParent(text.transform);
                        load.GetComponent<RectTransform>().sizeDelta = new Vector2(widthBiaoTi, highGuanJing);
                        load.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -floorOffsetY);
                        floorOffsetY += highGuanJing;
                        Text textStart = load.gameObject.transform.Find("TextStart").GetComponent<Text>();
                        Text textEnd = load.gameObject.transform.Find("TextEnd").GetComponent<Text>();
                        Text tipText = load.gameObject.transform.Find("TextName").GetComponent<Text>();
                        tipText.text = remake + (k) + ":";
                        JsonData tmpJson = lstparam[k];
                        string widthValue = tmpJson["MaxLimit"].ToString();
                        string pianchaValue = tmpJson["MinLimit"].ToString();
                        textStart.text = (Convert.ToSingle(widthValue) * 1000).ToString();
                        textEnd.text = (Convert.ToSingle(pianchaValue) * 1000).ToString();
                        lstTargetGameObject.Add(load);
                    }
                }
                else
                if (!string.IsNullOrEmpty(lstCorresponds[j].Select))
                {
                    // From here on the same dropdown and input-field paths as
                    // SetStandardSingleComponent apply.
                    string[] selectList = lstCorresponds[j].Select.Split('@');
                    string[] arry = new string[0];
                    if (string.IsNullOrEmpty(lstCorresponds[j].Depend))
                    {
                        arry = selectList[0].Split(',');
                    }
                    else
                    {
                        Correspond targetCorrespond = lstCorresponds[j];
                        string dependName = targetCorrespond.Depend;
                        CorrespondPair dependCorrespond = model.correspondsMap.ContainsKey(dependName) ? model.correspondsMap[dependName] : null;
                        int dependIdx = dependCorrespond != null ? dependCorrespond.GetCorrespondSelectIndex() : -1;
                        Dropdown dependDropdown = dropdownMap.ContainsKey(dependName) ? dropdownMap[dependName] : null;
                        if (dependIdx != -1 && dependIdx < selectList.Length && dependDropdown != null)
                        {
                            arry = selectList[dependIdx].Split(',');
                            dependDropdown.onValueChanged.AddListener((int idx) =>
                            {
                                Dropdown curDropdwon = dropdownMap[targetCorrespond.Name];
                                int idx2 = dependCorrespond.GetCorrespondSelectIndex();
                                if (idx2 != -1 && idx2 < selectList.Length)
                                {
                                    curDropdwon.ClearOptions();
                                    curDropdwon.AddOptions(selectList[idx2].Split(',').ToList());
                                    curDropdwon.value = 0;
                                }
                                else
                                {
                                    curDropdwon.ClearOptions();
                                    curDropdwon.AddOptions(new List<string>() { "" });
                                    curDropdwon.value = 0;
                                }
                                doJsonDataValue(targetCorrespond, curDropdwon.options[0].text);
                            });
                        }
                    }
                    GameObject load = (GameObject)Instantiate(AssetLoader.Load("Prefabs/DropdownPrefabs"));
                    Text tipText = load.gameObject.transform.Find("TextName").GetComponent<Text>();
                    Text unitText = load.gameObject.transform.Find("TextUnit").GetComponent<Text>();
                    load.name = "Dropdown" + j;
                    load.transform.SetParent(text.transform);
                    load.GetComponent<RectTransform>().sizeDelta = new Vector2(string.IsNullOrEmpty(uiUnit) ? 100 : 60, highAttribute);
                    load.GetComponent<RectTransform>().anchoredPosition = new Vector2(posXAttribute, -floorOffsetY);
                    floorOffsetY = floorOffsetY + highAttribute + distanceAttribute;
                    beiJingHigh = beiJingHigh + highAttribute + distanceAttribute;
                    Dropdown dropdown = load.transform.GetComponent<Dropdown>();
                    dropdown.options.Clear();
                    tipText.text = remake + ":";
                    unitText.text = uiUnit;
                    List<string> lstkv = new List<string>();
                    dropdown.ClearOptions();
                    lstkv.Add(keyValue);
                    for (int k = 0; k < arry.Length; k++)
                    {
                        string value = arry[k];
                        if (value == lstCorresponds[j].Value)
                            continue;
                        if (unit == "m" && uiUnit == "mm")
                        {
                            value = (Convert.ToSingle(value) * 1000).ToString();
                        }
                        lstkv.Add(value);
                    }
                    dropdown.AddOptions(lstkv);
                    dropdown.value = 0;
                    int correspondIndex = j;
                    dropdown.onValueChanged.AddListener((int idx) =>
                    {
                        string targetCode = dropdown.options[idx].text;
                        doJsonDataValue(lstCorresponds[correspondIndex], targetCode);
                    });
                    lstTargetGameObject.Add(load);
                    dropdownMap[lstCorresponds[j].Name] = dropdown;
                }
                else
                {
                    GameObject load = (GameObject)Instantiate(AssetLoader.Load("Prefabs/InputFieldPrefabs"));
                    Text tipText = load.gameObject.transform.Find("TextName").GetComponent<Text>();
                    Text unitText = load.gameObject.transform.Find("TextUnit").GetComponent<Text>();
                    load.name = remake;
                    load.transform.SetParent(text.transform);
                    load.GetComponent<RectTransform>().sizeDelta = new Vector2(widthAttribute, highAttribute);
                    load.GetComponent<RectTransform>().anchoredPosition = new Vector2(posXAttribute, -floorOffsetY);
                    floorOffsetY = floorOffsetY + highAttribute + distanceAttribute;
                    beiJingHigh = beiJingHigh + highAttribute + distanceAttribute;
                    InputField inputField = load.GetComponent<InputField>();
                    inputField.text = keyValue;
                    tipText.text = remake + ":";
                    unitText.text = uiUnit;
                    inputField.onEndEdit.AddListener((string input) => { inputFieldEndComponent(lstCorresponds, code, inputField.text); });
                    lstTargetGameObject.Add(load);
                }
                // Every row built for this correspond, one or several, joins the parent layout in
                // creation order.
                for (int j2 = 0; j2 < lstTargetGameObject.Count; j2++)
                {
                    VerticalLayout vLayout = lstTargetGameObject[j2].AddComponent<VerticalLayout>();
                    parentLayout.AddChild(vLayout);
                }
            }
        }
        /// <summary>
        /// 坐标输入处理
        /// </summary>
        /// <param name="code">方向index</param>
        /// <param name="inputText">文本修改框</param>
        private void inputFieldEndPosition(string code, InputField inputText)
        {
            // Empty input is ignored. Codes 0 and 1 replace the first or second comma part of
            // model.rotation, 2 and 3 those of model.position, and any other code sets
            // designElevation. E.g. rotation "0,90" with code 1 and input 45 becomes "0,45",
            // queued against lstCoor[0]. Non-numeric input throws inside the try and the edit is
            // dropped.
            if (inputText.text == "")
                return;
            if (code.Equals("0"))
            {
                try
                {
                    double tmp = Convert.ToDouble(inputText.text);
                    string strTmp = tmp.ToString();
                    string rotationY = model.rotation.Split(',')[1];
                    model.rotation = strTmp + "," + rotationY;
                    doJsonDataValue(lstCoor[0], model.rotation);
                }
                catch { }
            }
            else if (code.Equals("1"))
            {
                try
                {
                    string locationX = model.rotation.Split(',')[0];
                    double tmp = Convert.ToDouble(inputText.text);
                    string strTmp = tmp.ToString();
                    model.rotation = locationX + "," + strTmp;
                    doJsonDataValue(lstCoor[0], model.rotation);
                }
                catch { }
            }
            else if (code.Equals("2"))
            {
                try
                {
                    double tmp = Convert.ToDouble(inputText.text);
                    string strTmp = tmp.ToString();
                    string positionY = model.position.Split(',')[1];
                    model.position = strTmp + "," + positionY;
                    doJsonDataValue(lstCoor[1], model.position);
                }
                catch { }
            }
            else if (code.Equals("3"))
            {
                try
                {
                    string positionX = model.position.Split(',')[0];
                    double tmp = Convert.ToDouble(inputText.text);
                    string strTmp = tmp.ToString();
                    model.position = positionX + "," + strTmp;
                    doJsonDataValue(lstCoor[1], model.position);
                }
                catch { }
            }
            else
            {
                try
                {
                    // Elevation is stored as typed, without numeric parsing.
                    model.designElevation = inputText.text;
                    doJsonDataValue(lstCoor[2], model.designElevation);
                }
                catch { }
            }
        }
        /// <summary>
        /// 单构件数值输入
        /// </summary>
        /// <param name="lstTmp">对应list</param>
        /// <param name="code">序号</param>
        /// <param name="value">输出结果value</param>
        private void inputFieldEndComponent(List<Correspond> lstTmp, string code, string value)
        {
            // code is the row index as text, produced by j.ToString() when the row was built.
            int idx = Convert.ToInt16(code);
            doJsonDataValue(lstTmp[idx], value);
        }

        /// <summary>
        /// 处理Json数据
        /// </summary>
        /// <param name="correspond"></param>
        /// <param name="value"></param>
        private void doJsonDataValue(Correspond correspond, string value)
        {
            // Central write path. When UiUnit is mm and Unit is not, the value is parsed and
            // divided by 1000, so "1500" becomes "1.5"; an unparsable value is stored as "0". The
            // correspond is updated in place, then queued: an entry with the same Name takes the
            // new Value, otherwise this correspond is added.
            string resValue;
            if (correspond.UiUnit != null && correspond.UiUnit.Equals("mm") && correspond.Unit != "mm")
            {
                try
                {
                    double tmpValue = Convert.ToDouble(value);
                    tmpValue = tmpValue / 1000.0;
                    resValue = tmpValue.ToString();
                }
                catch { resValue = "0"; }
            }
            else
                resValue = value;
            correspond.Value = resValue;
            bool bSame = false;
            for (int i = 0; i < saveParamters.Count; i++)
            {
                if (saveParamters[i].Name.Equals(correspond.Name))
                {
                    saveParamters[i].Value = correspond.Value;
                    bSame = true;
                    break;
                }
            }
            if (!bSame)
                saveParamters.Add(correspond);
        }
        /// <summary>
        /// 配件选中
        /// </summary>
        /// <param name="lstTmp"></param>
        private void ClickPeiJianButton(List<Correspond> lstTmp, List<GameObject> lstStandardButtonMat, ArrayList lstStandardComponent)
        {
            // Ignored outside component mode. Any open component panel is closed first, then the
            // row found by reference in the passed list is toggled.
            if (CommonUtils.displayStatysEnum != DisplayStatusEnum.COMPONENT)//判断是否处于构件模式
                return;
            ComponentUIPanel.DestroyComponentPanel();
            int index = lstStandardComponent.IndexOf(lstTmp);
            OpenOrCloseComponentLst(lstStandardButtonMat, index);
        }
        /// <summary>
        /// 构件选中
        /// </summary>
        /// <param name="lstTmp"></param>
        private void ClickGouJianButton(List<Correspond> lstTmp)
        {
            // After toggling the row, the model child whose name equals the ObjName of the row's
            // first correspond is selected through ObjSelectOnComponent; without a match only the
            // toggle happens.
            if (CommonUtils.displayStatysEnum != DisplayStatusEnum.COMPONENT)//判断是否处于构件模式
                return;
            int index = lstNormalComponent.IndexOf(lstTmp);
            OpenOrCloseComponentLst(lstNormalButtonMat, index);
            //选中构件
            int foundIdx = lstNormalModelChild.FindIndex((s) => { return s.name == lstTmp[0].ObjName; });
            if (foundIdx < 0) return;

            GameObject targetObj = lstNormalModelChild[foundIdx].gameObject;
            BaseObject baseObject = targetObj.GetComponent<BaseObject>();
            BaseMultiComponent component = targetObj.GetComponent<BaseMultiComponent>();
            baseObject.ObjSelectOnComponent(model, component);
        }
        /// <summary>
        /// 设置构件配件列表跳转位置
        /// </summary>
        /// <param name="lstNormalButtonMat"></param>
        /// <param name="index"></param>
        private void OpenOrCloseComponentLst(List<GameObject> lstNormalButtonMat, int index)
        {
            // Accordion behaviour: opening a row first collapses every row in the passed list,
            // then opens this one, while clicking an open row closes only that row. The parameter,
            // not the field of the same name, is used, so it works for any section. Clearing
            // GouJianFlag triggers a height update.
            if (lstNormalButtonMat[index].transform.Find("Image").GetComponent<Image>().sprite != go)
            {
                for (int j = 0; j < lstNormalButtonMat.Count; j++)
                {
                    lstNormalButtonMat[j].transform.Find("Image").GetComponent<Image>().sprite = back;
                    lstNormalButtonMat[j].transform.Find("TextScript").gameObject.SetActive(false);
                }
                lstNormalButtonMat[index].transform.Find("Image").GetComponent<Image>().sprite = go;
                lstNormalButtonMat[index].transform.Find("TextScript").gameObject.SetActive(true);
            }
            else
            {
                lstNormalButtonMat[index].transform.Find("TextScript").gameObject.SetActive(false);
                lstNormalButtonMat[index].transform.Find("Image").GetComponent<Image>().sprite = back;
            }
            GouJianFlag = false;
        }
        /// <summary>
        /// 设置滚动条高度
        /// </summary>
        private void CountPanelHigh()
        {
            // Visible height in canvas units is Screen.height / scaleFactor, e.g. 1080 / 1.5 =
            // 720. The panel is only raised to at least that height, never shrunk here, so it
            // always fills the screen.
            if (layoutPanel != null)
                layoutPanel.UpdateLayout();
            float h = Screen.height * 1.0f / canvasScaler.scaleFactor;
            if (h > panelRect.rect.size.y)
            {
                panelRect.sizeDelta = new Vector2(panelRect.sizeDelta.x, h);
            }
        }

        /// <summary>
        /// 请求保存
        /// </summary>
        private void ClickSaveButton()
        {
            // LINEARITY models are posted as SHAPE through doLinearitySave, all others as BUILD
            // through doSave. ModelNeedRebuild is set as soon as the coroutine starts, before the
            // request completes.
            if (CommonUtils.modelType == ModelType.LINEARITY)
            {
                StartCoroutine(doLinearitySave());
            }
            else
                StartCoroutine(doSave());
            CommonUtils.ModelNeedRebuild = true;
        }
        IEnumerator doSave()
        {
            // Posts {"id", "type": "BUILD", "attributes": [{"alias": Name, "value": Value}, ...]}.
            // A SaveDialog is shown for one second in every case; with nothing queued it shows a
            // notice and sends no request.
            string url = CommonUtils.HTTP_URL + "attributes";
            JsonData data = new JsonData();
            GameObject saveDialog = (GameObject)Instantiate(AssetLoader.Load("Prefabs/SaveDialog"));
            if (saveParamters.Count == 0)
            {
                saveDialog.transform.Find("Panel/Text").GetComponent<Text>().text = "数据未更新，无需保存";
                Destroy(saveDialog, 1.0f);
                yield break;
            }
            foreach (Correspond correspond in saveParamters)
            {
                JsonData tmp = new JsonData();
                tmp["alias"] = correspond.Name;
                tmp["value"] = correspond.Value;
                data.Add(tmp);
            }
            UnityWebRequest request = new UnityWebRequest(url, "POST");
            JsonData jsonData = new JsonData();
            jsonData["id"] = model.id;
            jsonData["type"] = "BUILD";
            jsonData["attributes"] = data;
            string str = jsonData.ToJson();
            Debug.Log("提交：" + str);
            byte[] postBytes = Encoding.Default.GetBytes(str);
            request.uploadHandler = new UploadHandlerRaw(postBytes);
            request.downloadHandler = new DownloadHandlerBuffer();
            request.SetRequestHeader("Content-Type", "application/json;charset=utf-8");
            // The coroutine resumes once the request has completed.
            yield return request.SendWebRequest();
            Debug.Log("send edit 发布编辑请求");
            Debug.Log("responseCode: " + request.responseCode);
            Debug.Log("postBytes: " + postBytes.Length);
            // Only status 200 counts as success. The queued changes are cleared only on success,
            // so a failed save keeps them.
            if (request.responseCode.Equals(200L))
                saveDialog.transform.Find("Panel/Text").GetComponent<Text>().text = "保存成功";
            else
                saveDialog.transform.Find("Panel/Text").GetComponent<Text>().text = "保存失败";
            Destroy(saveDialog, 1.0f);
            Debug.Log("responseCode: " + request.responseCode);
            if (request.responseCode.Equals(200L))
                saveParamters.Clear();
        }
        /// <summary>
        /// Same request as doSave but with type SHAPE; a successful reply also rebuilds the canvas.
        /// </summary>
        IEnumerator doLinearitySave()
        {

            string url = CommonUtils.HTTP_URL + "attributes";
            JsonData data = new JsonData();
            GameObject saveDialog = (GameObject)Instantiate(AssetLoader.Load("Prefabs/SaveDialog"));
            if (saveParamters.Count == 0)
            {
                saveDialog.transform.Find("Panel/Text").GetComponent<Text>().text = "数据未更新，无需保存";
                Destroy(saveDialog, 1.0f);
                yield break;
            }
            foreach (Correspond correspond in saveParamters)
            {
                JsonData tmp = new JsonData();
                tmp["alias"] = correspond.Name;
                tmp["value"] = correspond.Value;
                data.Add(tmp);
            }
            UnityWebRequest request = new UnityWebRequest(url, "POST");

            JsonData jsonData = new JsonData();
            jsonData["id"] = model.id;
            jsonData["type"] = "SHAPE";
            jsonData["attributes"] = data;
            byte[] postBytes = Encoding.Default.GetBytes(jsonData.ToJson());
            request.uploadHandler = new UploadHandlerRaw(postBytes);
            request.downloadHandler = new DownloadHandlerBuffer();
            request.SetRequestHeader("Content-Type", "application/json;charset=utf-8");

            yield return request.SendWebRequest();
            Debug.Log("send edit 发布编辑请求");

            Debug.Log("responseCode: " + request.responseCode);
            Debug.Log("postBytes: " + postBytes.Length);
            if (request.responseCode.Equals(200L))
                saveDialog.transform.Find("Panel/Text").GetComponent<Text>().text = "保存成功";
            else
                saveDialog.transform.Find("Panel/Text").GetComponent<Text>().text = "保存失败";
            Destroy(saveDialog, 1.0f);
            Debug.Log("responseCode: " + request.responseCode);
            // Only after a successful save are the queued changes cleared and the whole canvas
            // rebuilt, and the rebuild flag cleared afterwards; a failed save keeps them.
            if (!request.responseCode.Equals(200L))
                yield break;
            saveParamters.Clear();
            // CreatMainUi replaces the canvas and resets initLine, so the next rebuild sends
            // SendMouseMessage again.
            CreatMainUi();

            CommonUtils.UiNeedRebuild = false;
        }
        /// <summary>
        /// 单配件选中
        /// </summary>
        /// <param name="lstTmp"></param>
        /// <param name="code"></param>
        /// <param name="drop"></param>
        public void OnSelect(List<Correspond> lstTmp, string code, Dropdown drop)
        {
            // Stores the text of the currently selected option into the correspond at the row
            // index.
            int index = Convert.ToInt16(code);
            doJsonDataValue(lstTmp[index], drop.options[drop.value].text);
        }
        private BaseMultiComponent GetRemarkComponent(Transform t, string name)
        {
            if (t.name == name)
                return t.GetComponent<BaseMultiComponent>();
            int i = 0;
            while (i < t.childCount)
            {
                return GetRemarkComponent(t.GetChild(i), name);
            }
            return null;
        }
        /// <summary>
        /// Per-frame driver. Without a displayed model nothing else runs. A rebuild fills the
        /// sections in a fixed order: parse first, which fills the lists and clears dropdownMap,
        /// then coordinates, attributes, normal components, and sections 4 and 6, then hides empty
        /// sections and re-toggles the last visible one before layoutPanel.Init.
        /// </summary>
        public void Update()
        {
            model = CommonUtils.UiDisplayModel;
            if (model == null)//当Camera的model未赋值时，不要初始化UI
                return;
            if (CommonUtils.UiNeedRebuild)//当UI需要刷新时
            {
                uiObject.transform.Find("背景/Panel/模型/Text").GetComponent<Text>().text = model.name + "模型";
                ModelDataPrase();
                SetToPositionInputField();
                SetToModelInputField();
                SetComponentOfModelInputField();
                SetStandardComponentOfModelInputField(lstOtherButtonMat, lstOtherComponent, lstOtherGouJian, 4);
                SetStandardComponentOfModelInputField(lstStandardButtonMat, lstStandardComponent, lstStandardGouJian, 6);
                SetToBeiJingComponentPosition();
                ShowLastBeijing();
                layoutPanel.Init();
                // The first rebuild after CreatMainUi also sends SendMouseMessage to the model.
                if (!initLine)
                {
                    if (model != null)
                        model.SendMouseMessage();
                    initLine = true;
                }
                beiJingFlag = false;
                // The web page is told which model is now shown.
                CommonUtils.webMessage.SendBimSelectModel(model);

                // Cleared last so the rebuild runs once per request.
                CommonUtils.UiNeedRebuild = false;
            }
            if (!beiJingFlag)
            {
                SetToBeiJingComponentPosition();
                CountPanelHigh();
                beiJingFlag = true;
            }

            if (!GouJianFlag)
            {
                CountPanelHigh();
                GouJianFlag = true;
            }

            //选中构件-JavaScript
            if (objSelectName != CommonUtils.objSelectName && CommonUtils.objSelectClick)
            {
                for (int i = 0; i < lstNormalComponent.Count; i++)
                {
                    if (((List<Correspond>)lstNormalComponent[i])[0].ObjName.Equals(CommonUtils.objSelectName))
                    {
                        OpenOrCloseComponentLst(lstNormalButtonMat, i);

                        objSelectName = CommonUtils.objSelectName;
                        CommonUtils.objSelectClick = false;
                        break;
                    }
                }
            }

            // The highlight on the previously selected object is turned off when the selection
            // changes or the mode is not component; objSelectBefore then follows the current
            // selection. Outside component mode this runs every frame.
            if (CommonUtils.objSelectBefore != CommonUtils.objSelect || CommonUtils.displayStatysEnum != DisplayStatusEnum.COMPONENT)
            {
                if (CommonUtils.objSelectBefore != null)
                {
                    CommonUtils.objSelectBefore.GetComponent<BaseObject>().HighLightOff();
                }
                CommonUtils.objSelectBefore = CommonUtils.objSelect;
            }
            if (saveButtonFalg)
            {
                saveButtonFalg = false;
            }
        }
        /// <summary>
        /// Runs after every Update so the fullscreen icons reflect the screen state at the end of
        /// the frame.
        /// </summary>
        private void LateUpdate()
        {
            UpdateScreenPanel();
        }
        /// <summary>
        /// The scale argument is not used; the height is recomputed from canvasScaler's current
        /// scaleFactor.
        /// </summary>
        public void UpdateCanvasLayout(float scaleFator)
        {
            CountPanelHigh();
        }

        /// <summary>
        /// Reuses the SaveDialog prefab as a timed message, destroyed after time seconds; the local
        /// go hides the sprite field of the same name.
        /// </summary>
        public void ShowMessage(string msg, float time)
        {
            GameObject go = (GameObject)Instantiate(AssetLoader.Load("Prefabs/SaveDialog"));
            go.transform.Find("Panel/Text").GetComponent<Text>().text = msg;
            Destroy(go, time);
        }
    }
}
