// Stand-in for the Unity engine: Resources (files under Application.dataPath/Resources, named
// without extension, case-insensitive) and AssetBundles (a bundle file is a zip archive whose
// entries are its assets). .prefab files hold the stand-in's plain JSON prefab (see Prefab.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
        public byte[] bytes { get { return m_Bytes; } }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        /// <summary>Turns a file's bytes into the asset its extension names.</summary>
        internal static Object CreateAsset(string name, string extension, byte[] data)
        {
            Object asset;
            switch (extension.ToLowerInvariant())
            {
                case ".prefab":
                    asset = Prefab.Load(name, data);
                    break;
                case ".png":
                    var texture = new Texture2D(2, 2);
                    texture.LoadImage(data);
                    asset = texture;
                    break;
                case ".manifest":
                    asset = new AssetBundleManifest(data);
                    break;
                default:
                    asset = new TextAsset(data);
                    break;
            }
            asset.name = name;
            return asset;
        }

        static string FindFile(string path)
        {
            string dir = Path.Combine(Application.dataPath, "Resources");
            string[] parts = path.Replace('\\', '/').Split('/');
            for (int i = 0; i < parts.Length - 1; i++)
            {
                if (!Directory.Exists(dir)) return null;
                dir = Directory.GetDirectories(dir).FirstOrDefault(d => string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase));
                if (dir == null) return null;
            }
            if (!Directory.Exists(dir)) return null;
            return Directory.GetFiles(dir).FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), parts[parts.Length - 1], StringComparison.OrdinalIgnoreCase));
        }

        public static Object Load(string path)
        {
            string key = path.ToLowerInvariant();
            if (s_Cache.TryGetValue(key, out var cached) && cached) return cached;
            string file = FindFile(path);
            if (file == null) return null;
            var asset = CreateAsset(Path.GetFileNameWithoutExtension(file), Path.GetExtension(file), File.ReadAllBytes(file));
            s_Cache[key] = asset;
            return asset;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset = Load(path);
            return asset != null && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        /// <summary>
        /// The asset is loaded synchronously before the request is returned, so it is ready at
        /// once, whereas Unity's request finishes on a later frame.
        /// </summary>
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            return new ResourceRequest { asset = Load(path, type) };
        }

        /// <summary>The asset is dropped from memory; the next Load reads it again.</summary>
        public static void UnloadAsset(Object assetToUnload)
        {
            // Only the cache entries holding this object are removed and any Object is accepted,
            // while Unity frees the asset's loaded data and refuses GameObjects and Components
            // here.
            foreach (var kv in s_Cache.Where(kv => kv.Value == (object)assetToUnload).ToList()) s_Cache.Remove(kv.Key);
        }

        /// <summary>
        /// Nothing is unloaded in this stub and the returned operation does no work, whereas Unity
        /// frees the assets that nothing references.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

        internal static void ClearCache() { s_Cache.Clear(); }
    }

    public class AssetBundleManifest : Object
    {
        readonly Dictionary<string, string[]> m_Dependencies = new Dictionary<string, string[]>();

        internal AssetBundleManifest(byte[] json)
        {
            using (var doc = JsonDocument.Parse(json))
                foreach (var bundle in doc.RootElement.EnumerateObject())
                    m_Dependencies[bundle.Name] = bundle.Value.EnumerateArray().Select(e => e.GetString()).ToArray();
        }

        /// <summary>Direct and indirect dependencies of a bundle.</summary>
        public string[] GetAllDependencies(string assetBundleName)
        {
            var all = new List<string>();
            var pending = new Queue<string>(new[] { assetBundleName });
            while (pending.Count > 0)
            {
                if (!m_Dependencies.TryGetValue(pending.Dequeue(), out var deps)) continue;
                foreach (var dep in deps)
                    if (!all.Contains(dep)) { all.Add(dep); pending.Enqueue(dep); }
            }
            return all.ToArray();
        }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public class AssetBundle : Object
    {
        readonly Dictionary<string, (string file, byte[] data)> m_Entries = new Dictionary<string, (string, byte[])>();
        readonly Dictionary<string, Object> m_Loaded = new Dictionary<string, Object>();

        /// <summary>Null, with an error logged, when the file is missing or is not a bundle.</summary>
        public static AssetBundle LoadFromFile(string path)
        {
            try
            {
                var bundle = new AssetBundle { name = Path.GetFileName(path) };
                using (var zip = ZipFile.OpenRead(path))
                {
                    foreach (var entry in zip.Entries)
                    {
                        using (var s = entry.Open())
                        using (var ms = new MemoryStream())
                        {
                            s.CopyTo(ms);
                            bundle.m_Entries[Path.GetFileNameWithoutExtension(entry.FullName).ToLowerInvariant()] = (entry.FullName, ms.ToArray());
                        }
                    }
                }
                return bundle;
            }
            catch (Exception e) when (e is IOException || e is InvalidDataException || e is UnauthorizedAccessException)
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
        }

        /// <summary>
        /// As with LoadAsync here, the bundle is opened before the request is returned, unlike
        /// Unity's asynchronous load.
        /// </summary>
        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            return new AssetBundleCreateRequest { assetBundle = LoadFromFile(path) };
        }

        public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }

        public Object LoadAsset(string name, Type type)
        {
            string key = Path.GetFileNameWithoutExtension(name).ToLowerInvariant();
            if (!m_Entries.TryGetValue(key, out var entry)) return null;
            if (!m_Loaded.TryGetValue(key, out var asset) || !asset)
                m_Loaded[key] = asset = Resources.CreateAsset(Path.GetFileNameWithoutExtension(entry.file), Path.GetExtension(entry.file), entry.data);
            return type.IsInstanceOfType(asset) ? asset : null;
        }

        /// <summary>
        /// The asset is created synchronously here, not over later frames as in Unity.
        /// </summary>
        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            return new AssetBundleRequest { asset = LoadAsset(name, type) };
        }

        public string[] GetAllAssetNames() { return m_Entries.Values.Select(e => e.file.ToLowerInvariant()).ToArray(); }

        /// <summary>With true, the assets loaded from the bundle are destroyed too.</summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
                foreach (var asset in m_Loaded.Values) Object.DestroyImmediate(asset);
            m_Loaded.Clear();
            m_Entries.Clear();
            m_Destroyed = true;
        }
    }
}
