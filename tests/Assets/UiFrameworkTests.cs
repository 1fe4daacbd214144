using UnityEngine;
using Xunit;
using static Loop;

namespace Tests.Assets
{
	public class UiScreenA : PoolScreen { }
	public class UiScreenB : PoolScreen { }
	public class UiScreenPersistent : PoolScreen { }

	// Counts the pool's calls.
	public class UiPooled : PoolObject
	{
		public static int created;
		public int preseeds, spawns, despawns, updates;
		public override void OnPreseed() { preseeds++; created++; }
		public override void OnSpawn() { spawns++; }
		public override void OnDespawn() { despawns++; }
		public override void PoolUpdate() { updates++; }
	}

	[Collection("Unity engine")]
	public class UiFrameworkTests
	{
		// A prefab as the AssetManager hands it out: an inactive object carrying the component, under its name.
		static GameObject Prefab<T>() where T : Component
		{
			GameObject go = new GameObject(typeof(T).ToString());
			go.SetActive(false);
			go.AddComponent<T>();
			AssetManager.AddAsset(typeof(T).ToString(), go);
			return go;
		}

		static T Current<T>() where T : PoolScreen
		{
			return Singleton<T>.instance;
		}

		[Fact]
		public void HelpButtonChangesTheScreenAndBackReturnsToTheSameScreen()
		{
			ScreenStack.Reset();
			ScreenStack.ChangeScreen<ScreenHelp>();
			ScreenHelp help = Singleton<ScreenHelp>.instance;
			Assert.NotNull(help);
			Assert.False(ScreenStack.CanGoBack());
			// the engine reads the pool's default (all-zero) rotation as none; the stand-in's Transform does not yet
			help.transform.rotation = Quaternion.identity;
			Frames(1);

			Tap(help.buttonControls.transform.position);
			Assert.NotNull(Singleton<ScreenHelpControls>.instance);
			Assert.Null(Singleton<ScreenHelp>.instance);
			Assert.True(ScreenStack.CanGoBack());

			ScreenStack.BackButtonClicked();
			Assert.Same(help, Singleton<ScreenHelp>.instance);	// the pooled screen comes back
			Assert.Null(Singleton<ScreenHelpControls>.instance);
			Assert.False(ScreenStack.CanGoBack());
			ScreenStack.KillAll();
			Frames(1);
		}

		[Fact]
		public void ResetToAUIStateSpawnsItsScreensAndBackStack()
		{
			Prefab<UiScreenA>();
			Prefab<UiScreenB>();
			Prefab<UiScreenPersistent>();
			ScreenStack.Reset();
			ScreenStack.ChangeScreen<UiScreenA>();

			UIStateEntry state = new UIStateEntry { id = 9001, screen = typeof(UiScreenB).ToString(), persistentScreens = new AssetManagerRef[] { typeof(UiScreenPersistent).ToString() }, backStack = new AssetManagerRef[] { typeof(UiScreenA).ToString() } };
			JsonManager.CatalogEntry(typeof(UIStateEntry), state);
			ScreenStack.ResetToState(new ManagedEntryRef(9001));
			Assert.NotNull(Current<UiScreenB>());
			Assert.NotNull(Current<UiScreenPersistent>());
			Assert.Null(Current<UiScreenA>());
			ScreenStack.BackButtonClicked();
			Assert.NotNull(Current<UiScreenA>());
			Assert.NotNull(Current<UiScreenPersistent>());
			Assert.False(ScreenStack.CanGoBack());
			ScreenStack.KillAll();
			Frames(1);
			Assert.Null(Current<UiScreenA>());
			Assert.Null(Current<UiScreenPersistent>());
		}

		[Fact]
		public void PooledObjectsAreSpawnedDespawnedAndReused()
		{
			Prefab<UiPooled>();
			PoolRef first = PoolObject.Spawn(typeof(UiPooled).ToString(), new Vector3(1, 2, 3), Quaternion.identity);
			UiPooled po = first.GetPoolObject<UiPooled>();
			Assert.True(first.isValid);
			Assert.True(po.gameObject.activeSelf);
			Assert.Equal(new Vector3(1, 2, 3), po.transform.position);
			Frames(2);
			Assert.Equal(2, po.updates);

			first.Despawn();
			Assert.False(first.isValid);
			Assert.False(po.gameObject.activeSelf);
			Assert.Equal(1, po.despawns);
			Frames(1);
			Assert.Equal(2, po.updates);	// no updates while in the pool

			PoolRef second = PoolObject.Spawn(typeof(UiPooled).ToString());
			Assert.Same(po, second.GetPoolObject<UiPooled>());
			Assert.Equal(1, po.preseeds);
			Assert.Equal(2, po.spawns);
			Assert.Null(first.GetPoolObject<UiPooled>());	// the old handle stays stale

			Assert.False(PoolObject.Spawn("NoSuchPrefab").isValid);
			second.Kill();
			Frames(1);
			Assert.True(po == null);
		}

		[Fact]
		public void PreseededObjectsWaitInThePoolUntilTheirFirstSpawn()
		{
			Prefab<UiPooled>();
			PreseedManager pm = new GameObject("preseed").AddComponent<PreseedManager>();
			pm.preseedObjects = new AssetManagerRef[] { typeof(UiPooled).ToString() };
			int before = UiPooled.created;
			pm.Preseed();
			Frames(1);
			Assert.True(pm.IsPreseeded());
			Assert.Equal(before + 1, UiPooled.created);

			UiPooled po = PoolObject.Spawn(typeof(UiPooled).ToString()).GetPoolObject<UiPooled>();
			Assert.Equal(before + 1, UiPooled.created);	// the preseeded one
			Assert.Equal(1, po.spawns);
			Assert.Equal(0, po.despawns);	// preseeding is no despawn
			po.Kill(true);
			Object.Destroy(pm.gameObject);
			Frames(1);
		}

		// Presses and releases the mouse over a world point, a frame each, as the player's finger would.
		static void Tap(Vector3 world)
		{
			Vector3 p = QUALARASystem.instance.camera.WorldToScreenPoint(world);
			Input.SetMousePosition(new Vector2(p.x, p.y));
			Input.SetMouseButton(0, true);
			Frames(1);
			Input.SetMouseButton(0, false);
			Frames(1);
		}

		[Fact]
		public void TappedButtonFiresItsClickCallbackUnlessDisabled()
		{
			QUALARASystem ui = QUALARASystem.instance;
			GameObject go = new GameObject("button");
			go.transform.position = new Vector3(1.0f, 0.5f, 5.0f);
			go.AddComponent<BoxCollider>();
			QUALARAButton button = go.AddComponent<QUALARAButton>();
			int clicks = 0;
			button.clickCallback += () => clicks++;
			Frames(1);

			Tap(new Vector3(1.0f, 0.5f, 5.0f));
			Assert.Equal(1, clicks);
			Tap(new Vector3(-2.0f, -2.0f, 5.0f));	// beside it
			Assert.Equal(1, clicks);

			button.SetDisabled(true);
			Tap(new Vector3(1.0f, 0.5f, 5.0f));
			Assert.Equal(1, clicks);
			Object.Destroy(go);
			Frames(1);
		}

		// A text's hit box follows its string: a longer string after the start widens the collider to the new text.
		[Fact]
		public void ATextsHitBoxFollowsItsString()
		{
			GameObject go = new GameObject("text");
			BoxCollider box = go.AddComponent<BoxCollider>();
			QUALARAText text = go.AddComponent<QUALARAText>();
			text.SetUnlocalizedText("ab");
			Frames(1);
			float width = box.size.x;
			text.SetUnlocalizedText("abcdef");
			Assert.Equal(3.0f * width, box.size.x, 3);
			Object.Destroy(go);
			Frames(1);
		}

		[Fact]
		public void MusicSliderSetsTheVolumeMusicManagerReads()
		{
			QUALARASystem ui = QUALARASystem.instance;
			MusicManager.MaxVolume = 1.0f;
			GameObject root = new GameObject("sliderMusic");
			GameObject track = new GameObject("slider");
			track.transform.parent = root.transform;
			track.transform.position = new Vector3(0.0f, -1.0f, 5.0f);
			track.AddComponent<BoxCollider>().size = new Vector3(2.0f, 0.2f, 1.0f);
			QUALARASlider slider = track.AddComponent<QUALARASlider>();
			root.AddComponent<SliderMusic>();
			Frames(1);
			Assert.Equal(1.0f, slider.GetScrollValue());

			Tap(new Vector3(-0.5f, -1.0f, 5.0f));	// a quarter along
			Assert.Equal(0.25f, MusicManager.MaxVolume, 2);
			Assert.Equal(0.25f, PlayerPrefs.GetFloat("Music Volume"), 2);
			Object.Destroy(root);
			Frames(1);
		}
	}
}
