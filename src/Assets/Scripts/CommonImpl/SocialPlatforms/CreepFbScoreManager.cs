/*
 * Loads Facebook friend scores in two stages: the first GetScores asks the Graph API for the
 * user's friends and fills `ids` with the current user's ID followed by each friend ID, then
 * getScores calls the Azure "FriendScores" API with those IDs and keeps the parsed result in
 * `cachedScores`. Later calls return that cache without any request. UpdateScore posts a new score
 * and patches the current user's cached entry. OnUserChanged and the ClearScoreCache event reset
 * both `ids` and the cache, so the next GetScores starts again from the friend list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ArgoFramework;
using Facebook.Unity;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.ScoreManagers;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users;
using Assets.Extensions.Argo.Facebook.SocialProviders;
using Assets.Extensions.Argo.Facebook.SocialProviders.Features.Leaderboards;
using Assets.Extensions.Argo.AzureService.AzureServices;
using Assets.Extensions.Argo.AzureService.AzureServices.Request;
using Assets.Extensions.Argo.AzureService.AzureServices.Results;

namespace Assets.Scripts.CommonImpl.SocialPlatforms
{
	public class CreepFbScoreManager : ILogContext, IScoreManager
	{
		#region const values
		/// <summary>
		/// Define the internal api name.
		/// </summary>
		private const string _API_NAME = "FriendScores";
		#endregion

		#region members
		/// <summary>
		/// The cached scores.
		/// </summary>
		private List<SocialScore> cachedScores = null;

		/// <summary>
		/// The ids member. We may cache this member to improve the performance if it may not be changed.
		/// </summary>
		private readonly List<string> ids = new List<string>();
		#endregion

		#region constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="CreepFbScoreManager"/> class.
		/// </summary>
		public CreepFbScoreManager()
        {
			// The static event holds a reference to this instance from here on, and any
			// RaiseClearScoreCache call clears this instance's state whatever platform or
			// leaderboard it names.
			CreepSocialManagerEventer.ClearScoreCache += OnScoreCacheClear;
        }
		#endregion

		#region IScoreManager implementation
		public void GetScores(string leaderboardID, 
			ScoreTypeFilter scoreType, 
			ScoreDateFilter scoreDate, 
			GetScoreEventHandler callback)
		{
			DebugController.Log<CreepFbScoreManager>("GetScores: start", null);

			// An empty list means the friend IDs are not loaded yet. leaderboardID, scoreType and
			// scoreDate are not used anywhere in this path.
			if (ids.Count == 0)
			{
				FBHelper.ApiRequest("me/friends?fields=id", Facebook.Unity.HttpMethod.GET, delegate (IGraphResult fbResult)
				{
					IDictionary<string, object> jsFriends;
					if (!FBHelper.ValidateResult(fbResult, out jsFriends))
					{
						callback(false, null);
					
						return;
					}

					// On this failure, as on a failed Graph result, `ids` stays empty, so the next
					// GetScores repeats the friend request.
					if (Singleton<CreepSocialManager>.Instance.GetCurrentUser(SocialPlatformType.Facebook) == null)
					{
						callback(false, null);

						return;
					}

					// The current user's ID goes first so their own score comes back with the
					// friends' scores. For example, user "A" with friends "B" and "C" gives ids A,
					// B, C, sent as "A,B,C".
					ids.Add(Singleton<CreepSocialManager>.Instance.GetCurrentUser(SocialPlatformType.Facebook).ID);

					var datas = (IList)jsFriends["data"];
                    foreach(Dictionary<string, object> ft in datas)
                    {
						ids.Add(ft["id"].ToString());
                    }

					getScores(callback);

				});
			}
			else
			{
				getScores(callback);
			}
		}
		void getScores(GetScoreEventHandler callback)
		{
			// The cache is returned whatever leaderboard or filters were asked for, and callers
			// get this same list instance.
			if (cachedScores != null)
			{
				callback(true, cachedScores);
				return;
			}

			var service = Singleton<AzureSerivceClient>.Instance;
			service.InvokeApi(new AzureApiRequest()
			{
				ApiName = _API_NAME,
				HttpMethod = Assets.Extensions.Argo.AzureService.AzureServices.HttpMethod.GET,
				Parameters = new Dictionary<string, string>()
				{
                        // Join ids by comma.
                        { "ids", string.Join(",", ids.ToArray()) }
				},
			}, delegate (AzureApiResult apiResult)
			{
				if (!string.IsNullOrEmpty(apiResult.Error))
				{
					DebugController.LogError<CreepFbScoreManager>(apiResult.Error, null);
					callback(false, null);

					return;
				}

				var jsScores = (IList)apiResult.Data;

				cachedScores = new List<SocialScore>();
				for (int i = 0; i < jsScores.Count; i++)
				{
					// Copying with a case-insensitive comparer lets the lookups below match the
					// keys however the server capitalizes them, such as "id" or "Score".
					var jsScore = new Dictionary<string, object>((Dictionary<string, object>)jsScores[i],
										StringComparer.OrdinalIgnoreCase);

					var userID = jsScore["Id"].ToString();
					var value = jsScore["score"].ToString();
					var date = jsScore["Date"].ToString();

					FBSocialScore score = new FBSocialScore(userID, value, date);

					//Add to lists.
					cachedScores.Add(score);

					// Index i points at the score just added, because the list started empty and
					// gains one entry per iteration.
					DebugController.Log<CreepFbScoreManager>("to Scores Added: " + cachedScores[i].ToString(), null);
				}

				callback(true, cachedScores);
			});
		}
		/// <summary>
		/// leaderboardID is not used. The server gets the user from the access token, and the score
		/// is sent as its decimal string.
		/// </summary>
		public void UpdateScore(string leaderboardID, 
			long value, 
			SetScoreEventHandler callback)
		{
			var service = Singleton<AzureSerivceClient>.Instance;
			service.InvokeApi(new AzureApiRequest()
			{
				ApiName = _API_NAME,
				HttpMethod = Assets.Extensions.Argo.AzureService.AzureServices.HttpMethod.POST,
				Parameters = new Dictionary<string, string>()
						{
							{ "accessToken", FBHelper.CurrentAccessToken.TokenString },
							{ "score", value + "" }
						}
			}, delegate (AzureApiResult result)
			{
				if (!string.IsNullOrEmpty(result.Error))
				{
					DebugController.LogError<CreepFbScoreManager>(result.Error, null);
					callback(false);
				}
				else
				{
					// Modify the cache score manually.
					if (cachedScores != null)
					{
						foreach (var score in cachedScores)
						{
							// Only cached entries for the token's user are changed. If that user
							// has no entry, nothing is added, so the cache can differ from the
							// server until it is cleared.
							if (score.UserID == FBHelper.CurrentAccessToken.UserId)
							{
								((FBSocialScore)score).ValueInternal = value;
							}
						}
					}

					callback(true);
				}
			});
		}

		public void OnUserChanged(SocialUser user)
		{
			// Clearing both makes the next GetScores fetch the friend list and the scores again.
			ids.Clear();
			cachedScores = null;
		}
		#endregion

		//Event handler for ScoreManager.
		void OnScoreCacheClear(SocialPlatformType platformType, LeaderboardType leaderboardType)
		{
			// The platform and leaderboard arguments are ignored, so any raise of the event resets
			// this manager.
			OnUserChanged(null);
		}
    }

    /// <summary>
	/// A class that provides the notification for clearing the score cache.
	/// </summary>
	public static class CreepSocialManagerEventer
    {
		/// <summary>
		/// The clear score cache member.
		/// </summary>
		public static event Action<SocialPlatformType, LeaderboardType> ClearScoreCache;

		/// <summary>
		/// Raises the clear score cache event.
		/// </summary>
		/// <param name="platformType">Platform type.</param>
		/// <param name="leaderboardType">Leaderboard type.</param>
		public static void RaiseClearScoreCache(SocialPlatformType platformType, LeaderboardType leaderboardType)
		{
			// An event with no subscribers is null, so invoking it without this check would throw
			// a NullReferenceException.
			if (ClearScoreCache != null)
			{
				ClearScoreCache(platformType, leaderboardType);
			}
		}
    }
}
