namespace Assets.Scripts.CommonImpl.SocialPlatforms
{
    /// <summary>
    /// Game leaderboards: the overall score and one per level. None is defined exactly once.
    /// </summary>
    public enum LeaderboardType
    {
        None,
        ScoreOverall,
        Level1,
        Level2,
        Level3
    }
}
