using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests.Assets
{
	// The menu-side jobs (J17, J21-J25) as the game's screens, dialogs and managers run them.
	[Collection("Unity engine")]
	public class UiJobTests
	{
		public UiJobTests()
		{
			QUALARASystem ui = QUALARASystem.instance;	// the UI's input system runs from the first frame
		}

		static void Frames(int n)
		{
			for (int i = 0; i < n; i++)
				PlayerLoop.RunFrame();
		}

		// Presses and releases the mouse over an object, a frame each.
		static void Tap(Component c)
		{
			Vector3 p = QUALARASystem.instance.camera.WorldToScreenPoint(c.transform.position);
			Input.SetMousePosition(new Vector2(p.x, p.y));
			Input.SetMouseButton(0, true);
			Frames(1);
			Input.SetMouseButton(0, false);
			Frames(1);
		}

		static T Shown<T>() where T : Component
		{
			return Object.FindObjectsOfType(typeof(T)).Cast<T>().FirstOrDefault(c => c.gameObject.activeInHierarchy);
		}

		[Fact]
		public void DailyBonus_OkClosesTheScreen()
		{
			ScreenStack.Reset();
			ScreenStack.ChangeScreen<ScreenDailyBonus>();
			ScreenDailyBonus bonus = Singleton<ScreenDailyBonus>.instance;
			Frames(1);
			Tap(bonus.buttonOK);
			Assert.Null(Singleton<ScreenDailyBonus>.instance);
			ScreenStack.KillAll();
			Frames(1);
		}

		[Fact]
		public void Dialogs_ButtonRunsItsCallbackAndClosesTheDialogTheQueuedOneReturns()
		{
			int retries = 0, cancels = 0, accepts = 0;
			Dialog.DoDialog(GlobalDialogData.instance.LoginAccountErrorDialog, () => retries++);
			DialogOneButton error = Shown<DialogOneButton>();
			Assert.Equal("Login Failed", error.Title.text);

			// the store link asks first; the error dialog waits behind it
			Dialog.DoDialog(GlobalDialogData.instance.TellalixLink, () => cancels++, () => accepts++);
			DialogTwoButton link = Shown<DialogTwoButton>();
			Assert.False(error.gameObject.activeInHierarchy);
			Assert.Equal("Visit our web site?", link.Message.text);
			Frames(1);
			Tap(link.Button2);
			Assert.Equal(new[] { 0, 1, 0 }, new[] { cancels, accepts, retries });
			Assert.False(link.gameObject.activeInHierarchy);
			Frames(1);

			Assert.True(error.gameObject.activeInHierarchy);
			Tap(error.Button1);
			Assert.Equal(1, retries);
			Assert.False(DialogManager.instance.IsDialogActive());
			Frames(1);
		}
	}
}
