namespace Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies.Boosters
{
    public enum CreepBoosterType
    {
        Undefined,
        Bomb,
        Collapse,
        SetDefences
    }
}
