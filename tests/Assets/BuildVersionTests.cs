using UnityEngine;
using Xunit;

namespace Tests.Assets
{
	[Collection("Unity engine")]
	public class BuildVersionTests
	{
		[Fact]
		public void TheVersionLabelAndTheDebugInfoShowTheBuildOfTheData()
		{
			GameObject label = new GameObject("Version");
			label.SetActive(false);
			QUALARAText text = label.AddComponent<QUALARAText>();
			label.AddComponent<BuildVersionText>();
			label.SetActive(true);
			Assert.Equal("v: 1", text.text);

			Assert.Equal(BuildMode.debug, GeneratedBuildData.instance.type);
			Assert.Equal(PlayerIOBuildMode.dev, GeneratedBuildData.instance.playerIOType);
			BuildSetting build = GeneratedBuildData.build;
			Assert.Equal(new object[] { "Android", BuildPlatform.Android, "1.0.0", 1 }, new object[] { build.displayName, build.platform, build.bundleVersion, build.AndroidBundleVersionCode });
			Assert.False(GeneratedAndroidSettings.UseObbSplit);
			Object.DestroyImmediate(label);
		}
	}
}
