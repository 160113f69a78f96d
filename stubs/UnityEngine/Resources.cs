// Stand-in for the Unity engine (UnityEngine): Resources, reading the "Resources" folder beside the
// running assembly (text assets and blank placeholder art, a file per name) and assets the host
// registers (Resources.Register, a host extra).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        private const int PlaceholderSize = 64;
        private static readonly string[] TextExtensions = { ".txt", ".xml", ".json", ".bytes" };
        private static readonly string[] ImageExtensions = { ".png", ".jpg" };
        private static readonly string[] AudioExtensions = { ".wav", ".ogg", ".mp3" };

        internal static readonly Dictionary<string, Object> Registered = new Dictionary<string, Object>();
        private static readonly Dictionary<string, Object> Loaded = new Dictionary<string, Object>();

        internal static string Root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        // Host extra: makes an asset loadable at path. A GameObject becomes a prefab: it leaves
        // the scene and only its instances take part in it.
        public static void Register(string path, Object asset)
        {
            Registered[path] = asset;
            if (asset is GameObject go)
            {
                Engine.MakeAsset(go);
            }
        }

        internal static void Clear()
        {
            Registered.Clear();
            Loaded.Clear();
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object registered;
            if (Registered.TryGetValue(path, out registered))
            {
                var match = Match(registered, systemTypeInstance);
                if (match != null)
                {
                    return match;
                }
            }
            foreach (var file in FilesNamed(path))
            {
                var asset = FromFile(file, systemTypeInstance);
                if (asset != null)
                {
                    return asset;
                }
            }
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            var found = new List<T>();
            var prefix = path.TrimEnd('/') + "/";
            foreach (var pair in Registered.OrderBy(p => p.Key, StringComparer.Ordinal))
            {
                if (pair.Key == path || pair.Key.StartsWith(prefix, StringComparison.Ordinal) || path.Length == 0)
                {
                    var match = Match(pair.Value, typeof(T)) as T;
                    if (match != null)
                    {
                        found.Add(match);
                    }
                }
            }
            var files = FilesNamed(path).ToList();
            var folder = Path.Combine(Root, path);
            if (Directory.Exists(folder))
            {
                files.AddRange(Directory.GetFiles(folder, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal));
            }
            foreach (var file in files)
            {
                var asset = FromFile(file, typeof(T)) as T;
                if (asset != null)
                {
                    found.Add(asset);
                }
            }
            return found.ToArray();
        }

        private static Object Match(Object asset, Type type)
        {
            if (type.IsInstanceOfType(asset))
            {
                return asset;
            }
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(type))
            {
                return go.GetComponent(type);
            }
            return null;
        }

        private static IEnumerable<string> FilesNamed(string path)
        {
            var folder = Path.Combine(Root, Path.GetDirectoryName(path) ?? string.Empty);
            var name = Path.GetFileName(path);
            if (name.Length == 0 || !Directory.Exists(folder))
            {
                return new string[0];
            }
            return Directory.GetFiles(folder)
                .Where(f => Path.GetFileNameWithoutExtension(f) == name)
                .OrderBy(f => f, StringComparer.Ordinal);
        }

        private static Object FromFile(string file, Type type)
        {
            var extension = Path.GetExtension(file).ToLowerInvariant();
            var name = Path.GetFileNameWithoutExtension(file);
            Object asset = null;
            if (TextExtensions.Contains(extension))
            {
                asset = Cached(file, "text", () => new TextAsset(File.ReadAllBytes(file)) { name = name });
            }
            else if (ImageExtensions.Contains(extension))
            {
                // Any .png or .jpg gives a blank 64 by 64 texture in this stub, and its pixels are
                // never read; Unity imports the image itself.
                var texture = (Texture2D)Cached(file, "texture", () => new Texture2D(PlaceholderSize, PlaceholderSize) { name = name });
                asset = type.IsAssignableFrom(typeof(Sprite)) ? Cached(file, "sprite", () => new Sprite(name, texture)) : texture;
            }
            else if (AudioExtensions.Contains(extension))
            {
                // The audio file's content is never read here, whereas Unity imports the sound as
                // the clip.
                asset = Cached(file, "audio", () => new AudioClip(name, 1f));
            }
            else if (extension == ".anim")
            {
                // The clip length comes from a file holding a single number, and is 1 when that
                // does not parse; Unity's .anim files are serialized assets, not bare numbers.
                asset = Cached(file, "anim", () => new AnimationClip(name, ReadLength(file)));
            }
            else if (extension == ".mat")
            {
                // The material file's content is never read here; Unity loads the material's
                // shader and properties.
                asset = Cached(file, "material", () => new Material(name));
            }
            // Any other extension, prefab files included, gives null in this stub, so a prefab
            // loads only through Register; Unity loads prefabs from the Resources folder.
            return asset != null && type.IsInstanceOfType(asset) ? asset : null;
        }

        private static float ReadLength(string file)
        {
            float length;
            var text = File.ReadAllText(file).Trim();
            return float.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out length) ? length : 1f;
        }

        private static Object Cached(string file, string kind, Func<Object> create)
        {
            var key = kind + "|" + file;
            Object asset;
            if (!Loaded.TryGetValue(key, out asset))
            {
                asset = create();
                Loaded[key] = asset;
            }
            return asset;
        }
    }
}
