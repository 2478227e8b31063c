using System.Collections.Generic;

namespace Assets.Scripts.CommonImpl.SocialPlatforms
{
    /// <summary>
    /// Platform IDs of the game's leaderboards and achievements.
    /// </summary>
    public interface ICreepSocialSettings
    {
        Dictionary<LeaderboardType, string> LeaderBoardIDs { get; }
        Dictionary<AchievementKey, string> AchievementIDs { get; }
    }
}
