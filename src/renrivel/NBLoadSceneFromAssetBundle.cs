/*
 * Base for loading a scene from a bundle. Subclasses implement Initialize and set Request, and
 * Update watches Request's progress and runs the finish delegates once it reaches the threshold.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace renrivel
{
	public abstract class NBLoadSceneFromAssetBundle : NBAssetBundleLoadOperation
	{
		public string SceneName { get; protected set; }
		public LoadSceneMode Mode { get; protected set; }
		public bool allowSceneActivation { get; set; }

		public NBLoadSceneFromAssetBundle (string assetBundleName, string sceneName, bool allowSceneActivation)
		{
            this.Config = NBAssetBundleManager.GetSingleton().VersionManager.GetAssetBundleConfig(assetBundleName);
			if(this.Config == null)
			{
				this.Config = new GameConfigAssetBundle(assetBundleName + ",,true");
			}
			this.SceneName = sceneName;
            // Always single mode; no constructor here sets another.
            this.Mode = LoadSceneMode.Single; 
			this.allowSceneActivation = allowSceneActivation;
		}

		protected abstract void Initialize();
		public AsyncOperation Request { get; protected set; }

		protected bool done = false;

		public override bool Update ()
		{
			if(!done)
			{

				// Unity holds a scene load at 0.9 progress while activation is not allowed, so
				// this threshold lets the operation finish either way.
				if(Request != null && Request.progress >= 0.9f)
				{


					this.done = true;
					if(_FinishDelegates!=null)
					{
						foreach (LoadingOperationFinish del in _FinishDelegates) 
						{
							del(this);
						}
					}
					// Only the completing call returns false; later calls return true.
					return false;
				}
			}
			return true;
		}

		public override bool IsDone ()
		{
			return done;
		}

		public override void Load ()
		{

		}
	}
}
