/*
 * Gives ReplayData the BaseData persistence members with no effect: database save and load do
 * nothing, byte serialization defers to the base class, and the text form is empty.
 */
using System;
using PlayerIOClient;
using System.IO;

namespace SharedGameData
{
	[Serializable]
	public class ReplayData : BaseData
	{

		public override void Save(DatabaseObject dbObj)
		{
		}
		
		//By default, does nothing
		public override void Load(DatabaseObject dbObj)
		{
		}

		protected override void WriteToBytes(BinaryWriter bw)
		{
			base.WriteToBytes(bw);
		}

		protected override void ReadFromBytes(BinaryReader br)
		{
			base.ReadFromBytes(br);
		}
		
		public override string ToString()
		{
			return "";
		}
	}
}
