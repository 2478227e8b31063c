/*
 * Carries the previous best result, gift progress and rate flag into the game-over scene.
 */
using Assets.Scripts.CommonImpl.Players;

public class ExternalGameOverSceneContext
{
	public LevelResult LastBestResult;
	public int LastGiftProgress;
	public bool RateShowed;
}
