/*
 * Additional defence that blocks creeps while shown and lets them pass otherwise. Its show and
 * hide fades are built once and returned for the caller to play.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using Assets.Scripts.Scenes.MainScene.Creeps;
using Assets.Scripts.Scenes.MainScene.Creeps.CreepTypes;
using UnityEngine;

public class CreepAdditonalDefence : CreepAdditonalDefenceBase {
    public UIWidget View;

    ISyncScenarioItem _showAddirianal;

    ISyncScenarioItem _hideAdditialal;

    /// <summary>
    /// While shown, any contact counts as handled whatever the base hit result. While hidden, a
    /// creep is told it passed, and only a non-creep collider returns false.
    /// </summary>
    public override bool ProcessTrigger(Collider c) {
        if (IsShowing) {
            base.ProcessTrigger(c);
            return true;
        }
        else {
            CreepBase creep = c.GetComponent<CreepBase>();
            if (creep != null) {
                creep.OnPassDefence(this);
                return true;
            }
        }
        return false;
    }

    public ISyncScenarioItem Show() {
        // IsShowing becomes true before the 0.1 s fade-in.
        return _showAddirianal ?? (_showAddirianal = new SyncScenario(
            new ActionScenarioItem(() => IsShowing = true),
            new AlphaTween(View, 1, 0.1f)));
    }

    public ISyncScenarioItem Hide() {
        // IsShowing stays true until the fade-out ends, so the defence keeps blocking while it
        // fades.
        return _hideAdditialal ?? (_hideAdditialal = new SyncScenario(
            new AlphaTween(View, 0, 0.1f),
            new ActionScenarioItem(() => IsShowing = false)));
    }
}

public class CreepAdditonalDefenceBase : CreepDefence {
    bool _isSHowing;

    public bool IsShowing {
        get { return _isSHowing; }
        set { _isSHowing = value; }
    }
}
