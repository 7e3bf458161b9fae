namespace renrivel
{
	public class NBAssetBundleLoadFromLocalFile : NBAssetBundleLoadIntoMem
	{
		public NBAssetBundleLoadFromLocalFile (string assetBundleName):base(assetBundleName)
		{
		}

		public NBAssetBundleLoadFromLocalFile (GameConfigAssetBundle config):base(config)
		{
		}

		public UnityEngine.AssetBundleCreateRequest Request { get; protected set; }
		
		/// <summary>
		/// Every call made before completion starts a new async load.
		/// </summary>
		public override void Load()
		{
			if(!done)
			{
				string filepath = this.Config.PathInLocalDisk;
				this.Request = UnityEngine.AssetBundle.LoadFromFileAsync(filepath);
				UnityEngine.Debug.Log("NBAssetBundleLoadFromLocalFile : " + filepath);
			}
		}
		
		/// <summary>
		/// Returns false only on the call that completes the load. After that it returns true again
		/// while IsDone stays true.
		/// </summary>
		public override bool Update ()
		{
			if(!done)
			{
				UnityEngine.Debug.Log("NBAssetBundleLoadFromLocalFile :" + this.Config.name + " %"+Request.progress);
				if(Request != null && Request.isDone)
				{
					// The bundle is registered with the manager before delegates run, so they can
					// look it up by name, unless a synchronous load registered it meanwhile or the
					// file could not be loaded.
					if(NBAssetBundleManager.GetSingleton().GetLoadedAssetBundle(this.Config.name) == null && Request.assetBundle != null)
						NBAssetBundleManager.GetSingleton().AddLoadedAssetBundle(this.Config.name, Request.assetBundle);
					this.Request = null;
					this.done = true;
					UnityEngine.Debug.Log("NBAssetBundleLoadFromLocalFile :" + this.Config.name + " Loaded");
					if(this._FinishDelegates!=null)
					{
						foreach (LoadingOperationFinish del in _FinishDelegates) 
						{
							del(this);
						}
					}
					return false;
				}
			}
			
			return true;
		}

		public override bool IsDone ()
		{
			return done;
		}
	}
}
