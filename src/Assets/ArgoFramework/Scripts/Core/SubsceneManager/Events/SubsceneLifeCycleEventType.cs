/*
 * Subscene lifecycle points: after show, after fade, UI interaction start and end.
 */
namespace Assets.ArgoFramework.Scripts.Core.SubsceneManager.Events
{
	public enum SubsceneLifeCycleEventType
	{
		ON_AFTER_SUBSCENE_SHOW,
		ON_AFTER_SUBSCENE_FADE,
		ON_UI_INTERACT_STARTED,
		ON_UI_INTERACT_END
	}
}
