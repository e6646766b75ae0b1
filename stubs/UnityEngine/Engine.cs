// Stand-in for Unity's player loop: the scene's objects, the messages sent to scripts by
// reflection (Awake, OnEnable, Start, Update, OnDisable, OnDestroy), coroutines, deferred
// destruction and scene loading, one frame at a time on a virtual clock of fixed steps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Runs one frame per Frame call on a fixed-step clock. Each frame makes keys queued for it the
    /// keys down, then applies pending scene loads. It then sends Start to scripts not yet started
    /// and Update to started ones, and runs actions deferred in earlier frames and the coroutines
    /// that are ready. Last come queued destruction and any scene load asked for during the frame.
    /// Messages are found by reflection, cached by type, name and parameter count, and exceptions
    /// from them are logged, not thrown. Reset clears all of it and notifies Resetting subscribers.
    /// Cloner copies object trees for Instantiate.
    /// </summary>
    internal static class Engine
    {
        /// <summary>
        /// Each frame adds exactly 0.02 s to the clock, unlike Unity, where frame time varies with
        /// the machine.
        /// </summary>
        internal const float deltaTime = 0.02f;
        internal static int frameCount;
        internal static double time;
        internal static bool buildingAssets;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> keysNextFrame = new HashSet<KeyCode>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(int frame, Action action)> deferred = new List<(int, Action)>();
        static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly List<AsyncOperation> sceneOperations = new List<AsyncOperation>();
        internal static string pendingScene;
        internal static Scene activeScene = new Scene("", -1);
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Raised when the host resets the engine: stand-in singletons drop their state.</summary>
        internal static event Action Resetting;

        internal static void Reset()
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToArray()) DestroyNow(go);
            objects.Clear();
            routines.Clear();
            deferred.Clear();
            toDestroy.Clear();
            sceneOperations.Clear();
            keysDown.Clear();
            keysNextFrame.Clear();
            pendingScene = null;
            frameCount = 0;
            time = 0;
            activeScene = new Scene("", -1);
            Resetting?.Invoke();
        }

        /// <summary>Runs the action once, during the next frame.</summary>
        internal static void Defer(Action action) { deferred.Add((frameCount, action)); }

        internal static void Frame()
        {
            frameCount++;
            time += deltaTime;
            keysDown.Clear();
            keysDown.UnionWith(keysNextFrame);
            keysNextFrame.Clear();

            // An async load allowed to activate comes in early in the frame, before Start, Update
            // and the coroutines, as Unity integrates it.
            foreach (AsyncOperation op in sceneOperations.ToList()) op.Step();
            if (pendingScene != null) LoadSceneNow();

            List<MonoBehaviour> fresh;
            while ((fresh = Live().Where(b => !b.started && Alive(b)).ToList()).Count > 0)
                foreach (MonoBehaviour b in fresh)
                    if (!b.started && Alive(b))
                    {
                        b.started = true;
                        Send(b, "Start");
                    }
            foreach (MonoBehaviour b in Live().ToList())
                if (b.started && Alive(b)) Send(b, "Update");

            foreach (var d in deferred.Where(d => d.frame < frameCount).ToList())
            {
                deferred.Remove(d);
                Guard(d.action);
            }
            foreach (Routine r in routines.ToList())
                if (!r.done && r.Ready()) Advance(r);
            routines.RemoveAll(r => r.done);

            foreach (Object o in toDestroy.ToList()) DestroyNow(o);
            toDestroy.Clear();
            if (pendingScene != null) LoadSceneNow();
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            return objects.ToList().Where(go => !go.destroyed && go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<MonoBehaviour>().ToList());
        }

        static bool Alive(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.awoken && b.gameObject.activeInHierarchy;
        }

        // ---- messages ----

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name, parameters), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            methods[(type, name, parameters)] = found;
            return found;
        }

        internal static bool Send(MonoBehaviour target, string message, object value = null, bool withValue = false)
        {
            MethodInfo m = null;
            if (withValue && value != null) m = FindMethod(target.GetType(), message, 1);
            if (m == null) m = FindMethod(target.GetType(), message, 0);
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 1 ? new[] { value } : null;
            Guard(() =>
            {
                object result = m.Invoke(target, args);
                if (result is IEnumerator routine) StartCoroutine(target, routine);
            });
            return true;
        }

        static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
            }
        }

        /// <summary>Awake (first time only) and OnEnable of one component on an active object.</summary>
        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour mb) || c.destroyed) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
        }

        /// <summary>An object that became active in the hierarchy: its scripts and its active children's wake.</summary>
        internal static void Activate(GameObject go)
        {
            if (go.isAsset || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToList()) Wake(c);
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            if (go.isAsset) return;
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                StopCoroutines(mb);
                if (mb.awoken && mb.enabled) Send(mb, "OnDisable");
            }
        }

        // ---- destruction ----

        internal static void QueueDestroy(Object o)
        {
            if (!ReferenceEquals(o, null) && !toDestroy.Contains(o)) toDestroy.Add(o);
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                DestroyTree(go);
                if (go.transform._parent != null) go.transform._parent.children.Remove(go.transform);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    StopCoroutines(mb);
                    if (mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, "OnDisable");
                    if (mb.awoken) Send(mb, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToList()) DestroyTree(child.gameObject);
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>())
                if (mb.awoken) Send(mb, "OnDestroy");
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            objects.Remove(go);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Routine r = new Routine { owner = owner, body = routine, handle = new Coroutine() };
            routines.Add(r);
            Advance(r);
            return r.handle;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Routine r in routines.Where(r => r.owner == (object)owner)) r.Finish();
        }

        static void Advance(Routine r)
        {
            bool more = false;
            Guard(() => more = r.body.MoveNext());
            if (!more) { r.Finish(); return; }
            r.wait = r.body.Current;
            r.since = frameCount;
            if (r.wait is WaitForSeconds w) r.until = time + w.seconds - 1e-6;
        }

        class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator body;
            internal Coroutine handle;
            internal object wait;
            internal int since;
            internal double until;
            internal bool done;

            internal void Finish() { done = true; handle.done = true; }

            internal bool Ready()
            {
                if (owner.destroyed || !owner.gameObject.activeInHierarchy) { Finish(); return false; }
                switch (wait)
                {
                    case WaitForSeconds _: return time >= until;
                    case CustomYieldInstruction c: return !c.keepWaiting;
                    case AsyncOperation op: return op.isDone;
                    case Coroutine co: return co.done;
                    // Any other yielded value, null included, resumes on the next frame; in Unity,
                    // WaitForEndOfFrame resumes later in the same frame instead.
                    default: return frameCount > since;
                }
            }
        }

        // ---- scenes ----

        internal static void LoadSceneNow()
        {
            string name = pendingScene;
            pendingScene = null;
            Scene old = activeScene;
            foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.persistent).ToList()) DestroyNow(go);
            if (old.name != "") SceneManager.RaiseUnloaded(old);
            activeScene = new Scene(name, Array.IndexOf(SceneManager.buildScenes, name));
            UnityHost.BuildScene(name);
            SceneManager.RaiseLoaded(activeScene);
            foreach (AsyncOperation op in sceneOperations.Where(o => o.sceneName == name).ToList())
            {
                op.Complete();
                sceneOperations.Remove(op);
            }
        }
    }

    /// <summary>Copies a GameObject with its children and components, as Instantiate does.</summary>
    internal static class Cloner
    {
        internal static GameObject Clone(GameObject source, Transform parent)
        {
            var map = new Dictionary<object, object>();
            GameObject copy = Copy(source, map);
            copy.name = source.name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent, false);
            foreach (var pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform))
                    JsonUtility.CopySerializedFields(from, (Component)pair.Value, map);
            return copy;
        }

        static GameObject Copy(GameObject source, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            if (!source.activeSelf) copy.SetActive(false);
            map[source] = copy;
            if (source.transform is RectTransform sourceRect)
            {
                copy.AddComponent<RectTransform>();
                RectTransform rect = (RectTransform)copy.transform;
                rect.offsetMin = sourceRect.offsetMin;
                rect.offsetMax = sourceRect.offsetMax;
            }
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.rotation = source.transform.rotation;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Skip(1))
            {
                Component made = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(made);
                map[c] = made;
                if (c is Behaviour b && !b.enabled) ((Behaviour)made).SetEnabledQuietly(false);
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = Copy(child.gameObject, map);
                childCopy.transform._parent = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }
    }
}
