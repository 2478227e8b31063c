/// <summary>
/// Two photo sizes: small and normal.
/// </summary>
public enum	GK_PhotoSize
{
	GKPhotoSizeSmall, 
	GKPhotoSizeNormal
}
