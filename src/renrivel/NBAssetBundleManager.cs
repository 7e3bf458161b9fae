/*
 * Loads Unity asset bundles and their assets and scenes, and keeps one shared manager alive across
 * scene loads. PreprocessData must run first: it fills the static platform, download and local
 * paths, lets the attached version-control component read its local record, and loads the platform
 * manifest from the streaming path to build the dependency table. LoadAssetBundle loads
 * dependencies before a bundle, records each one in _LoadedAssetBundles and counts its references;
 * UnloadAssetBundle decrements counts and cascades to dependencies. Async load operations are
 * registered in _AssetBundleLoadingOperations and advanced by Update only once ManagerStatus is
 * Completed.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace renrivel
{
public class NBAssetBundleManager : MonoBehaviour {

	/// <summary>
	/// Filled by PreprocessData from GetPlatformForAssetBundles; it is null on any platform that
	/// method does not map.
	/// </summary>
	private static string _PLATFORM_NAME = System.String.Empty;




	/// <summary>
	/// Relative server folder "&lt;platform&gt;/&lt;hash&gt;/", built in PreprocessData; for
	/// example Android with hash "abc" gives "Android/abc/".
	/// </summary>
	private static string _DOWNLOAD_SERVER_PATH = System.String.Empty;


	/// <summary>
	/// The local file path (for save down to local path)
	/// </summary>
	private static string _LOCAL_FILE_PATH = System.String.Empty;


	/// <summary>
	/// The local stream path. (For All Shipping Path)
	/// </summary>
	private static string _LOCAL_STREAM_PATH = System.String.Empty;

	private const string FOLDER_ASSET_BUNDLE = "assetbundle/";
	private const string FILE_SERVER_PATH = "";
	private const string FILE_MANIFEST = "manifest";

	public enum Status
	{
		Initialize,
		ProcessData,
		Completed
	}

	/// <summary>
	/// Version hash passed to PreprocessData and used as the second segment of
	/// _DOWNLOAD_SERVER_PATH.
	/// </summary>
	private string hash_version;

	private AssetBundleManifest _AssetBundleManifest;
	
	/// <summary>
	/// All the asset bundles that been loaded
	/// </summary>
	private Dictionary<string, NBLoadedAssetBundle> _LoadedAssetBundles = new Dictionary<string, NBLoadedAssetBundle>();

	/// <summary>
	/// Bundle name to every bundle it depends on, filled once from the manifest by
	/// UpdateDependencies; bundles without dependencies get no entry.
	/// </summary>
	private Dictionary<string, string[]> _Dependencies = new Dictionary<string, string[]>();








	/// <summary>
	/// An existing file is truncated with write access and a missing one is created, so the caller
	/// always gets an empty stream and must close it itself.
	/// </summary>
	public static FileStream OpenFileToWrite(string path)
	{
		if (File.Exists(path))
		{
			Debug.Log("OpenFileToWrite Truncate " + path);
			return new FileStream(path, FileMode.Truncate, FileAccess.Write);
		}
		else
		{
			Debug.Log("OpenFileToWrite CreateNew " + path);
			return new FileStream(path, FileMode.CreateNew);
		}
	}


	public NBAssetBundleVersionControl VersionManager
	{
		get; 
		protected set;
	}

	



	/// <summary>
	/// Adds the allready loaded asset bundle.
	/// </summary>
	/// <returns>The allready loaded.</returns>
	/// <param name="assetBundleName">Asset bundle name.</param>
	public NBLoadedAssetBundle AddLoadedAssetBundle(string assetBundleName, AssetBundle bundle)
	{
		// Storing by index replaces any earlier wrapper under the same name instead of throwing as
		// Add would.
		NBLoadedAssetBundle wrapper = new NBLoadedAssetBundle(bundle);
		Debug.Log("AddLoadedAssetBundle : " + assetBundleName + "," + wrapper);		
		_LoadedAssetBundles[assetBundleName] = wrapper;
		
		return wrapper;
	}

	/// <summary>
	/// Gets the loaded asset bundle.
	/// </summary>
	/// <returns>The loaded asset bundle.</returns>
	/// <param name="assetBundleName">Asset bundle name.</param>
	public NBLoadedAssetBundle GetLoadedAssetBundle(string assetBundleName)
	{
		
		NBLoadedAssetBundle bundle = null;
		if (assetBundleName == null)
		{
			return null;
		}
		// A missing bundle leaves bundle null, which is returned as is when the name has no
		// dependency entry.
		_LoadedAssetBundles.TryGetValue(assetBundleName, out bundle);

		string[] dependencies = null;
		if (!_Dependencies.TryGetValue(assetBundleName, out dependencies))
		{
			return bundle;
		}
		
		// Make sure all dependencies are loaded
		foreach (var dependency in dependencies)
		{
			NBLoadedAssetBundle dependentBundle = null;
			_LoadedAssetBundles.TryGetValue(dependency, out dependentBundle);
			if (dependentBundle == null)
			{
				return null;
			}
		}
		return bundle;
	}


	public Status ManagerStatus
	{
		get;
		set;
	}

	private static string PLATFORM_NAME
	{
		get { return _PLATFORM_NAME; }
	}

	public static string DOWNLOAD_SERVER_PATH
	{
		get{ return _DOWNLOAD_SERVER_PATH; }
	}

	public static string LOCAL_FILE_PATH
	{
		get {return _LOCAL_FILE_PATH;}
	}

	public static string LOCAL_STREAM_PATH
	{
		get{return _LOCAL_STREAM_PATH;}
	}

	static private NBAssetBundleManager _Manager = null;

	/// <summary>
	/// Creates the GameObject on first use; adding the component runs Awake at once, so
	/// VersionManager exists before any caller reaches PreprocessData.
	/// </summary>
	public static NBAssetBundleManager GetSingleton() {
		if (_Manager == null) {
			GameObject defaultManager = new GameObject ("NBAssetBundleManager");
			_Manager = defaultManager.AddComponent<NBAssetBundleManager> ();

			DontDestroyOnLoad (defaultManager);
		}

		return _Manager;
	}


	public AssetBundleManifest AssetBundleManifestObject{
		get{ 
			return this._AssetBundleManifest; 
		}
		set{
			// Only the first manifest is kept and later assignments are ignored, so
			// UpdateDependencies runs once and its Add calls never meet keys from an earlier
			// manifest.
			if (this._AssetBundleManifest == null) {
				this._AssetBundleManifest = value;
				this.UpdateDependencies ();
			}

		}
	}

	/// <summary>
	/// Returns null for names with no recorded dependencies.
	/// </summary>
	public string[] GetDependencies(string name)
	{
		string[] ret = null;
		this._Dependencies.TryGetValue (name, out ret);
		return ret;
	}

	/// <summary>
	/// Updates the dependencies.
	/// </summary>
	private void UpdateDependencies()
	{
		Debug.Log("UpdateDependencies()");
		// GetAllDependencies returns direct and indirect dependencies, so later loading and
		// unloading walk the whole chain.
		string[] names = this.AssetBundleManifestObject.GetAllAssetBundles();
		foreach (string name in names) {
			string[] dependencies = this.AssetBundleManifestObject.GetAllDependencies(name);
			if (dependencies != null && dependencies.Length > 0) {
				string temp = string.Empty;
				foreach (string de in dependencies) {
					temp += de + ",";
				}
				Debug.Log( name + ":" + temp);
				this._Dependencies.Add(name, dependencies);
			}else{
				Debug.Log(name + "don't have dependencies");
			}
		}
	}

	/// <summary>
	/// The base downloading URL.
	/// </summary>
	private string m_BaseDownloadingURL = string.Empty;
	public string BaseDownloadingURL
	{
		get {
			return m_BaseDownloadingURL;
		}
		set {
			// A trailing slash is added when missing, so "cdn/ab" is stored as "cdn/ab/".
			if(!value.EndsWith("/"))
			{
				value +="/";
			}
			m_BaseDownloadingURL = value;
		}
	}
	
	
	/// <summary>
	/// With IsManifest a bundle named "ui" gives "ui.manifest"; otherwise the bare name.
	/// </summary>
	public static string GenerateAssetBundleFileName(GameConfigAssetBundle Config, bool IsManifest = false)
	{
		if (IsManifest) {
			return new StringBuilder ().Append (Config.name).Append (".manifest").ToString ();
		} else {
			return Config.name;
		}
	}
	
	public static string GenerateAssetBundleFullFileName(GameConfigAssetBundle config, bool IsManifest = false)
	{
		var filename = GenerateAssetBundleFileName(config, IsManifest);
		// StreamPath bundles resolve under LOCAL_STREAM_PATH; all other types resolve under
		// LOCAL_FILE_PATH.
		if (config.type == ASSET_BUNDLE_TYPE.StreamPath) {
			return Path.Combine (NBAssetBundleManager.LOCAL_STREAM_PATH, filename);
		} else {
			return Path.Combine (NBAssetBundleManager.LOCAL_FILE_PATH, filename);
		}
	}
	
	public static string GenerateAssetBundleStreamPath(string assetBundleName)
	{
		return Path.Combine(LOCAL_STREAM_PATH, assetBundleName);
	}

	private static string GetPlatformForAssetBundles(RuntimePlatform platform)
	{

		switch (platform)
		{
		case RuntimePlatform.Android:
			return "Android";
		case RuntimePlatform.IPhonePlayer:
			return "iOS";
		case RuntimePlatform.WebGLPlayer:
			return "WebGL";
		case RuntimePlatform.WindowsPlayer:
			return "Windows";
		case RuntimePlatform.OSXPlayer:
			return "OSX";
		}
		// Platforms not listed, such as the editor, yield null.
		return null;
	}

	/// <summary>
	/// Generates the asset bundle download URL.
	/// </summary>
	/// <returns>The asset asset bundle download URL.</returns>
	/// <param name="assetBundleName">Asset bundle name.</param>
	public static string GenerateAssetBundleDownloadUrl(string assetBundleName)
	{
		return Path.Combine(DOWNLOAD_SERVER_PATH, assetBundleName);
	}

	/// <summary>
	/// The manifest bundle is named after the platform, so Android with hash "abc" gives
	/// "Android/abc/Android".
	/// </summary>
	public static string GenerateAssetBundleManifestDownloadUrl()
	{
		return Path.Combine(DOWNLOAD_SERVER_PATH, PLATFORM_NAME);
	}

	/// <summary>
	/// Versions the switch completed.
	/// </summary>
	private void VersionSwitchCompleted()
	{
		Debug.Log("VersionSwitchCompleted");
		ManagerStatus = Status.Completed;
	}
	public void PreprocessData(string hash)
	{
		hash_version = hash;
		
		_PLATFORM_NAME = GetPlatformForAssetBundles(Application.platform);
		// StringBuilder.Append ignores a null string, so on an unmapped platform the path becomes
		// "/<hash>/".
		_DOWNLOAD_SERVER_PATH = new StringBuilder ().Append ("").Append (PLATFORM_NAME).Append('/').Append(hash_version).Append('/').ToString();

		_LOCAL_FILE_PATH = Path.Combine(Application.persistentDataPath, FOLDER_ASSET_BUNDLE);
		
		// Only Android and iOS set the stream path to the platform folder under StreamingAssets;
		// other platforms keep the previous value, which is empty at first.
		if (Application.platform == RuntimePlatform.Android)
		{
			_LOCAL_STREAM_PATH = Path.Combine(Application.streamingAssetsPath, GetPlatformForAssetBundles(Application.platform));
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_LOCAL_STREAM_PATH = Path.Combine(Application.streamingAssetsPath, GetPlatformForAssetBundles(Application.platform));
		}

		Debug.Log ("_PLATFORM_NAME : " + _PLATFORM_NAME);
		Debug.Log ("_DOWNLOAD_SERVER_PATH : " + _DOWNLOAD_SERVER_PATH);
		Debug.Log ("_LOCAL_FILE_PATH : " + _LOCAL_FILE_PATH);
		Debug.Log ("_LOCAL_STREAM_PATH : " + _LOCAL_STREAM_PATH);
		// Must exist before VersionManager.Initialize builds its version file path inside this
		// folder.
		if (!Directory.Exists (LOCAL_FILE_PATH)) {
			Directory.CreateDirectory(LOCAL_FILE_PATH);
		}
		
		
		
		// load bundle files
		VersionManager.Initialize();


		string manifestName = Path.Combine (LOCAL_STREAM_PATH, PLATFORM_NAME);
		// The main manifest is read from the shipped stream path; if that file cannot be loaded
		// the dependency table stays empty and the status still becomes Completed.
		AssetBundle bundle = AssetBundle.LoadFromFile (manifestName);
		if (bundle != null) {
			this.AssetBundleManifestObject = bundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
		}
		
		this.ManagerStatus = Status.Completed;
	}
	
	/// <summary>
	/// Adding the version control here places it on the manager's own GameObject, which
	/// SendMessage("VersionSwitchCompleted") needs in order to reach this component.
	/// </summary>
	void Awake()
	{
		ManagerStatus = Status.Initialize;
		VersionManager = gameObject.AddComponent<NBAssetBundleVersionControl>();
	}
	
	void Start()
	{
	}
	
	IEnumerator Initialize()
	{
		yield return StartCoroutine(LoadMainManifest());
	}
	
	IEnumerator LoadMainManifest()
	{
		// Initialize AssetBundleManifest which loads the AssetBundleManifest object.
		
		string manifesturl = GenerateAssetBundleManifestDownloadUrl ();
		Debug.Log("LoadMainManifest() Begin Load Manifest File : " + manifesturl);

		// Version 0 is passed to the cache lookup; the loop polls once per fixed update until the
		// request ends.
		WWW www = WWW.LoadFromCacheOrDownload(manifesturl, 0);
		
		while (!www.isDone)
		{
			yield return new WaitForFixedUpdate();
		}
		// Status becomes Completed even when the download failed; the manifest is set only on
		// success.
		this.ManagerStatus = Status.Completed;
		Debug.Log("LoadMainManifest() Begin Init Manifest File");
		if (www.error == null && www.assetBundle != null)
		{
			this.AssetBundleManifestObject = www.assetBundle.LoadAsset("AssetBundleManifest")  as AssetBundleManifest;
		}
	}







	private void Update()
	{
		switch (ManagerStatus) {
		case Status.Initialize:
			break;
		case Status.ProcessData:
			break;
		case Status.Completed:		
			// The values are copied to an array first because removing from the dictionary while
			// enumerating it would throw.
			NBAssetBundleLoadOperation[] operations = new NBAssetBundleLoadOperation[_AssetBundleLoadingOperations.Count];

			_AssetBundleLoadingOperations.Values.CopyTo (operations, 0);

			foreach (var op in operations) {
				// An operation whose Update returns false is done and is removed under its Config
				// name.
				if (op.Update () == false) {
					_AssetBundleLoadingOperations.Remove(op.Config.name);
				}
			}
			break;
		}
	}




	private Dictionary<string, NBAssetBundleLoadOperation> _AssetBundleLoadingOperations = new Dictionary<string, NBAssetBundleLoadOperation>();




	public NBAssetBundleLoadOperation LoadAssetBundleAsync(string assetBundleName) {
		// Returns null when the bundle is already loaded, and the running operation when one is in
		// flight, so each name has at most one pending operation.
		if (this._LoadedAssetBundles.ContainsKey (assetBundleName)) {
			return null;
		}

		NBAssetBundleLoadOperation ret = null;
		if (this._AssetBundleLoadingOperations.TryGetValue (assetBundleName, out ret)) {
			return ret;
		}
		ret = new NBAssetBundleLoadFromLocalFile (assetBundleName);
		// Started before registration; from then on Update advances it each frame while the status
		// is Completed.
		ret.Load ();
		_AssetBundleLoadingOperations.Add (assetBundleName, ret);
		return ret;
	}
	public NBLoadedAssetBundle LoadAssetBundle(string assetBundleName)
	{
		Debug.Log("LoadAssetBundle:" + assetBundleName);
		NBLoadedAssetBundle bundle = GetLoadedAssetBundle(assetBundleName);
		// A bundle found with all its dependencies only gains a reference; nothing is read from
		// disk.
		if (bundle != null) {
			bundle.m_ReferencedCount ++;
			return bundle;
		}
		string[] dependencies = null;
		if (_Dependencies.TryGetValue(assetBundleName, out dependencies))
		{
			// Dependencies load first, recursively, and each takes its own reference; a failed
			// dependency is not checked here.
			foreach (var dependency in dependencies)
			{
				Debug.Log("LoadDependence:" + dependency);
				this.LoadAssetBundle(dependency);
			}
		}
		
		string path = GenerateAssetBundleStreamPath(assetBundleName);
		Debug.Log("LoadFromLocalFile:" + assetBundleName + ":" + path);
		// A synchronous load always reads from LOCAL_STREAM_PATH, whatever the bundle's configured
		// type; a failed load returns null and records nothing.
		AssetBundle assetBundle = AssetBundle.LoadFromFile(path);
		if (assetBundle != null) {
			Debug.Log("Success!!");
		} else {
			return null;
		}
		
		bundle = AddLoadedAssetBundle(assetBundleName, assetBundle);
		
		
		return bundle;
	}

	public void UnloadAssetBundle(string assetBundleName)
	{
		NBLoadedAssetBundle bundle = null;
		// Only counters change here; the entry stays in _LoadedAssetBundles.
		_LoadedAssetBundles.TryGetValue(assetBundleName, out bundle);
		if (bundle != null){
			bundle.m_ReferencedCount--;
		}

		string[] dependencies = null;
		// Dependencies are released only when this bundle's count reaches exactly zero, so every
		// dependency loses one reference per final release.
		if (bundle != null && bundle.m_ReferencedCount == 0 && _Dependencies.TryGetValue(assetBundleName, out dependencies))
		{
			foreach (var dependency in dependencies)
			{
				UnloadAssetBundle(dependency);
			}
		}
	}

	public void ClearUselessAssetBundle()
	{

	}

	/// <summary>
	/// Splits "Ui/Button" into bundle "ui" (lower-cased) and asset "Button"; a name with no slash,
	/// such as "Sound", uses bundle "sound" and asset "Sound".
	/// </summary>
	public T LoadAsset<T>(string szName) where T : UnityEngine.Object {
		var items = szName.Split ('/');
		var c_name = items [0].ToLower ();
		var o_name = items.Length > 1 ? items [1] : items [0];
		return LoadAsset<T> (c_name, o_name);
	}

	/// <summary>
	/// Loads the asset bundle without async
	/// </summary>
	/// <param name="assetBundleName">Asset bundle name.</param>
	/// <param name="assetName">Asset name.</param>
	public T LoadAsset<T>(string assetBundleName, string assetName) where T: UnityEngine.Object
	{
		Debug.Log("LoadAsset:" + typeof(T).Name + ":" + assetBundleName + ":" + assetName);
		// Loads the bundle synchronously and adds one reference for each call.
		NBLoadedAssetBundle bundle = LoadAssetBundle(assetBundleName);

		return bundle.m_AssetBundle.LoadAsset(assetName) as T;
	}

	public NBLoadAssetFromAssetBundle LoadAssetAsync(string assetBundleName, string assetName)
	{
		return new NBLoadAssetFromAssetBundleOnDevice (assetBundleName, assetName);
	}
	public void LoadScene(string assetBundleName, string sceneName, UnityEngine.SceneManagement.LoadSceneMode mode)
	{
		string realSceneName = string.Empty;
		NBLoadedAssetBundle bundle = LoadAssetBundle(assetBundleName);
		// The ".unity" suffix narrows the match to scene files; any scene path containing
		// "Level1.unity" matches, including "MyLevel1.unity", and the last match wins.
		sceneName += ".unity";
		string[] scenePaths = bundle.m_AssetBundle.GetAllScenePaths();
		if (scenePaths == null) {
			return;
		}
		foreach(string scenePath in scenePaths)
		{
			if(scenePath.Contains(sceneName))
			{
				// SceneManager.LoadScene takes the bare name, so "Assets/Scenes/Level1.unity"
				// becomes "Level1".
				realSceneName =  Path.GetFileNameWithoutExtension(scenePath);
			}
		}
		
		if(!string.IsNullOrEmpty(realSceneName))
		{
			UnityEngine.SceneManagement.SceneManager.LoadScene (realSceneName, mode);
		}
	}

	public NBLoadSceneFromAssetBundle LoadSceneAsync(string assetBundleName, string sceneName, bool allowSceneActivation = true)
	{
		return new NBLoadSceneFromAssetBundleOnDevice (assetBundleName, sceneName, allowSceneActivation);
	}

	/// <summary>
	/// Logs every asset name inside the given bundle, or a note when it is null or has none.
	/// </summary>
	public static void DumpAssetBundleName(AssetBundle ab)
	{
		if (ab == null) {
			Debug.Log ("DumpAssetBundleName(ab) Assetbundle Is NULL");
			return;
		}
		var bundlenames = ab.GetAllAssetNames ();
		if (bundlenames != null) {
			Debug.Log ("DumpAssetBundleName(ab) Count:" + bundlenames.Length);
			foreach(var name in bundlenames){
				Debug.Log(name);	
			} 
		} else {
			Debug.Log ("DumpAssetBundleName(ab) Don't have Names");
		}

	}
}




}
