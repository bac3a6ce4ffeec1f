// Stand-in for the Unity engine: Resources.Load (text files as TextAsset, blank placeholders for art, host-registered prefabs).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly string m_Text;

        internal TextAsset(string text) { m_Text = text; }

        public string text { get { return m_Text; } }

        public override string ToString() { return m_Text; }
    }

    public static class Resources
    {
        private static readonly Dictionary<(Type, string), Object> cache = new Dictionary<(Type, string), Object>();
        private static readonly Dictionary<string, Func<GameObject>> factories = new Dictionary<string, Func<GameObject>>();

        public static string Root { get; set; } = Environment.GetEnvironmentVariable("UNITY_RESOURCES")
            ?? Path.Combine(AppContext.BaseDirectory, "Resources");

        // The factory builds the prefab template the first time Load<GameObject>(path) asks for it; objects it creates
        // are prefab objects: outside the scene, without lifecycle, until instantiated.
        public static void RegisterPrefab(string path, Func<GameObject> factory) { factories[path] = factory; }

        // <Root>/<path>.json or .txt as a TextAsset, or null.
        public static Object Load(string path)
        {
            foreach (var ext in new[] { ".json", ".txt" })
            {
                var file = Path.Combine(Root, path + ext);
                if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            }
            return null;
        }

        // Art that is not there is a blank placeholder named after the last path segment, cached per path.
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T).IsAssignableFrom(typeof(TextAsset))) return (T)Load(path);
            var key = (typeof(T), path);
            if (!cache.TryGetValue(key, out var asset))
            {
                string name = path.Substring(path.LastIndexOf('/') + 1);
                if (typeof(T) == typeof(GameObject))
                {
                    UnityRuntime.prefabDepth++;
                    try { asset = factories.TryGetValue(path, out var factory) ? factory() : new GameObject(name); }
                    finally { UnityRuntime.prefabDepth--; }
                }
                else if (typeof(T) == typeof(Sprite))
                    asset = Sprite.Create(new Texture2D(4, 4, TextureFormat.ARGB32, false), new Rect(0f, 0f, 4f, 4f), new Vector2(0.5f, 0.5f));
                else if (typeof(T) == typeof(Texture2D))
                    asset = new Texture2D(4, 4, TextureFormat.ARGB32, false);
                else
                    asset = (Object)Activator.CreateInstance(typeof(T), true);
                if (!factories.ContainsKey(path)) asset.name = name;
                cache[key] = asset;
            }
            return (T)asset;
        }

        internal static void Reset()
        {
            cache.Clear();
            factories.Clear();
        }
    }
}
