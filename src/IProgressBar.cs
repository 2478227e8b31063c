/// <summary>
/// Progress bar that takes a float value.
/// </summary>
public interface IProgressBar
{
	void SetValue(float value);
}
