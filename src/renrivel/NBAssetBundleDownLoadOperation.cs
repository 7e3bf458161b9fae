/*
 * Downloads one bundle over WWW and writes its bytes to the bundle's local path. Load starts the
 * request and Update is polled until it finishes. FinishDownload then saves the file and records
 * the version, and the finish delegates run once afterwards whether or not the write worked.
 */
using System;
using UnityEngine;
using System.IO;

namespace renrivel
{
	public class NBAssetBundleDownLoadOperation : NBAssetBundleLoadOperation
	{
		public NBAssetBundleDownLoadOperation (GameConfigAssetBundle config)
		{
			this.Config = config;
		}

		public WWW Request { get; protected set; }
		/// <summary>
		/// A null Request also counts as finished, so Update completes the operation even if Load
		/// was never called.
		/// </summary>
		protected bool downloadIsDone
		{
			get { return Request == null || Request.isDone; }
		}
		
		bool done = false;
		public override void Load()
		{
			// Repeated calls reuse the running request.
			if(Request == null)
			{
				string url = NBAssetBundleManager.GenerateAssetBundleDownloadUrl (Config.name);
				Debug.Log ("Download AssetBundle:" + Config.name + " Begin!"+url);
				Request = new WWW (url);
			}
		}

		public override  bool Update ()
		{

			if(!done && downloadIsDone)
			{
				done = true;
				FinishDownload();
				if(_FinishDelegates!=null)
				{
					foreach (var del in _FinishDelegates) 
					{
						del(this);
					}
				}
			}
			// True while the download is running; false from the completing call on.
			return !done;
		}

        /// <summary>
        /// A request error or write exception is logged, not rethrown, and delegates still run
        /// afterwards. The version is recorded only when the file was written.
        /// </summary>
        protected void FinishDownload()
		{
			string filepath = this.Config.PathInLocalDisk;
			
			Debug.Log ("FinishDownload : Write Local File : " + filepath);
			bool written = false;
			try
			{
				if(!string.IsNullOrEmpty(this.Request.error))
					throw new Exception(this.Request.error);
				FileStream fstm = NBAssetBundleManager.OpenFileToWrite(filepath);
				BinaryWriter writer = new BinaryWriter(fstm);

                byte[] pBytes = this.Request.bytes;

				writer.Write (pBytes);
				writer.Flush();
				fstm.Flush();

				writer.Close();
				fstm.Close();
				// Set only after writing, flushing and closing all succeed, so a failure at any of
				// these steps skips UpdateVersion.
				written = true;

				// The request is released only on success; after a failure it stays referenced.
				this.Request.Dispose();
				this.Request = null;
			}
			catch (Exception ex)
			{
				Debug.Log(ex.ToString());
			}

			if(written)
			{
				NBAssetBundleManager.GetSingleton().VersionManager.UpdateVersion(Config);
					Debug.Log("Write local file success:" + filepath);
			}
			else
			{
				Debug.Log("Write local file fail:" + filepath);
			}
		}


		public override bool IsDone()
		{
			return done;
		}
	}
}
