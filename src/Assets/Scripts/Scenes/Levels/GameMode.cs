/*
 * Game modes; Help makes LevelsController pick the help wave template, any other mode the infinity
 * wave.
 */
namespace Assets.Scripts.Scenes.Levels
{
    public enum GameMode
    {
        Undefined,
        Infinity,
        Help
    }
}
