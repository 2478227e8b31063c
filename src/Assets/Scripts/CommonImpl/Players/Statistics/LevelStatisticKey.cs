namespace Assets.Scripts.CommonImpl.Players.Statistics
{
    /// <summary>
    /// Saved as numbers in the player file, so the order must stay.
    /// </summary>
    public enum LevelStatisticKey
    {
        StarsCount,
        MaxCoins,
        GamesCount,
        IsAchieved
    }
}
