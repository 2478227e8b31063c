namespace Assets.Scripts.Scenes.Levels.Waves.Conditions.Teaching.Prototype
{
    public enum HandState
    {
        Showed,
        Hidden
    }
}
