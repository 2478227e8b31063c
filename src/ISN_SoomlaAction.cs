/// <summary>
/// Social actions: update status or story, upload an image, get contacts or get the feed.
/// </summary>
public enum ISN_SoomlaAction
{
	UPDATE_STATUS,
	UPDATE_STORY,
	UPLOAD_IMAGE,
	GET_CONTACTS,
	GET_FEED
}
