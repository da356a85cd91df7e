// Stand-in of Unity's UnityEngine.Resources for this project: assets registered by the host under a path.
using System;

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => (T)Find(path, typeof(T));

        public static ResourceRequest LoadAsync<T>(string path) where T : Object =>
            new ResourceRequest { loaded = Find(path, typeof(T)), readyFrame = Time.frameCount + 1 };

        /// <summary>
        /// Nothing is unloaded here; the operation comes back already done. Unity frees
        /// unreferenced assets in the background.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { done = true };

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
        public string text { get; }
    }
}
