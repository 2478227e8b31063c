namespace Assets.Scripts.Scenes.Levels
{
    /// <summary>
    /// Stored as a number in scenes and level data, so the order must stay.
    /// </summary>
    public enum CreepType
    {
        Meteor,
        SpaceShip,
        Fighter,
        Rocket
    }
}
