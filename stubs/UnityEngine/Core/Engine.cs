// Stand-in for Unity's native player loop and object registry. Not part of Unity's script API.
//
// Host API (stand-in only):
//   Engine.RegisterScene(string name, Action build)  a scene the game may load by name; build lays out its
//                                                     objects (Awake/OnEnable run once build returns, as after
//                                                     a Unity scene load, so inspector values set in build are
//                                                     seen by Awake).
//   Engine.LoadScene(string name)                     loads a registered scene at once (SceneManager.LoadScene
//                                                     from game code is deferred to the next frame, as in Unity).
//   Engine.RunFrame() / Engine.Run(int frames)        one or more player-loop frames.
//   Engine.FrameTime                                  seconds per frame (default 1/30); Engine.UseRealTime = true
//                                                     takes the real time between frames instead.
//   Engine.Quit() / Engine.QuitRequested              quit request (Application.Quit sets it as well).
//   Engine.CreateTemplate(name, components...)        a GameObject outside any scene (a prefab to Instantiate).
//   Engine.SetLayerName(int layer, string name)       a named layer for LayerMask.NameToLayer/GetMask.
//   Input feed: Engine.PressKey/ReleaseKey(KeyCode), SetMousePosition(Vector3), PressMouseButton/ReleaseMouseButton(int),
//               Scroll(float) (the wheel for the next frame), PressGuiButton(string) (GUI.Button of that text
//               answers true in the next frame's OnGUI).
//   Application.dataPath, persistentDataPath, absoluteURL and Screen.width/height are settable through
//   Application.SetDataPath/SetPersistentDataPath/SetAbsoluteURL and Screen.SetResolution.
//
// Frame order: scene load requested last frame, mouse messages (OnMouseDown/Up/UpAsButton/Drag), Start of new
// behaviours, FixedUpdate (fixed steps), Update, coroutines (null, WaitForSeconds, nested, AsyncOperation),
// Invoke, LateUpdate, OnGUI, Destroy queue, WaitForEndOfFrame coroutines, Destroy queue, end of input frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        private static readonly List<GameObject> s_Roots = new List<GameObject>();
        private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> s_PendingStart = new List<MonoBehaviour>();
        private static readonly List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();
        private static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        private static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        private static readonly List<string> s_SceneOrder = new List<string>();
        private static readonly Dictionary<Type, MessageTable> s_Tables = new Dictionary<Type, MessageTable>();
        private static readonly Dictionary<int, string> s_LayerNames = new Dictionary<int, string>
        {
            { 0, "Default" }, { 1, "TransparentFX" }, { 2, "Ignore Raycast" }, { 4, "Water" }, { 5, "UI" }
        };

        internal static int s_TemplateDepth;
        private static int s_DeferActivation;
        private static string s_PendingScene;
        private static SceneData s_ActiveScene;
        private static int s_NextSceneHandle = 1;
        private static float s_FixedAccumulator;
        private static bool s_InFrame;

        public static float FrameTime = 1f / 30f;
        public static bool UseRealTime;
        public static bool QuitRequested { get; private set; }

        private class InvokeEntry
        {
            public MonoBehaviour target;
            public string method;
            public float time;
            public float repeat;
        }

        private class MessageTable
        {
            public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy;
            public MethodInfo OnMouseDown, OnMouseUp, OnMouseUpAsButton, OnMouseDrag, OnApplicationQuit, OnGUI;
        }

        // ---------------- host API ----------------

        public static void RegisterScene(string name, Action build)
        {
            if (!s_Scenes.ContainsKey(name))
            {
                s_SceneOrder.Add(name);
            }
            s_Scenes[name] = build;
        }

        public static void LoadScene(string name)
        {
            if (!s_Scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            DoLoadScene(name);
        }

        public static void RunFrame()
        {
            s_InFrame = true;
            try
            {
                Time.BeginFrame(UseRealTime ? -1f : FrameTime);
                if (s_PendingScene != null)
                {
                    string scene = s_PendingScene;
                    s_PendingScene = null;
                    DoLoadScene(scene);
                }
                Input.UpdateAxes();
                MouseEvents.Dispatch();
                RunPendingStarts();
                s_FixedAccumulator += Time.deltaTime;
                int fixedSteps = 0;
                // The catch-up is capped at 8 fixed steps, and any time left over is thrown away.
                // Unity instead bounds it through Time.maximumDeltaTime. For example, a 0.5 s
                // frame with a fixedDeltaTime of 0.02 would need 25 steps; here it runs 8, and the
                // remaining 0.34 s is discarded.
                while (s_FixedAccumulator >= Time.fixedDeltaTime && fixedSteps < 8)
                {
                    s_FixedAccumulator -= Time.fixedDeltaTime;
                    fixedSteps++;
                    CallOnAll(t => t.FixedUpdate);
                }
                if (fixedSteps == 8)
                {
                    s_FixedAccumulator = 0f;
                }
                CallOnAll(t => t.Update);
                Coroutines.Process(false);
                ProcessInvokes();
                RunPendingStarts();
                CallOnAll(t => t.LateUpdate);
                // OnGUI runs once per frame here, and the PressGuiButton text is cleared right
                // after that single pass. Unity calls OnGUI several times per frame: a Layout and
                // a Repaint pass, plus one call per input event.
                CallOnAll(t => t.OnGUI);
                GUI.s_Pressed = null;
                ProcessDestroyQueue();
                Coroutines.Process(true);
                ProcessDestroyQueue();
                Input.EndFrame();
            }
            finally
            {
                s_InFrame = false;
            }
        }

        public static void Quit()
        {
            if (QuitRequested)
            {
                return;
            }
            // A Unity player follows OnApplicationQuit by disabling and destroying every object
            // and then exits. Here Quit only sets QuitRequested and sends OnApplicationQuit to
            // behaviours that have woken and are not destroyed, and it does so once. Frames keep
            // running for as long as the host calls RunFrame.
            QuitRequested = true;
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (!mb.m_Destroyed)
                {
                    Call(mb, Table(mb.GetType()).OnApplicationQuit);
                }
            }
        }

        public static GameObject CreateTemplate(string name, params Type[] components)
        {
            s_TemplateDepth++;
            try
            {
                return new GameObject(name, components);
            }
            finally
            {
                s_TemplateDepth--;
            }
        }

        public static void SetLayerName(int layer, string name)
        {
            s_LayerNames[layer] = name;
        }

        public static void PressKey(KeyCode key) { Input.Press(key); }
        public static void ReleaseKey(KeyCode key) { Input.Release(key); }
        public static void SetMousePosition(Vector3 position) { Input.SetMousePosition(position); }
        public static void PressMouseButton(int button) { Input.Press(KeyCode.Mouse0 + button); }
        public static void ReleaseMouseButton(int button) { Input.Release(KeyCode.Mouse0 + button); }
        public static void Scroll(float amount) { Input.Scroll(amount); }
        public static void PressGuiButton(string text) { GUI.s_Pressed = text; }

        // ---------------- scenes ----------------

        internal static SceneData ActiveScene
        {
            get
            {
                if (s_ActiveScene == null)
                {
                    s_ActiveScene = new SceneData("Untitled", s_NextSceneHandle++, -1);
                }
                return s_ActiveScene;
            }
        }

        internal static void RequestSceneLoad(string name)
        {
            if (!s_Scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            // Outside RunFrame, for example from Awake or OnEnable run by a host LoadScene, the
            // load happens at once, nested inside the current one. Unity always performs a
            // SceneManager.LoadScene in the next frame.
            if (s_InFrame)
            {
                s_PendingScene = name;
            }
            else
            {
                DoLoadScene(name);
            }
        }

        private static void DoLoadScene(string name)
        {
            SceneData old = s_ActiveScene;
            foreach (GameObject root in s_Roots.ToArray())
            {
                if (!root.m_Destroyed && root.m_Scene != null && root.m_Scene != SceneManager.DontDestroyScene)
                {
                    DestroyNow(root);
                }
            }
            if (old != null)
            {
                old.isLoaded = false;
            }
            // The build index is the scene's position in registration order, whereas Unity takes
            // it from Build Settings. Re-registering a name keeps its first position, because
            // RegisterScene adds a name to s_SceneOrder only once.
            s_ActiveScene = new SceneData(name, s_NextSceneHandle++, s_SceneOrder.IndexOf(name));
            s_DeferActivation++;
            try
            {
                s_Scenes[name]();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                s_DeferActivation--;
            }
            if (s_DeferActivation == 0)
            {
                foreach (GameObject root in s_Roots.ToArray())
                {
                    if (!root.m_Destroyed && root.m_Scene == s_ActiveScene)
                    {
                        ActivateTree(root);
                    }
                }
            }
            Time.OnSceneLoaded();
        }

        // ---------------- registry ----------------

        internal static SceneData SceneForNewObject()
        {
            return s_TemplateDepth > 0 ? null : ActiveScene;
        }

        internal static void RegisterGameObject(GameObject go)
        {
            s_Roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go)
        {
            s_Roots.Remove(go);
        }

        internal static void AddRoot(GameObject go)
        {
            s_Roots.Add(go);
        }

        internal static void SetRootIndex(GameObject go, int index)
        {
            s_Roots.Remove(go);
            int i = 0;
            for (int k = 0; k < s_Roots.Count; k++)
            {
                if (s_Roots[k].m_Scene == go.m_Scene)
                {
                    if (i == index)
                    {
                        s_Roots.Insert(k, go);
                        return;
                    }
                    i++;
                }
            }
            s_Roots.Add(go);
        }

        internal static GameObject[] RootsOf(SceneData scene)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject r in s_Roots)
            {
                if (!r.m_Destroyed && r.m_Scene == scene)
                {
                    list.Add(r);
                }
            }
            return list.ToArray();
        }

        /// <summary>Objects in scenes (not templates), roots in order, each followed by its children depth-first.</summary>
        internal static IEnumerable<GameObject> SceneGameObjects()
        {
            foreach (GameObject root in s_Roots.ToArray())
            {
                if (root.m_Destroyed || root.m_Scene == null)
                {
                    continue;
                }
                foreach (GameObject go in Subtree(root))
                {
                    yield return go;
                }
            }
        }

        internal static List<GameObject> Subtree(GameObject go)
        {
            List<GameObject> list = new List<GameObject>();
            AddSubtree(go.m_Transform, list);
            return list;
        }

        private static void AddSubtree(Transform t, List<GameObject> list)
        {
            list.Add(t.m_GameObject);
            foreach (Transform c in t.m_Children.ToArray())
            {
                AddSubtree(c, list);
            }
        }

        internal static IEnumerable<Object> EnumerateSceneObjects(Type type, bool includeInactive)
        {
            if (typeof(GameObject).IsAssignableFrom(type))
            {
                foreach (GameObject go in SceneGameObjects())
                {
                    if (includeInactive || go.activeInHierarchy)
                    {
                        yield return go;
                    }
                }
                yield break;
            }
            foreach (GameObject go in SceneGameObjects())
            {
                if (!includeInactive && !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (c.m_Destroyed || !type.IsInstanceOfType(c))
                    {
                        continue;
                    }
                    if (!includeInactive && c is Behaviour b && !b.m_Enabled)
                    {
                        continue;
                    }
                    yield return c;
                }
            }
        }

        // ---------------- components and activation ----------------

        internal static Component CreateComponentInstance(Type type, GameObject go)
        {
            GameObject previous = GameObject.s_Constructing;
            GameObject.s_Constructing = go;
            try
            {
                Component c = (Component)Activator.CreateInstance(type, true);
                c.m_GameObject = go;
                return c;
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException ?? e;
            }
            finally
            {
                GameObject.s_Constructing = previous;
            }
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type))
            {
                throw new ArgumentException("AddComponent asking for invalid type");
            }
            if (type.IsAbstract || type.IsInterface)
            {
                Debug.LogError("Cannot add component of type '" + type.Name + "': it is abstract.");
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(go.m_Transform is RectTransform))
                {
                    ReplaceWithRectTransform(go);
                }
                return go.m_Transform;
            }
            if (type.IsDefined(typeof(DisallowMultipleComponent), true) && go.GetComponent(type) != null)
            {
                Debug.LogError("Can't add component '" + type.Name + "' to " + go.RawName + " because it disallows multiple components of that type.");
                return null;
            }
            foreach (RequireComponent req in (RequireComponent[])type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type r in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                {
                    if (r != null && r != type && go.GetComponent(r) == null)
                    {
                        AddComponent(go, r);
                    }
                }
            }
            Component c = CreateComponentInstance(type, go);
            go.m_Components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && s_DeferActivation == 0 && go.activeInHierarchy)
            {
                Activate(mb);
            }
            return c;
        }

        private static void ReplaceWithRectTransform(GameObject go)
        {
            Transform old = go.m_Transform;
            RectTransform rt = (RectTransform)CreateComponentInstance(typeof(RectTransform), go);
            rt.m_Parent = old.m_Parent;
            rt.m_LocalRotation = old.m_LocalRotation;
            rt.m_LocalScale = old.m_LocalScale;
            rt.m_LocalPosition = old.m_LocalPosition;
            rt.m_AnchoredPosition = new Vector2(old.m_LocalPosition.x, old.m_LocalPosition.y);
            rt.m_Children.AddRange(old.m_Children);
            foreach (Transform child in old.m_Children)
            {
                child.m_Parent = rt;
            }
            if (old.m_Parent != null)
            {
                int i = old.m_Parent.m_Children.IndexOf(old);
                old.m_Parent.m_Children[i] = rt;
            }
            old.m_Children.Clear();
            old.m_Destroyed = true;
            go.m_Components[0] = rt;
            go.m_Transform = rt;
            if (old.m_Parent != null)
            {
                // keep the previous local position
                rt.LocalPositionRaw = old.m_LocalPosition;
            }
        }

        /// <summary>Runs change (an activation or parent change) and sends OnEnable/OnDisable (and Awake) where activeInHierarchy changed.</summary>
        internal static void ChangeHierarchy(GameObject go, Action change)
        {
            List<GameObject> nodes = Subtree(go);
            bool[] was = new bool[nodes.Count];
            for (int i = 0; i < nodes.Count; i++)
            {
                was[i] = nodes[i].activeInHierarchy;
            }
            change();
            if (s_DeferActivation > 0)
            {
                return;
            }
            for (int i = 0; i < nodes.Count; i++)
            {
                GameObject n = nodes[i];
                if (n.m_Destroyed)
                {
                    continue;
                }
                bool now = n.activeInHierarchy;
                if (was[i] && !now)
                {
                    foreach (Component c in n.m_Components.ToArray())
                    {
                        if (c is MonoBehaviour mb && !mb.m_Destroyed)
                        {
                            Deactivate(mb);
                        }
                    }
                    Coroutines.StopAllOn(n);
                }
            }
            for (int i = 0; i < nodes.Count; i++)
            {
                GameObject n = nodes[i];
                if (!n.m_Destroyed && !was[i] && n.activeInHierarchy)
                {
                    ActivateObject(n);
                }
            }
        }

        internal static void BeginDeferActivation()
        {
            s_DeferActivation++;
        }

        internal static void EndDeferActivation()
        {
            s_DeferActivation--;
        }

        /// <summary>After a deferred build (Instantiate, prefab load): Awake/OnEnable on the active objects of the tree.</summary>
        internal static void ActivateIfNeeded(GameObject root)
        {
            if (s_DeferActivation == 0 && !root.m_Destroyed && root.activeInHierarchy)
            {
                ActivateTree(root);
            }
        }

        /// <summary>Parents child under parent directly (no world-pose keeping, no activation messages).</summary>
        internal static void LinkChild(Transform parent, Transform child)
        {
            if (child.m_Parent == null)
            {
                s_Roots.Remove(child.m_GameObject);
            }
            else
            {
                child.m_Parent.m_Children.Remove(child);
            }
            child.m_Parent = parent;
            parent.m_Children.Add(child);
        }

        private static void ActivateTree(GameObject root)
        {
            foreach (GameObject n in Subtree(root))
            {
                if (!n.m_Destroyed && n.activeInHierarchy)
                {
                    ActivateObject(n);
                }
            }
        }

        private static void ActivateObject(GameObject n)
        {
            foreach (Component c in n.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.m_Destroyed && n.activeInHierarchy)
                {
                    Activate(mb);
                }
            }
        }

        /// <summary>Awake once, then OnEnable if enabled (the object being active in the hierarchy).</summary>
        private static void Activate(MonoBehaviour mb)
        {
            MessageTable t = Table(mb.GetType());
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                // The order in which behaviours first wake is the order in which CallOnAll and
                // Quit visit them in every frame. Unity's Script Execution Order settings and
                // DefaultExecutionOrder play no part here.
                s_Behaviours.Add(mb);
                Call(mb, t.Awake);
            }
            if (mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy)
            {
                return;
            }
            if (mb.m_Enabled && !mb.m_EnableCalled)
            {
                mb.m_EnableCalled = true;
                Call(mb, t.OnEnable);
                if (!mb.m_Started && !mb.m_StartQueued)
                {
                    mb.m_StartQueued = true;
                    s_PendingStart.Add(mb);
                }
            }
        }

        private static void Deactivate(MonoBehaviour mb)
        {
            if (mb.m_EnableCalled)
            {
                mb.m_EnableCalled = false;
                Call(mb, Table(mb.GetType()).OnDisable);
            }
        }

        internal static void OnBehaviourEnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || s_DeferActivation > 0 || !mb.m_GameObject.activeInHierarchy)
            {
                return;
            }
            if (mb.m_Enabled)
            {
                Activate(mb);
            }
            else
            {
                Deactivate(mb);
            }
        }

        private static void RunPendingStarts()
        {
            int guard = 0;
            while (s_PendingStart.Count > 0 && guard++ < 100)
            {
                MonoBehaviour[] batch = s_PendingStart.ToArray();
                s_PendingStart.Clear();
                foreach (MonoBehaviour mb in batch)
                {
                    mb.m_StartQueued = false;
                    if (mb.m_Destroyed || mb.m_Started)
                    {
                        continue;
                    }
                    if (!mb.m_EnableCalled)
                    {
                        continue;
                    }
                    mb.m_Started = true;
                    Call(mb, Table(mb.GetType()).Start);
                }
            }
        }

        private static void CallOnAll(Func<MessageTable, MethodInfo> pick)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Destroyed || !mb.m_Started || !mb.m_EnableCalled)
                {
                    continue;
                }
                MethodInfo m = pick(Table(mb.GetType()));
                if (m != null)
                {
                    Call(mb, m);
                }
            }
        }

        // ---------------- messages ----------------

        private static MessageTable Table(Type type)
        {
            MessageTable t;
            if (!s_Tables.TryGetValue(type, out t))
            {
                t = new MessageTable
                {
                    Awake = FindMethod(type, "Awake", 0),
                    OnEnable = FindMethod(type, "OnEnable", 0),
                    Start = FindMethod(type, "Start", 0),
                    Update = FindMethod(type, "Update", 0),
                    LateUpdate = FindMethod(type, "LateUpdate", 0),
                    FixedUpdate = FindMethod(type, "FixedUpdate", 0),
                    OnDisable = FindMethod(type, "OnDisable", 0),
                    OnDestroy = FindMethod(type, "OnDestroy", 0),
                    OnMouseDown = FindMethod(type, "OnMouseDown", 0),
                    OnMouseUp = FindMethod(type, "OnMouseUp", 0),
                    OnMouseUpAsButton = FindMethod(type, "OnMouseUpAsButton", 0),
                    OnMouseDrag = FindMethod(type, "OnMouseDrag", 0),
                    OnApplicationQuit = FindMethod(type, "OnApplicationQuit", 0),
                    OnGUI = FindMethod(type, "OnGUI", 0)
                };
                s_Tables[type] = t;
            }
            return t;
        }

        /// <summary>An instance method of that name (any visibility, most derived first) taking the given number of parameters.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == paramCount)
                    {
                        return m;
                    }
                }
            }
            return null;
        }

        private static void Call(MonoBehaviour mb, MethodInfo m)
        {
            if (m == null || mb.m_Destroyed)
            {
                return;
            }
            try
            {
                object result = m.Invoke(mb, null);
                // Only an enumerator returned by Start becomes a coroutine. An IEnumerator
                // OnMouseDown is called, but its body never runs, whereas Unity runs such an
                // OnMouseDown as a coroutine.
                if (result is IEnumerator routine && m.Name == "Start")
                {
                    if (mb.m_GameObject.activeInHierarchy)
                    {
                        Coroutines.Start(mb, routine, null);
                    }
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static void CallScriptableMessage(ScriptableObject so, string name)
        {
            MethodInfo m = FindMethod(so.GetType(), name, 0);
            if (m == null || m.DeclaringType == typeof(Object) || m.DeclaringType == typeof(object))
            {
                return;
            }
            try
            {
                m.Invoke(so, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }

        internal static bool InvokeMessage(MonoBehaviour mb, string methodName, object value)
        {
            MethodInfo m = FindMethod(mb.GetType(), methodName, 1);
            object[] args = new object[] { value };
            if (m == null || value == null && m.GetParameters()[0].ParameterType.IsValueType)
            {
                m = FindMethod(mb.GetType(), methodName, 0);
                args = null;
            }
            if (m == null)
            {
                return false;
            }
            try
            {
                object result = m.Invoke(mb, args);
                if (result is IEnumerator routine && mb.m_GameObject.activeInHierarchy)
                {
                    Coroutines.Start(mb, routine, methodName);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return true;
        }

        internal static void SendMouseMessage(GameObject go, string message)
        {
            if (go == null || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.m_Destroyed && mb.m_Enabled)
                {
                    MessageTable t = Table(mb.GetType());
                    MethodInfo m = message == "OnMouseDown" ? t.OnMouseDown
                        : message == "OnMouseUp" ? t.OnMouseUp
                        : message == "OnMouseUpAsButton" ? t.OnMouseUpAsButton
                        : t.OnMouseDrag;
                    Call(mb, m);
                }
            }
        }

        // ---------------- Invoke ----------------

        internal static void AddInvoke(MonoBehaviour mb, string method, float delay, float repeat)
        {
            if (FindMethod(mb.GetType(), method, 0) == null)
            {
                Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + method + " couldn't be called.");
                return;
            }
            s_Invokes.Add(new InvokeEntry { target = mb, method = method, time = Time.time + Math.Max(0f, delay), repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            s_Invokes.RemoveAll(e => e.target == (object)mb && (method == null || e.method == method));
        }

        private static void ProcessInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (e.target.m_Destroyed)
                {
                    s_Invokes.Remove(e);
                    continue;
                }
                if (e.time > Time.time || !e.target.m_GameObject.activeInHierarchy)
                {
                    continue;
                }
                if (e.repeat > 0f)
                {
                    e.time += e.repeat;
                }
                else
                {
                    s_Invokes.Remove(e);
                }
                Call(e.target, FindMethod(e.target.GetType(), e.method, 0));
            }
        }

        // ---------------- Destroy ----------------

        internal static void QueueDestroy(Object obj, float delay)
        {
            s_DestroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + Math.Max(0f, delay)));
        }

        private static void ProcessDestroyQueue()
        {
            if (s_DestroyQueue.Count == 0)
            {
                return;
            }
            List<Object> due = new List<Object>();
            for (int i = s_DestroyQueue.Count - 1; i >= 0; i--)
            {
                if (s_DestroyQueue[i].Value <= Time.time + 1e-6f)
                {
                    due.Insert(0, s_DestroyQueue[i].Key);
                    s_DestroyQueue.RemoveAt(i);
                }
            }
            foreach (Object o in due)
            {
                if (!o.m_Destroyed)
                {
                    DestroyNow(o);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                DestroyGameObject(go);
                return;
            }
            Component c = obj as Component;
            if (c != null)
            {
                if (c is Transform)
                {
                    Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    return;
                }
                DestroyComponent(c);
                return;
            }
            obj.OnEngineDestroy();
            obj.m_Destroyed = true;
        }

        private static void DestroyGameObject(GameObject go)
        {
            List<GameObject> nodes = Subtree(go);
            foreach (GameObject n in nodes)
            {
                foreach (Component c in n.m_Components.ToArray())
                {
                    if (c is MonoBehaviour mb && !mb.m_Destroyed)
                    {
                        Deactivate(mb);
                    }
                }
            }
            foreach (GameObject n in nodes)
            {
                foreach (Component c in n.m_Components.ToArray())
                {
                    if (c.m_Destroyed)
                    {
                        continue;
                    }
                    if (c is MonoBehaviour mb)
                    {
                        FinishBehaviour(mb);
                    }
                    c.OnEngineDestroy();
                }
            }
            Transform t = go.m_Transform;
            if (t.m_Parent != null)
            {
                t.m_Parent.m_Children.Remove(t);
            }
            else
            {
                s_Roots.Remove(go);
            }
            foreach (GameObject n in nodes)
            {
                foreach (Component c in n.m_Components)
                {
                    c.m_Destroyed = true;
                }
                n.m_Destroyed = true;
            }
        }

        private static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                Deactivate(mb);
                FinishBehaviour(mb);
            }
            c.OnEngineDestroy();
            c.m_GameObject.m_Components.Remove(c);
            c.m_Destroyed = true;
        }

        private static void FinishBehaviour(MonoBehaviour mb)
        {
            Coroutines.StopAll(mb);
            CancelInvoke(mb, null);
            if (mb.m_Awoken)
            {
                Call(mb, Table(mb.GetType()).OnDestroy);
            }
            s_Behaviours.Remove(mb);
            s_PendingStart.Remove(mb);
        }
    }
}
