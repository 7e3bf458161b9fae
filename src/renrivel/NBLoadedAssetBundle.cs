/*
 * Wraps a loaded bundle with a reference count that starts at one; unloading keeps already-loaded
 * assets alive and then raises the unload event.
 */
using UnityEngine;

namespace renrivel
{
	public class NBLoadedAssetBundle 
	{
		public int m_ReferencedCount;					
		public AssetBundle m_AssetBundle;	

		public NBLoadedAssetBundle(AssetBundle assetBundle)
		{
			m_AssetBundle = assetBundle;
			m_ReferencedCount = 1;
		}

		internal event System.Action unload;

		internal void OnUnload()
		{
			m_AssetBundle.Unload(false);
			if (unload != null)
				unload();
		}
	}
}
