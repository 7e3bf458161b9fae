// Stand-in for the Unity engine (UnityEngine): assets, Resources and asset bundles read from folders (or their zip file form). Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] _bytes;
        internal TextAsset(byte[] bytes, string name) { _bytes = bytes; _name = name; }
        public byte[] bytes { get { return _bytes; } }
        public string text
        {
            get
            {
                int skip = _bytes.Length >= 3 && _bytes[0] == 0xEF && _bytes[1] == 0xBB && _bytes[2] == 0xBF ? 3 : 0;
                return System.Text.Encoding.UTF8.GetString(_bytes, skip, _bytes.Length - skip);
            }
        }
        public override string ToString() { return text; }
    }

    internal static class AssetFiles
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        internal static string Find(string root, string name)
        {
            if (!Directory.Exists(root) || string.IsNullOrEmpty(name)) return null;
            name = name.Replace('\\', '/').TrimStart('/');
            string loose = null;
            foreach (var f in Directory.EnumerateFiles(root, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
            {
                var rel = Path.GetRelativePath(root, f).Replace('\\', '/');
                if (Match(rel, name)) return f;
                // A bare name also matches a file of that name in any subfolder, the first in
                // ordinal path order, and a name may carry its extension; Unity's Resources.Load
                // takes only the path below Resources, without extension.
                if (loose == null && !name.Contains('/') && Match(Path.GetFileName(f), name)) loose = f;
            }
            return loose;
        }
        static bool Match(string file, string name)
        {
            if (file.Equals(name, StringComparison.OrdinalIgnoreCase)) return true;
            int dot = file.LastIndexOf('.');
            return dot > file.LastIndexOf('/') && file.Substring(0, dot).Equals(name, StringComparison.OrdinalIgnoreCase);
        }

        internal static Object Load(string file)
        {
            if (file == null) return null;
            Object o;
            if (cache.TryGetValue(file, out o) && o) return o;
            o = LoadNew(file);
            if (o != null) cache[file] = o;
            return o;
        }
        internal static void Forget(Object o)
        {
            foreach (var k in cache.Where(kv => ReferenceEquals(kv.Value, o)).Select(kv => kv.Key).ToArray()) cache.Remove(k);
        }

        static Object LoadNew(string file)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            string name = Path.GetFileNameWithoutExtension(file);
            Object o;
            try
            {
                switch (ext)
                {
                    case ".prefab": o = PrefabLoader.Load(file); break;
                    case ".wav": o = AudioClip.FromWavFile(file); break;
                    case ".manifest": o = AssetBundleManifest.Load(file); break;
                    // A material is always blank here and its file is not read, unlike Unity.
                    case ".mat": o = new Material(); break;
                    case ".unity": return null;
                    // Every other extension, images and non-WAV audio included, loads as a
                    // TextAsset of raw bytes, where Unity would give textures and audio clips.
                    default: o = new TextAsset(File.ReadAllBytes(file), name); break;
                }
            }
            catch (Exception ex) { Debug.LogError("Cannot load asset " + file + ": " + ex.Message); return null; }
            if (o != null && string.IsNullOrEmpty(o._name)) o.name = name;
            return o;
        }
    }

    public static class Resources
    {
        static string Root { get { return Path.Combine(Application.dataPath, "Resources"); } }
        public static Object Load(string path) { return AssetFiles.Load(AssetFiles.Find(Root, path)); }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
        public static void UnloadAsset(Object assetToUnload) { if (assetToUnload != null) AssetFiles.Forget(assetToUnload); }
    }

    public class AssetBundle : Object
    {
        internal string folder;
        readonly List<Object> loaded = new List<Object>();

        public static AssetBundle LoadFromFile(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            path = Path.GetFullPath(path).TrimEnd('/', '\\');
            if (File.Exists(path)) path = Unpack(path);
            var dir = Path.GetDirectoryName(path);
            // A folder path is accepted as a bundle too, and a missing one falls back to a sibling
            // folder whose name differs only in case.
            if (!Directory.Exists(path) && Directory.Exists(dir))
                path = Directory.GetDirectories(dir).FirstOrDefault(d => string.Equals(Path.GetFileName(d), Path.GetFileName(path), StringComparison.OrdinalIgnoreCase));
            if (path == null || !Directory.Exists(path)) return null;
            return new AssetBundle { folder = path, _name = Path.GetFileName(path) };
        }
        // A bundle's file form is the zip archive of its folder; a loaded file is unpacked to a folder of its own.
        internal static byte[] Pack(string folder)
        {
            var zip = new MemoryStream();
            ZipFile.CreateFromDirectory(folder, zip);
            return zip.ToArray();
        }
        static string Unpack(string file)
        {
            var to = Path.Combine(Path.GetTempPath(), "unity-bundles", Guid.NewGuid().ToString("N"), Path.GetFileName(file));
            try { ZipFile.ExtractToDirectory(file, to); return to; }
            catch (InvalidDataException) { return null; }
        }
        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            var r = new AssetBundleCreateRequest { assetBundle = LoadFromFile(path) };
            // The load is done before the request is returned, unlike Unity, whose async loads
            // finish on a later frame.
            r.Complete();
            return r;
        }

        public Object LoadAsset(string name)
        {
            if (folder == null) return null;
            var o = AssetFiles.Load(AssetFiles.Find(folder, name));
            if (o != null && !loaded.Contains(o)) loaded.Add(o);
            return o;
        }
        public T LoadAsset<T>(string name) where T : Object { return LoadAsset(name) as T; }
        public AssetBundleRequest LoadAssetAsync(string name) { var r = new AssetBundleRequest { asset = LoadAsset(name) }; r.Complete(); return r; }

        IEnumerable<string> Files()
        {
            return Directory.Exists(folder)
                ? Directory.EnumerateFiles(folder, "*", SearchOption.AllDirectories).Select(f => Path.GetRelativePath(folder, f).Replace('\\', '/')).OrderBy(f => f, StringComparer.Ordinal)
                : Enumerable.Empty<string>();
        }
        /// <summary>
        /// Names are relative to the bundle folder, as in prefabs/hero.prefab, without the assets/
        /// prefix of Unity's names, though GetAllScenePaths adds Assets/.
        /// </summary>
        public string[] GetAllAssetNames() { return Files().Where(f => !f.EndsWith(".unity", StringComparison.OrdinalIgnoreCase)).Select(f => f.ToLowerInvariant()).ToArray(); }
        public string[] GetAllScenePaths() { return Files().Where(f => f.EndsWith(".unity", StringComparison.OrdinalIgnoreCase)).Select(f => "Assets/" + f).ToArray(); }
        public void Unload(bool unloadAllLoadedObjects)
        {
            foreach (var o in loaded)
            {
                AssetFiles.Forget(o);
                if (unloadAllLoadedObjects) EngineHost.DestroyNow(o);
            }
            loaded.Clear();
            destroyed = true;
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

    public class AssetBundleManifest : Object
    {
        readonly Dictionary<string, string[]> deps = new Dictionary<string, string[]>();

        internal static AssetBundleManifest Load(string file)
        {
            var m = new AssetBundleManifest();
            foreach (var raw in File.ReadAllLines(file))
            {
                var line = raw.Trim();
                int colon = line.IndexOf(':');
                if (line.Length == 0 || line.StartsWith("#")) continue;
                string bundle = colon < 0 ? line : line.Substring(0, colon).Trim();
                string rest = colon < 0 ? "" : line.Substring(colon + 1);
                m.deps[bundle] = rest.Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToArray();
            }
            return m;
        }
        public string[] GetAllAssetBundles() { return deps.Keys.ToArray(); }
        public string[] GetAllDependencies(string assetBundleName)
        {
            var seen = new List<string>();
            var todo = new Stack<string>();
            todo.Push(assetBundleName);
            while (todo.Count > 0)
            {
                string[] d;
                if (!deps.TryGetValue(todo.Pop(), out d)) continue;
                foreach (var x in d) if (x != assetBundleName && !seen.Contains(x)) { seen.Add(x); todo.Push(x); }
            }
            return seen.ToArray();
        }
    }
}
