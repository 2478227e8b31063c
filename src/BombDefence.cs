/*
 * Bomb blast defence. It appears at a given transform, or at the current planet, and grows for 0.5
 * s. During that time it hits every moving creep that falls inside its scaled radius, then hides
 * and restores its scale. Show builds one scenario on first use and replays it each time: the
 * growth tween and a per-tick distance check run as a group, followed by hide. Flags given to Show
 * decide whether creeps from booster spawn strategies may be hit.
 */
using System;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Audio;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenSimulators;
using Assets.Scripts.Scenes;
using Assets.Scripts.Scenes.Levels;
using Assets.Scripts.Scenes.MainScene.Creeps;
using Assets.Scripts.Scenes.MainScene.Creeps.CreepTypes;
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies.Boosters;
using UnityEngine;

public class BombDefence : CreepDefence
{
    public const float DEFAULT_DURATION = 0.5f;

	/// <summary>
	/// Not serialized by Unity, so it starts false in each instance.
	/// </summary>
	[NonSerialized]
	public bool IsShowing;

    ISyncScenarioItem _item;

    Vector3 _startScale;
    private bool _isRestart;
    private bool _isBlowBooster;

    /// <summary>
    /// Pauses or resumes a running blast; ignored when no blast exists or it has finished.
    /// </summary>
    public bool IsLocked {
        set {
            if (_item == null || _item.IsComplete())
                return;

            if (value)
                _item.Pause();
            else
                _item.Play();
        }
    }

    protected override bool CanTriggeredOn(CreepBase creep) {
        // Creeps spawned by a booster strategy are immune unless this blast comes from a restart
        // or a blow booster.
        return base.CanTriggeredOn(creep) && (_isRestart || _isBlowBooster || !(creep.SpawnStrategy is BoosterCreepSpawnStrategyBase));
    }

    protected override bool Passable {
        get {
            return false;
        }
    }

    void Awake()
    {
        // The parent's starting scale is the size the blast grows from and returns to.
        _startScale = transform.parent.localScale;
    }

    public ISyncScenarioItem Show(Transform from = null, bool isRestart = false, bool isBlowBooster = false)
    {
        from = from ?? PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.CurrentPlanet.transform;
        transform.parent.position = from.position;

        _isRestart = isRestart;
        _isBlowBooster = isBlowBooster;

        IsShowing = true;

        UIAudioPlayer.Instance.PlaySound("BombUse");
        transform.parent.gameObject.SetActive(true);

        if (_item == null)
        {
            // Built once, so the pools collection captured here is the one used by every later
            // blast. Example: a start scale of (1,1,1) grows to (20,20,3).
            _item = new SyncScenario(new CompositeItem(new SimulateScenarioItem(new validateCreeps(this, Singleton<Game>.Instance.GameController.SpawnController.PoolsDic.Values), DEFAULT_DURATION),
                new ScaleTween(transform.parent, Vector3.Scale(_startScale, new Vector3(20, 20, 3)), DEFAULT_DURATION)), new ActionScenarioItem(hide));
        }

        return _item.PlayAndReturnSelf();
	}

	public void Hide()
	{
        if(_item != null)
            _item.Stop();

        hide();
	}

    /// <summary>
    /// The scale is restored only when a non-zero start scale was recorded.
    /// </summary>
    void hide()
    {
        IsShowing = false;
        transform.parent.gameObject.SetActive(false);

        if (_startScale != Vector3.zero)
            transform.parent.localScale = _startScale;
    }

    class validateCreeps : ILogContext, ISimulateable {
        readonly BombDefence _bombDefence;
        readonly ICollection<CreepPoolController> _pools;

        public validateCreeps(BombDefence bombDefence, ICollection<CreepPoolController> pools) {
            _bombDefence = bombDefence;
            _pools = pools;
        }

        #region Implementation of ISimulateable

        /// <summary>
        /// Each tick checks every taken creep slot in every pool, whatever the time argument.
        /// Example: a lossy scale of (20,20,3) halves to (10,10,1.5), whose squared length is
        /// 202.25, so moving creeps closer than about 14.2 units are hit.
        /// </summary>
        public void Simulate(float time) {
            foreach (var pool in _pools) {
                foreach (var creep in pool.GetTakenSlots()) {
                    if (creep.IsMovingNow) {
                        Vector3 vector = creep.transform.position - _bombDefence.transform.position;
                        if (vector.sqrMagnitude < (_bombDefence.transform.lossyScale / 2.0f).sqrMagnitude) {
                            _bombDefence.ProcessTrigger(creep.GetComponent<Collider>());
                        }
                    }
                }
            }
        }

        public void Init() {
        }

        #endregion
    }
}
