/*
 * Base for operations that load a whole bundle into memory, holding its config and a done flag for
 * subclasses.
 */
namespace renrivel
{
	public abstract class NBAssetBundleLoadIntoMem : NBAssetBundleLoadOperation
	{

		public NBAssetBundleLoadIntoMem (string assetBundleName)
		{
			this.Config = NBAssetBundleManager.GetSingleton().VersionManager.GetAssetBundleConfig(assetBundleName);
			if(this.Config == null)
			{
				// Unknown names get an empty hash and the mandatory type.
				this.Config = new GameConfigAssetBundle(assetBundleName + ",,true");
			}
		}

		public NBAssetBundleLoadIntoMem (GameConfigAssetBundle config)
		{
			this.Config = config;
		}
		protected bool done = false;

	}
}
