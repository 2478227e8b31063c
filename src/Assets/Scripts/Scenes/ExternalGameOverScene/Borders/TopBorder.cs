/*
 * Loads friend scores, with arguments 0 and 10, when this border drops below its Trigger. When
 * NeedReloadAll is set, the first load after ReloadsAllCount is reset to zero also clears the
 * cached overall scores. Other loads run only while the score list is empty or its first entry is
 * not rank 1.
 */
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.FriendsScoresManagers;
using Assets.Scripts.CommonImpl.SocialPlatforms;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.Scenes.ExternalGameOverScene.Borders
{
	public class TopBorder : Border
	{
		public bool NeedReloadAll { get; set; }
		public int ReloadsAllCount { get; set; }

		protected override void Load()
		{
			// ReloadsAllCount < 1 allows one cache clear for each reset of the counter.
			if (NeedReloadAll && ReloadsAllCount < 1)
			{
				Singleton<CreepSocialManager>.Instance.ClearScoreCache(Singleton<Game>.Instance.FriendScoresManager.PlatformType,
				                                                       LeaderboardType.ScoreOverall);
				ReloadsAllCount++;
				FriendScoresHelper.LoadMoreFriends(Singleton<Game>.Instance.FriendScoresManager, 0, 10);
			}
			else if (Singleton<Game>.Instance.FriendScoresManager.FriendScores.Count == 0 ||
			         Singleton<Game>.Instance.FriendScoresManager.FriendScores[0].Rank != 1)
			{
				FriendScoresHelper.LoadMoreFriends(Singleton<Game>.Instance.FriendScoresManager, 0, 10);
			}
		}

		protected override bool NeedLoad()
		{
			return transform.position.y < Trigger.position.y;
		}
	}
}
