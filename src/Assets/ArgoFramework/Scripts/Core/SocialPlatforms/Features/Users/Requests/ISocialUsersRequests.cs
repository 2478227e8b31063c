using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users.Requests
{
	/// <summary>
	/// These are marker interfaces with no members beyond IRequest.
	/// </summary>
	public interface ISocialAuthorizeRequest : IRequest
	{
	}

	public interface ISocialDeauthorizeRequest : IRequest
	{
	}

	public interface ISocialFriendRequestRequest : IRequest
	{
	}
}
