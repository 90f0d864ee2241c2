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

    public struct Scene
    {
        private readonly SceneData m_Data;

        internal Scene(SceneData data)
        {
            m_Data = data;
        }

        public int handle
        {
            get { return m_Data == null ? 0 : m_Data.handle; }
        }

        public GameObject[] GetRootGameObjects()
        {
            // A default Scene gives an empty array in this stub, unlike Unity, which throws an
            // ArgumentException for an invalid scene.
            return m_Data == null ? new GameObject[0] : Engine.RootsOf(m_Data);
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

        public static Scene GetActiveScene()
        {
            return new Scene(Engine.ActiveScene);
        }

        /// <summary>Loads a scene the host registered; from game code it completes in the next frame, as in Unity.</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.RequestSceneLoad(sceneName);
        }
    }
}
