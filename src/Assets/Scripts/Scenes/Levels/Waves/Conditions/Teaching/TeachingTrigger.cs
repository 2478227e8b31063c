/*
 * Routes moving creeps that enter this trigger to one of two callbacks set by SetActions, passing
 * this object's collider. Both callbacks default to no-op delegates.
 */
using Assets.Scripts.Scenes.MainScene.Creeps.CreepTypes;
using Assets.Scripts.Scenes.MainScene.Creeps.Spawning;
using UnityEngine;

namespace Assets.Scripts.Scenes.Levels.Waves.Conditions.Teaching
{
	public class TeachingTrigger : MonoBehaviour
	{
		TriggerActivatedAction forMeteor = delegate {  }, forSpaceship = delegate { };

		public void SetActions(TriggerActivatedAction forMeteor, TriggerActivatedAction forSpaceship)
		{
			this.forMeteor = forMeteor;
			this.forSpaceship = forSpaceship;
		}

		void OnTriggerEnter(Collider c)
		{
			// Entries are ignored while this component or the entering collider is disabled.
			if (!enabled || !c.enabled)
				return;

			var creep = c.GetComponent<CreepBase>();
			if (creep == null
			    || !creep.IsMovingNow)
				return;

			// Creeps that are neither SpaceShip nor Meteor trigger nothing.
			if (creep is SpaceShip) {
				forSpaceship(GetComponent<Collider>());
			} else if (creep is Meteor) {
				forMeteor(GetComponent<Collider>());
			}
		}
	}
}
