/*
 * Names of the game's scenes: start screen, game and game over.
 */
namespace Assets.Scripts.Scenes.CreepSceneLoaders
{
    public enum CreepSceneName
    {
        Start,
        Game,
        GameOver
    }
}
