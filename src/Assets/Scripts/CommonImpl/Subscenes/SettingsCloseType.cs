/*
 * Why the settings popup closed, passed to its OnClose callback.
 */
namespace Assets.Scripts.CommonImpl.Subscenes
{
	public enum SettingsCloseType
	{
		DefaultClose,
		StopGame,
		BoostersBuyed
	}
}
