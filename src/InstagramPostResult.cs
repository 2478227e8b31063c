/// <summary>
/// Results of an Instagram post. RESULT_OK is zero, so it is the default value.
/// </summary>
public enum InstagramPostResult
{
	RESULT_OK,
	NO_APPLICATION_INSTALLED,
	USER_CANCELLED,
	SYSTEM_VERSION_ERROR,
	INTERNAL_EXCEPTION
}
