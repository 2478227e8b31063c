namespace Assets.Scripts.Scenes.Levels
{
    /// <summary>
    /// Layout of the defence ring; stored as a number in level and angle data.
    /// </summary>
    public enum DefencesGroupType
    {
        Half,
        TwoQuarters,
        ThreeSixths,
        FourEighth
    }
}
