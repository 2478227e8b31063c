namespace Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies.Boosters
{
    /// <summary>
    /// When a booster creep fires its effect: when caught or when let through.
    /// </summary>
    public enum CreepBoosterActionType
    {
        OnHit,
        OnPass
    }
}
