/*
 * Asks FriendScoresHelper for more friend scores, with arguments 10 and 0, when this border rises
 * above its Trigger; Border limits this to once per crossing.
 */
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.FriendsScoresManagers;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.Scenes.ExternalGameOverScene.Borders
{
	public class BottomBorder : Border
	{
		protected override void Load()
		{
			FriendScoresHelper.LoadMoreFriends(Singleton<Game>.Instance.FriendScoresManager, 10, 0);
		}

		protected override bool NeedLoad()
		{
			return transform.position.y > Trigger.position.y;
		}
	}
}
