/// <summary>
/// Internal interface that gives an integer height and width.
/// </summary>
internal interface IMeasurable
{
	int GetHeight();

	int GetWidth();
}
