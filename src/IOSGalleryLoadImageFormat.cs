/// <summary>
/// Image formats for loading from the gallery: PNG or JPEG.
/// </summary>
public enum IOSGalleryLoadImageFormat
{
	PNG,
	JPEG
}
