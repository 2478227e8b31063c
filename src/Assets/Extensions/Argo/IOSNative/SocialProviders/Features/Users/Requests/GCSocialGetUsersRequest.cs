/*
 * Resolves user IDs to social users, reusing the provider's shared cache, filling it from Game
 * Center player lookups, then completing with true.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users.Requests;

namespace Assets.Extensions.Argo.IOSNative.SocialProviders.Features.Users.Requests
{
	public class GCSocialGetUsersRequest :  SocialGetUsersRequest<GCSocialUsersProvider, GameCenterSocialPlatformProvider, IGameCenterSocialSettings>
	{

		private List<SocialUser> users;

		public GCSocialGetUsersRequest(string[] userIDs, GCSocialUsersProvider provider) : base(provider)
		{


			users = new List<SocialUser> ();
			foreach(string id in userIDs) {
				
				// A duplicate ID is cached on its first occurrence, so its later occurrence hits
				// the cache and is added again.
				if(provider.CashedUsers.ContainsKey(id)) {
					users.Add(provider.CashedUsers[id]);
					continue;
				}

				GK_Player p = GameCenterManager.GetPlayerById(id);
				// IDs with no Game Center player are skipped, so the result may be shorter than
				// userIDs and still succeed.
				if(p != null) {
					SocialUser cashedUser = new GCSocialUser(p);
					provider.CashedUsers.Add(id, cashedUser);
					users.Add(cashedUser);
				}
			}


			Complete(true);
		}


		public override List<SocialUser> Users {
			get {
				return users;
			}
		}
	}
}
