/// <summary>
/// Repeat modes. Default is zero and is separate from None.
/// </summary>
public enum MP_MusicRepeatMode
{
	Default,
	None,
	One,
	All
}
