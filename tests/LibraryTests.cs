/*
 * Exercises the asset bundle manager and the threading helpers. Each bundle test resets the world
 * and gets the singleton manager through Manager, which runs PreprocessData and, when asked, loads
 * the dependency manifest from the test data folder. The tests then check loading and reference
 * counts, dependency gating, merging downloads into the local folder, scene requests, and which
 * thread RunAsync, AsTask and the dispatchers use. Logs gathers the log lines written during an
 * action so tests can assert on them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using renrivel;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityThreading;
using Xunit;

// The asset bundle manager (renrivel NB*) and UnityThreading.
public class LibraryTests
{
    /// <summary>
    /// CallerFilePath fills me at compile time with the calling source file, which is always this
    /// one because the method is private, so bundles resolve to Data/bundles beside this file.
    /// </summary>
    static string Bundle(string name, [CallerFilePath] string me = "")
    {
        return Path.Combine(Path.GetDirectoryName(me), "Data", "bundles", name);
    }

    // A fresh manager set up as GameMain does it (save folder from the last Host.Reset).
    static NBAssetBundleManager Manager(bool withManifest = false)
    {
        var m = NBAssetBundleManager.GetSingleton();
        m.PreprocessData(Application.version);
        if (withManifest)
            m.AssetBundleManifestObject = AssetBundle.LoadFromFile(Bundle("Android")).LoadAsset<AssetBundleManifest>("AssetBundleManifest");
        return m;
    }

    /// <summary>
    /// The callback is attached only while the action runs, and the finally removes it even when
    /// the action throws, so later logging does not keep adding to this list.
    /// </summary>
    internal static List<string> Logs(Action action)
    {
        var lines = new List<string>();
        Application.LogCallback cb = (s, stack, type) => lines.Add(s);
        Application.logMessageReceived += cb;
        try { action(); } finally { Application.logMessageReceived -= cb; }
        return lines;
    }

    [Fact]
    public void LoadAssetLowersBundleNameAndCountsReferences()
    {
        Host.Reset();
        var m = Manager();
        // The mixed-case path DATA/GameConfig is expected to reach the bundle named data, and each
        // LoadAsset adds one reference.
        var config = m.LoadAsset<TextAsset>("DATA/GameConfig");
        Assert.NotNull(config);
        var bundle = m.GetLoadedAssetBundle("data");
        Assert.Equal(1, bundle.m_ReferencedCount);
        // Loading through the two-argument form returns the same asset and raises the count to 2;
        // UnloadAssetBundle then drops one reference instead of freeing the bundle.
        Assert.Same(config, m.LoadAsset<TextAsset>("data", "GameConfig"));
        Assert.Equal(2, bundle.m_ReferencedCount);
        m.UnloadAssetBundle("data");
        Assert.Equal(1, bundle.m_ReferencedCount);
        var log = Logs(() =>
        {
            NBAssetBundleManager.DumpAssetBundleName(bundle.m_AssetBundle);
            // A null bundle is expected to log a message rather than throw.
            NBAssetBundleManager.DumpAssetBundleName(null);
        });
        Assert.Contains("gameconfig.bytes", log);
        Assert.Contains("DumpAssetBundleName(ab) Assetbundle Is NULL", log);
    }

    [Fact]
    public void MissingDependencyHidesLoadedBundle()
    {
        Host.Reset();
        var m = Manager(true);
        // The manifest lists core as lib's only dependency.
        Assert.Equal(new[] { "core" }, m.GetDependencies("lib"));
        m.AddLoadedAssetBundle("lib", AssetBundle.LoadFromFile(Bundle("lib")));
        // lib is added, but GetLoadedAssetBundle keeps returning null for it until core has been
        // added too.
        Assert.Null(m.GetLoadedAssetBundle("lib"));
        m.AddLoadedAssetBundle("core", AssetBundle.LoadFromFile(Bundle("core")));
        Assert.NotNull(m.GetLoadedAssetBundle("lib"));
        Assert.Equal("thing", m.LoadAsset<TextAsset>("lib/Thing").text);
    }

    [Fact]
    public void MissingBundleIsNotKeptAndSyncLoadBeforeDependencyDoesNotCollide()
    {
        Host.Reset();
        var m = Manager();
        // A missing bundle gives null from the sync load, and after the async attempt's frame the
        // name is still not registered as loaded.
        Assert.Null(m.LoadAssetBundle("nope"));
        m.LoadAssetBundleAsync("nope");
        EngineHost.Step();
        Assert.Null(m.GetLoadedAssetBundle("nope"));
        var dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"), "manifest");
        Directory.CreateDirectory(dir);
        // A one-line manifest making ui depend on data, written to a temp folder and loaded as a
        // bundle.
        File.WriteAllText(Path.Combine(dir, "AssetBundleManifest.manifest"), "ui: data\n");
        m.AssetBundleManifestObject = AssetBundle.LoadFromFile(dir).LoadAsset<AssetBundleManifest>("AssetBundleManifest");
        m.LoadAssetBundleAsync("ui");
        EngineHost.Step();
        // The sync load of ui, issued after the async one has already run a frame, is expected to
        // succeed, with a single loaded ui afterwards.
        Assert.NotNull(m.LoadAssetBundle("ui"));
        Assert.NotNull(m.GetLoadedAssetBundle("ui"));
    }

    [Fact]
    public void LoadAssetAsyncFinishesInManagerUpdateAfterDependencies()
    {
        Host.Reset();
        var m = Manager(true);
        foreach (var name in new[] { "lib", "core" })
        {
            // Copies lib and core into the local download folder and records each as a version
            // entry (name, hash, flag), so LoadAssetAsync finds them on disk.
            var to = Path.Combine(NBAssetBundleManager.LOCAL_FILE_PATH, name);
            Directory.CreateDirectory(to);
            foreach (var f in Directory.GetFiles(Bundle(name))) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
            m.VersionManager.UpdateVersion(new GameConfigAssetBundle(name + ",h1,false"));
        }
        var op = m.LoadAssetAsync("lib", "Thing");
        // The operation is not done before a frame runs; the frame's manager update finishes it
        // and also loads core.
        Assert.False(op.IsDone());
        Assert.Null(op.GetAsset<TextAsset>());
        EngineHost.Step();
        Assert.True(op.IsDone());
        Assert.Equal("thing", op.GetAsset<TextAsset>().text);
        Assert.NotNull(m.GetLoadedAssetBundle("core"));
    }

    [Fact]
    public void MergeDownloadsFromTheWebHostCopiesAndWritesVersionThenHasNothingToDo()
    {
        var save = Host.Reset();
        var m = Manager();
        // A fresh save folder has no stored version, and the hash reads NULL.
        Assert.Equal("NULL", m.VersionManager.Hash);
        var packed = new MemoryStream();
        ZipFile.CreateFromDirectory(Bundle("core"), packed);
        var asked = new List<string>();
        int calls = 0;
        var log = Logs(() =>
        {
            using (new LocalWebHost(context =>
            {
                var path = context.Request.Url.AbsolutePath;
                lock (asked) asked.Add(path);
                // v2.txt lists core flagged false and data flagged true. Only core is then
                // fetched, as the asked list shows, while data is copied from the shipped bundle
                // into LOCAL_FILE_PATH, which the byte comparison below checks.
                if (path.EndsWith("/v2.txt")) context.Response.OutputStream.Write(Encoding.UTF8.GetBytes("core,h2,false\ndata,h2,true\n"));
                else if (path.EndsWith("/core")) context.Response.OutputStream.Write(packed.ToArray());
                else context.Response.StatusCode = 404;
            }))
            {
                m.VersionManager.StartCoroutine(m.VersionManager.Merge("v2", false, () => calls++));
                // Polls up to 300 frames, 10 ms apart (about three seconds), until the callback
                // has counted once.
                for (int i = 0; i < 300 && calls == 0; i++)
                {
                    Thread.Sleep(10);
                    EngineHost.Step();
                }
            }
        });
        Assert.Equal(1, calls);
        // Requests are made under /Android/ followed by the app version.
        var server = "/Android/" + Application.version + "/";
        Assert.Equal(new[] { server + "v2.txt", server + "core" }, asked);
        Assert.Contains(log, s => s.StartsWith("Write local file success:"));
        var copy = AssetBundle.LoadFromFile(Path.Combine(NBAssetBundleManager.LOCAL_FILE_PATH, "data"));
        Assert.Equal(m.LoadAsset<TextAsset>("data/GameConfig").bytes, copy.LoadAsset<TextAsset>("GameConfig").bytes);

        // Reopening the same save folder with a new manager shows what the merge stored: hash v2,
        // core as a download-path entry, and data at hash h2.
        Host.Reset(save);
        m = Manager();
        Assert.Equal("v2", m.VersionManager.Hash);
        Assert.Equal(ASSET_BUNDLE_TYPE.DownloadPath, m.VersionManager.GetAssetBundleConfig("core").type);
        Assert.Equal("h2", m.VersionManager.GetAssetBundleConfig("data").hash);
        var op = m.LoadAssetAsync("core", "Base");
        EngineHost.Step();
        Assert.Equal("base", op.GetAsset<TextAsset>().text.Trim());
        // With the status set back to Initialize and no web host running, a second Merge to the
        // same v2 finishes in a single frame and sets the status to Completed.
        m.ManagerStatus = NBAssetBundleManager.Status.Initialize;
        m.VersionManager.StartCoroutine(m.VersionManager.Merge("v2", false, () => calls++));
        EngineHost.Step();
        Assert.Equal(2, calls);
        Assert.Equal(NBAssetBundleManager.Status.Completed, m.ManagerStatus);

        // A failed download and a bundle missing from the stream path keep their old files and versions.
        using (new LocalWebHost(context =>
        {
            if (context.Request.Url.AbsolutePath.EndsWith("/v3.txt")) context.Response.OutputStream.Write(Encoding.UTF8.GetBytes("core,h3,false\ndata,h2,true\nnope,h3,true\n"));
            else context.Response.StatusCode = 404;
        }))
        {
            m.VersionManager.StartCoroutine(m.VersionManager.Merge("v3", false, () => calls++));
            for (int i = 0; i < 300 && calls == 2; i++) { Thread.Sleep(10); EngineHost.Step(); }
        }
        var core = m.VersionManager.GetAssetBundleConfig("core");
        Assert.Equal("h2", core.hash);
        Assert.NotEqual(0, new FileInfo(core.PathInLocalDisk).Length);
        Assert.Null(m.VersionManager.GetAssetBundleConfig("nope"));
        // Offline, the target list can't be read: nothing is deleted and the version stays.
        m.VersionManager.StartCoroutine(m.VersionManager.Merge("v4", false, () => calls++));
        for (int i = 0; i < 10 && calls == 3; i++) EngineHost.Step();
        // The v4 merge leaves the hash at v3, so the v3 merge stored its version even though
        // core's download failed.
        Assert.Equal("v3", m.VersionManager.Hash);
        Assert.Same(core, m.VersionManager.GetAssetBundleConfig("core"));
        Assert.True(File.Exists(core.PathInLocalDisk));
    }

    [Fact]
    public void LoadSceneFindsTheBundlesScenePath()
    {
        Host.Reset();
        var m = Manager();
        m.AddLoadedAssetBundle("scenes", AssetBundle.LoadFromFile(Bundle("scenes")));
        // LoadScene is checked only by the scene name and mode it requests.
        m.LoadScene("scenes", "Menu", LoadSceneMode.Additive);
        Assert.Equal("Menu", SceneManager.RequestedScene);
        Assert.Equal(LoadSceneMode.Additive, SceneManager.RequestedMode);
        // The async scene load reports done at once, and its mode defaults to Single.
        var op = m.LoadSceneAsync("scenes", "Level1");
        Assert.True(op.IsDone());
        Assert.Equal("Level1", SceneManager.RequestedScene);
        Assert.Equal(LoadSceneMode.Single, SceneManager.RequestedMode);
    }

    [Fact]
    public void RunAsyncUsesWorkerAsTaskWaitsNullDispatcherRunsAtOnce()
    {
        // ran starts at -1 as the mark for work that has not run yet.
        int main = Environment.CurrentManagedThreadId, ran = -1;
        Action act = () => ran = Environment.CurrentManagedThreadId;
        Func<int> fn = () => Environment.CurrentManagedThreadId;
        // RunAsync runs both the action and the function on a thread other than the test's.
        var task = act.RunAsync();
        task.Wait();
        Assert.True(task.HasEnded);
        Assert.NotEqual(main, ran);
        Assert.NotEqual(main, fn.RunAsync().Result);

        ran = -1;
        // AsTask only wraps the work: after 50 ms neither task has ended and ran is still -1.
        var wrapped = act.AsTask();
        var wrappedFn = fn.AsTask();
        System.Threading.Thread.Sleep(50);
        Assert.False(wrapped.HasEnded || wrappedFn.HasEnded);
        Assert.Equal(-1, ran);
        // NullDispatcher runs the task on the calling thread and returns the same task.
        Assert.Same(wrapped, NullDispatcher.Null.Dispatch(wrapped));
        Assert.True(wrapped.HasEnded);
        Assert.Equal(main, ran);
        // Result is read right after the TaskDistributor dispatch and is expected to be a thread
        // id other than the main one.
        UnityThreadHelper.TaskDistributor.Dispatch(wrappedFn);
        Assert.NotEqual(main, wrappedFn.Result);
        // An exception thrown by the work is kept in the task's Exception and does not reach the
        // caller.
        var failed = NullDispatcher.Null.Dispatch(() => throw new InvalidOperationException());
        Assert.IsType<InvalidOperationException>(failed.Exception);
    }
}
