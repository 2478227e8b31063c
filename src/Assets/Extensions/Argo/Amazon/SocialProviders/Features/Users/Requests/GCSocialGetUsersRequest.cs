/*
 * Resolves user IDs to users, first from the provider's cache and then, for IDs not cached, from
 * the signed-in player's GameCircle friends list. Every friend fetched is added to the cache, so
 * later lookups for those IDs are answered without another fetch.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users.Requests;

namespace Assets.Extensions.Argo.Amazon.SocialProviders.Features.Users.Requests
{
    public class GCSocialGetUsersRequest :
        SocialGetUsersRequest<GCSocialUsersProvider, GameCircleSocialPlatformProvider, IGameCircleSocialSettings>
    {
        /// <summary>
        /// Null after an unauthorized failure, since it is created only past the check.
        /// </summary>
        private List<SocialUser> users;
        private bool isSubscrebed;

        public GCSocialGetUsersRequest(string[] userIDs, GCSocialUsersProvider provider) : base(provider)
        {
            if (!IsAuthorized)
            {
                Complete(false);
                return;
            }

            users = new List<SocialUser>();
            List<string> needLoad = new List<string>();
            foreach (string id in userIDs)
            {
                if (provider.CashedUsers.ContainsKey(id))
                    users.Add(provider.CashedUsers[id]);
                else
                    needLoad.Add(id);
            }

            if (needLoad.Count == 0)
            {
                Complete(true);
                return;
            }

            // Only friends can be resolved this way: an ID that is neither cached nor in the
            // friends list is left out, and the request still succeeds with fewer users than were
            // asked for.
            GameCircleSocial.Instance.RequestFriends(delegate(bool success)
            {
                if (!success)
                {
                    Complete(true);
                    return;
                }

                foreach (AGSSocialUser aguser in AGSSocialLocalUser.friendList)
                {
                    SocialUser user = new GCSocialUser(aguser.player);
                    // Every friend is cached, not only the ones asked for, so a later lookup for
                    // any of them is served from the cache.
                    provider.CashedUsers[user.ID] = user;
                    if (needLoad.Contains(user.ID))
                    {
                        users.Add(user);
                        needLoad.Remove(user.ID);
                    }
                }

                Complete(true);
            });
        }

        public override List<SocialUser> Users
        {
            get { return users; }
        }
    }
}
