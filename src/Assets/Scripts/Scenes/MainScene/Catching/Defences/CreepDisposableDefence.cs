/*
 * One-shot defence. It fades in when shown, stops a single creep and fades out, and its showing
 * and locked flags gate every hit. Show and Hide reuse two alpha tweens built on first use. Each
 * stops the other's tween before playing its own, so the fades do not fight over the widget's
 * alpha.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using UnityEngine;

namespace Assets.Scripts.Scenes.MainScene.Catching.Defences {
    public class CreepDisposableDefence : CreepAdditonalDefenceBase {
        private const float _DURATION = 0.2f;

        public UIWidget View;

        ISyncScenarioItem _showItem;
        ISyncScenarioItem _hideItem;

        public bool IsLocked {
            get; set;
        }

        /// <summary>
        /// Non-passable, so the hit reported to the creep blocks it.
        /// </summary>
        protected override bool Passable {
            get {
                return false;
            }
        }

        void Awake()
        {
            // Starts invisible until Show is called.
            View.alpha = 0;
        }

        public override bool ProcessTrigger(Collider c)
        {
            // A hit counts only while shown and unlocked, and the defence then hides itself, so it
            // absorbs exactly one creep.
            var isTouched = IsShowing && !IsLocked && base.ProcessTrigger(c);

            if (isTouched)
                Hide();

            return isTouched;
        }

        public void Show(bool force = false) {
            // IsShowing is set at once, before the fade, so hits count during the fade-in.
            IsShowing = true;
            if (!force) {
                if (!hideItem.IsComplete()) {
                    hideItem.Stop();
                }
                showItem.Play();
            }
            else {
                // A forced show sets alpha directly with no tween.
                View.alpha = 1;
            }
        }

        public void Hide(bool force = false) {
            IsShowing = false;
            if (!force) {
                if (!showItem.IsComplete()) {
                    showItem.Stop();
                }
                hideItem.Play();
            }
            else {
                View.alpha = 0;
            }
        }
        
        ISyncScenarioItem showItem
        {
            // 0.2 s fade to full alpha, created once and replayed.
            get { return _showItem ?? (_showItem = new AlphaTween(View, 1, _DURATION)); }
        }

        ISyncScenarioItem hideItem {
            get { return _hideItem ?? (_hideItem = new AlphaTween(View, 0, _DURATION)); }
        }
    }
}
