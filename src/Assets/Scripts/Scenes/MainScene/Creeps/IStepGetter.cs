namespace Assets.Scripts.Scenes.MainScene.Creeps
{
    /// <summary>
    /// Length of one view cycle of the defence sprites.
    /// </summary>
    public interface IStepGetter
    {
        float Step { get; }
    }
}
