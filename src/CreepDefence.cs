/*
 * Base class for defences hit by creeps. ProcessTrigger is the shared entry point: it checks that
 * the game is running and the component is enabled, applies the CanTriggeredOn filter and checks
 * that the creep is moving. It then returns the creep's OnHitToDefence result, passing the
 * Passable flag. Subclasses override the filter, Passable or ProcessTrigger itself.
 */
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.Scenes.MainScene.Creeps;
using Assets.Scripts.Scenes.MainScene.Creeps.CreepTypes;
using Assets.Scripts.Scenes.Levels;
using UnityEngine;
using ArgoFramework;
using Assets.Scripts.Scenes;
using Assets.Scripts.Scenes.MainScene.Catching.Defences;

/// <summary>
/// ExecuteInEditMode makes these callbacks run in the editor too.
/// </summary>
[ExecuteInEditMode]
public class CreepDefence : MonoBehaviour
{
    public Color Color = Color.white;

    public DefenceView[] Views;
    private DefencePart[] _defenceParts;

    public virtual bool ProcessTrigger(Collider c)
    {
        if (!CanTriggered())
            return false;

        CreepBase creep = c.GetComponent<CreepBase>();
        bool hasAttacked = false;
        if (creep != null && CanTriggeredOn(creep) && creep.IsMovingNow) {
            hasAttacked = creep.OnHitToDefence(this, Passable);
        }
        return hasAttacked;
    }

    protected virtual bool CanTriggered() {
        return Singleton<Game>.Instance.IsStartedAndNotPaused && enabled;
    }

    protected virtual bool CanTriggeredOn(CreepBase creepBase) {
        return true;
    }

    protected virtual bool Passable {
        get {
            return true;
        }
    }

    public DefencePart[] DefenceParts {
        get {
            // Collected on first access and cached, so parts added later are not seen;
            // GetComponentsInChildren skips inactive children by default.
            return _defenceParts ?? (_defenceParts = GetComponentsInChildren<DefencePart>());
        }
    }
}
