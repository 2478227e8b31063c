/*
 * Marker interfaces for the post, rate, share-link and invite requests; none of them declares any
 * members.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts.Requests
{
	public interface ISocialPostRequest : IRequest
	{
	}

	public interface ISocialRateRequest : IRequest
	{
	}

	public interface ISocialShareLinkRequest : IRequest
	{
	}

	public interface ISocialInviteRequest : IRequest
	{
	}
}
