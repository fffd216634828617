// Stand-in for UnityEngine (the engine host): Resources. Text data (TextAsset) is read from files under
// EngineHost.ResourcesFolder; prefabs, sprites, textures, clips, fonts, materials and animator controllers are not
// shipped, so each path gives a blank placeholder named after its last part, cached per path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string[] TextExtensions = { ".csv", ".txt", ".bytes", ".json" };
        static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

        internal static void ClearCache() => s_cache.Clear();

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        // Untyped: what is shipped at the path: text data, else a picture (.png, .jpg) as a texture holding its bytes.
        public static Object Load(string path) => Load(path, typeof(TextAsset)) ?? LoadPicture(path);

        static Texture2D LoadPicture(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            path = path.Replace('\\', '/').Trim('/');
            foreach (var ext in new[] { ".png", ".jpg" })
            {
                var file = Path.Combine(EngineHost.ResourcesFolder, path + ext);
                if (!File.Exists(file)) continue;
                var texture = new Texture2D(2, 2) { name = Path.GetFileName(path) };
                texture.LoadImage(File.ReadAllBytes(file));
                return texture;
            }
            return null;
        }

        public static Object Load(string path, Type type)
        {
            if (string.IsNullOrEmpty(path)) return null;
            path = path.Replace('\\', '/').Trim('/');
            if (type == typeof(TextAsset) || type == typeof(Object)) return LoadText(path);

            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                // A RectTransform serves both kinds of prefab: UI prefabs keep the same transform when a UI component
                // is added to their clones later, and for the others it is a plain Transform.
                var prefab = (GameObject)Cached("prefab:" + path, () => new GameObject(name, true, typeof(RectTransform)));
                if (type == typeof(GameObject)) return prefab;
                var concrete = Prefabs.ConcreteFor(type);
                if (concrete == null) return null;
                return prefab.GetComponentRaw(type) ?? prefab.AddComponent(concrete);
            }
            if (type == typeof(Sprite)) return Cached("sprite:" + path, () => Sprite.Placeholder(name));
            if (type == typeof(Texture) || type == typeof(Texture2D)) return Cached("texture:" + path, () => new Texture2D(100, 100) { name = name });
            if (type == typeof(AudioClip)) return Cached("clip:" + path, () => new AudioClip { name = name });
            if (type == typeof(Font)) return Cached("font:" + path, () => new Font(name));
            if (type == typeof(Material)) return Cached("material:" + path, () => new Material(name));
            if (type == typeof(RuntimeAnimatorController))
                return Cached("controller:" + path, () => RuntimeAnimatorController.Placeholder(name));
            return null;
        }

        static Object Cached(string key, Func<Object> make)
        {
            if (!s_cache.TryGetValue(key, out var o) || Object.IsNull(o)) s_cache[key] = o = make();
            return o;
        }

        static TextAsset LoadText(string path)
        {
            foreach (var ext in TextExtensions)
            {
                var file = Path.Combine(EngineHost.ResourcesFolder, path + ext);
                if (File.Exists(file))
                    return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
            }
            return null;
        }

        // Every asset in the folder (and below): a file under ResourcesFolder/path names one asset.
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var dir = Path.Combine(EngineHost.ResourcesFolder, path.Replace('\\', '/').Trim('/'));
            if (!Directory.Exists(dir)) return new T[0];
            var found = new List<T>();
            foreach (var file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
            {
                if (typeof(T) == typeof(TextAsset) && !TextExtensions.Contains(Path.GetExtension(file))) continue;
                var rel = Path.GetRelativePath(EngineHost.ResourcesFolder, file).Replace('\\', '/');
                rel = rel.Substring(0, rel.Length - Path.GetExtension(rel).Length);
                if (Load(rel, typeof(T)) is T asset && !found.Contains(asset)) found.Add(asset);
            }
            return found.ToArray();
        }
    }
}
