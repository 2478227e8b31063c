namespace Assets.Scripts.CommonImpl.Players.Statistics
{
    /// <summary>
    /// Saved as numbers in the player file, so the order must stay.
    /// </summary>
    public enum PlayerStatisticKey
    {
        DailyRecordDay,
        DailyRecord,
        AllScore,
        MaxScore,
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
