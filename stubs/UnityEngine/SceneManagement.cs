// Stand-in of UnityEngine.SceneManagement: scenes are registered with EngineHost by name with the code
// that builds them, and load at the next frame.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name)
        {
            this.name = name;
        }

        public string name { get; }
    }

    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName)
        {
            EngineHost.pendingScene = sceneName;
            EngineHost.pendingAsync = null;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            EngineHost.pendingScene = null;
            EngineHost.pendingAsync = new AsyncOperation { sceneName = sceneName };
            return EngineHost.pendingAsync;
        }

        public static Scene GetActiveScene()
        {
            return new Scene(EngineHost.activeScene);
        }

        internal static void Loaded(Scene scene)
        {
            foreach (Action<Scene, LoadSceneMode> handler in sceneLoaded?.GetInvocationList() ?? new Delegate[0])
            {
                EngineHost.Call(handler.Target, handler.Method, new object[] { scene, LoadSceneMode.Single });
            }
        }

        internal static void ClearHandlers()
        {
            sceneLoaded = null;
        }
    }
}

namespace UnityEngine.EventSystems
{
    // The scripts import this namespace and use none of its types.
    internal static class EventSystemsNamespace
    {
    }
}
