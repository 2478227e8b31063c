/*
 * Sends social-platform operations (sign-in, users, friends, posts, achievements, leaderboards,
 * scores) to one provider per platform type and reports results through callbacks. Init builds the
 * provider table from the configured plugins, subscribes to each provider's user-change event and
 * picks the main platform. Each operation wraps its platform types in a SocialManagerContext and
 * passes it to the base DoOne, DoParallel or DoInSeries helpers, together with a lambda that
 * starts the provider request and a converter that turns the finished request into a response.
 * GetProvider is how those helpers turn a context back into a provider, so Init must run before
 * any operation can reach a provider.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.PlatformConfigurations;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements.Requests;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards.Requests;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts.Requests;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users.Requests;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Responses;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms
{
	/// <summary>
	/// The self-referencing constraint lets the generic base class be typed with the concrete
	/// subclass.
	/// </summary>
	public abstract class SocialManager <T> : RequestManager <SocialManagerContext, ISocialPlatformProvider, T>, ISocialManager
		where T : SocialManager <T>
	{
		/// <summary>
		/// Holds one provider per platform type; a second provider with the same type replaces the
		/// first.
		/// </summary>
		private readonly Dictionary <SocialPlatformType, ISocialPlatformProvider> providers = new Dictionary <SocialPlatformType, ISocialPlatformProvider> ();

		/// <summary>
		/// Raised with the platform type whenever any registered provider reports that its current
		/// user changed.
		/// </summary>
		public event SocialCurrentUserChangedEventHandler CurrentUserChanged;

		/// <summary>
		/// Set during Init to the type of the first registered provider; it stays Undefined when no
		/// plugin yields a provider.
		/// </summary>
		public SocialPlatformType MainPlatformType { get; private set; }

		#region Init

		/// <summary>
		/// Walks the configured plugins in array order, so the order of Configuration.Plugins
		/// decides which platform becomes main.
		/// </summary>
		protected override void Init (GameObject root)
		{
			var platformConfiguration = PlatformSettings.Instance.Configuration;
			var plugins = platformConfiguration.Plugins;
			for (var i = 0; i < plugins.Length; i++) {
				// Plugins that do not implement ISocialPlugin are skipped.
				var socialPlugin = plugins [i] as ISocialPlugin;
				if (socialPlugin == null) {
					continue;
				}
				// A plugin may return null to supply no provider, and that case is skipped without
				// registering anything.
				var platformProvider = socialPlugin.CreateSocialPlatformProvider (this);
				if (platformProvider == null) {
					continue;
				}
				this.addProvider (platformProvider);
				// Only the first registered provider sets the main type. For example, plugins [X,
				// Y] with providers for platforms p and q give MainPlatformType p.
				if (this.MainPlatformType == SocialPlatformType.Undefined) {
					this.MainPlatformType = platformProvider.PlatformType;
				}
			}
			// Only a warning is logged, and Init still completes, so the manager can exist with no
			// providers at all.
			if (this.MainPlatformType == SocialPlatformType.Undefined) {
				DebugController.LogWarning (string.Format ("HAVE NOT MAIN PROVIDER FOR {0} CONFIGURATION!!!", platformConfiguration.GetType ()));
			}
		}

		/// <summary>
		/// Returns null for a platform type with no registered provider, and the base request
		/// helpers receive that null.
		/// </summary>
		protected override ISocialPlatformProvider GetProvider (SocialManagerContext context)
		{
			var providerType = context.PlatformType;
			return this.providers.ContainsKey (providerType) ? this.providers [providerType] : null;
		}

		#endregion

		/// <summary>
		/// The order follows the dictionary's key enumeration, which Dictionary does not promise to
		/// match registration order. It returns an empty array when no provider was added.
		/// </summary>
		public SocialPlatformType[] GetAvailablePlatforms ()
		{
			var availablePlatformTypes = new SocialPlatformType[this.providers.Count];
			var i = 0;
			foreach (var providerType in this.providers.Keys) {
				availablePlatformTypes [i] = providerType;
				++i;
			}
			return availablePlatformTypes;
		}

		private void addProvider (ISocialPlatformProvider platformProvider)
		{
			// Uses the indexer instead of Add, so a duplicate platform type overwrites the entry
			// instead of throwing.
			this.providers [platformProvider.PlatformType] = platformProvider;
			// Lets every provider's user changes reach CurrentUserChanged subscribers through one
			// manager-level event.
			platformProvider.CurrentUserChanged += this.onCurrentUserChanged;
			DebugController.Log ("!!!!!!!!!!!!!!!AddDataProvider " + platformProvider.GetType ().Name + " [ " + platformProvider.PlatformType + "] !!!!!!!!!!!!");
		}

		private void onCurrentUserChanged (SocialPlatformType platformType)
		{
			// The null check avoids invoking the event when nobody is subscribed.
			if (this.CurrentUserChanged != null) {
				this.CurrentUserChanged (platformType);
			}
		}

		#region Settings

		protected ISocialSettings GetSettings (SocialPlatformType platformType)
		{
			return this.providers.ContainsKey (platformType) ? this.providers [platformType].Settings : null;
		}

		#endregion

		#region Authorize

		/// <summary>
		/// Runs in series across the given platforms. On success, the returned user is read from
		/// the provider's CurrentUser after its request finishes. On failure, the response carries
		/// a null user. onStart is passed to each provider unchanged.
		/// </summary>
		protected IEnumerator Authorize (Action <SocialResponseWithItem <SocialUser>[]> callback, bool onStart, params SocialPlatformType [] platformTypes)
		{
			return this.DoInSeries (SocialManagerContext.Create (platformTypes), callback, provider => provider.SocialUsersProvider.Authorize (onStart),
				(request, context) => !IsRequestSuccess (request) ?
					new SocialResponseWithItem <SocialUser> (false, context.PlatformType, null) :
					new SocialResponseWithItem <SocialUser> (true, context.PlatformType, this.GetCurrentUser (context.PlatformType))
			);
		}

		#endregion

		#region Deauthorize

		/// <summary>
		/// Signs out of each listed platform in series, and each response carries only the success
		/// flag and platform type.
		/// </summary>
		protected IEnumerator Deauthorize (Action <SocialResponse[]> callback, params SocialPlatformType [] platformTypes)
		{
			return this.DoInSeries (SocialManagerContext.Create (platformTypes), callback,
				provider => provider.SocialUsersProvider.Deauthorize (), simpleResponse);
		}

		#endregion

		#region Current user

		/// <summary>
		/// The result lines up by index with the input. For example, (p, unregistered) gives [user
		/// of p, null], and an empty input gives an empty array.
		/// </summary>
		public SocialUser[] GetCurrentUsers (params SocialPlatformType[] platformTypes)
		{
			var currentUsers = new SocialUser[platformTypes.Length];
			for (var i = 0; i < platformTypes.Length; ++i) {
				currentUsers [i] = this.GetCurrentUser (platformTypes [i]);
			}
			return currentUsers;
		}

		/// <summary>
		/// Returns null for unregistered platforms, and otherwise whatever the provider currently
		/// holds, which may also be null before sign-in.
		/// </summary>
		public SocialUser GetCurrentUser (SocialPlatformType platformType)
		{
			return !this.providers.ContainsKey (platformType) ? null : this.providers [platformType].CurrentUser;
		}

		#endregion

		#region Get users

		protected IEnumerator GetUsers (string[] userIDs, Action <SocialResponseWithItems <SocialUser>[]> callback, params SocialPlatformType [] platformTypes)
		{
			return this.getUsers (callback, platformTypes, provider => provider.SocialUsersProvider.GetUsers (userIDs));
		}

		/// <summary>
		/// Shared by GetUsers and GetFriends, which differ only in the request they create. It
		/// queries all platforms in parallel and returns request.Users on success or null on
		/// failure.
		/// </summary>
		private IEnumerator getUsers (Action <SocialResponseWithItems <SocialUser> []> callback, SocialPlatformType [] platformTypes, GenerateRequest <ISocialGetUsersRequest> generateRequest)
		{
			return this.DoParallel (SocialManagerContext.Create (platformTypes), callback,
				generateRequest,
				(request, context) => !IsRequestSuccess (request) ?
					new SocialResponseWithItems <SocialUser> (false, context.PlatformType, null) :
					new SocialResponseWithItems <SocialUser> (true, context.PlatformType, request.Users)
			);
		}

		#endregion

		#region Friends

		protected IEnumerator GetFriends (Action <SocialResponseWithItems <SocialUser>[]> callback, params SocialPlatformType [] platformTypes)
		{
			return this.getUsers (callback, platformTypes, provider => provider.SocialUsersProvider.GetFriends ());
		}

		/// <summary>
		/// Sends a friend request for the same user ID to every listed platform in parallel.
		/// </summary>
		protected IEnumerator FriendRequest (string userID, Action <SocialResponse[]> callback, params SocialPlatformType [] platformTypes)
		{
			return this.DoParallel (SocialManagerContext.Create (platformTypes), callback,
				provider => provider.SocialUsersProvider.FriendRequest (userID),
				simpleResponse
			);
		}

		#endregion

		#region Post

		#region Invite

		/// <summary>
		/// Single-platform operations use DoOne, so the callback gets one response instead of an
		/// array.
		/// </summary>
		protected IEnumerator Invite (Action <SocialResponse> callback, SocialPlatformType platformType)
		{
			return this.DoOne (SocialManagerContext.Create (platformType), callback, provider => provider.SocialPostProvider.Invite (), simpleResponse);
		}

		#endregion

		#region Post

		protected IEnumerator Post (string text, Texture2D texture, Action <SocialResponse> callback, SocialPlatformType platformType)
		{
			return this.DoOne (SocialManagerContext.Create (platformType), callback, provider => provider.SocialPostProvider.Post (text, texture), simpleResponse);
		}

		#endregion

		#region Share link

		protected IEnumerator ShareLink (string contentUrl, string contentTitle, string contentDescription, string photoUrl, Action <SocialResponse> callback, SocialPlatformType platformType)
		{
			return this.DoOne (SocialManagerContext.Create (platformType), callback,
				provider => provider.SocialPostProvider.ShareLink (contentUrl, contentTitle, contentDescription, photoUrl), simpleResponse
			);
		}

		#endregion

		#region App request

		/// <summary>
		/// On success the response carries the request IDs from the provider's request, and on
		/// failure it carries null.
		/// </summary>
		protected IEnumerator SendAppRequest (AppRequestParameters appRequestParameters, Action <SocialResponseWithItems <string>> callback, SocialPlatformType platformType)
		{
			return this.DoOne (SocialManagerContext.Create (platformType), callback, provider => provider.SocialPostProvider.AppRequest (appRequestParameters),
				(request, context) => !IsRequestSuccess (request) ?
					new SocialResponseWithItems <string> (false, context.PlatformType, null) :
					new SocialResponseWithItems <string> (true, context.PlatformType, request.RequestIDs)
			);
		}

		#endregion

		#region Rate

		protected IEnumerator Rate (Action <SocialResponse> callback, SocialPlatformType platformType)
		{
			return this.DoOne (SocialManagerContext.Create (platformType), callback, provider => provider.SocialPostProvider.Rate (), simpleResponse);
		}

		#endregion

		#endregion

		#region Achievements

		protected IEnumerator GetAchievements (Action <SocialResponseWithItems <SocialAchievement>[]> callback, params SocialPlatformType[] platformTypes)
		{
			return this.DoParallel (SocialManagerContext.Create (platformTypes), callback,
				provider => provider.SocialAchievementProvider.GetAchievements (),
				(request, context) => !IsRequestSuccess (request) ?
					new SocialResponseWithItems <SocialAchievement> (false, context.PlatformType, null) :
					new SocialResponseWithItems <SocialAchievement> (true, context.PlatformType, request.SocialAchievements)
			);
		}

		/// <summary>
		/// The platform comes from the achievement itself rather than from a parameter, so an
		/// achievement is always updated on the platform it belongs to.
		/// </summary>
		protected IEnumerator UpdateAchievement (SocialAchievement achievement, float progress, Action <SocialResponse> callback)
		{
			return this.DoOne (SocialManagerContext.Create (achievement.PlatformType), callback,
				provider => provider.SocialAchievementProvider.Update (achievement, progress), simpleResponse);
		}

		protected IEnumerator ShowAchievements (Action <SocialResponse> callback, SocialPlatformType platformType)
		{
			return this.DoOne (SocialManagerContext.Create (platformType), callback, provider => provider.SocialAchievementProvider.ShowAchievements (), simpleResponse);
		}

		#endregion

		#region Leaderboards

		protected IEnumerator GetLeaderboards (Action <SocialResponseWithItems <SocialLeaderboard>[]> callback, params SocialPlatformType [] platformTypes)
		{
			return this.DoParallel (SocialManagerContext.Create (platformTypes), callback,
				provider => provider.SocialLeaderboardProvider.GetLeaderboards (),
				(request, context) => !IsRequestSuccess (request) ?
					new SocialResponseWithItems <SocialLeaderboard> (false, context.PlatformType, null) :
					new SocialResponseWithItems <SocialLeaderboard> (true, context.PlatformType, request.SocialLeaderboards)
			);
		}

		protected IEnumerator ShowLeaderboards (Action <SocialResponse> callback, SocialPlatformType platformType)
		{
			return this.DoOne (SocialManagerContext.Create (platformType), callback, provider => provider.SocialLeaderboardProvider.ShowLeaderboards (), simpleResponse);
		}

		#region Scores

		/// <summary>
		/// Fetches scores for specific user IDs on the leaderboard's own platform.
		/// </summary>
		protected IEnumerator GetScores (SocialLeaderboard leaderboard,
			Action <SocialResponseWithItems <SocialScore>> callback, params string[] userIDs)
		{
			return this.getScores (callback, leaderboard, provider => provider.SocialLeaderboardProvider.GetScores (leaderboard, userIDs));
		}

		/// <summary>
		/// Fetches a range of scores given by from and count, with the values passed to the
		/// provider unchanged.
		/// </summary>
		protected IEnumerator GetScores (SocialLeaderboard leaderboard, int from, int count,
			Action <SocialResponseWithItems <SocialScore>> callback)
		{
			return this.getScores (callback, leaderboard, provider => provider.SocialLeaderboardProvider.GetScores (leaderboard, from, count));
		}

		/// <summary>
		/// Both GetScores overloads meet here. The leaderboard's PlatformType picks the provider,
		/// and Scores is returned on success or null on failure.
		/// </summary>
		private IEnumerator getScores (Action <SocialResponseWithItems <SocialScore>> callback,
			SocialLeaderboard leaderboard, GenerateRequest <ISocialGetScoresRequest> generateRequest)
		{
			return this.DoOne (SocialManagerContext.Create (leaderboard.PlatformType), callback, generateRequest,
				(request, context) => !IsRequestSuccess (request) ?
					new SocialResponseWithItems <SocialScore> (false, context.PlatformType, null) :
					new SocialResponseWithItems <SocialScore> (true, context.PlatformType, request.Scores)
			);
		}

		/// <summary>
		/// Unlike the score queries, this takes a leaderboard ID string and an explicit platform
		/// instead of a SocialLeaderboard object.
		/// </summary>
		protected IEnumerator UpdateScore (String leaderboardID, long score, Action <SocialResponse> callback, SocialPlatformType platformType)
		{
			return this.DoOne (SocialManagerContext.Create (platformType), callback, provider => provider.SocialLeaderboardProvider.UpdateScore (leaderboardID, score), simpleResponse);
		}

		#endregion

		#endregion

		/// <summary>
		/// Shared converter for operations that return no data, keeping only the success result and
		/// the platform type.
		/// </summary>
		private static SocialResponse simpleResponse (IRequest request, SocialManagerContext context)
		{
			return new SocialResponse (IsRequestSuccess (request), context.PlatformType);
		}

		/// <summary>
		/// The explicit interface member lets code that holds only ISocialManager run the
		/// IEnumerator values returned above through the base class's StartCoroutine.
		/// </summary>
		Coroutine ISocialManager.StartCoroutine (IEnumerator enumerator)
		{
			return base.StartCoroutine (enumerator);
		}
	}
}
