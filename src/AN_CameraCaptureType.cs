/// <summary>
/// Chooses between a thumbnail capture and a full-size photo capture.
/// </summary>
public enum AN_CameraCaptureType
{

	Thumbnail,
	FullSizePhoto

}
