/// <summary>
/// Shuffle modes. Default is zero and is separate from Off.
/// </summary>
public enum MP_MusicShuffleMode
{
	Default,
	Off,
	Songs,
	Albums
}
