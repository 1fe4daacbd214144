using System;
using UnityEngine;
using Xunit;
using static Loop;

namespace Tests.Assets
{
	[Collection("Unity engine")]
	public class LevelTests
	{
		static void Catalog(ManagedEntry entry)
		{
			JsonManager.CatalogEntry(entry.GetType(), entry);
		}

		[Fact]
		public void TheMountainOfTheDayComesFromTheLiveRotationAndItsLevelLoadsInPlaceOfYesterdays()
		{
			foreach (string level in new[] { "TestSlopeA", "TestSlopeB" })
			{
				string name = level;
				PlayerLoop.RegisterScene(name, () => new GameObject("Run").transform.parent = new GameObject(name).transform);
			}
			Catalog(new MountainEntry { id = 9501, rawLevelName = "TestSlopeA" });
			Catalog(new MountainEntry { id = 9502, rawLevelName = "TestSlopeB" });
			Catalog(new MountainRotationEntry { id = 9601, startDate = "2031-05-01", mountains = new ManagedEntryRef[] { 9501, 9502 }, live = true });
			Catalog(new MountainRotationEntry { id = 9602, startDate = "2031-05-10", mountains = new ManagedEntryRef[] { 9502 }, live = false });

			Assert.Equal(9501, LevelManager.GetMountainForTime(new DateTime(2031, 5, 1, 9, 0, 0)).id);
			Assert.Equal(9502, LevelManager.GetMountainForTime(new DateTime(2031, 5, 2, 23, 0, 0)).id);
			Assert.Equal(9501, LevelManager.GetMountainForTime(new DateTime(2031, 5, 11)).id);	// wraps; the later rotation is not live

			GameObject holder = new GameObject("LevelManager");
			LevelManager manager = holder.AddComponent<LevelManager>();
			int updates = 0;
			Action updated = () => updates++;
			LevelManager.MountainUpdated += updated;
			try
			{
				// mountains change at 8am UTC
				SyncTime.UtcNow = new DateTime(2031, 5, 2, 7, 0, 0, DateTimeKind.Utc);
				LevelManager.AllowSwitching();
				Frames(3);
				Assert.True(LevelManager.MountainLoaded);
				Assert.Equal(9501, LevelManager.Mountain.id);
				Assert.Equal(new DateTime(2031, 5, 1), LevelManager.CurrentMountainDate);
				Assert.Same(GameObject.Find("TestSlopeA"), manager.currentLevelObjectParent);

				SyncTime.UtcNow = new DateTime(2031, 5, 2, 9, 0, 0, DateTimeKind.Utc);
				Frames(3);
				Assert.Equal(9502, LevelManager.Mountain.id);
				Assert.Same(GameObject.Find("TestSlopeB"), manager.currentLevelObjectParent);
				Assert.Null(GameObject.Find("TestSlopeA"));
				Assert.Equal(2, updates);

				manager.UnloadCurrentMountain();
				Assert.False(LevelManager.MountainLoaded);
				Assert.Null(manager.currentLevelObjectParent);
			}
			finally
			{
				LevelManager.MountainUpdated -= updated;
				UnityEngine.Object.Destroy(holder);
				SyncTime.UtcNow = DateTime.UtcNow;
				Frames(1);
			}
		}
	}
}
