using System;
using UnityEngine;
using Xunit;
using static Loop;

namespace Tests.Assets
{
	// The ride and the pro's ghost: a signed-in player's practice run on a level as
	// LevelManager starts it, with the race manager, the "skaterMan" prefab and the level's finish as the game joins them.
	[Collection("Unity engine")]
	public class RideTests : IDisposable
	{
		readonly GameObject main = new GameObject("Main");

		public RideTests()
		{
			Start(main, true);
		}

		public void Dispose()
		{
			Stop(main);
		}

		// A signed-in new player (skier or boarder, every stat 1) on a level that LevelManager starts, past the tap to start.
		internal static void Start(GameObject main, bool isSkier)
		{
			JsonManager.Load();
			Host.Scenes.Register();
			foreach (Game other in UnityEngine.Object.FindObjectsOfType(typeof(Game)))
				UnityEngine.Object.DestroyImmediate(other);	// a game left by an earlier start
			foreach (RaceManager other in UnityEngine.Object.FindObjectsOfType(typeof(RaceManager)))
				UnityEngine.Object.DestroyImmediate(other.transform.root.gameObject);	// and its level
			foreach (LevelManager other in UnityEngine.Object.FindObjectsOfType(typeof(LevelManager)))
			{
				other.UnloadCurrentMountain();	// this run's level manager loads the level
				UnityEngine.Object.DestroyImmediate(other);
			}
			main.AddComponent<LevelManager>().UnloadCurrentMountain();	// no mountain counts as loaded yet
			main.AddComponent<Game>().enabled = false;	// signed in already; no new log-in
			BaseGame.MyUserId = "simple1";
			BaseGame.MyUserName = "Rider";
			BaseGame.MySecureProfileData = new SharedGameData.SecureProfileData { countryId = SharedGameData.Country.UnitedStates, isSkier = isSkier };
			foreach (SharedGameData.Stat stat in BaseGame.MySecureProfileData.stats.nativeStats)
				BaseGame.MySecureProfileData.stats.SetNative(stat, 1f);	// a new player's stats
			BaseGame.GameSettings = JsonManager.GetEntry<GameSettingsEntry>(901);
			PoolObject.Spawn("Main Camera");
			LevelManager.StartLevel();
			for (int i = 0; i < 100 && (RaceManager.playerSkater == null || !RaceManager.instance.IsStarting()); i++)
				Frames(1);
			Input.SetMouseButton(0, false);
			Frames(10);	// the start screen takes taps after a moment
			for (int i = 0; i < 10 && RaceManager.instance.IsStarting(); i++)
			{
				Input.SetMouseButton(0, true);	// tap to start
				Frames(1);
				Input.SetMouseButton(0, false);
				Frames(3);
			}
		}

		internal static void Stop(GameObject main)
		{
			Input.SetAcceleration(Vector3.zero);
			Input.SetKey(KeyCode.B, false);
			if (RaceManager.playerSkater != null) RaceManager.playerSkater.Despawn(false);
			RaceManager.playerSkater = null;
			LevelManager.instance.UnloadCurrentMountain();
			UnityEngine.Object.DestroyImmediate(main);
			Frames(1);
		}

		[Fact]
		public void TheRiderRunsDownhillOnTheGroundAndCarvesWithTheTilt()
		{
			Skater skater = RaceManager.playerSkater;
			Vector3 start = skater.transform.position;
			Frames(60);
			Vector3 p = skater.transform.position;
			Assert.True(p.z - start.z > 10f && p.y < start.y - 2f, "downhill: " + p);
			Terrain ground = Terrain.activeTerrain;
			Assert.InRange(p.y - (ground.transform.position.y + ground.SampleHeight(p)), -0.5f, 0.5f);	// on the snow
			float speed = (p - start).magnitude;
			Frames(30);
			Assert.True((skater.transform.position - p).magnitude > speed / 2f, "gravity keeps it going");

			Vector3 heading = skater.transform.forward;
			Input.SetAcceleration(new Vector3(-0.6f, -0.8f, 0f));	// the device tilted left
			Frames(30);
			Vector3 turned = skater.transform.forward;
			Assert.True(turned.x < heading.x - 0.1f, "carved left: " + heading + " -> " + turned);
		}

		[Fact]
		public void ThePracticeRunRacesTheProsGhostAlongItsRecordedRun()
		{
			Skater ghost = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OfType<Skater>(UnityEngine.Object.FindObjectsOfType(typeof(Skater))), s => s != RaceManager.playerSkater && s.transform.position.z < 5f);	// this run's ghost, at the start
			Assert.NotNull(ghost);
			Assert.Equal("Sage Kotsenburg", ghost.name);	// the professional's entry names the ghost
			Vector3 start = ghost.transform.position;
			Frames(90);
			Vector3 p = ghost.transform.position;
			Assert.True(p.z - start.z > 10f, "ghost rides down: " + p);
			Assert.True(p.x < -2f, "the recorded run carves left, the rider here does not: " + p);
			Assert.Contains(ghost.replay.replayData.transforms, t => Vector3.Distance(t.position, p) < 1f);
		}

		// The R key at the start replays the pro's ghost run, which ends on the results when the ghost reaches the finish.
		[Fact]
		public void TheRKeyAtTheStartReplaysTheGhostsRunToItsFinish()
		{
			RaceManager race = RaceManager.instance;
			Key(KeyCode.Return);	// back to the start
			Assert.True(race.IsStarting());
			Key(KeyCode.R);
			Assert.True(race.IsReplay());
			Skater ghost = (Skater)RiderTests.F(race, "replaySkater");	// the ghost that the camera follows
			Assert.NotSame(RaceManager.playerSkater, ghost);
			Frames(30);
			race.RunComplete(ghost);	// the ghost reaches the finish
			Frames(2);
			Assert.True(race.IsResultsScreen());
		}

		static void Key(KeyCode key)
		{
			Input.SetKey(key, true);
			Frames(1);
			Input.SetKey(key, false);
			Frames(1);
		}
	}
}
