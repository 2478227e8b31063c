/*
 * Runs Game Center sign-in and serves user requests for the platform. Autorize starts a coroutine
 * that initializes Game Center and, unless the timeout is negative, reports a failed result once
 * the timeout has passed. Both the real auth event and that timeout go through onAuthFinished. It
 * stops the coroutine, sets the current user and raises OnAuthFinished.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users.Requests;
using Assets.Extensions.Argo.IOSNative.SocialProviders.Features.Users.Requests;
using UnityEngine;

namespace Assets.Extensions.Argo.IOSNative.SocialProviders.Features.Users
{
	public class GCSocialUsersProvider : SocialUsersProvider<GameCenterSocialPlatformProvider, IGameCenterSocialSettings>
	{
		private Dictionary<string, SocialUser> cashedUsers;

		/// <summary>
		/// The running sign-in coroutine, or null; while it is set Autorize does nothing, so only
		/// one attempt runs at a time.
		/// </summary>
		private IEnumerator auth;
		public event Action OnAuthFinished;

		public GCSocialUsersProvider(GameCenterSocialPlatformProvider platformProvider) : base(platformProvider) {
			GameCenterManager.OnAuthFinished += onAuthFinished;
		}

		public Dictionary<string, SocialUser> CashedUsers {
			get { return cashedUsers; }
			set { cashedUsers = value; }
		}

		public override ISocialAuthorizeRequest Authorize(bool onStart) {
			return new GCSocialAuthorizeRequest( this);
		}

		public override ISocialDeauthorizeRequest Deauthorize() {
			return new SimpleSocialDeauthorizeRequest<GCSocialUsersProvider, GameCenterSocialPlatformProvider, IGameCenterSocialSettings>( this);
		}

		public override ISocialGetUsersRequest GetUsers(string[] userIDs) {
			return new GCSocialGetUsersRequest( userIDs, this);
		}

		public override ISocialGetUsersRequest GetFriends() {
			return new GCSocialGetFriendsRequest( this);
		}

		public override ISocialFriendRequestRequest FriendRequest(string userID) {
			return new GCSocialFriendRequestRequest(userID, this);
		}

		private void onAuthFinished(ISN_Result isnResult) {
			// Stopping the coroutine here keeps its timeout from reporting a failure after a real
			// result.
			if (auth != null) {
				Singleton<SyncCode>.Instance.StopCoroutine(auth);
				auth = null;
			}

			// The current user is rebuilt on every result and cleared when the player is not
			// authenticated.
			PlatformProvider.CurrentUser = GameCenterManager.IsPlayerAuthenticated ? new GCSocialUser( GameCenterManager.Player) : null;

			OnAuthFinished?.Invoke();
		}

		public SocialUser GetPlayerById(string id) {
			return !cashedUsers.ContainsKey(id) ? null : cashedUsers[id];
		}

		public void Autorize() {
			if (auth == null) {
				Singleton<SyncCode>.Instance.StartCoroutine(auth = autorize( PlatformProvider.Settings.AuthorizeTimeout));
			}
		}

		private IEnumerator autorize(float time) {
			GameCenterManager.Init();

			// A negative timeout ends the coroutine at once, so only the Game Center event
			// finishes sign-in, and auth stays set until that event arrives.
			if (time < 0) {
				//Disable timeout
				yield break;
			}

			yield return new WaitForSeconds(time);
			onAuthFinished(new ISN_Result(false));
		}
	}
}
