/*
 * Shows the number of the highest level the player qualifies for but has not achieved, and pulses
 * it in a loop while such a level exists.
 */
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using Assets.Scripts.Scenes;
using Assets.Scripts.Scenes.ExternalStartScreenScene;
using Assets.Scripts.Scenes.Levels;

using UnityEngine;

public class NewLevelIndicator : AnimatableButton
{
    #region Fields

    [SerializeField]
    private UILabel levelLabel;

    [SerializeField]
    private GameObject scaleRoot;

    [SerializeField]
    private float maxScale;

    [SerializeField]
    private float duration;

    #endregion

    private ISyncScenarioItem animation;

    #region  Methods

    private void Awake()
    {
        // Scales up over half the duration and back over the other half, then the final action
        // restarts the scenario, so the pulse loops until Stop. The lambda reads the field when it
        // runs, after assignment.
        this.animation = new SyncScenario(
            new ScaleTween(this.scaleRoot, this.maxScale * Vector3.one, this.duration / 2),
            new ScaleTween(this.scaleRoot, Vector3.one, this.duration / 2),
            new ActionScenarioItem(
                () =>
                    {
                        this.animation.Stop();
                        this.animation.Play();
                    }));
    }

    public override void BeforeShow()
    {
        base.BeforeShow();

        var newLvl = GetNewLevel();
        if (newLvl.HasValue)
        {
            // Level indexes are zero-based, so index 4 is shown as L5.
            this.levelLabel.text = "L" + (newLvl + 1);
            this.levelLabel.gameObject.SetActive(true);
            this.scaleRoot.SetActive(true);
        }
        else
        {
            this.levelLabel.gameObject.SetActive(false);
            this.scaleRoot.SetActive(false);
        }
    }

    public static int? GetNewLevel()
    {
        // Scans from the last level down, so the highest qualifying unachieved level is returned,
        // or null if none.
        for (int i = PrefabSingleton<LevelsController,LevelsController.PrefabPath>.Instance.Levels.Count - 1; i >= 0; i--)
        {
            if (Singleton<Game>.Instance.Player.IsSatisfy(i) && !Singleton<Game>.Instance.Player.LevelResults[i].IsAchieved)
            {
                return i;
            }
        }
        return null;
    }

    public override void AnimateIfNeed()
    {
        if (GetNewLevel().HasValue)
        {
            this.animation.Play();
        }
    }

    public override void RevertChanges()
    {
        // Restores the resting scale after a pulse is interrupted.
        this.scaleRoot.transform.localScale = Vector3.one;
    }

    public override void Stop()
    {
        this.animation.Stop();
    }

    #endregion
}
