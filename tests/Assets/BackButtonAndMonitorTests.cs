using UnityEngine;
using Xunit;

namespace Tests.Assets
{
	[Collection("Unity engine")]
	public class BackButtonAndMonitorTests
	{
		static void PressBack()
		{
			Input.SetKey(KeyCode.Escape, true);
			PlayerLoop.RunFrame();
			Input.SetKey(KeyCode.Escape, false);
			PlayerLoop.RunFrame();
		}

		[Fact]
		public void BackOpensTheExitDialogThenCancelsItWhileTheCounterShowsTheFrameRate()
		{
			foreach (QualityMonitor other in Object.FindObjectsOfType(typeof(QualityMonitor)))
				Object.DestroyImmediate(other);	// a level's monitors, left by an earlier ride
			GameObject monitor = new GameObject("QualityMonitor");
			QUALARAText counter = monitor.AddComponent<QUALARAText>();
			monitor.AddComponent<SimpleFPSCounter>();
			AndroidBackButtonManager manager = AndroidBackButtonManager.instance;
			Assert.NotNull(QUALARASystem.instance);	// the UI, which reads the input each frame
			try
			{
				// nothing on screen takes the back key: the game asks whether to quit
				PressBack();
				Dialog exit = Object.FindObjectOfType<DialogTwoButton>();
				Assert.NotNull(exit);
				Assert.True(DialogManager.instance.IsDialogActive());

				// the dialog's cancel button takes it and closes the dialog
				PressBack();
				Assert.False(DialogManager.instance.IsDialogActive());

				PlayerLoop.frameTime = 1f / 32f;
				for (int i = 0; i < 40; i++) PlayerLoop.RunFrame();
				Assert.Matches("^v: 1 fps: 3[12]$", counter.text);	// whole frames per second, rounded down
			}
			finally
			{
				PlayerLoop.frameTime = 0f;
				Object.DestroyImmediate(monitor);
				Object.DestroyImmediate(manager.gameObject);
			}
		}
	}
}
