using System;
using UnityEngine;
using Xunit;
using static Loop;

namespace Tests.Assets
{
	// The rider on the level's run: a bail and its recovery, a revert, out of bounds; a signed-in new player's practice run on a
	// level as LevelManager starts it.
	[Collection("Unity engine")]
	public class RiderTests : IDisposable
	{
		readonly GameObject main = new GameObject("Main");

		public RiderTests()
		{
			RideTests.Start(main, false);
		}

		public void Dispose()
		{
			RideTests.Stop(main);
		}

		// A field of the rider's (kept internal by the game).
		internal static object F(object o, string name)
		{
			return o.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).GetValue(o);
		}

		// A bail (the B key) throws the rag doll in the rider's place; the rider comes back at the respawn point that it
		// passed last, with a new player's stability (which sets the recovery's speed and time penalty).
		[Fact]
		public void ABailThrowsTheDollAndTheRiderRecoversAtTheLastRespawnPoint()
		{
			Skater skater = RaceManager.playerSkater;
			Assert.Equal(1, (int)F(F(skater, "actorStats"), "stability"));
			for (int i = 0; i < 600 && skater.transform.position.z < 200f; i++)
				Frames(1);	// past the first respawn point, 150 m down
			Input.SetKey(KeyCode.B, true);
			Frames(2);
			Input.SetKey(KeyCode.B, false);
			Assert.Equal("Bailing", F(skater, "lState").ToString());
			Transform doll = (Transform)F(skater.GetComponent<Bailing>(), "dollInstance");
			Assert.Equal("skaterDoll", doll.name);
			Assert.True(doll.gameObject.activeInHierarchy);
			for (int i = 0; i < 300 && F(skater, "lState").ToString() == "Bailing"; i++)
				Frames(1);
			Assert.Equal("Coasting", F(skater, "lState").ToString());
			Assert.False(doll.gameObject.activeInHierarchy);
			Assert.InRange(skater.transform.position.z, 140f, 160f);
		}

		// A double tap reverts (rides on switch): the rider turns about with the revert clips and rides on.
		[Fact]
		public void ADoubleTapRevertsAndTheRiderRidesOn()
		{
			Skater skater = RaceManager.playerSkater;
			Frames(60);
			Input.SetMousePosition(new Vector2(512f, 200f));
			for (int i = 0; i < 2; i++)
			{
				Input.SetMouseButton(0, true);
				Frames(1);
				Input.SetMouseButton(0, false);
				Frames(1);
			}
			Assert.Equal("Revert", F(skater, "lState").ToString());
			Frames(30);
			Assert.Equal("Coasting", F(skater, "lState").ToString());
		}

		// Tilted to the left all the way, the rider reaches the out-of-bounds ground at the run's edge and is pushed back
		// in along the out-of-bounds spline, again and again.
		[Fact]
		public void OutOfBoundsTheRiderIsPushedBackOntoTheRun()
		{
			Skater skater = RaceManager.playerSkater;
			Input.SetAcceleration(new Vector3(-0.3f, -0.95f, 0f));
			float least = 0f;
			for (int i = 0; i < 400; i++)
			{
				Frames(1);
				least = Mathf.Min(least, skater.transform.position.x);
			}
			Assert.InRange(least, -51f, -45f);	// at the edge, 50 m left of the middle line, and no further
		}
	}

	// The results of a competition run, UI state 104: ScreenResults counts up the run's cash and experience;
	// experience that crosses a level (RaceCalculator with the game settings) shows ScreenNewLevel and the new level.
	[Collection("Unity engine")]
	public class CompetitionResultsTests
	{
		[Fact]
		public void ExperienceThatCrossesALevelShowsTheNewLevelScreen()
		{
			JsonManager.Load();
			QUALARASystem ui = QUALARASystem.instance;
			foreach (Skater left in UnityEngine.Object.FindObjectsOfType(typeof(Skater)))
				UnityEngine.Object.DestroyImmediate(left.gameObject);	// riders (the pros' ghosts) left by an earlier ride
			PlayerIOClient.DatabaseObject settingsData = new PlayerIOClient.DatabaseObject();
			settingsData.SaveToDatabaseObject(JsonManager.GetEntry<GameSettingsEntry>(901));	// as RaceManager hands them on
			SharedGameData.GameSettingsServerData settings = new SharedGameData.GameSettingsServerData();
			settings.LoadFromDatabaseObject(settingsData);
			SharedGameData.CompetitionData run = new SharedGameData.CompetitionData { raceTime = TimeSpan.FromSeconds(40) };
			RaceManager.raceCalculator = new SharedGameData.RaceCalculator(run, new SharedGameData.SecureProfileData { xp = 60 }, null, settings);
			try
			{
				Assert.Equal(50, RaceManager.raceCalculator.TotalExperience);	// a level 1 player's base experience
				ScreenStack.ResetToState(GlobalOptions.instance.resultsUIState);
				for (int i = 0; i < 600 && UnityEngine.Object.FindObjectOfType<ScreenNewLevel>() == null; i++)
					Frames(1);
				Assert.NotNull(UnityEngine.Object.FindObjectOfType<ScreenNewLevel>());
				Assert.Equal("2", ScreenPersistent.instance.text_level.text);
			}
			finally
			{
				RaceManager.raceCalculator = null;
				ScreenStack.KillAll();
				Frames(1);
			}
		}
	}
}
