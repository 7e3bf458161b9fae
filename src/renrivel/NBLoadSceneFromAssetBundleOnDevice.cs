/*
 * Loads a scene from a bundle on the device. The constructor lists the bundle and its
 * dependencies, requests each one, and counts the completion callbacks. After the last callback it
 * finds the scene path in the main bundle and starts an async scene load, whose progress the base
 * Update watches.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace renrivel
{
	public class NBLoadSceneFromAssetBundleOnDevice : NBLoadSceneFromAssetBundle
	{
		public NBLoadSceneFromAssetBundleOnDevice (string assetBundleName, string sceneName, bool allowSceneActivation):base(assetBundleName, sceneName, allowSceneActivation)
		{
			Initialize();
			
			TryToLoadAssetBundle ();
		}
		
		protected override void Initialize()
		{
			string[] dependencies = NBAssetBundleManager.GetSingleton().GetDependencies(this.Config.name);
			if(dependencies != null)
			{
				this.AssetBundleNamesNeedToLoad = new string[1 + dependencies.Length];
				dependencies.CopyTo(this.AssetBundleNamesNeedToLoad, 1);
			}
			else
			{
				this.AssetBundleNamesNeedToLoad = new string[1];
			}
			
			this.AssetBundleNamesNeedToLoad[0] = this.Config.name;
		}
		
		protected string[] AssetBundleNamesNeedToLoad;
		
		public void TryToLoadAssetBundle()
		{
			
			foreach (string assetBundletName in this.AssetBundleNamesNeedToLoad) 
			{
				NBAssetBundleLoadOperation loadAssetBundleOperation  = NBAssetBundleManager.GetSingleton().LoadAssetBundleAsync (assetBundletName);
				if(loadAssetBundleOperation != null)
				{
					loadAssetBundleOperation.RegisterFinishDelegate(OnAssetBundleLoadingCompleted);
				}
				else
				{
					OnAssetBundleLoadingCompleted(null);
				}
			}
		}

		protected void OnAssetBundleLoadingCompleted(NBAssetBundleLoadOperation operation)
		{
			// Counts every callback, including immediate ones; with a main bundle and two
			// dependencies, the third call goes on.
			this.LoadedCount ++;
			if(LoadedCount < AssetBundleNamesNeedToLoad.Length)
				return;

			NBLoadedAssetBundle loadedAssetBundle = NBAssetBundleManager.GetSingleton().GetLoadedAssetBundle(this.Config.name);
			if(loadedAssetBundle!=null)
			{
				string[] allScenePaths = loadedAssetBundle.m_AssetBundle.GetAllScenePaths();
                
				if(allScenePaths == null)
					return;
				
				string sceneName = string.Empty;

				for(int i = 0; i < allScenePaths.Length; i ++)
				{
					string scenePath = allScenePaths[i];
					
					// This is a substring match and the last matching path wins, so "Level1" also
					// matches "Level10.unity". If nothing matches, the name stays empty.
					if(scenePath.Contains(this.SceneName))
					{
						sceneName = Path.GetFileNameWithoutExtension(scenePath);
					}
				}

				Request = SceneManager.LoadSceneAsync(sceneName, Mode);
				// Copied once here, so later changes to allowSceneActivation on this object do not
				// reach Request.
				Request.allowSceneActivation = allowSceneActivation;
			}
		}

		int LoadedCount = 0;
		
		public override bool IsDone ()
		{
			// This reads the request directly, so it can be true before Update has run the
			// delegates.
			return Request != null && Request.progress >= 0.9f;
		}
		
		public override void Load ()
		{

		}
	}
}
