using System;
using UnityEngine;
using Xunit;

namespace Tests.Assets
{
	// Ghost replays: a signed-in player's run recorded by ActorReplay, written through BZip2 as RaceManager
	// uploads it and read back as RaceManager loads the ghosts.
	[Collection("Unity engine")]
	public class ReplayTests : IDisposable
	{
		readonly GameObject main = new GameObject("Main");

		public ReplayTests()
		{
			main.AddComponent<Game>();
			BaseGame.MyUserId = "simple1";
			BaseGame.MyUserName = "Rider";
			BaseGame.MySecureProfileData = new SharedGameData.SecureProfileData { countryId = SharedGameData.Country.UnitedStates, isSkier = true };
		}

		public void Dispose()
		{
			UnityEngine.Object.DestroyImmediate(main);
		}

		static ActorReplay Recorder()
		{
			ActorReplay recorder = new GameObject("ghost").AddComponent<ActorReplay>();
			recorder.replayData = new ActorReplayData();
			return recorder;
		}

		[Fact]
		public void RecordedRunReadsBackIntact()
		{
			ActorReplay recorder = Recorder();
			for (int i = 0; i < 80; i++)
			{
				float t = i * 0.06f;
				recorder.RecordTransform(new Vector3(i * 0.3f, 40f - i * 0.11f, i * 0.7f), Quaternion.Euler(5f, i * 4f, -i), Mathf.Sin(t), i % 30 > 15, t);
			}
			recorder.RecordTransform(Vector3.zero, Quaternion.identity, 0f, false, 0.5f); // out of order: ignored
			recorder.RecordState(Skater.Loco.Coasting, 0.1f);
			recorder.RecordState(Skater.Loco.CarvingLeft, 1.5f);
			recorder.RecordTrick(Skater.TrickType.Air, 2.0f);
			recorder.RecordTrickEntry(12, 2.1f, 1, 540);

			ActorReplayData recorded = recorder.replayData;
			ActorReplayData read = ActorReplay.LoadReplayData(recorder.ConvertReplayData());

			Assert.False(read.badData);
			Assert.Equal(("Rider", "simple1", SharedGameData.Country.UnitedStates, true), (read.name, read.userId, read.countryId, read.isSkier));
			Assert.Equal(80, read.transforms.Count);
			for (int i = 0; i < read.transforms.Count; i++)
			{
				ReplayTransformData a = recorded.transforms[i], b = read.transforms[i];
				Assert.True(Vector3.Distance(a.position, b.position) < 0.03f, "position " + i);
				Assert.True(Quaternion.Angle(a.rotation, b.rotation) < 2f, "rotation " + i);
				Assert.Equal(a.fakey, b.fakey);
				Assert.Equal(a.timestamp, b.timestamp, 2);
				Assert.Equal(a.turnCommit, b.turnCommit, 1);
			}
			Assert.Equal(new[] { Skater.Loco.Coasting, Skater.Loco.CarvingLeft }, read.states.ConvertAll(s => s.locoState));
			Assert.Equal(1.5f, read.states[1].timestamp);
			Assert.Equal(Skater.TrickType.Air, Assert.Single(read.tricks).trickType);
			ReplayTrickEntryData entry = Assert.Single(read.trickEntries);
			Assert.Equal((12, 2.1f, 540, 1), (entry.trickID, entry.timestamp, entry.rotation, (int)entry.success));

			// played back, the ghost stands between the samples around the time asked for
			ActorReplay player = Recorder();
			player.replayData = read;
			Vector3 between = player.GetPositionFromTime(0.09f);
			Assert.InRange(between.x, read.transforms[1].position.x, read.transforms[2].position.x);
		}

		[Fact]
		public void BadReplaysAreMarked()
		{
			Assert.True(ActorReplay.LoadReplayData(BitConverter.GetBytes(12)).badData); // from a later version
			Assert.True(ActorReplay.LoadReplayData(BitConverter.GetBytes(9)).badData); // a dropped compressed version

			ActorReplay recorder = Recorder();
			recorder.RecordTransform(Vector3.one, Quaternion.identity, 0f, false, 0f);
			byte[] bytes = recorder.ConvertReplayData();
			Assert.True(ActorReplay.LoadReplayData(bytes[..(bytes.Length / 2)]).badData); // cut short
		}
	}
}
