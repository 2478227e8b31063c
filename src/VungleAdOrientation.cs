/// <summary>
/// Ad orientation: auto-rotate or match the video.
/// </summary>
public enum VungleAdOrientation
{
	AutoRotate,
	MatchVideo
}
