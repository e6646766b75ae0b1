// The host part of the engine stand-in: what the Unity player does around the game's scripts.
// It sets the paths and the screen, runs the [RuntimeInitializeOnLoadMethod]s around the first
// scene, builds each scene's objects (a builder per scene name, since there are no scene
// files), steps frames on the virtual clock, and passes on the player's taps and keys.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class UnityHost
    {
        /// <summary>Builds the objects of the scene of that name when it loads.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        /// <summary>The errors and exceptions logged since the last reset.</summary>
        public static readonly List<string> Errors = new List<string>();
        public static bool PrintLog = true;
        public static bool QuitRequested { get; internal set; }

        /// <summary>A fresh engine: no objects, time 0, the given folders, the default screen.</summary>
        public static void Reset(string dataPath, string persistentDataPath)
        {
            Engine.Reset();
            Scenes.Clear();
            Errors.Clear();
            QuitRequested = false;
            Application.dataPath = dataPath;
            Application.persistentDataPath = persistentDataPath;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            PlayerPrefs.Forget();
            SetScreen(720, 1280);
            Screen.fullScreen = true;
            AudioListener.volume = 1f;
        }

        /// <summary>The scenes of the build, for loads by index.</summary>
        public static string[] BuildScenes { set { SceneManager.buildScenes = value; } }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        public static NetworkReachability InternetReachability { set { Application.internetReachability = value; } }

        /// <summary>Starts the game as the player does: BeforeSceneLoad methods, the first scene, AfterSceneLoad methods.</summary>
        public static void Boot(string sceneName)
        {
            RunInitializeMethods(RuntimeInitializeLoadType.BeforeSceneLoad);
            Engine.pendingScene = sceneName;
            Engine.LoadSceneNow();
            RunInitializeMethods(RuntimeInitializeLoadType.AfterSceneLoad);
        }

        static void RunInitializeMethods(RuntimeInitializeLoadType when)
        {
            Assembly.Load("Assembly-CSharp");
            string stubs = typeof(UnityHost).Assembly.GetName().Name;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies().Where(a => a.GetReferencedAssemblies().Any(r => r.Name == stubs)))
                foreach (Type t in a.GetTypes())
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>()?.loadType == when)
                            m.Invoke(null, null);
        }

        internal static void BuildScene(string name)
        {
            if (Scenes.TryGetValue(name, out Action build)) build();
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Engine.Frame();
        }

        /// <summary>Runs the frames of that much game time.</summary>
        public static void Run(float seconds) { Step((int)Math.Ceiling(seconds / Engine.deltaTime - 1e-4)); }

        /// <summary>Steps frames until the condition holds, for at most that much game time; tells whether it held.</summary>
        public static bool RunUntil(Func<bool> condition, float maxSeconds)
        {
            for (double end = Engine.time + maxSeconds; !condition(); Engine.Frame())
                if (Engine.time >= end) return false;
            return true;
        }

        /// <summary>The player taps the object: OnMouseDown on its scripts.</summary>
        public static void Tap(GameObject target)
        {
            if (!target.activeInHierarchy) return;
            foreach (MonoBehaviour mb in target.components.OfType<MonoBehaviour>().ToList())
                if (mb.enabled && !mb.destroyed) Engine.Send(mb, "OnMouseDown");
        }

        /// <summary>The key is down during the next frame.</summary>
        public static void PressKey(KeyCode key) { Engine.keysNextFrame.Add(key); }

        /// <summary>Objects made by the builder are assets (prefabs): outside the scene, they get no messages.</summary>
        public static T Asset<T>(Func<T> build)
        {
            Engine.buildingAssets = true;
            try { return build(); }
            finally { Engine.buildingAssets = false; }
        }
    }
}
