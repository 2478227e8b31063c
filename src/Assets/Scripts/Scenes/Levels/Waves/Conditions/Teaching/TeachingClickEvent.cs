/*
 * A global event that carries one booster type, fixed at construction.
 */
using Assets.ArgoFramework.Scripts.Core.Events.Impl.GlobalEvents;
using Assets.Scripts.CommonImpl.Players;

namespace Assets.Scripts.Scenes.Levels.Waves.Conditions.Teaching
{
	public class TeachingClickEvent: GlobalGameEvent
	{
		public readonly BoosterType BoosterType;

		public TeachingClickEvent(BoosterType boosterType)
		{
			BoosterType = boosterType;
		}
	}
}
