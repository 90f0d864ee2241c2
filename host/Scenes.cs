// The host's stand-in for the Unity scenes: lays out each scene's GameObjects, components and
// inspector values as the scene files would.
using System;
using System.Collections.Generic;
using System.Linq;
using Bim;
using ModelGroup;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Builds, on each scene load, the GameObjects and inspector values that scene starts with.
    /// RegisterAll must run before Engine.LoadScene, because it binds each scene name to its
    /// builder. Most builders call Cameras for the shared main and label cameras and then add their
    /// own objects. Child adds UI elements under a canvas. Prefab-named fields are filled through
    /// Prefabs.Wire and Prefabs.Template. Program also calls FindType to check the --type option
    /// before any scene loads.
    /// </summary>
    public static class Scenes
    {
        public const string Loader = "Loader";
        public const string Main = "Uitest";
        public const string Game = "GameManager";
        public const string Group = "ModelGroup";
        public const string Boolean = "Boolean";
        public const string Pattern = "DxfPattern";

        /// <summary>
        /// The model or part type the GameManager scene shows.
        /// </summary>
        public static string GameType = "JianChaJingModel";

        public static void RegisterAll()
        {
            // The terrain layer gets its name here, before any scene is built.
            Engine.SetLayerName(Bim.Terrain.TerrainConfig.layer, "Terrain");
            Engine.RegisterScene(Loader, BuildLoader);
            Engine.RegisterScene(Main, BuildMain);
            // The lambda reads GameType when the scene loads, not when it is registered, so a
            // --type option parsed earlier is the type the scene uses.
            Engine.RegisterScene(Game, () => BuildGame(GameType));
            Engine.RegisterScene(Group, BuildGroup);
            Engine.RegisterScene(Boolean, BuildBoolean);
            Engine.RegisterScene(Pattern, BuildPattern);
        }

        static void BuildLoader()
        {
            GameObject canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas), typeof(CanvasScaler));
            DynamicScreenObject screen = canvas.AddComponent<DynamicScreenObject>();
            screen.type = DynamicScreenObject.Type.Canvas;
            screen.enabled = false;
            AssetDownload loader = new GameObject("AssetDownload").AddComponent<AssetDownload>();
            loader.canvas = screen;
            loader.slider = Child<Slider>(canvas, "Slider");
            loader.image = Child<Image>(canvas, "Image");
            // A Filled image draws only the part given by its fillAmount, so it can show a
            // fraction of the load.
            loader.image.type = Image.Type.Filled;
            loader.text = Child<Text>(canvas, "Text");
        }

        static void BuildMain()
        {
            Cameras();
            new GameObject("CaptureScreen").AddComponent<CaptureScreen>();
            new GameObject("UIManager").AddComponent<UIManager>();
            Bootstrap bootstrap = new GameObject("Bootstrap").AddComponent<Bootstrap>();
            // Wire gives each empty prefab-named field of Bootstrap a template of that field's
            // type. Template wires each new template in turn, so nested prefab fields are filled
            // too.
            Prefabs.Wire(bootstrap);
        }

        static void BuildGame(string gameType)
        {
            Cameras();
            GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
            // Program will not load this scene when FindType returns null. Template returns the
            // component of the requested type, so for a BaseObject type the cast holds.
            manager.objectPrefabs = (BaseObject)Prefabs.Template(FindType(gameType));
            if (manager.objectPrefabs is Bim.Component.LineYuanChuanFangComponent duct)
            {
                // The label its thickness marks place on screen, on the scene's canvas.
                duct.uiTransform = (RectTransform)Child<Text>(new GameObject("Canvas", typeof(RectTransform), typeof(Canvas)), "Text").transform;
            }
        }

        static void BuildGroup()
        {
            Cameras();
            ModelGroupManager manager = new GameObject("ModelGroupManager").AddComponent<ModelGroupManager>();
            Prefabs.Wire(manager);
        }

        static void BuildBoolean()
        {
            Cameras();
            GameObject cube0 = GameObject.CreatePrimitive(PrimitiveType.Cube);
            cube0.name = "Cube0";
            GameObject cube1 = GameObject.CreatePrimitive(PrimitiveType.Cube);
            cube1.name = "Cube1";
            // The primitive cube is one unit wide. Cube0 spans x -0.5..0.5 and Cube1 spans 0..1,
            // so the two overlap over 0..0.5 and the union has a shared volume.
            cube1.transform.position = new Vector3(0.5f, 0, 0);
            BooleanTarget target = new GameObject("BooleanTarget").AddComponent<BooleanTarget>();
            target.obj0 = cube0.transform;
            target.obj1 = cube1.transform;
            target.type = BooleanType.Union;
            BooleanCube twoCubes = new GameObject("BooleanCube").AddComponent<BooleanCube>();
            twoCubes.m0 = new Material(Shader.Find("Standard"));
            twoCubes.m1 = new Material(Shader.Find("Standard"));
            GameObject hull = GameObject.CreatePrimitive(PrimitiveType.Cube);
            hull.name = "BooleanConvex";
            hull.AddComponent<BooleanConvex>();
            GameObject volume = new GameObject("BooleanVolume");
            volume.AddComponent<BooleanVolume>();
            // Two parts saved with their unit-cube meshes and meshFilter wired, as in the inspector.
            for (int i = 0; i < 2; i++)
            {
                GameObject part = new GameObject("LiFangTi" + i);
                part.transform.SetParent(volume.transform, false);
                // Local z of 0 and 2 puts the unit cubes at -0.5..0.5 and 1.5..2.5, with a
                // one-unit gap between them.
                part.transform.localPosition = new Vector3(0, 0, 2 * i);
                Bim.Component.LiFangTiComponent box = part.AddComponent<Bim.Component.LiFangTiComponent>();
                box.meshFilter = part.GetComponent<MeshFilter>();
                // Both parts share the primitive's mesh asset, so each starts as a unit cube
                // without building a mesh of its own.
                box.meshFilter.sharedMesh = cube0.GetComponent<MeshFilter>().sharedMesh;
            }
        }

        static void BuildPattern()
        {
            DxfPattern pattern = new GameObject("DxfPattern").AddComponent<DxfPattern>();
            pattern.outputName = "HatchPatterns";
            pattern.fileList = new List<string> { "acad2", "acadiso" };
            // Scales pair with fileList by index, one entry for each file.
            pattern.fileScale = new List<float> { 1, 1 };
        }

        /// <summary>
        /// The main camera with ModelCamera and its four views, and the camera of the labels.
        /// </summary>
        static void Cameras()
        {
            GameObject main = new GameObject("Main Camera");
            main.tag = "MainCamera";
            main.AddComponent<Camera>();
            ModelCamera modelCamera = main.AddComponent<ModelCamera>();
            // Only the 3D view is perspective and lets pitch move, from 10 to 89. The others keep
            // min equal to max, which fixes their pitch. The top view looks straight down at 90.
            modelCamera.m_ParamList = new List<ModelCamera.Param>
            {
                View(ModelCamera.VIEW_3D, false, -180, 30, 10, 89),
                View(ModelCamera.VIEW_FRONT, true, -180, 0, 0, 0),
                View(ModelCamera.VIEW_SIDE, true, -90, 0, 0, 0),
                View(ModelCamera.VIEW_TOP, true, -180, 90, 90, 90),
            };
            // Only the first camera has the MainCamera tag, so Camera.main finds it and not this
            // one.
            new GameObject("UiCamera").AddComponent<Camera>();
        }

        static ModelCamera.Param View(string viewType, bool orthographic, float yaw, float pitch, int pitchMin, int pitchMax)
        {
            // The view type string is used as the name as well.
            ModelCamera.Param param = new ModelCamera.Param();
            param.m_Name = viewType;
            param.m_ViewType = viewType;
            param.m_IsOrthographic = orthographic;
            param.m_PitchMin = pitchMin;
            param.m_PitchMax = pitchMax;
            param.m_Default.m_Yaw = yaw;
            param.m_Default.m_Pitch = pitch;
            return param;
        }

        static T Child<T>(GameObject parent, string name) where T : Component
        {
            // The RectTransform is added at creation so the child is a UI element. SetParent with
            // false keeps its local layout instead of its world position.
            GameObject child = new GameObject(name, typeof(RectTransform));
            child.transform.SetParent(parent.transform, false);
            return child.AddComponent<T>();
        }

        /// <summary>
        /// The model or part type of that name, or null.
        /// </summary>
        public static Type FindType(string name)
        {
            // A type matches on its short or full name. Abstract types are skipped because
            // Template has to create an instance. If two namespaces share a short name, the first
            // type found wins.
            return typeof(BaseObject).Assembly.GetTypes()
                .FirstOrDefault(t => typeof(BaseObject).IsAssignableFrom(t) && !t.IsAbstract && (t.Name == name || t.FullName == name));
        }
    }
}
