using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests.Assets
{
	[Collection("Unity engine")]
	public class AnalyticsTests
	{
		// The preloader's analytics manager counts the first and the second launch of the game on this device.
		static void Launch()
		{
			AnalyticsManager found = Object.FindObjectOfType<AnalyticsManager>();
			if (found != null) Object.DestroyImmediate(found.gameObject);
			new GameObject("AnalyticsManager").AddComponent<AnalyticsManager>();
			PlayerLoop.RunFrame();
		}

		[Fact]
		public void LaunchesAreCountedOnTheDeviceAndLevelCountersAreBucketed()
		{
			string folder = PlayerPrefs.folder;
			PlayerPrefs.folder = Directory.CreateTempSubdirectory().FullName;
			try
			{
				Launch();
				Assert.Equal(1, PlayerPrefs.GetInt("AnalyticsManager.FirstLaunch", -1));
				Assert.Equal(-1, PlayerPrefs.GetInt("AnalyticsManager.SecondLaunch", -1));
				Launch();
				Assert.Equal(1, PlayerPrefs.GetInt("AnalyticsManager.SecondLaunch", -1));
				Assert.NotNull(AnalyticsManager.instance);

				// events are reported in buckets: 0, 1, 2, 3-4, 5-8, ... 1024+
				Assert.Equal(new[] { "0", "1", "3-4", "9-16", "1024+" }, new[] { 0, 1, 3, 10, 5000 }.Select(n => Analytics.Bucketize(n, AnalyticsManager.defaultBuckets)));
			}
			finally
			{
				Object.DestroyImmediate(AnalyticsManager.instance.gameObject);
				PlayerPrefs.folder = folder;
			}
		}
	}
}
