// Stand-in for Unity's assets: Resources.Load/LoadAsync from <Application.dataPath>/Resources,
// ScriptableObject, TextAsset, Sprite, and the asynchronous operations coroutines wait on.
// The stand-in's own plain asset format: a ScriptableObject is <name>.asset and a prefab
// <name>.prefab, both JSON. An asset names its class in "m_Script"; its other members are its
// serialized fields, and a field that refers to another asset holds that asset's Resources path.
// A prefab is {"name", "active", "tag", "components": [{"m_Script", fields}], "children": [...]}.
// .xml and .txt files give a TextAsset, an image a blank placeholder Sprite named after it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        static Resources() { Engine.Resetting += loaded.Clear; }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string full = Path.Combine(Application.dataPath, "Resources", path);
            string folder = Path.GetDirectoryName(full);
            if (!Directory.Exists(folder)) return null;
            foreach (string file in Directory.GetFiles(folder, Path.GetFileName(full) + ".*").OrderBy(f => f))
            {
                if (Path.GetFileNameWithoutExtension(file) != Path.GetFileName(full)) continue;
                if (!loaded.TryGetValue(file, out Object asset))
                {
                    asset = Read(file);
                    if (asset == null) continue;
                    asset.name = Path.GetFileName(full);
                    loaded[file] = asset;
                }
                if (systemTypeInstance.IsInstanceOfType(asset)) return asset;
            }
            return null;
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            // Loads at once, so asset is set when the request is returned, and only isDone and
            // progress wait for the deferred Complete. Unity reads the asset in the background,
            // and its asset property gives it once the load ends.
            var request = new ResourceRequest { asset = Load<T>(path) };
            Engine.Defer(request.Complete);
            return request;
        }

        static Object Read(string file)
        {
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".asset":
                    using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
                    {
                        var so = ScriptableObject.CreateInstance(Script(doc.RootElement));
                        JsonUtility.Read(doc.RootElement, so, true);
                        return so;
                    }
                case ".prefab":
                    using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
                    {
                        Engine.buildingAssets = true;
                        try { return Prefab(doc.RootElement, null); }
                        finally { Engine.buildingAssets = false; }
                    }
                case ".xml":
                case ".txt":
                    return new TextAsset(File.ReadAllText(file));
                case ".png":
                case ".jpg":
                    return Sprite.Placeholder(File.ReadAllBytes(file));
            }
            return null;
        }

        static Type Script(JsonElement json)
        {
            string name = json.GetProperty("m_Script").GetString();
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null)
                ?? throw new InvalidOperationException("No script named " + name);
        }

        static GameObject Prefab(JsonElement json, Transform parent)
        {
            var go = new GameObject(json.GetProperty("name").GetString());
            if (json.TryGetProperty("tag", out JsonElement tag)) go.tag = tag.GetString();
            if (json.TryGetProperty("active", out JsonElement active) && !active.GetBoolean()) go.SetActive(false);
            if (parent != null) go.transform.SetParent(parent, false);
            if (json.TryGetProperty("components", out JsonElement components))
                foreach (JsonElement c in components.EnumerateArray())
                    JsonUtility.Read(c, go.AddComponent(Script(c)), true);
            if (json.TryGetProperty("children", out JsonElement children))
                foreach (JsonElement child in children.EnumerateArray()) Prefab(child, go.transform);
            return go;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            JsonUtility.InitSerializedFields(so);
            return so;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public class Sprite : Object
    {
        public Bounds bounds { get; set; } = new Bounds(Vector3.zero, Vector3.one);

        /// <summary>A blank sprite the size of the image, at Unity's 100 pixels per unit.</summary>
        internal static Sprite Placeholder(byte[] png)
        {
            // Only the size is taken, from the width and height fields of a PNG header, and
            // nothing of the picture, while Unity loads the image itself. A 200 by 50 image gives
            // bounds of 2 by 0.5 by 0.2 units. A file of 24 bytes or fewer counts as 100 by 100
            // pixels, which gives 1 by 1 units.
            int width = png.Length > 24 ? (png[16] << 24) | (png[17] << 16) | (png[18] << 8) | png[19] : 100;
            int height = png.Length > 24 ? (png[20] << 24) | (png[21] << 16) | (png[22] << 8) | png[23] : 100;
            return new Sprite { bounds = new Bounds(Vector3.zero, new Vector3(width / 100f, height / 100f, 0.2f)) };
        }
    }

    public class YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        bool activationRequested;

        public bool isDone { get; private set; }
        public float progress { get; private set; }
        public bool allowSceneActivation { get; set; } = true;

        internal void Complete()
        {
            progress = 1f;
            isDone = true;
        }

        /// <summary>A scene load: progress climbs to 0.9 and holds there until activation is allowed.</summary>
        internal void Step()
        {
            progress = Math.Min(progress + 0.3f, 0.9f);
            if (progress >= 0.9f && allowSceneActivation && !activationRequested)
            {
                activationRequested = true;
                Engine.pendingScene = sceneName;
            }
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }
}
