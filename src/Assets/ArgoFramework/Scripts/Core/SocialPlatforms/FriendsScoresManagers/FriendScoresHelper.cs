/*
 * Widens the near-friends window by adding to the counts from the last load; for example, with
 * LowerMeCount 2 and HigherMeCount 3, LoadMoreFriends(5, 5) calls LoadNearFriends(7, 8).
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.FriendsScoresManagers
{
    public static class FriendScoresHelper
    {
        public static ISyncScenarioItem LoadMoreFriends(this IFriendScoresManager manager, int lowerCount, int higherCount)
        {
            return manager.LoadNearFriends(manager.LowerMeCount + lowerCount, manager.HigherMeCount + higherCount);
        }
    }
}
