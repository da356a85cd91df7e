// Stand-in of Unity's UnityEngine.Resources for this project: assets registered by the host under a path.
using System;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path) => Find(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Find(path, typeof(T));
        public static Object Load(string path, Type type) => Find(path, type);

        public static ResourceRequest LoadAsync(string path) => LoadAsync(path, typeof(Object));
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => LoadAsync(path, typeof(T));
        public static ResourceRequest LoadAsync(string path, Type type) =>
            new ResourceRequest { loaded = Find(path, type), readyFrame = Time.frameCount + 1 };

        public static T[] LoadAll<T>(string path) where T : Object =>
            Engine.resources.Where(p => p.Key == path || p.Key.StartsWith(path.TrimEnd('/') + "/"))
                .Select(p => Convert(p.Value, typeof(T))).OfType<T>().ToArray();

        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { done = true };
        public static void UnloadAsset(Object assetToUnload) { }

        static Object Find(string path, Type type)
        {
            if (Engine.resources.TryGetValue(path, out var asset) && asset) { var r = Convert(asset, type); if (r) return r; }
            Debug.LogWarning("Resources.Load: no " + type.Name + " at '" + path + "'");
            return null;
        }

        static Object Convert(Object asset, Type type)
        {
            if (type.IsInstanceOfType(asset)) return asset;
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return null;
        }
    }
}

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset() : this("") { }
        public TextAsset(string text) { this.text = text ?? ""; }
        public string text { get; }
        public byte[] bytes => System.Text.Encoding.UTF8.GetBytes(text);
        public override string ToString() => text;
    }
}
