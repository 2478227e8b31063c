/*
 * Produces framework scores from a Game Center leaderboard in two ways. The user-id constructor
 * searches the leaderboard's cached all-time global scores for each id and completes at once. The
 * range constructor asks Game Center to load a rank window. On the load event it filters the
 * cached collection to that window and sorts it by rank.
 */
using System.Collections.Generic;
using Assets.Extensions.Argo.IOSNative.SocialProviders.Features.Leaderboards;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards.Requests;

namespace Assets.Extensions.Argo.IOSNative.SocialProviders.Features.Leaderboards.Requests
{
	public class GCSocialGetScoresRequest : SocialGetScoresRequest<GCSocialLeaderboardProvider, GameCenterSocialPlatformProvider, IGameCenterSocialSettings>
	{
		private List<SocialScore> scores;
		private readonly int from;
		/// <summary>
		/// Last rank wanted, inclusive, computed as from + count - 1, so from 11 and count 5 gives
		/// ranks 11 to 15.
		/// </summary>
		private readonly int to;
		private readonly GK_Leaderboard gcLeaderBoard;
		private bool isSubscribed;

		public GCSocialGetScoresRequest(SocialLeaderboard leaderboard, string[] userIDs, GCSocialLeaderboardProvider provider) : base(provider) {
			scores = new List<SocialScore>();

			foreach (var userID in userIDs) {
				GCSocialScore socialScore = null;
				gcLeaderBoard = ((GCSocialLeaderboard)leaderboard).GCLeaderboard;
				// Takes the first non-null score whose player id matches.
				foreach (var score in gcLeaderBoard.GlobalCollection.AllTimeScores.Values) {
					if (score == null || score.PlayerId != userID) {
						continue;
					}
					socialScore = new GCSocialScore(score);
					break;
				}

				// One id with no score fails the whole request, and the scores found so far stay
				// in the list.
				if (socialScore == null) {
					Complete(false);
					return;
				}
				scores.Add(socialScore);
			}

			Complete(true);
		}

		public GCSocialGetScoresRequest(SocialLeaderboard leaderboard, int from, int count, GCSocialLeaderboardProvider provider) : base(provider) {
			if (!IsAuthorized) {
				Complete(false);
				return;
			}

			this.from = from;
			to = from + count - 1;



			GameCenterManager.OnScoresListLoaded += OnScoresListLoaded;
			isSubscribed = true;

			gcLeaderBoard = ((GCSocialLeaderboard)leaderboard).GCLeaderboard;

			GameCenterManager.LoadScore(leaderboard.LeaderboardID, from, count, GK_TimeSpan.ALL_TIME, GK_CollectionType.GLOBAL);

		}

		private void OnScoresListLoaded(ISN_Result isnResult) {
			if (isnResult.IsSucceeded) {
				scores = new List<SocialScore>();

				foreach (var score in gcLeaderBoard.GlobalCollection.AllTimeScores) {
					// Keys are checked against the inclusive from..to window, so other cached
					// entries are left out.
					if (score.Key < from || score.Key > to) {
						continue;
					}
					scores.Add(new GCSocialScore(score.Value));
				}

				// Sorts ascending by rank, lowest rank first.
				scores.Sort((x, y) => x.Rank.CompareTo(y.Rank));
			}
			Complete(isnResult.IsSucceeded);
		}

		public override List<SocialScore> Scores => scores;

		public override void Dispose() {
			base.Dispose();
			if (isSubscribed) {
				GameCenterManager.OnScoresListLoaded -= OnScoresListLoaded;
			}
		}
	}
}
