/// <summary>
/// Sources for picking an image: library, album or camera.
/// </summary>
public enum ISN_ImageSource
{
	Library,
	Album,
	Camera
}
