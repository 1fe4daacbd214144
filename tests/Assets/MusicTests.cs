using UnityEngine;
using Xunit;
using static Loop;

namespace Tests.Assets
{
	// Music and sound as the game's MusicManager and PoolSound run them.
	[Collection("Unity engine")]
	public class MusicTests
	{
		// The main-menu playlist: when a track that doesn't loop ends, the music manager plays the playlist's next one.
		[Fact]
		public void PlaylistMovesOnToItsNextTrackWhenOneEnds()
		{
			GameObject music = new GameObject("MusicManager");
			music.AddComponent<MusicManager>();
			AudioSource source = music.GetComponent<AudioSource>();
			Frames(2);
			AudioClip first = source.clip;
			float start = Time.realtimeSinceStartup;
			Assert.True(source.isPlaying && !source.loop && first.length > 0f);
			while (source.clip == first && Time.realtimeSinceStartup - start < first.length + 5f)
				Frames(1);
			Assert.NotSame(first, source.clip);
			Assert.InRange(Time.realtimeSinceStartup - start, first.length - 0.2f, first.length + 0.2f);
			Assert.True(source.isPlaying);
			Object.DestroyImmediate(music);
			Frames(1);
		}
	}
}
