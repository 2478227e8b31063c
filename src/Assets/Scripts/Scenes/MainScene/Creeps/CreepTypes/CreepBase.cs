/*
 * Drives one pooled creep from spawn to hit. PrepareSpawn resets the creep and its view and takes
 * an optional smash effect, MoveToStartPosition places it on a ring around the planet's catcher,
 * and StartMotion tweens it toward that catcher. A hit from the catcher or a defence goes through
 * onHit, which asks the current wave once per spawn whether the creep counts as passed, then
 * scores it, plays sounds and runs a fade-and-bump hit scenario. When that scenario finishes, the
 * creep returns to its pools. Motion and running scenarios share one pause switch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.Audio;
using Assets.ArgoFramework.Scripts.Core.ConstantsContainers;
using Assets.ArgoFramework.Scripts.Core.Events.Impl.GlobalEvents;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenValueProviders.Base;
using Assets.Scripts.Base.Angles;
using Assets.Scripts.CommonImpl.Players;
using Assets.Scripts.CommonImpl.Players.Statistics;
using Assets.Scripts.Scenes.Levels;
using Assets.Scripts.Scenes.Levels.Waves;
using Assets.Scripts.Scenes.Levels.Waves.Conditions.Creeps;
using Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies;
using Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies.Boosters;
using Assets.Scripts.Scenes.MainScene.Catching.Defences;
using Assets.Scripts.Scenes.MainScene.Creeps.Pools;
using UnityEngine;

namespace Assets.Scripts.Scenes.MainScene.Creeps.CreepTypes
{
    public abstract class CreepBase : MonoBehaviour, ILogContext, IValueProvider<float>
    {
        /// <summary>
        /// Sound keys played by Passed, on success and on failure.
        /// </summary>
        [ChooseFromRegisteredList(typeof (UISounds))]
        [SerializeField]
        protected string PassedSuccess = "MeteorSuccess";
        [ChooseFromRegisteredList(typeof (UISounds))]
        [SerializeField]
        protected string PassedFailed = "MeteorFailed";
        /// <summary>
        /// Offset that drives the hit bump on the view: half of it moves the view, the whole of it
        /// shrinks the scale, then three times it moves the view back while the scale regrows.
        /// </summary>
        [SerializeField]
        protected Vector3 MoveCreepOnHit = new Vector3(0f, 0f, 0.15f);
        [SerializeField]
        public UILabel CoinsLabel;
        [SerializeField]
        protected bool ShowCoins = true;
        [SerializeField]
        public MeshRenderer View;
        public Material LowGadgetMaterial;
        /// <summary>
        /// Assigned from outside and needed before PrepareSpawn and ReleaseSlot, which read its
        /// CreepType and return the creep to it.
        /// </summary>
        [NonSerialized]
        public CreepPoolController Pool;
        [NonSerialized]
        public CreepSpawnStrategy SpawnStrategy;
        [NonSerialized]
        public Smash Smash;
        [NonSerialized]
        public SmashPool SmashPool;
        /// <summary>
        /// View transform values captured in Awake so each respawn can undo the hit bump.
        /// </summary>
        private Vector3 _startViewScale;
        private Vector3 _startViewPosition;
        protected Rigidbody Rigidbody;
        /// <summary>
        /// Running pausable scenarios, such as hit and coin animations; each removes itself from
        /// this list in its last step.
        /// </summary>
        private readonly List<ISyncScenarioItem> _scenarioItems = new List<ISyncScenarioItem>();
        /// <summary>
        /// Current travel scenario, or null when the creep is not moving; it is paused and stopped
        /// apart from _scenarioItems.
        /// </summary>
        protected ISyncScenarioItem MotionItem;
        protected int AngleIndex;
        /// <summary>
        /// Cached verdict of Passed for the current spawn; null until first asked, reset by
        /// PrepareSpawn.
        /// </summary>
        private bool? _passed;

        protected CreepBase()
        {
        }

        public CreepAdditonalDefence PassedFromDefence { get; private set; }

        protected virtual void Awake()
        {
            // In slow-gadget mode the shared material is swapped once here, while Value below
            // leaves the per-renderer material untouched in that mode.
            Rigidbody = GetComponent<Rigidbody>();
            _startViewScale = View.transform.localScale;
            _startViewPosition = View.transform.localPosition;
            if (Singleton<Game>.Instance.IsSlowGadget && LowGadgetMaterial != null)
            {
                View.sharedMaterial = LowGadgetMaterial;
            }
        }

        /// <summary>
        /// Alpha of the view, exposed so AlphaTween can fade the creep; in slow-gadget mode it
        /// reads as 1 and ignores writes, so the fade has no visible effect and the view only
        /// disappears when it is deactivated.
        /// </summary>
        public virtual float Value
        {
            get
            {
                return Singleton<Game>.Instance.IsSlowGadget ? 1f : View.material.color.a;
            }
            set
            {
                if (Singleton<Game>.Instance.IsSlowGadget)
                    return;
                View.material.color = ColorHelper.SetAlpha(value, View.material.color);
            }
        }

        public virtual void PrepareSpawn(Vector3 scale)
        {
            // Stops leftover scenarios from the previous life, last added first, before the view
            // is reset.
            while (_scenarioItems.Count > 0)
            {
                _scenarioItems[_scenarioItems.Count - 1].Stop();
                _scenarioItems.RemoveAt(_scenarioItems.Count - 1);
            }
            Vector3 localScale = transform.localScale;
            transform.localScale = scale;
            View.gameObject.SetActive(true);
            View.transform.localPosition = _startViewPosition;
            View.transform.localScale = _startViewScale;
            Value = 1f;
            if (CoinsLabel != null)
            {
                CoinsLabel.gameObject.SetActive(false);
                // Divides the label's scale by the change in the creep's scale so the label keeps
                // its world size; for example, creep scale 1 then 2 halves the label's local
                // scale. Every component of scale must be nonzero.
                CoinsLabel.transform.localScale = new Vector3(CoinsLabel.transform.localScale.x * localScale.x / scale.x, CoinsLabel.transform.localScale.y * localScale.y / scale.y, CoinsLabel.transform.localScale.z * localScale.z / scale.z);
            }
            Smash = null;
            // The smash comes from a pool keyed by level and creep type; either may yield null,
            // which leaves the creep without a smash effect.
            SmashPool = Singleton<Game>.Instance.GameController.SpawnController.GetSmashPool(SharedPlayer.CurrentLevel, Pool.CreepType);
            if (SmashPool != null)
            {
                Smash = SmashPool.TakeSlot();
            }
            if (Smash != null)
            {
                Smash.gameObject.SetActive(false);
                PrefabHelper.AppendTo(gameObject, Smash.gameObject, true);
                Smash.transform.localScale = Vector2.one * 0.2f;
                Smash.transform.localRotation = Quaternion.Euler(90f, 0f, 0f);
            }
            // Clears the per-spawn hit state so the next hit asks the wave again.
            PassedFromDefence = null;
            _passed = null;
            
        }

        public virtual void OnHitToCreep(CreepCatcher catcher)
        {
            // While spawning is locked, a catcher hit is treated as a defence catch with lockable
            // false, so an earlier pass through an additional defence does not block it.
            if (Singleton<Game>.Instance.GameController.SpawnLocked)
            {
                OnHitToDefence(PassedFromDefence, false);
                return;
            }
            onHit(PassingType.Pass);
        }

        /// <summary>
        /// Returns whether the defence took the creep. It refuses when the creep already slipped
        /// past an additional defence (unless lockable is false) or when a disposable defence meets
        /// a booster creep.
        /// </summary>
        public virtual bool OnHitToDefence(CreepDefence defence, bool lockable = true)
        {
            if (PassedFromDefence != null)
            {
                if (lockable)
                    return false;
            }
            if (defence is CreepDisposableDefence && SpawnStrategy is BoosterCreepSpawnStrategyBase)
                return false;
            onHit(PassingType.Catch);
            return true;
        }

        public virtual void OnPassDefence(CreepAdditonalDefence defence)
        {
            PassedFromDefence = defence;
        }

        /// <summary>
        /// Returns the creep, its spawn-strategy entry and its smash to their owners; called at the
        /// end of a pausable hit scenario.
        /// </summary>
        public virtual void ReleaseSlot()
        {
            Pool.ReleaseSlot(this);
            SpawnStrategy.Release(this);
            if (Smash != null)
            {
                SmashPool.ReleaseSlot(Smash);
            }
        }

        /// <summary>
        /// Pause(false) starts the new motion and also resumes any paused scenario items.
        /// </summary>
        public virtual void StartMotion(Vector3 moveVector, float duration, float cooldown)
        {
            MotionItem = GenerateMotionItem(moveVector, duration, cooldown);
            Pause(false);
        }

        protected virtual ISyncScenarioItem GenerateMotionItem(Vector3 moveVector, float duration, float cooldown)
        {
            // Splits the path into two linear legs at fraction p of the way toward the defence,
            // with duration split alike so speed stays constant; for example, p = 0.6 and duration
            // 10 give 6 s then 4 s. Shift makes each leg move relative to where the body is.
            RocketUtils utils = GetRocketUtils();

            return new SyncScenario(
                new MoveTween(Rigidbody, moveVector * utils.PathPartFromSpaceToDefence, 
                    duration * utils.PathPartFromSpaceToDefence, EaseType.Linear, TweenSpace.Global, TweenEndValueType.Shift, null)
                {
                    TimeManager = Singleton<TimeManager>.Instance
                },
                new ActionScenarioItem(() => { }),
                new MoveTween(Rigidbody, moveVector * (1 - utils.PathPartFromSpaceToDefence), 
                    duration * (1 - utils.PathPartFromSpaceToDefence), EaseType.Linear, TweenSpace.Global, TweenEndValueType.Shift, null)
                {
                    TimeManager = Singleton<TimeManager>.Instance
                });
        }

        public bool IsMovingNow
        {
            get { return MotionItem != null; }
        }

        /// <summary>
        /// Pauses or resumes the smash, every pausable scenario and the motion together.
        /// </summary>
        public void Pause(bool state)
        {
            if (Smash != null)
            {
                Smash.Pause(state);
            }
            // Over a copy: resuming a finished hit scenario runs its last item at once, which removes it from the list.
            foreach (ISyncScenarioItem scenarioItem in _scenarioItems.ToArray())
            {
                if (state) {
                    scenarioItem.Pause();
                } else {
                    scenarioItem.Play();
                }
            }
            if (MotionItem != null)
            {
                if (state) {
                    MotionItem.Pause();
                } else {
                    MotionItem.Play();
                }
            }
        }

        protected virtual ISyncScenarioItem CreateHitScenario(bool isPausable, PassingType passingType)
        {
            if (Smash != null)
            {
                Smash.gameObject.SetActive(true);
                // Puts the smash on the line from the creep toward the tracker, at a distance
                // equal to the creep's world-scale magnitude.
                Smash.transform.position = transform.position + (PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.Tracker.transform.position - transform.position).normalized*transform.lossyScale.magnitude;
            }
            // Declared before the assignment so the final lambda captures the finished scenario
            // and can remove it from the list.
            ISyncScenarioItem scenarioItem = null;
            scenarioItem = new SyncScenario(
                new CompositeItem(
                    new SyncScenario(
                        new AlphaTween(this, 0f, 0.45f, EaseType.Linear, TweenEndValueType.To, null), 
                        new ActionScenarioItem(() => View.gameObject.SetActive(false))), 
                    Smash !=null?new SyncScenario(Smash.Simulate(isPausable)) :null, 
                    new SyncScenario(
                        new CompositeItem(
                            new MoveTween(View, MoveCreepOnHit/2, 0.15f, EaseType.SineOut, TweenSpace.Local),
                            new ScaleTween(View, -MoveCreepOnHit, 0.15f, EaseType.SineOut)), 
                        new CompositeItem(
                            new MoveTween(View, -MoveCreepOnHit*3, 0.3f, EaseType.SineInOut, TweenSpace.Local),
                            new ScaleTween(View, MoveCreepOnHit, 0.3f, EaseType.SineInOut)))),
                new ActionScenarioItem(() => _scenarioItems.Remove(scenarioItem)));

            // Non-pausable scenarios (a failed hit) still play, but stay out of the list, so Pause
            // and PrepareSpawn do not reach them.
            if (isPausable)
            {
                _scenarioItems.Add(scenarioItem);
            }
            return scenarioItem;
        }

        public virtual Vector3 MoveToStartPosition(float radius, int angleIndex)
        {
            // The offset is built in the ring's own plane, turned by the big creep's rotation,
            // then added to the catcher's position; the returned value is that turned offset.
            Vector3 startPos = GeneratePosition(radius, angleIndex);
            Vector3 relativePos = Singleton<Game>.Instance.GameController.BigCreep.transform.rotation * startPos;
            transform.position = GetDestination().position + relativePos;
            Rotate(startPos);
            return relativePos;
        }

        protected virtual Vector3 GeneratePosition(float radius, int angleIndex)
        {
            AngleIndex = angleIndex;
            // Turns a vector of length radius about Z by the angle stored for angleIndex, and
            // keeps the index for the coin label's pivot.
            return Quaternion.Euler(0f, 0f, AnglesHelper.GetAngleByIndex(AngleIndex)) * Vector3.right * radius;
        }

        protected virtual void Rotate(Vector3 position)
        {
            transform.LookAt(GetDestination(), GetDestination().forward);
        }

        protected static Transform GetDestination() {
            return PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.CurrentPlanet.CreepCatcher.transform;
        }

        protected RocketUtils GetRocketUtils()
        {
            return Singleton<Game>.Instance.GameController.BigCreep.CurrentGroup.RocketUtils;
        }

        public int CoinsCost
        {
            get
            {
                // Template cost, tripled when the player ContainsPig; for example 5 coins become
                // 15.
                return SpawnStrategy.Template.CoinsCost * (!Singleton<Game>.Instance.Player.ContainsPig ? 1 : 3);
            }
        }

        public void StopMotion()
        {
            if (MotionItem != null)
            {
                MotionItem.Stop();
                MotionItem = null;
            }
        }

        public bool ShowHelper()
        {
            return true;
        }

        private void addScore()
        {
            // Help mode gives no coins or statistics.
            if (Singleton<Game>.Instance.GameMode == GameMode.Help)
                return;
            Singleton<Game>.Instance.GameController.IncrementCoins(CoinsCost);
            // Counts one more creep of this type and adds CoinsCost to the score statistic.
            PlayerStatisticUtils.GetPlayerStatisticKeyGroup(Pool.CreepType).UpdateValues(Singleton<Game>.Instance.SavedStatistic, 1L);
            PlayerStatisticUtils.PlayerStatisticKeyGroups[PlayerStatisticKeyGroupType.Score].UpdateValues(Singleton<Game>.Instance.SavedStatistic, CoinsCost);
        }

        private void onHit(PassingType passingType)
        {
            // Cleared first so a later defence hit is not blocked by an earlier pass.
            PassedFromDefence = null;
            GlobalEventManager.Instance.Raise(new CreepPassEvent(passingType, Pool.CreepType));
            bool flag = Passed(passingType);
            // A miss counts as a failure only when the wave's DoneType is not None. A failure
            // freezes the creep where it is and notifies the big creep; any other outcome only
            // ends the travel.
            bool isFailed = !flag && Singleton<Game>.Instance.GameController.CurrentWave.DoneType() != DoneType.None;
            if (isFailed) {
                Pause(true);
                Singleton<Game>.Instance.GameController.BigCreep.OnHit();
            } else {
                StopMotion();
            }
            SpawnStrategy.OnHit(flag, this);
            // A failed creep's hit scenario is not pausable, so the coroutine does not release its
            // slot.
            StartCoroutine(onHit(!isFailed, passingType));
        }

        private IEnumerator onHit(bool isPausable, PassingType passingType)
        {
            // Waits for the whole hit scenario, including its step that removes itself from the
            // list, before the slot is released.
            yield return this.WaitOperations(CreateHitScenario(isPausable, passingType).PlayAndReturnSelf());
            if (isPausable)
            {
                ReleaseSlot();
            }
        }

        private void showCoins()
        {
            CoinsLabel.text = "+" + CoinsCost;
            CoinsLabel.gameObject.SetActive(true);
            CoinsLabel.transform.rotation = Singleton<Game>.Instance.GameController.BigCreep.transform.rotation;
            // Pivot by ring index: for example, 10 or 60 give Left and 30 gives Right.
            CoinsLabel.pivot = (AngleIndex <= 18 || AngleIndex >= 54 ? UIWidget.Pivot.Left : UIWidget.Pivot.Right);
            // Starts half-transparent one unit back, then fades to 1 and to 0 over 0.3 s each
            // while drifting two more units back over 0.5 s.
            CoinsLabel.transform.localPosition = Vector3.back;
            CoinsLabel.alpha = 0.5f;
            ISyncScenarioItem scoreScenarioItem = null;
            scoreScenarioItem = new SyncScenario(
                new CompositeItem(
                    new SyncScenario(
                        new AlphaTween(CoinsLabel, 1f, 0.3f, EaseType.QuadOut, TweenEndValueType.To),
                        new AlphaTween(CoinsLabel, 0f, 0.3f, EaseType.SineIn, TweenEndValueType.To)),
                    new MoveTween(CoinsLabel.gameObject, Vector3.back*2, 0.5f, EaseType.QuadOut, TweenSpace.Local)),
                new ActionScenarioItem(() => _scenarioItems.Remove(scoreScenarioItem)));
            _scenarioItems.Add(scoreScenarioItem);
            scoreScenarioItem.Play();
        }

        /// <summary>
        /// Memoized, so sound, score and SpawnStrategy.OnPassed happen at most once per spawn,
        /// however many hits arrive.
        /// </summary>
        protected bool Passed(PassingType passingType)
        {
            if (_passed != null)
            {
                return _passed.Value;
            }
            bool? flag;
            if (Singleton<Game>.Instance.GameController.CurrentWave.Passed(this, passingType))
            {
                UIAudioPlayer.Instance.PlaySound(PassedSuccess);
                // Coins and statistics are added only while the game is started and not paused;
                // the sound and the strategy callback happen anyway.
                if (Singleton<Game>.Instance.IsStartedAndNotPaused)
                {
                    addScore();
                }
                SpawnStrategy.OnPassed(true, this);
                _passed = flag = true;
                return flag.Value;
            }
            // Failure plays its sound but does not call SpawnStrategy.OnPassed; onHit still
            // reports the result through SpawnStrategy.OnHit.
            UIAudioPlayer.Instance.PlaySound(PassedFailed);
            _passed = flag = false;
            return flag.Value;
        }
    }
}
