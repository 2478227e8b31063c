namespace Assets.Scripts.ConfigurationChanger
{
    /// <summary>
    /// Stored as a number in level data.
    /// </summary>
    public enum GameConfigurationType
    {
        MultiLevels
    }
}
