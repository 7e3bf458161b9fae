/*
 * Describes one asset bundle entry, with its name, hash and mandatory-or-optional type. It is
 * built either from a comma-separated text line or from a binary stream, and WriteTo writes the
 * fields in the order the binary constructor reads them.
 */
using System;
using System.IO;
using UnityEngine;

namespace renrivel
{
	public class GameConfigAssetBundle
	{
		public string name { get; protected set; }
		public string hash { get; protected set; }
		/// <summary>
		/// Filled on the first read of PathInLocalDisk and reused after that, even if hash or type
		/// change later.
		/// </summary>
		string _PathInLocalDisk;
		public string PathInLocalDisk 
		{ 
			get
			{
				if(_PathInLocalDisk == null)
				{
					_PathInLocalDisk = NBAssetBundleManager.GenerateAssetBundleFullFileName(this, false);
				}
				return _PathInLocalDisk;
			}
		}
		public ASSET_BUNDLE_TYPE type { get; protected set; }

		public GameConfigAssetBundle (string strdata)
		{
			// Needs at least three fields, and bool.Parse must accept the third, or this throws;
			// for example "x,,true" gives an empty hash and the mandatory type.
			string[] sl = strdata.Split(new char[]{','});
			this.name = sl[0];
			this.hash = sl[1];
            type = bool.Parse(sl[2]) == true ? ASSET_BUNDLE_TYPE.ASSET_BUNDLE_COMMANDATORY : ASSET_BUNDLE_TYPE.ASSET_BUNDLE_OPTIONAL;
		}

		public GameConfigAssetBundle (BinaryReader reader)
		{
			this.name = reader.ReadString();
			this.hash = reader.ReadString();
			this.type = (ASSET_BUNDLE_TYPE)(reader.ReadInt32());
		}
		
		public void WriteTo(BinaryWriter bw)
		{
			bw.Write(this.name);
			bw.Write(this.hash);
			bw.Write((int)this.type);
		}
		
		public void CopyFrom(GameConfigAssetBundle target)
		{
			this.hash = target.hash;
			this.type = target.type;
		}

		public override string ToString ()
		{
			return string.Format ("[GameConfigAssetBundle: name={0}, hash={1}, PathInLocalDisk={2}, type={3}]", name, hash, PathInLocalDisk, type);
		}
	}
}
