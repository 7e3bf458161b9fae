// Stand-in for Unity's WWW (UnityEngine): reads absolute local paths and file:// URLs (a bundle folder as its file form); any other URL is a web request through UnityWebRequest's host rewrite. Not Unity's code.
using System;
using System.IO;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        public string error { get; private set; }
        public byte[] bytes { get; private set; } = new byte[0];
        public bool isDone { get { return task == null || task.IsCompleted; } }
        Task task;
        string localPath;

        public WWW(string url)
        {
            if (!url.StartsWith("file://") && (url.Contains("://") || !Path.IsPathRooted(url)))
            {
                task = Networking.UnityWebRequest.Fetch(url, (body, hdrs, err) => { bytes = body ?? new byte[0]; error = err; });
                return;
            }
            localPath = url.StartsWith("file://") ? new Uri(url).LocalPath : url;
            try { bytes = File.Exists(localPath) ? File.ReadAllBytes(localPath) : Directory.Exists(localPath) ? AssetBundle.Pack(localPath) : new byte[0]; }
            catch (Exception e) { error = e.Message; }
            if (!File.Exists(localPath) && !Directory.Exists(localPath)) error = "Couldn't open file " + localPath;
        }

        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

        public AssetBundle assetBundle
        {
            get { return localPath != null && error == null ? AssetBundle.LoadFromFile(localPath) : null; }
        }

        public void Dispose() { }
    }
}
