/*
 * Tracks GameCircle sign-in and a cache of known players, and hands out request objects for the
 * user features. The constructor attaches handlers to the local-player and service-not-ready
 * client events; AuthorizeInternal starts authentication, and the callbacks set or clear the
 * platform's current user, update the cache and raise OnAuthFinished, which authorize requests
 * wait on. Users lookups add fetched friends to the same cache.
 */
using System;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users.Requests;
using Assets.Extensions.Argo.Amazon.SocialProviders.Features.Users.Requests;

namespace Assets.Extensions.Argo.Amazon.SocialProviders.Features.Users
{
    public class GCSocialUsersProvider : SocialUsersProvider<GameCircleSocialPlatformProvider, IGameCircleSocialSettings>
    {
        /// <summary>
        /// True from AuthorizeInternal until onAuthenticated runs; onAuthenticated reads and clears
        /// it to tell the reply to a pending attempt from any later call.
        /// </summary>
        private bool authByRequest = false;
        /// <summary>
        /// Players keyed by player ID, holding the local player after sign-in and friends added by
        /// users lookups; cleared when authentication or the local-player lookup fails.
        /// </summary>
        private Dictionary<string, SocialUser> cashedUsers = new Dictionary<string, SocialUser>();

        public GCSocialUsersProvider(GameCircleSocialPlatformProvider platformProvider) : base(platformProvider)
        {
            AGSPlayerClient.RequestLocalPlayerCompleted += onRequestLocalPlayerCompleted;
            AGSClient.ServiceNotReadyEvent += onServiceNotReady;
        }

        /// <summary>
        /// Raised after each sign-in outcome: a local-player reply, service-not-ready, a final
        /// authentication failure, or the end of the local-player lookup.
        /// </summary>
        private Action onAuthFinished;

        public event Action OnAuthFinished
        {
            add { onAuthFinished += value; }
            remove { onAuthFinished -= value; }
        }

        public Dictionary<string, SocialUser> CashedUsers
        {
            get { return cashedUsers; }
            set { cashedUsers = value; }
        }

        /// <summary>
        /// Each call makes a new request; requests waiting at the same time share a single sign-in
        /// attempt.
        /// </summary>
        public override ISocialAuthorizeRequest Authorize(bool onStart)
        {
            return new GCSocialAuthorizeRequest(this);
        }

        public override ISocialDeauthorizeRequest Deauthorize()
        {
            return new SimpleSocialDeauthorizeRequest<GCSocialUsersProvider, GameCircleSocialPlatformProvider,
                IGameCircleSocialSettings>(this);
        }

        public override ISocialGetUsersRequest GetUsers(string[] userIDs)
        {
            return new GCSocialGetUsersRequest(userIDs, this);
        }

        public override ISocialGetUsersRequest GetFriends()
        {
            return new GCSocialGetFriendsRequest(this);
        }

        public override ISocialFriendRequestRequest FriendRequest(string userID)
        {
            return new GCSocialFriendRequestRequest(userID, this);
        }

        private void onRequestLocalPlayerCompleted(AGSRequestPlayerResponse obj)
        {
            if (!obj.IsError())
            {
                // On error the current user is left as it was, but OnAuthFinished is still raised
                // so waiting requests can finish.
                PlatformProvider.CurrentUser = new GCSocialUser(obj.player);
            }
            if (onAuthFinished != null)
                onAuthFinished();
        }

        private void onServiceNotReady(string error)
        {
            // The service being unavailable clears the current user; the cache is left as it is.
            PlatformProvider.CurrentUser = null;
            if (onAuthFinished != null)
                onAuthFinished();
        }


        private void onAuthenticated(bool success)
        {
            // Captured before clearing so the reply to this attempt can be told from a later one.
            bool isOldAuthenticate = authByRequest;
            authByRequest = false;

            if (!success)
            {
                PlatformProvider.CurrentUser = null;

                cashedUsers.Clear();
                // A failure with no attempt pending starts one retry through AuthorizeInternal,
                // which sets the flag again; if that retry also fails, the flag is seen as set and
                // OnAuthFinished is raised instead of retrying again.
                if (!isOldAuthenticate)
                {
                    AuthorizeInternal();
                }
                else
                {
                    if (onAuthFinished != null)
                        onAuthFinished();
                }
            }
            else if (isOldAuthenticate)
                GameCircleSocial.Instance.RequestLocalPlayer(onRequestLocalPlayer);
        }

        private void onRequestLocalPlayer(bool success)
        {
            if (success)
            {
                PlatformProvider.CurrentUser = new GCSocialUser(AGSSocialLocalUser.currentPlayer);
                // The indexer replaces an entry cached by an earlier sign-in as the same player.
                cashedUsers[PlatformProvider.CurrentUser.ID] = PlatformProvider.CurrentUser;
            }
            else
            {
                cashedUsers.Clear();
            }
            if (onAuthFinished != null)
                onAuthFinished();
        }

        public void AuthorizeInternal()
        {
            authByRequest = true;
            GameCircleSocial.Instance.Authenticate(GameCircleSocial.Instance.localUser, onAuthenticated);
        }

        public SocialUser GetPlayerById(string id)
        {
            // Returns null for an unknown ID instead of throwing.
            return cashedUsers.ContainsKey(id) ? cashedUsers[id] : null;
        }
    }
}
