/*
 * Base for on-screen boosters. It reads and decrements the session's booster count for its type,
 * enforces a per-use cooldown from the current level template, and drives the count label,
 * cooldown fill and a looping alpha blink. A click always raises a teaching event. While the game
 * runs unpaused, it then either spends a charge or, with none left, asks the pause controller to
 * sell more. Subclasses supply the effect and the lock, and PrepareGame must run first because it
 * loads the cooldown info that clicks and Update read.
 */
using Assets.ArgoFramework.Scripts.Core.Audio;
using Assets.ArgoFramework.Scripts.Core.Events.Impl.GlobalEvents;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects.Base;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenValueProviders;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenValueProviders.Base;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.ArgoFramework.Scripts.Core.TimeUtils;
using Assets.Scripts.Scenes;
using Assets.Scripts.Scenes.Levels;
using Assets.Scripts.Scenes.Levels.Waves.Conditions.Creeps;
using Assets.Scripts.Scenes.Levels.Waves.Conditions.Teaching;
using UnityEngine;

public abstract class BoosterBase : MonoBehaviour
{
    public GameObject CountObject;
    public UILabel CountLabel;

    public GameObject PlusObject;
    public Collider Collider;

    public PauseController PauseController;

    public UISprite DelayLabel;

    public Vector3 ShowPosition;
    public Vector3 HidePosition;

    public readonly BoosterType BoosterType;

    /// <summary>
    /// Built once per booster type and raised on every click, even when the game is paused or the
    /// booster cannot fire.
    /// </summary>
    private readonly TeachingClickEvent _clickEvent;

    protected BoosterBase(BoosterType boosterType)
    {
        BoosterType = boosterType;
        _clickEvent = new TeachingClickEvent(boosterType);
    }

    private IValueProvider<float> _alphaProvider;

    private ISyncScenarioItem _blinkItem;
    private BoosterInfo boosterInfo;
    private float _delayCurrent;

    /// <summary>
    /// Lives in the game's per-session booster table, so setting it changes the shared session
    /// value, not a field of this component.
    /// </summary>
    public long Count
    {
        get { return Singleton<Game>.Instance.CurrentSessionBoosters[BoosterType]; }
        private set { Singleton<Game>.Instance.CurrentSessionBoosters[BoosterType] = value; }
    }

    public long LastWrittenCount
    {
        get; 
        private set;
    }

    protected virtual void Awake()
    {
        _alphaProvider = new UIRectAlphaProvider(this);
        // The final action stops and restarts the scenario, so the blink loops until StopBlink:
        // fade to half alpha over 0.5 s, back to full over 0.5 s, then a 0.2 s pause.
        _blinkItem = new SyncScenario(
            new AlphaTween(_alphaProvider, 0.5f, 0.5f),
            new AlphaTween(_alphaProvider, 1f, 0.5f, EaseType.SineOut),
            new TimeWaiterScenarioItem(0.2f),
            new ActionScenarioItem(() =>
                {
                    _blinkItem.Stop();
                    _blinkItem.Play();
                }
                )
            );
    }

    public void OnClick()
    {
        GlobalEventManager.Instance.Raise(_clickEvent);
        if (!Singleton<Game>.Instance.IsStartedAndNotPaused)
        {
            return;
        }
        if (Count > 0)
        {
            // During a cooldown or while locked, the click is ignored without spending a charge.
            if (_delayCurrent > 0 || IsLocked) return;

            // The charge is taken before the effect runs, and the cooldown restarts at the level's
            // configured delay.
            Count--;
            Do();
            _delayCurrent = boosterInfo.Delay;
            UpdateCount();
        }
        else
        {
            PauseController.BuyBoosters(this);
        }
    }

    void Update()
    {
        if (!Singleton<Game>.Instance.IsStartedAndNotPaused)
        {
            return;
        }
        if (_delayCurrent <= 0)
        {
            return;
        }

        // The cooldown only runs while the game is started and unpaused, and it never drops below
        // 0.
        _delayCurrent = Mathf.Max(0, _delayCurrent - ArgoTime.DeltaTime);

        updateDelayLabel();
    }

    public void UpdateCount()
    {
        LastWrittenCount = Count;
        // The label caps at 99, so 150 charges show "99". At zero charges the plus object replaces
        // the count.
        CountLabel.text = (Count <= 99 ? Count : 99).ToString();
        CountObject.SetActive(Count >= 1);
        PlusObject.SetActive(Count < 1);
    }

    public void Do()
    {
        // Do is public and can be called on its own, so it repeats the pause and lock checks. It
        // records the use in session statistics before the effect runs.
        if (!Singleton<Game>.Instance.IsStartedAndNotPaused || IsLocked)
        {
            return;
        }

        Singleton<Game>.Instance.SessionStatistic.IncrementValue(Assets.Scripts.CommonImpl.Players.Statistics.SessionStatisticKey.BoostersCount, 1);
        UIAudioPlayer.Instance.PlaySound("BoosterUsed");
        DoInternal();
    }

    protected abstract void DoInternal();

    public virtual void PrepareGame()
    {
        // OnClick and updateDelayLabel read boosterInfo, so the level template must list this
        // booster type.
        boosterInfo = LevelsController.Instance.CurrentLevelTemplate.Boosters.Find(b => b.BoosterType == BoosterType);
        _delayCurrent = 0;
        updateDelayLabel();
        UpdateCount();
        StopBlink();
    }

    public ISyncScenarioItem ShowScenario()
    {
        return new MoveTween(this, ShowPosition, 0.2f);
    }

    public ISyncScenarioItem HideScenario()
    {
        return new MoveTween(this, HidePosition, 0.2f);
    }

    public void StartBlink()
    {
        _blinkItem.Play();
    }

    public void StopBlink()
    {
        _blinkItem.Stop();
        _alphaProvider.Value = 1f;
    }

    private void updateDelayLabel()
    {
        if (DelayLabel == null)
        {
            return;
        }
        // The fill grows from 0 to 1 as the cooldown runs out: with a 10 s delay and 4 s left it
        // shows 0.6.
        DelayLabel.fillAmount = 1 - (_delayCurrent/boosterInfo.Delay);
    }

    protected abstract bool IsLocked { get; }
}
