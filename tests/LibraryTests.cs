using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using renrivel;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityThreading;
using Xunit;

// Jobs 17 and 20: the asset bundle manager (renrivel NB*) and UnityThreading.
public class LibraryTests
{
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
        var config = m.LoadAsset<TextAsset>("DATA/GameConfig");
        Assert.NotNull(config);
        var bundle = m.GetLoadedAssetBundle("data");
        Assert.Equal(1, bundle.m_ReferencedCount);
        Assert.Same(config, m.LoadAsset<TextAsset>("data", "GameConfig"));
        Assert.Equal(2, bundle.m_ReferencedCount);
        m.UnloadAssetBundle("data");
        Assert.Equal(1, bundle.m_ReferencedCount);
        var log = Logs(() =>
        {
            NBAssetBundleManager.DumpAssetBundleName(bundle.m_AssetBundle);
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
        Assert.Equal(new[] { "core" }, m.GetDependencies("lib"));
        m.AddLoadedAssetBundle("lib", AssetBundle.LoadFromFile(Bundle("lib")));
        Assert.Null(m.GetLoadedAssetBundle("lib"));
        m.AddLoadedAssetBundle("core", AssetBundle.LoadFromFile(Bundle("core")));
        Assert.NotNull(m.GetLoadedAssetBundle("lib"));
        Assert.Equal("thing", m.LoadAsset<TextAsset>("lib/Thing").text);
    }

    [Fact]
    public void LoadAssetAsyncFinishesInManagerUpdateAfterDependencies()
    {
        Host.Reset();
        var m = Manager(true);
        foreach (var name in new[] { "lib", "core" })
        {
            var to = Path.Combine(NBAssetBundleManager.LOCAL_FILE_PATH, name);
            Directory.CreateDirectory(to);
            foreach (var f in Directory.GetFiles(Bundle(name))) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
            m.VersionManager.UpdateVersion(new GameConfigAssetBundle(name + ",h1,false"));
        }
        var op = m.LoadAssetAsync("lib", "Thing");
        Assert.False(op.IsDone());
        Assert.Null(op.GetAsset<TextAsset>());
        EngineHost.Step();
        Assert.True(op.IsDone());
        Assert.Equal("thing", op.GetAsset<TextAsset>().text);
        Assert.NotNull(m.GetLoadedAssetBundle("core"));
    }

    [Fact]
    public void MergeFetchesCopiesAndWritesVersionThenHasNothingToDo()
    {
        var save = Host.Reset();
        var m = Manager();
        Assert.Equal("NULL", m.VersionManager.Hash);
        // The server path is relative ("Android/<version>/"), so the test serves it from the working folder.
        var server = Path.Combine(save, "server");
        var dir = Path.Combine(server, "Android", Application.version);
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "v2.txt"), "lib,h2,false\ndata,h2,true\n");
        File.WriteAllText(Path.Combine(dir, "lib"), "LIB");
        int calls = 0;
        var cwd = Directory.GetCurrentDirectory();
        try
        {
            Directory.SetCurrentDirectory(server);
            m.VersionManager.StartCoroutine(m.VersionManager.Merge("v2", false, () => calls++));
            EngineHost.Run(1);
        }
        finally { Directory.SetCurrentDirectory(cwd); }
        Assert.Equal(1, calls);
        Assert.Equal("LIB", File.ReadAllText(Path.Combine(NBAssetBundleManager.LOCAL_FILE_PATH, "lib")));
        Assert.True(File.Exists(Path.Combine(NBAssetBundleManager.LOCAL_FILE_PATH, "data")));

        Host.Reset(save);
        m = Manager();
        Assert.Equal("v2", m.VersionManager.Hash);
        Assert.Equal(ASSET_BUNDLE_TYPE.DownloadPath, m.VersionManager.GetAssetBundleConfig("lib").type);
        Assert.Equal("h2", m.VersionManager.GetAssetBundleConfig("data").hash);
        m.ManagerStatus = NBAssetBundleManager.Status.Initialize;
        m.VersionManager.StartCoroutine(m.VersionManager.Merge("v2", false, () => calls++));
        EngineHost.Step();
        Assert.Equal(2, calls);
        Assert.Equal(NBAssetBundleManager.Status.Completed, m.ManagerStatus);
    }

    [Fact]
    public void LoadSceneFindsTheBundlesScenePath()
    {
        Host.Reset();
        var m = Manager();
        m.AddLoadedAssetBundle("scenes", AssetBundle.LoadFromFile(Bundle("scenes")));
        m.LoadScene("scenes", "Menu", LoadSceneMode.Additive);
        Assert.Equal("Menu", SceneManager.RequestedScene);
        Assert.Equal(LoadSceneMode.Additive, SceneManager.RequestedMode);
        var op = m.LoadSceneAsync("scenes", "Level1");
        Assert.True(op.IsDone());
        Assert.Equal("Level1", SceneManager.RequestedScene);
        Assert.Equal(LoadSceneMode.Single, SceneManager.RequestedMode);
    }

    [Fact]
    public void RunAsyncUsesWorkerAsTaskWaitsNullDispatcherRunsAtOnce()
    {
        int main = Environment.CurrentManagedThreadId, ran = -1;
        Action act = () => ran = Environment.CurrentManagedThreadId;
        Func<int> fn = () => Environment.CurrentManagedThreadId;
        var task = act.RunAsync();
        task.Wait();
        Assert.True(task.HasEnded);
        Assert.NotEqual(main, ran);
        Assert.NotEqual(main, fn.RunAsync().Result);

        ran = -1;
        var wrapped = act.AsTask();
        var wrappedFn = fn.AsTask();
        System.Threading.Thread.Sleep(50);
        Assert.False(wrapped.HasEnded || wrappedFn.HasEnded);
        Assert.Equal(-1, ran);

        Assert.True(NullDispatcher.Null.Dispatch(act).HasEnded);
        Assert.Equal(main, ran);
        var failed = NullDispatcher.Null.Dispatch((Action)(() => throw new InvalidOperationException()));
        Assert.IsType<InvalidOperationException>(failed.Exception);
    }
}
