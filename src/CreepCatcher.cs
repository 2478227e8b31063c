/*
 * Trigger that sends creeps reaching it to OnHitToCreep while the game runs unpaused.
 */
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.Scenes;
using Assets.Scripts.Scenes.MainScene.Creeps.CreepTypes;
using UnityEngine;

public class CreepCatcher : MonoBehaviour
{
    public Color Color;

    void OnTriggerEnter(Collider collider) {
        if (!Singleton<Game>.Instance.IsStartedAndNotPaused)
            return;

        CreepBase creep = collider.GetComponent<CreepBase>();

        if (creep != null) {
            // Creeps that are not moving are ignored; colliders without a creep only log a
            // warning.
            if(creep.IsMovingNow)
                creep.OnHitToCreep(this);
        }
        else DebugController.LogWarning("Not a creep GO.name = " + collider.gameObject.name);
    }
}
