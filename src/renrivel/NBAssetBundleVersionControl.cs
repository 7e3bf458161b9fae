/*
 * Keeps a local record of which version hash and which bundle configs are on disk, stored in
 * assetbundleversion.abv under the manager's local file path, and brings it up to a new version
 * hash. Initialize reads that record and must run after the manager has set its paths. Merge
 * downloads the target version list "<hash>.txt", deletes local bundles the list no longer names,
 * and queues new or changed bundles either for copying from the streaming path or for network
 * download with at most three at a time. Copied bundles are recorded one by one; once every queue
 * is empty Hash moves to the target and the record is rewritten. VersionSwitchCompleted is then
 * sent to the manager on the same GameObject.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
namespace renrivel
{
public class NBAssetBundleVersionControl : MonoBehaviour {
    public string Hash
    {
        get;
        protected set;
    }

    /// <summary>
    /// Version currently being merged toward; it stays null until the first Merge that needs a
    /// download.
    /// </summary>
    public string TargetHash{
        get;
        protected set;
    }

	
	public GameConfigAssetBundle GetAssetBundleConfig(string assetName)
	{
		GameConfigAssetBundle ret = null;
		_ConfigDic.TryGetValue (assetName, out ret);

		return ret;
	}

    /// <summary>
    /// Configs of bundles present on disk, which make up the persisted record.
    /// </summary>
    private Dictionary<string, GameConfigAssetBundle> _ConfigDic = new Dictionary<string, GameConfigAssetBundle>();
    private Dictionary<string, GameConfigAssetBundle> _TargetConfigDic = new Dictionary<string, GameConfigAssetBundle>();
    LinkedList<GameConfigAssetBundle> configsNeedToUpdatedFromStreamPath = new LinkedList<GameConfigAssetBundle>();

    /// <summary>
    /// Bundles waiting to be downloaded, waiting for a free slot among at most
    /// MAX_THEAD_OF_DOWN_LOAD operations.
    /// </summary>
    LinkedList<GameConfigAssetBundle> _AssetWaitingDownloadConfig = new LinkedList<GameConfigAssetBundle>();
    LinkedList<NBAssetBundleDownLoadOperation> _AssetDownloadingOperationsQueue = new LinkedList<NBAssetBundleDownLoadOperation>();

    public bool IsMergeCompleted
    {
        get
        {
            return IsMergeNetworkCompleted && IsMergeStreamingPathCompleted;
        }
    }

    public bool IsMergeNetworkCompleted
    {
        get
        {
            // Both queues must be empty: waiting configs and running download operations.
            return _AssetWaitingDownloadConfig.Count == 0 && _AssetDownloadingOperationsQueue.Count == 0;
        }
    }
    public bool IsMergeStreamingPathCompleted
    {
        get
        {
            return configsNeedToUpdatedFromStreamPath.Count == 0;
        }
    }
    string FileName = string.Empty;

    private const int MAX_THEAD_OF_DOWN_LOAD = 3;

    public void Initialize()
    {
        // Uses LOCAL_FILE_PATH, so NBAssetBundleManager.PreprocessData must set it first.
        FileName = System.IO.Path.Combine(NBAssetBundleManager.LOCAL_FILE_PATH, "assetbundleversion.abv");
        Debug.Log("LocalVersionFile : " + FileName);
        
        ParseDataFromLocalFile();
        DumpHash();
    }

    public IEnumerator Merge(string NewVersionHash, bool IsDelayDownloadStep, System.Action callback)
    {
        // Hash is set by Initialize, so this needs Initialize first; a matching hash finishes at
        // once without touching the queues.
        if (Hash.Equals(NewVersionHash))
        {
            TargetHash = NewVersionHash;
            this.SendMessage("VersionSwitchCompleted");
            if (callback != null)
                callback();
            yield break;
        }

        // Reaching the same target again skips the download and keeps the earlier queues, so a
        // merge stopped by IsDelayDownloadStep can be resumed by calling Merge again with that
        // hash.
        if (!NewVersionHash.Equals(TargetHash))
        {
            TargetHash = NewVersionHash;
            NBAssetBundleManager.GetSingleton().ManagerStatus = global::renrivel.NBAssetBundleManager.Status.ProcessData;
            yield return StartCoroutine(DownloadAndReadTargetVersionFile());
        }

        if(!IsMergeStreamingPathCompleted)
        {
            yield return StartCoroutine(MergeStreamingPath());
        }

        // Leaves any download queue pending; IsMergeCompleted is then false, so Hash stays
        // unchanged, although VersionSwitchCompleted is still sent.
        if (IsDelayDownloadStep)
        {
            CheckIfMergeCompletedAndWriteLocalVersion(callback);
			yield break;
        }

        yield return StartCoroutine(MergeNetwork());
        CheckIfMergeCompletedAndWriteLocalVersion(callback);
    }

    /// <summary>
    /// Downloads and read target version file.
    /// </summary>
    /// <returns>The and read target version file.</returns>
    private IEnumerator DownloadAndReadTargetVersionFile()
    {
        // Queues are rebuilt from scratch for each new target.
        _TargetConfigDic.Clear();
        _AssetWaitingDownloadConfig.Clear();
        _AssetDownloadingOperationsQueue.Clear();
        configsNeedToUpdatedFromStreamPath.Clear();



        var url = System.IO.Path.Combine(NBAssetBundleManager.DOWNLOAD_SERVER_PATH, TargetHash + ".txt");
        Debug.Log("DownloadAndReadTargetVersionFile : " + url);
        WWW request = new WWW(url);
        while (!request.isDone)
        {
            yield return new WaitForFixedUpdate();
        }
        if (!string.IsNullOrEmpty(request.error))
        {
            // On a failed download the target falls back to the current hash and the queues stay
            // empty, so the merge completes with Hash unchanged.
            TargetHash = Hash;
            yield break;
        }
        MemoryStream ms = new MemoryStream(request.bytes);
        
        StreamReader sr = new StreamReader(ms, System.Text.Encoding.UTF8);
        string line = null;
        
        // Each line of the version list holds one config; a repeated name makes Dictionary.Add
        // throw.
        while ((line = sr.ReadLine()) != null)
        {
            
            GameConfigAssetBundle _Config = new GameConfigAssetBundle(line);
            
            Debug.Log("Add New Config " + _Config);
            
            _TargetConfigDic.Add(_Config.name, _Config);
        }



        // Keys are copied first because removing entries from _ConfigDic while enumerating its
        // keys would throw.
        string[] keys = new string[_ConfigDic.Count];
        _ConfigDic.Keys.CopyTo(keys, 0);

        foreach(string key in keys){
            if(!_TargetConfigDic.ContainsKey(key))
            {
                Debug.Log("Delete AssetBundle Which Already been removed : " + key);
                FileInfo fi = new FileInfo(_ConfigDic[key].PathInLocalDisk);
                if(fi.Exists){
                    fi.Delete();
                }
                
                _ConfigDic.Remove(key);
            }

        }

        

        
        Debug.Log("Write Data");
        // Saves the removals under the old Hash before any bundle is replaced.
        WriteData();

        foreach(var pair in _TargetConfigDic)
        {
            GameConfigAssetBundle _ConfigToCheck = pair.Value;
            
            GameConfigAssetBundle _local_config = null;
            if (_ConfigDic.TryGetValue(pair.Value.name, out _local_config))
            {
                // Uses the static object.Equals, so two null hashes count as equal; a changed
                // bundle is routed by the local config's type, while a new bundle is routed by the
                // target's type.
                if (!Equals(pair.Value.hash, _local_config.hash))
                {
                    //已有的And不一样
                    Debug.Log("Find Out Hash Code Updated : " + _ConfigToCheck.name + " FROM : " + _local_config.hash + " TO : " + _ConfigToCheck.hash);
                    if(_local_config.type == ASSET_BUNDLE_TYPE.DownloadPath){
                        Debug.Log("Push AssetBundle : " + _ConfigToCheck.name + " Into Download Queue");
                        _AssetWaitingDownloadConfig.AddLast(_ConfigToCheck);
                    }
                    else{
                        Debug.Log("Push AssetBundle : " + _ConfigToCheck.name + " Into StreamPath Process Queue");
                        
                        configsNeedToUpdatedFromStreamPath.AddLast(_ConfigToCheck);
                        
                    }
                }
            }
            else
            {
                //NEW!
                Debug.Log("Find New AssetBundle Be Added!" + _ConfigToCheck.name);
                if(_ConfigToCheck.type == ASSET_BUNDLE_TYPE.DownloadPath){
                    Debug.Log("Push AssetBundle : " + _ConfigToCheck.name + " Into Download Queue");
                    _AssetWaitingDownloadConfig.AddLast(_ConfigToCheck);
                }
                else{
                    Debug.Log("Push AssetBundle : " + _ConfigToCheck.name + " Into StreamPath Process Queue");
                    
                    configsNeedToUpdatedFromStreamPath.AddLast(_ConfigToCheck);
                    
                }
            }
            
        }


    }

    public IEnumerator MergeNetwork()
    {
        while (!IsMergeNetworkCompleted)
        {
			
			// Fills free slots up to three running operations, taking configs in list order.
			while(_AssetWaitingDownloadConfig.Count > 0 && _AssetDownloadingOperationsQueue.Count < MAX_THEAD_OF_DOWN_LOAD)
			{
				GameConfigAssetBundle _Config = _AssetWaitingDownloadConfig.First.Value;
				NBAssetBundleDownLoadOperation op = new NBAssetBundleDownLoadOperation(_Config);
				op.Load();
				_AssetDownloadingOperationsQueue.AddLast(op);
				_AssetWaitingDownloadConfig.RemoveFirst();
			}
			// Runs until every started operation finishes; each pass removes at most one finished
			// operation and then yields, so new downloads start only after the whole batch has
			// drained.
			while(_AssetDownloadingOperationsQueue.Count > 0)
			{
				var iter = _AssetDownloadingOperationsQueue.GetEnumerator();
				while(iter.MoveNext())
				{
					var op = iter.Current;
					if(op.Update() == false)
					{
						_AssetDownloadingOperationsQueue.Remove(op);
						break;
					}
				}
				yield return new WaitForFixedUpdate();
			}

        }
    }

    public IEnumerator MergeStreamingPath()
    {
        while (configsNeedToUpdatedFromStreamPath.Count > 0)
        {
            GameConfigAssetBundle bundle = configsNeedToUpdatedFromStreamPath.First.Value;
            // Each config is processed in turn: read from the shipped stream path, then copied
            // under LOCAL_FILE_PATH with the same name.
            string path = Path.Combine(NBAssetBundleManager.LOCAL_STREAM_PATH,  bundle.name);
            WWW www = new WWW(path);
            while (!www.isDone)
            {
                yield return new WaitForFixedUpdate();
            }
            Debug.Log("Bytes Count:" + www.bytes.Length);
            Debug.Log("Error:" + (string.IsNullOrEmpty(www.error) ? "null" : www.error));
            // A failed read drops the config without recording it, so the local record keeps the
            // previous version of that bundle.
            if (!string.IsNullOrEmpty(www.error))
            {
                www.Dispose();
                configsNeedToUpdatedFromStreamPath.RemoveFirst();
                continue;
            }
			
			FileStream fs = NBAssetBundleManager.OpenFileToWrite(Path.Combine(NBAssetBundleManager.LOCAL_FILE_PATH, bundle.name));
            BinaryWriter bw = new BinaryWriter(fs);
            bw.Write(www.bytes);
            www.Dispose();
            
            bw.Flush();
            fs.Flush();
            bw.Close();
            fs.Close();
            
            Debug.Log("Write Stream Path Assets: " + bundle.ToString());
            
            configsNeedToUpdatedFromStreamPath.RemoveFirst();
            
            // Each copied bundle is recorded and the file is rewritten at once, so an interrupted
            // merge keeps what was already copied.
            UpdateVersion(bundle);

            yield return new WaitForFixedUpdate();
        }
    }

    public void CheckIfMergeCompletedAndWriteLocalVersion(Action callback)
    {
        if (IsMergeCompleted)
        {
            // Hash moves to the target only when both queues are empty; otherwise the record keeps
            // the old hash with the per-bundle updates written so far.
            Hash = TargetHash;
            WriteData();
        }
        CheckAssetBundlePath();
        this.SendMessage("VersionSwitchCompleted");

        if (callback != null)
        {
            callback();
        }

    }

    /// <summary>
    /// Logs each recorded bundle and whether its file exists on disk.
    /// </summary>
    public void CheckAssetBundlePath()
    {
        Debug.Log("CheckAssetBundlePath()");
        var iter = _ConfigDic.GetEnumerator();
        while (iter.MoveNext())
        {
            bool _isexisted = File.Exists(iter.Current.Value.PathInLocalDisk);
            Debug.Log((_isexisted ? " Completed " : " Null ")  + iter.Current.Key + ":" + iter.Current.Value.PathInLocalDisk);
        }
    }



    private void ParseDataFromLocalFile()
    {
        if (File.Exists(FileName))
        {
            
            // File layout: length-prefixed hash string, Int32 count, then that many configs in the
            // format GameConfigAssetBundle reads; WriteData must write in the same order.
            FileStream fs = new FileStream(FileName, FileMode.Open, FileAccess.Read);
            BinaryReader br = new BinaryReader(fs);
            
            Hash = br.ReadString();
			int count = br.ReadInt32();
			for (int i=0; i<count; i ++){
				GameConfigAssetBundle _Config = new GameConfigAssetBundle(br);
				
				_ConfigDic.Add(_Config.name, _Config);
			}
            
            
            br.Close();
            fs.Close();
            
            
        }
        else
        {
            // "NULL" differs from any real version hash, so the first Merge always fetches the
            // target list.
            Hash = "NULL";
        }
    }

    public void DumpHash()
    {
        Debug.Log("------DumpHash------");
		var iter = _ConfigDic.GetEnumerator();

		while (iter.MoveNext()) {
			Debug.Log("Name:" + iter.Current.Key + " Hash:" + iter.Current.Value.hash);
		}
    }

    private void WriteData()
    {
        // Rewrites the whole record each time: hash, count, then each config written by WriteTo.
        FileStream fs = NBAssetBundleManager.OpenFileToWrite(FileName);
        BinaryWriter bw = new BinaryWriter(fs);
        
        bw.Write(Hash);

        bw.Write(_ConfigDic.Count);
        DumpHash();
        
		var iter = _ConfigDic.GetEnumerator ();
		while (iter.MoveNext ()) {
			iter.Current.Value.WriteTo(bw);
		}


        bw.Flush();
        fs.Flush();
        bw.Close();
        fs.Close();
        
        Debug.Log("Write Data Completed! " + FileName);
    }

    public void UpdateVersion(GameConfigAssetBundle config)
    {
		GameConfigAssetBundle _config = null;
		// An existing entry is updated in place through CopyFrom; an unknown name is added, and
		// the record is saved in both cases.
		if (_ConfigDic.TryGetValue (config.name, out _config)) {
			_config.CopyFrom(config);
		} else {
			_ConfigDic.Add(config.name, config);
		}
        WriteData();
    }
}
}
