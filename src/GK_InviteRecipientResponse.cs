/// <summary>
/// Six replies an invite recipient can give, from Accepted to NoAnswer.
/// </summary>
public enum	GK_InviteRecipientResponse
{
	Accepted, 
	Declined, 
	Failed, 
	Incompatible, 
	UnableToConnect, 
	NoAnswer
}
