/// <summary>
/// Music playback states. Stopped is zero, so it is the default value.
/// </summary>
public enum MP_MusicPlaybackState
{
	Stopped,
	Playing,
	Paused,
	MPMInterrupted,
	SeekingForward,
	SeekingBackward
}
