using System.Linq;
using UnityEngine;
using Xunit;
using static Loop;

namespace Tests.Assets
{
	// The menu-side jobs (daily bonus, help, options, music and sound, dialogs and links, debug menu and console) as
	// the game's screens, dialogs and managers run them.
	[Collection("Unity engine")]
	public class UiJobTests
	{
		public UiJobTests()
		{
			QUALARASystem ui = QUALARASystem.instance;	// the UI's input system runs from the first frame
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
			Input.SetMousePosition(Vector2.zero);	// the finger leaves the screen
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

		// Taps a slider at a fraction of its length.
		static void Slide(QUALARASlider slider, float at)
		{
			Vector3 p = QUALARASystem.instance.camera.WorldToScreenPoint(slider.transform.position + new Vector3((at - 0.5f) * slider.transform.lossyScale.x, 0.0f, 0.0f));
			Input.SetMousePosition(new Vector2(p.x, p.y));
			Input.SetMouseButton(0, true);
			Frames(1);
			Input.SetMouseButton(0, false);
			Frames(1);
			Input.SetMousePosition(Vector2.zero);	// the finger leaves the screen
		}

		[Fact]
		public void Options_SlidersSetTheVolumesAndSensitivityAndSyncOpens()
		{
			GameObject main = new GameObject("Main");
			main.AddComponent<Game>();
			BaseGame.MySecureProfileData = new SharedGameData.SecureProfileData { isSkier = false };
			ScreenStack.Reset();
			ScreenStack.ChangeScreen<ScreenHelp>();
			ScreenStack.ChangeScreen<ScreenOptions>(true);
			ScreenOptions options = Singleton<ScreenOptions>.instance;
			Object.DestroyImmediate(main);	// the profile was read; no game starts (and logs in) here
			Assert.True(options.boarder.isDisabled());
			Assert.False(options.skier.isDisabled());
			Frames(1);

			Slide(options.sliderSound, 0.25f);
			AudioSource source = new GameObject("source").AddComponent<AudioSource>();
			source.volume = 1.0f;
			SoundManager.PlayAudioSource(source);
			Assert.Equal(0.25f, source.volume, 2);
			Assert.Equal(0.25f, PlayerPrefs.GetFloat("SoundGroupSFXVolume"), 2);
			Slide(options.sliderMusic, 0.75f);
			Assert.Equal(0.75f, PlayerPrefs.GetFloat("Music Volume"), 2);
			Slide(options.GetComponentInChildren<MouseSensitivity>().GetComponentInChildren<QUALARASlider>(), 0.5f);
			Assert.Equal(0.55f, PlayerPrefs.GetFloat("Mouse Sensitivity"), 2);

			Tap(options.button_sync);
			Assert.NotNull(Singleton<ScreenSyncOptions>.instance);
			Assert.True(ScreenStack.CanGoBack());
			SoundManager.SetSFXVolume(1.0f);
			ScreenStack.KillAll();
			Object.DestroyImmediate(source.gameObject);
			Frames(1);
		}

		[Fact]
		public void Music_DefaultPlaylistFadesInAndTheMenuRestartsItClickSoundsPlayAtTheSFXVolume()
		{
			GameObject music = new GameObject("MusicManager");
			music.AddComponent<MusicManager>();
			music.AddComponent<MainMenuMusicManager>();
			AudioSource source = music.GetComponent<AudioSource>();
			MusicManager.MaxVolume = 0.5f;
			Frames(2);
			Assert.Equal("MainMenuMusic", source.clip.name);
			Assert.True(source.isPlaying);
			Assert.True(source.volume < 0.5f);
			Frames(70);	// the fade-in
			Assert.Equal(MusicManagerState.Playing, MusicManager.instance.GetState());
			Assert.Equal(0.5f, source.volume);

			MusicManager.Stop(0.0f);
			Frames(3);
			Assert.False(source.isPlaying);
			MainMenuMusicManager.instance.resetMusicLoop();
			Frames(2);
			Assert.True(source.isPlaying);

			// a button's click sound, at the SFX group's volume while it lasts
			SoundManager.SetSFXVolume(0.5f);
			PoolSound click = PoolSound.Spawn(GlobalPoolSoundData.instance.default_ButtonClick.Get<PoolSoundEntry>(), SoundGroupType.SFX).GetPoolObject<PoolSound>();
			Assert.Equal("ButtonClick", click.audio.clip.name);
			Assert.Equal(0.5f, click.audio.volume);
			Assert.True(click.audio.isPlaying);
			Frames(1);
			Assert.True(click.gameObject.activeSelf);
			Frames((int)(click.audio.clip.length / Time.deltaTime) + 1);
			Assert.False(click.gameObject.activeSelf);	// taken back when its clip ends
			SoundManager.SetSFXVolume(1.0f);
			Object.DestroyImmediate(music);
			Frames(1);
		}

		[Fact]
		public void DebugMenu_ButtonOpensTheMenuWhoseConsoleListsTheErrorsLogged()
		{
			// a start run before left its button behind, destroyed with its scene: the preloader spawns a new one
			typeof(DebugMenuSpawner).GetField("debugMenuButtonRef", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, new PoolRef());
			GameObject preloader = new GameObject("DebugMenuSpawner");
			preloader.AddComponent<DebugMenuSpawner>();
			PreseedManager pm = new GameObject("preseed").AddComponent<PreseedManager>();
			pm.Preseed();
			Frames(3);
			DebugMenuButton button = Singleton<DebugMenuButton>.instance;
			Assert.Equal("Debug Menu", button.DebugText.text);
			Tap(button.button);
			Frames(1);	// the list spawns the entries in view
			DebugMenuOneButtonElement[] entries = Singleton<DebugMenu>.instance.GetComponentsInChildren<DebugMenuOneButtonElement>();
			Assert.Contains(entries, e => e.text.text == "Add 1000 Ice");

			Tap(entries.First(e => e.text.text == "Toggle Console").button);
			Assert.Null(Singleton<DebugMenu>.instance);
			DebugConsole console = Singleton<DebugConsole>.instance;
			Debug.LogError("snow too deep");
			Tap(console.buttonError);	// it shows plain logs until asked for errors
			Frames(1);
			Assert.Contains(console.GetComponentsInChildren<ElementConsoleError>(), e => e.titleText.text == "snow too deep");
			ScreenStack.KillAll();
			Object.DestroyImmediate(preloader);
			Object.DestroyImmediate(pm.gameObject);
			Frames(1);
		}

		[Fact]
		public void HelpScreens_TrickHelpShowsAProAndItsBackButtonReturns()
		{
			int fps = Application.targetFrameRate;
			GameObject mountain = new GameObject("RaceManager");	// the mountain behind the menus, no run started
			mountain.SetActive(false);
			mountain.AddComponent<RaceManager>().enabled = false;
			mountain.SetActive(true);
			ScreenStack.Reset();
			ScreenStack.ChangeScreen<ScreenHelp>();
			ScreenStack.ChangeScreen<ScreenTrickHelp>(true, true);
			ScreenTrickHelp help = Singleton<ScreenTrickHelp>.instance;
			Assert.Equal("Sage", help.firstName.GetComponent<QUALARAText>().text);
			Assert.Equal("Kotsenburg", help.lastName.GetComponent<QUALARAText>().text);
			Frames(240);	// the names fly in
			Tap(help.backButton);
			Assert.NotNull(Singleton<ScreenHelp>.instance);
			Assert.Null(Singleton<ScreenTrickHelp>.instance);
			ScreenStack.KillAll();
			Object.DestroyImmediate(mountain);
			Application.targetFrameRate = fps;
			Frames(1);
		}
	}
}
