/*
 * Holds a sync switch and a JSON version number, and persists them both as database keys and as
 * bytes.
 */
using System.IO;
using System.Security.Cryptography;
using System;

namespace SharedGameData
{
	[Serializable]
	public class RemoteVersionServerData : BaseData
	{
		public const int GeneratedHashCode = 1438394796;
		
		public bool enableSync;
		public int jsonVersion;
		
		/// <summary>
		/// Missing keys fall back to the defaults given here: false for enableSync and 0 for
		/// jsonVersion.
		/// </summary>
		public override void Load(PlayerIOClient.DatabaseObject dbObj)
		{
			enableSync = dbObj.GetBool("enableSync", false);
			jsonVersion = dbObj.GetInt("jsonVersion", 0);
		}
		public override void Save(PlayerIOClient.DatabaseObject dbObj)
		{
			dbObj.Set("enableSync", enableSync);
			dbObj.Set("jsonVersion", jsonVersion);
		}
			
		/// <summary>
		/// Writes one Boolean byte and then a four-byte Int32, read back in that same order.
		/// </summary>
		protected override void WriteToBytes (BinaryWriter bw)
		{
			bw.Write(enableSync);
			bw.Write(jsonVersion);
		}
		
		protected override void ReadFromBytes (BinaryReader br)
		{
			enableSync = br.ReadBoolean();
			jsonVersion = br.ReadInt32();
		}
	
	}
    
}
