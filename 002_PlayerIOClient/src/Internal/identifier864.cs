using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	/// <summary>
	/// Turns a string dictionary (room data, join data, client info, purchase arguments) into the key-value messages that carry it.
	/// </summary>
	public static class identifier864
	{
		public static List<identifier136.identifier152> Convert(Dictionary<string, string> dictionary)
		{
			List<identifier136.identifier152> list = new List<identifier136.identifier152>();
			if (dictionary != null)
				foreach (KeyValuePair<string, string> pair in dictionary)
					list.Add(new identifier136.identifier152 { identifier153 = pair.Key, identifier154 = pair.Value });
			return list;
		}
	}
}
