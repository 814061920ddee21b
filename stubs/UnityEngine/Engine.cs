// Stand-in for the engine's player loop (no engine can be had here): a fixed-step frame loop with
// simulated time, scenes built by the host under their names, Time and SceneManager. The host
// (host/) registers the scenes and calls Frame or Run.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        internal class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public double at;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Action> later = new List<Action>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static bool building;
        internal static int frameCount;
        internal static string pendingScene;

        public static string activeScene { get; private set; }

        /// <summary>The live objects, in creation order.</summary>
        public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed); } }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Runs an action at the start of the next frame (callbacks of outside services).</summary>
        public static void Later(Action action) { later.Add(action); }

        /// <summary>Drops every object, even those kept across scenes, and starts time again.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) { DestroyNow(go); }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            later.Clear();
            pendingScene = null;
            frameCount = 0;
            Time.timeAsDouble = 0;
        }

        /// <summary>Builds a scene in place of every object not kept on load; all its Awakes run
        /// once it is built, and its Starts on the next frame.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent is null && !o.keptOnLoad).ToList()) { DestroyNow(go); }
            activeScene = name;
            building = true;
            var before = new HashSet<MonoBehaviour>(behaviours);
            try { scenes[name](); }
            finally { building = false; }
            foreach (MonoBehaviour mb in behaviours.Where(b => !before.Contains(b)).ToList())
            {
                if (!mb.destroyed && mb.gameObject.activeInHierarchy) { mb.CallAwake(); }
            }
        }

        /// <summary>One frame: Start, Update, coroutines, Invoke timers, end-of-frame coroutines,
        /// a pending scene load, then what was given to Destroy.</summary>
        public static void Frame()
        {
            frameCount++;
            Time.timeAsDouble += FrameTime;
            List<Action> calls = later.ToList();
            later.Clear();
            foreach (Action call in calls) { call(); }

            foreach (MonoBehaviour mb in behaviours.ToList())
            {
                if (mb.awoken && !mb.started && Runs(mb))
                {
                    mb.started = true;
                    mb.Call("Start");
                }
            }
            foreach (MonoBehaviour mb in behaviours.ToList())
            {
                if (mb.started && Runs(mb)) { mb.Call("Update"); }
            }
            foreach (Coroutine co in coroutines.ToList()) { if (co.Ready(false)) { co.Step(); } }
            foreach (Invocation inv in invokes.Where(i => i.at <= Time.timeAsDouble + 1e-6).ToList())
            {
                invokes.Remove(inv);
                if (!inv.target.destroyed) { inv.target.Call(inv.method); }
            }
            foreach (Coroutine co in coroutines.ToList()) { if (co.Ready(true)) { co.Step(); } }
            coroutines.RemoveAll(c => c.done || c.owner.destroyed);

            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadScene(scene);
            }
            foreach (Object obj in destroyQueue.ToList())
            {
                if (obj is GameObject go) { DestroyNow(go); }
                else if (obj is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); behaviours.Remove(c as MonoBehaviour); }
            }
            destroyQueue.Clear();
        }

        /// <summary>Runs frames for that much game time.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++) { Frame(); }
        }

        static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

        static void DestroyNow(GameObject go)
        {
            foreach (Transform t in go.GetComponentsInChildren<Transform>())
            {
                GameObject o = t.gameObject;
                o.destroyed = true;
                objects.Remove(o);
                foreach (Component c in o.components)
                {
                    c.destroyed = true;
                    if (c is MonoBehaviour mb) { behaviours.Remove(mb); }
                }
            }
            go.transform.SetParent(null);
        }
    }

    public static class Time
    {
        internal static double timeAsDouble;
        public static float deltaTime { get { return Engine.FrameTime; } }
        /// <summary>Simulated too, so waits run at once.</summary>
        public static float realtimeSinceStartup { get { return (float)timeAsDouble; } }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is built at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
    }
}
