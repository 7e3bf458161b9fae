/*
 * Loads an asset from a bundle on the device. The constructor lists the bundle and its
 * dependencies and asks the manager to load each one. Every completed bundle load calls back, and
 * once the main bundle is available the asset load starts. Update then reports completion to the
 * finish delegates.
 */
using System;
using UnityEngine;

namespace renrivel
{
	public class NBLoadAssetFromAssetBundleOnDevice : NBLoadAssetFromAssetBundle
	{
		protected bool done = false;
		
		public NBLoadAssetFromAssetBundleOnDevice (string assetBundleName, string assetName):base(assetBundleName, assetName)
		{
			Initialize();
			
			TryToLoadAssetBundle ();
		}
		
		public NBLoadAssetFromAssetBundleOnDevice (GameConfigAssetBundle config, string assetName):base(config, assetName)
		{
			Initialize();

			TryToLoadAssetBundle ();
		}
		
		void Initialize()
		{
			string[] dependencies = NBAssetBundleManager.GetSingleton().GetDependencies(this.Config.name);
			if(dependencies != null)
			{
				// The main bundle goes at index 0 and its dependencies follow; for example,
				// dependencies {"a","b"} give {name,"a","b"}.
				this.AssetBundleNamesNeedToLoad = new string[1 + dependencies.Length];
				dependencies.CopyTo(this.AssetBundleNamesNeedToLoad, 1);
			}
			else
			{
				this.AssetBundleNamesNeedToLoad = new string[1];
			}
			
			this.AssetBundleNamesNeedToLoad[0] = this.Config.name;
		}
		
		AssetBundleRequest Request;

		public void TryToLoadAssetBundle()
		{

			foreach (string assetBundletName in this.AssetBundleNamesNeedToLoad) 
			{
			    NBAssetBundleLoadOperation loadAssetBundleOperation = NBAssetBundleManager.GetSingleton().LoadAssetBundleAsync (assetBundletName);
				if(loadAssetBundleOperation != null)
				{
					loadAssetBundleOperation.RegisterFinishDelegate(OnAssetBundleLoadingCompleted);
				}
				else
				{
					// When no operation is returned, the callback runs at once, during the
					// constructor.
					OnAssetBundleLoadingCompleted(null);
				}
			}
		}

		public override bool Update ()
		{
			if(!done)
			{
                
				if(Request!=null)
				{
					UnityEngine.Debug.Log("NBLoadAssetFromAssetBundleOnDevice : " + Config.name + ":" + AssetName+ " - " +Request.progress);
					if(Request.isDone)
					{
						done = true;
						if(_FinishDelegates!=null)
						{
							foreach (var del in _FinishDelegates) 
							{
								del(this);
							}
						}
						// Only the completing call returns false; later calls return true again,
						// because done skips the block.
						return false;
					}
				}
			}
			return true;
		}

		protected void LoadAssetAsync()
		{
            UnityEngine.Debug.Log("LoadAssetAsync() " + Config.name + " " + AssetName);
			// Several bundle callbacks can reach here, and this check keeps only one asset
			// request.
			if(Request==null)
			{
				NBLoadedAssetBundle loadedAssetBundle = NBAssetBundleManager.GetSingleton().GetLoadedAssetBundle(this.Config.name);
				// When reached from OnAssetBundleLoadingCompleted, the bundle was just found, so
				// loadedAssetBundle is not null.
				Request = loadedAssetBundle.m_AssetBundle.LoadAssetAsync(this.AssetName);
			}
		}
		
		/// <summary>
		/// Runs for each finished bundle, not only the last. It starts the asset load once this
		/// bundle and its dependencies are loaded, as GetLoadedAssetBundle hides it until then.
		/// </summary>
		protected virtual void OnAssetBundleLoadingCompleted(NBAssetBundleLoadOperation operation)
		{
			NBLoadedAssetBundle loadedAssetBundle = NBAssetBundleManager.GetSingleton().GetLoadedAssetBundle(this.Config.name);
			if(loadedAssetBundle!=null)
			{
				LoadAssetAsync();
			}
		}

		public override bool IsDone ()
		{
			// This checks the request directly, so it can be true before Update has run the finish
			// delegates.
			return Request != null && Request.isDone;
		}

        
		
		/// <summary>
		/// Loading starts in the constructor, so nothing is left to do here.
		/// </summary>
		public override void Load ()
        {
            
		}

		public override T GetAsset<T>()
		{
			
			if(Request == null)
			{
				return null;
			}
			// Null until the request exists, and also when the asset is not a T.
			return Request.asset as T;
		}
	}
}
