namespace Assets.Scripts.CommonImpl.Players.Statistics
{
    /// <summary>
    /// Saved as numbers in the player file, so the order must stay. MaxScore is 0: the score
    /// achievements (AchievementStorage) leave StatisticKey at its default.
    /// </summary>
    public enum PlayerStatisticKey
    {
        MaxScore,
        DailyRecordDay,
        DailyRecord,
        AllScore,
        MaxMeteors,
        AllMeteors,
        MaxSpaceShips,
        AllSpaceShips,
        MaxNlos,
        AllNlos,
        MaxRockets,
        AllRockets,
        BoosterPackBuyedCount
    }
}
