/// <summary>
/// Ways a progress bar shows progress: by Width or by Fill.
/// </summary>
public enum ProgressBarEffect
{
	Width,
	Fill
}
