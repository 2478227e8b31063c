/*
 * A three-state result: None, NotDone or Done; None is 0, the default.
 */
namespace Assets.Scripts.Scenes.Levels
{
    public enum DoneType
    {
        None,
        NotDone,
        Done
    }
}
