namespace Assets.Scripts.Scenes.Levels.Waves.Conditions.Creeps
{
    /// <summary>
    /// How a creep ended its flight: let through to the planet or caught by the defence.
    /// </summary>
    public enum PassingType
    {
        Pass,
        Catch
    }
}
