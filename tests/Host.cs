using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// The engine stand-in is one shared world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as the example host does: the scene's two objects, the frame loop and clicks.
/// </summary>
static class Host
{
    /// <summary>
    /// Clears the world and points the save folder at a new empty one (or the given one), and
    /// the system language at the given one (default English).
    /// </summary>
    public static string Reset(string saveFolder = null, string language = null)
    {
        EngineHost.Reset();
        saveFolder = saveFolder ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(saveFolder);
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", saveFolder);
        Environment.SetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE", language);
        Environment.SetEnvironmentVariable("POLY_EU_USER", null);
        return saveFolder;
    }

    public static string Boot(string saveFolder = null, string language = null)
    {
        saveFolder = Reset(saveFolder, language);
        new GameObject("UICamera", typeof(Camera));
        new GameObject("GameMain", typeof(GameMain));
        EngineHost.Step();
        EngineHost.Run(0.1f);
        return saveFolder;
    }

    public static void Click(string name)
    {
        Assert.True(EventSystem.ClickByName(name), "nothing visible named " + name);
        EngineHost.Step();
    }

    public static string Screen()
    {
        return UIDump.Screen();
    }

    /// <summary>
    /// Puts a bundle "data" made of the given files (zlib-compressed, as the game ships them) in
    /// place of the shipped one, so GameConfig.Init and Lang.Init read it by their own path.
    /// </summary>
    public static void UseDataBundle(params (string name, byte[] data)[] files)
    {
        var dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"), "data");
        Directory.CreateDirectory(dir);
        foreach (var file in files)
        {
            File.WriteAllBytes(Path.Combine(dir, file.name + ".bytes"), Zip(file.data));
        }
        renrivel.NBAssetBundleManager.GetSingleton().AddLoadedAssetBundle("data", AssetBundle.LoadFromFile(dir));
    }

    public static byte[] Zip(byte[] data)
    {
        var output = new MemoryStream();
        using (var zlib = new ZLibStream(output, CompressionLevel.Optimal))
        {
            zlib.Write(data, 0, data.Length);
        }
        return output.ToArray();
    }
}

/// <summary>
/// A web server on 127.0.0.1 that answers every request with the given handler; UNITY_WEB_HOST
/// points at it until it is disposed.
/// </summary>
sealed class LocalWebHost : IDisposable
{
    readonly HttpListener server = new HttpListener();
    public int Requests;

    public LocalWebHost(Action<HttpListenerContext> answer)
    {
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        server.Prefixes.Add("http://127.0.0.1:" + port + "/");
        server.Start();
        new Thread(() =>
        {
            try
            {
                while (true)
                {
                    var context = server.GetContext();
                    Interlocked.Increment(ref Requests);
                    answer(context);
                    context.Response.Close();
                }
            }
            catch (Exception) { }
        }) { IsBackground = true }.Start();
        Environment.SetEnvironmentVariable("UNITY_WEB_HOST", "http://127.0.0.1:" + port);
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("UNITY_WEB_HOST", null);
        server.Close();
    }
}
