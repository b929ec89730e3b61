// The one class of the engine stand-in that is not Unity's: it holds the world of objects and runs frames
// (Start, FixedUpdate, Update, Invoke, coroutines, LateUpdate, end-of-frame destroys), keeps Time, and lets
// the start program and the tests put touches, the mouse and keys on Input. DOTween's replacement ticks on OnFrame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class FrameRunner
    {
        private static readonly List<GameObject> sGameObjects = new List<GameObject>();
        private static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
        private static readonly List<KeyValuePair<Object, float>> sPendingDestroy = new List<KeyValuePair<Object, float>>();
        private static float sFixedTime;

        // runs once a frame after the behaviours' Update, with the scaled and unscaled delta time
        public static event Action<float, float> OnFrame;

        public const float DefaultDeltaTime = 1f / 60f;

        internal static void Register(GameObject go)
        {
            if (!sGameObjects.Contains(go)) sGameObjects.Add(go);
        }

        internal static void Unregister(GameObject go) { sGameObjects.Remove(go); }

        internal static void Register(MonoBehaviour mb) { sBehaviours.Add(mb); }

        internal static void Unregister(MonoBehaviour mb) { sBehaviours.Remove(mb); }

        internal static List<GameObject> AllGameObjects() { return new List<GameObject>(sGameObjects); }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            sPendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        // one frame of dt seconds (unscaled)
        public static void Step(float dt = DefaultDeltaTime)
        {
            Time.Advance(dt);

            MonoBehaviour[] behaviours = sBehaviours.ToArray();
            foreach (MonoBehaviour mb in behaviours)
            {
                if (Ready(mb) && !mb.mStarted)
                {
                    mb.mStarted = true;
                    mb.CallMessage("Start", null, false);
                }
            }
            // as the engine: one FixedUpdate for each Time.fixedDeltaTime of scaled time passed, zero or more a frame
            while (sFixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
            {
                sFixedTime += Time.fixedDeltaTime;
                ForEach(behaviours, mb => mb.CallMessage("FixedUpdate", null, false), true);
            }
            ForEach(behaviours, mb => mb.CallMessage("Update", null, false), true);
            RunOnFrame();
            ForEach(behaviours, mb => mb.RunInvokes(), false);
            ForEach(behaviours, mb => mb.RunCoroutines(false), false);
            ForEach(behaviours, mb => mb.CallMessage("LateUpdate", null, false), true);
            ForEach(behaviours, mb => mb.RunCoroutines(true), false);
            RunDestroys();
            Input.EndFrame();
        }

        // frames of dt until the given seconds of unscaled time have passed
        public static void Run(float seconds, float dt = DefaultDeltaTime)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / dt - 1e-4));
            RunFrames(frames, dt);
        }

        public static void RunFrames(int frames, float dt = DefaultDeltaTime)
        {
            for (int i = 0; i < frames; i++) Step(dt);
        }

        // each handler runs as a behaviour's Update would: an exception is logged and the frame goes on
        private static void RunOnFrame()
        {
            if (OnFrame == null) return;
            foreach (Action<float, float> handler in OnFrame.GetInvocationList())
            {
                try
                {
                    handler(Time.deltaTime, Time.unscaledDeltaTime);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        private static bool Ready(MonoBehaviour mb)
        {
            return !mb.mDestroyed && mb.gameObject != null && mb.mAwoken && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        private static void ForEach(MonoBehaviour[] behaviours, Action<MonoBehaviour> action, bool needsEnabled)
        {
            foreach (MonoBehaviour mb in behaviours)
            {
                if (mb.mDestroyed || mb.gameObject == null || !mb.mAwoken) continue;
                if (needsEnabled && (!mb.mStarted || !Ready(mb))) continue;
                action(mb);
            }
        }

        private static void RunDestroys()
        {
            List<KeyValuePair<Object, float>> due = sPendingDestroy.FindAll(p => p.Value <= Time.time);
            sPendingDestroy.RemoveAll(p => p.Value <= Time.time);
            foreach (KeyValuePair<Object, float> p in due)
            {
                if (Object.IsAlive(p.Key)) p.Key.DestroyNow();
            }
        }

        // destroys every object and starts time again: a fresh world for each test
        public static void Reset()
        {
            foreach (GameObject go in AllGameObjects())
            {
                if (go.transform.parent == null) go.DestroyNow();
            }
            sGameObjects.Clear();
            sBehaviours.Clear();
            sPendingDestroy.Clear();
            OnFrame = null;
            sFixedTime = 0f;
            Time.Reset();
            Input.Reset();
        }

        // ---- input ----

        public static void SetTouches(params Touch[] touches) { Input.SetTouches(touches); }

        public static void SetMouse(Vector3 position, bool leftButtonDown) { Input.SetMouse(position, leftButtonDown); }

        public static void SetKey(KeyCode key, bool down) { Input.SetKey(key, down); }

        // destroys the roots that are not kept by DontDestroyOnLoad (a single-mode scene load)
        internal static void UnloadScene()
        {
            foreach (GameObject go in AllGameObjects())
            {
                if (go.transform.parent == null && !go.mDontDestroyOnLoad && Object.IsAlive(go)) go.DestroyNow();
            }
        }
    }

    public static class Time
    {
        private static float sTimeScale = 1f;

        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static int frameCount { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 1f / 3f;

        public static float timeScale
        {
            get { return sTimeScale; }
            set { sTimeScale = Math.Max(0f, value); }
        }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = Math.Min(dt, maximumDeltaTime) * sTimeScale;
            time += deltaTime;
            timeSinceLevelLoad += deltaTime;
            unscaledTime += dt;
            // Counted from the dt given to Step, not read from a real clock as in Unity, so it
            // stands still between Step calls and follows the dt passed rather than the time a
            // frame took.
            realtimeSinceStartup += dt;
            frameCount++;
        }

        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = unscaledTime = realtimeSinceStartup = timeSinceLevelLoad = 0f;
            frameCount = 0;
            sTimeScale = 1f;
        }
    }

    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public static class Debug
    {
        private static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            if (type == LogType.Log) Console.WriteLine(text);
            else Console.WriteLine(type + ": " + text);
            // Log handlers get an empty stack trace, except for an exception, which gets its whole
            // text; Unity passes a captured stack trace.
            Application.RaiseLog(text, type == LogType.Exception ? text : string.Empty, type);
        }

        public static void Log(object message) { Write(LogType.Log, message); }
        /// <summary>
        /// context is ignored in this stub; Unity uses it to tie the message to that object in the
        /// editor.
        /// </summary>
        public static void Log(object message, Object context) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message); }
        public static void LogException(Exception e) { Write(LogType.Exception, e); }

        // nothing draws here: lines are a renderer's work
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }
}
