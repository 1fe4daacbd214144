/// <summary>
/// Phases of music playback: idle, fading in, playing, and fading out.
/// </summary>
public enum MusicManagerState
{
	Idling,
	FadingIn,
	Playing,
	FadingOut
}
