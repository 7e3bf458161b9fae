/*
 * Base for loading one named asset from a bundle. It resolves the bundle's config by name, with a
 * fallback entry, and leaves to subclasses which bundles to load and how the asset is returned.
 */
using System;
using UnityEngine;

namespace renrivel
{
	public abstract class NBLoadAssetFromAssetBundle : NBAssetBundleLoadOperation
	{
		public string AssetName { get; protected set; }

		public NBLoadAssetFromAssetBundle (string assetBundleName, string assetName)
		{
			this.Config = NBAssetBundleManager.GetSingleton().VersionManager.GetAssetBundleConfig(assetBundleName);
			if(this.Config == null)
			{
				this.Config = new GameConfigAssetBundle(assetBundleName + ",,true");
			}
			this.AssetName = assetName;
		}
		
		public NBLoadAssetFromAssetBundle (GameConfigAssetBundle config, string assetName)
		{
			this.Config = config;
			this.AssetName = assetName;
		}
		
		protected string[] AssetBundleNamesNeedToLoad;
		public abstract T GetAsset<T>()where T:UnityEngine.Object;
	}
}
