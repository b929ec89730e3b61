// Stand-in for UnityEngine.SceneManagement: scenes load by name on the next frame. A Single load destroys the
// roots not kept by DontDestroyOnLoad and makes the scene the active one; an Additive load keeps everything.
// Scenes are engine assets: a scene has no content here, so loading one only reports itself by sceneLoaded.
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        private readonly string mName;

        internal Scene(string name) { mName = name; }

        public string name { get { return mName ?? string.Empty; } }

        public override string ToString() { return name; }
    }

    public static class SceneManager
    {
        private static Scene sActiveScene;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return sActiveScene; }

        public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName, LoadSceneMode.Single); }

        public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadSceneAsync(sceneName, mode); }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

        // the load waits for the next frame; a world reset (FrameRunner.Reset) drops it with the frame event
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation operation = new AsyncOperation();
            int requestFrame = Time.frameCount;
            Action<float, float> load = null;
            load = (dt, unscaledDt) =>
            {
                if (Time.frameCount <= requestFrame) return;
                FrameRunner.OnFrame -= load;
                Scene scene = new Scene(sceneName);
                if (mode == LoadSceneMode.Single)
                {
                    FrameRunner.UnloadScene();
                    sActiveScene = scene;
                    Time.timeSinceLevelLoad = 0f;
                }
                operation.isDone = true;
                Debug.Log("SceneManager: loaded scene " + sceneName + " (" + mode + ")");
                sceneLoaded?.Invoke(scene, mode);
            };
            FrameRunner.OnFrame += load;
            return operation;
        }
    }
}
