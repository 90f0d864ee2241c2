// Stand-in for UnityEngine.SceneManagement: scenes are built by the host (Engine.RegisterScene).
using System;

namespace UnityEngine.SceneManagement
{
    internal sealed class SceneData
    {
        public readonly string name;
        public readonly int handle;
        public readonly int buildIndex;
        public bool isLoaded = true;

        public SceneData(string name, int handle, int buildIndex)
        {
            this.name = name;
            this.handle = handle;
            this.buildIndex = buildIndex;
        }
    }

    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        private readonly SceneData m_Data;

        internal Scene(SceneData data)
        {
            m_Data = data;
        }

        public string name
        {
            get { return m_Data == null ? null : m_Data.name; }
        }

        public string path
        {
            get { return m_Data == null ? null : "Assets/Scenes/" + m_Data.name + ".unity"; }
        }

        public int handle
        {
            get { return m_Data == null ? 0 : m_Data.handle; }
        }

        public int buildIndex
        {
            get { return m_Data == null ? -1 : m_Data.buildIndex; }
        }

        public bool isLoaded
        {
            get { return m_Data != null && m_Data.isLoaded; }
        }

        public int rootCount
        {
            get { return m_Data == null ? 0 : Engine.RootsOf(m_Data).Length; }
        }

        public bool IsValid()
        {
            return m_Data != null;
        }

        public GameObject[] GetRootGameObjects()
        {
            return m_Data == null ? new GameObject[0] : Engine.RootsOf(m_Data);
        }

        public static bool operator ==(Scene a, Scene b)
        {
            return a.m_Data == b.m_Data;
        }

        public static bool operator !=(Scene a, Scene b)
        {
            return a.m_Data != b.m_Data;
        }

        public override bool Equals(object other)
        {
            return other is Scene s && s.m_Data == m_Data;
        }

        public override int GetHashCode()
        {
            return handle;
        }
    }

    public static class SceneManager
    {
        internal static readonly SceneData DontDestroyScene = new SceneData("DontDestroyOnLoad", -1, -1);

        public static int sceneCount
        {
            get { return 1; }
        }

        public static int sceneCountInBuildSettings
        {
            get { return Engine.SceneCountInBuild; }
        }

        public static Scene GetActiveScene()
        {
            return new Scene(Engine.ActiveScene);
        }

        public static Scene GetSceneByName(string name)
        {
            return new Scene(Engine.SceneByName(name));
        }

        /// <summary>Loads a scene the host registered; from game code it completes in the next frame, as in Unity.</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.RequestSceneLoad(sceneName);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Engine.RequestSceneLoad(sceneName);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            string name = Engine.SceneNameAt(sceneBuildIndex);
            if (name == null)
            {
                Debug.LogError("Cannot load scene: Invalid scene index " + sceneBuildIndex);
                return;
            }
            Engine.RequestSceneLoad(name);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.RequestSceneLoad(sceneName);
            op.Complete();
            return op;
        }
    }
}
