/*
 * A global event that carries a teaching position and the game object tied to it, both fixed at
 * construction.
 */
using Assets.ArgoFramework.Scripts.Core.Events.Impl.GlobalEvents;
using UnityEngine;

namespace Assets.Scripts.Scenes.Levels.Waves.Conditions.Teaching.Events {
	internal class TriggedPositionEvent: GlobalGameEvent
	{
		public readonly TeachingPosition TeachingPosition;
		public readonly GameObject Object;

		public TriggedPositionEvent(TeachingPosition teachingPosition, GameObject Object)
		{
			this.Object = Object;
			TeachingPosition = teachingPosition;
		}
	}
}
