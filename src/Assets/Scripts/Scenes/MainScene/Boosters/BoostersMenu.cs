/*
 * Drives the booster buttons in the main scene. It refreshes their counts when boosters are bought
 * or the player changes, and turns clicking on or off by booster type. It also builds one grouped
 * show or hide scenario for the whole set. Purchase and player-change events both go to
 * UpdateStartWithAnimation. That method runs at most one animated refresh coroutine at a time, or
 * updates the counts at once when the object is inactive. The coroutine handle is shared state,
 * cleared when the coroutine finishes or the component is disabled.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.ArgoFramework.Scripts.Core.Common;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using Assets.Scripts.CommonImpl.Billing;
using Assets.Scripts.CommonImpl.Players;
using Assets.Scripts.Scenes;
using UnityEngine;

namespace Assets.Scripts.Scenes.MainScene.Boosters {
    public class BoostersMenu : MonoBehaviour {
        public List<BoosterBase> Boosters;

        /// <summary>
        /// Handle of the running refresh coroutine; null means none is running and a new one may
        /// start.
        /// </summary>
        private IEnumerator updateOnStart;

        /// <summary>
        /// Built on first request and reused afterwards.
        /// </summary>
        private ISyncScenarioItem _showScenario;
        private ISyncScenarioItem _hideScenario;

        private void Start() {
            // Both subscriptions feed UpdateStartWithAnimation; OnDestroy removes them.
            Singleton<CreepBillingManager>.Instance.BoostersBuyerd += onBoostersBuyerd;
            Singleton<Game>.Instance.PlayerChanged += UpdateStartWithAnimation;
        }

        private void OnDisable() {
            // Unity stops coroutines when the object is deactivated, so the old one can no longer
            // clear this handle; clearing it here lets the next refresh start a fresh coroutine.
            updateOnStart = null;
        }

        private void OnDestroy() {
            // At quit the singletons may already be gone.
            if (Singleton<CreepBillingManager>.Instance != null)
                Singleton<CreepBillingManager>.Instance.BoostersBuyerd -= onBoostersBuyerd;
            if (Singleton<Game>.Instance != null)
                Singleton<Game>.Instance.PlayerChanged -= UpdateStartWithAnimation;
        }

        /// <summary>
        /// The product type is ignored; any booster purchase refreshes every booster.
        /// </summary>
        void onBoostersBuyerd(ProductType productType) {
            UpdateStartWithAnimation(false);
        }

        /// <summary>
        /// Refreshes start only once the game is running and not paused. The counts change inside
        /// each booster's animation, after a 0.2 s pause, and the coroutine yields on all of them
        /// as one group.
        /// </summary>
        IEnumerator updateOnStartCoroutine() {
            while (!Singleton<Game>.Instance.IsStartedAndNotPaused) {
                yield return null;
            }

            var scenarios = new List<ISyncScenarioItem>(Boosters.Count);

            foreach (var booster in Boosters) {
                scenarios.Add(updateCountAnimation(booster));
            }

            // With an empty Boosters list there is nothing to animate, so the delay is skipped
            // too.
            if (scenarios.Count > 0) {
                yield return new WaitForSeconds(0.2f);
                yield return this.WaitOperations(new CompositeItem(scenarios).PlayAndReturnSelf());
            }

            // Allows the next UpdateStartWithAnimation call to start a new refresh.
            updateOnStart = null;
        }

        /// <summary>
        /// Pulses the count and plus objects up to 1.2 times the count object's current scale over
        /// 0.1 s, updates the count at the peak, then returns to that captured scale. For example,
        /// scale (1,1,1) goes to (1.2,1.2,1.2) and back.
        /// </summary>
        static ISyncScenarioItem updateCountAnimation(BoosterBase booster) {
            return new SyncScenario(
                new ScaleTween(new List<GameObject> { booster.CountObject, booster.PlusObject }, booster.CountObject.transform.localScale * 1.2f, 0.1f, EaseType.SineOut),
                new ActionScenarioItem(booster.UpdateCount),
                new ScaleTween(new List<GameObject> { booster.CountObject, booster.PlusObject }, booster.CountObject.transform.localScale, 0.1f, EaseType.SineIn)
            );
        }

        public void EnableClicking(BoosterType boosterType, bool enable) {
            // Every booster of the given type is changed, not only the first.
            for (int i = 0; i < Boosters.Count; i++) {
                if (Boosters[i].BoosterType == boosterType) {
                    Boosters[i].Collider.enabled = enable;
                }
            }
        }

        public void UpdateStartWithAnimation(bool playerDataChanged) {
            // A call made while a refresh is already running is dropped, because the running one
            // will update every booster anyway.
            if (gameObject.activeInHierarchy) {
                if (updateOnStart == null) {
                    updateOnStart = updateOnStartCoroutine();
                    StartCoroutine(updateOnStart);
                }
            }
            else {
                // An inactive object cannot run coroutines, so the counts are set without
                // animation.
                SimpleUpdate();
            }
        }

        public void SimpleUpdate() {
            foreach (var booster in Boosters) {
                booster.UpdateCount();
            }
        }

        public void PrepareGame(bool teaching = false) {
            foreach (var booster in Boosters) {
                // A teaching game disables booster clicks before each booster prepares itself.
                booster.Collider.enabled = !teaching;
                booster.PrepareGame();
            }
        }

        public ISyncScenarioItem ShowScenario() {
            // Boosters added to the list after the first call are not included in the cached
            // scenario.
            return _showScenario ?? (_showScenario = createShowScenario());
        }
        ISyncScenarioItem createShowScenario() {
            var items = new List<ISyncScenarioItem>();

            foreach (var booster in Boosters) {
                items.Add(booster.ShowScenario());
            }

            return new CompositeItem(items);
        }

        public ISyncScenarioItem HideScenario() {
            return _hideScenario ?? (_hideScenario = createHideScenario());
        }
        ISyncScenarioItem createHideScenario() {
            var items = new List<ISyncScenarioItem>();

            foreach (var booster in Boosters) {
                items.Add(booster.HideScenario());
            }

            return new CompositeItem(items);
        }
    }
}
