/*
 * Friend lists are not fetched from Game Center: the request completes with false in its
 * constructor and reports an empty user list.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users.Requests;

namespace Assets.Extensions.Argo.IOSNative.SocialProviders.Features.Users.Requests
{

	public class GCSocialGetFriendsRequest : SocialGetUsersRequest<GCSocialUsersProvider, GameCenterSocialPlatformProvider, IGameCenterSocialSettings>
	{
		public GCSocialGetFriendsRequest(GCSocialUsersProvider provider) : base(provider)
		{
			Complete(false);
		}

		/// <summary>
		/// A new empty list is returned on each read, so callers may change it without affecting
		/// later reads.
		/// </summary>
		public override List<ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users.SocialUser> Users {
			get {
				return new List<ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users.SocialUser> ();
			}
		}
	}
}
