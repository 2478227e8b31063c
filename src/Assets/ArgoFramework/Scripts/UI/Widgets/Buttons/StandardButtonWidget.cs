/*
 * Scales and fades a button and its child widgets through animation scenarios, plays a press
 * sound, and on click calls a method set in the inspector. Awake records the resting scale and
 * each child widget's alpha. The press squash, idle bounce, hide and show animations are all built
 * from those recorded values, so Awake must run before any of them. OnPress starts the sound
 * coroutine and stores it, and the coroutine started by OnClick can wait on that stored coroutine
 * before invoking the callback.
 */
using System.Collections;
using System.Collections.Generic;
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core;
using Assets.ArgoFramework.Scripts.Core.Audio;
using Assets.ArgoFramework.Scripts.Core.ConstantsContainers;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using Assets.ArgoFramework.Scripts.UI.Widgets.AnimatedWidgets;
using Assets.Scripts.CommonUI.AnimatedWidgets;
using UnityEngine;


namespace Assets.ArgoFramework.Scripts.UI.Widgets.Buttons
{
    public class StandardButtonWidget: AnimatedWidgetBase, ButtonsPanelController.IButtonsPanelElement
    {
        [ChooseFromRegisteredList(typeof(UISounds))]
        public string OnPressSound = "None";

        /// <summary>
        /// Fraction of deformation on press: x grows by this much and y shrinks by half of it. With
        /// 0.05 and a unit scale, the press target is (1.05, 0.975, 1).
        /// </summary>
        public float PressScale = 0.05f;

        /// <summary>
        /// Factor applied to y in the first step of the idle bounce and to x in the second step.
        /// </summary>
        public float DefaultBounsScale = 1.07f;
        /// <summary>
        /// Multiplier on the resting scale that Hide shrinks the button to, e.g. 0.8 of its size.
        /// </summary>
        public float StartScale = 0.8f;
        /// <summary>
        /// Delay that Show waits before the child widgets start to fade in.
        /// </summary>
        public float StartWaiteTime = 0f;
        public float PauseForDefaultAnimate = 0.5f;

        public bool IsAnimatePress = true;
        public bool DefaultAnimate = false;
        public List<GameObject> Widgets;

        public GameObject CallbackObject;
        public string CallbackMethod;
        /// <summary>
        /// When true, the click callback waits for the press sound coroutine to end.
        /// </summary>
        public bool WaiteSound = false;

        /// <summary>
        /// Resting scale taken in Awake. Every animation target is derived from it rather than from
        /// the current scale, which may be mid-animation.
        /// </summary>
        private Vector3 defaultScale;
        /// <summary>
        /// Alphas kept in the same index order as Widgets, so Show can restore each widget's own
        /// alpha.
        /// </summary>
        private List<float> defaultWidgetsAlpha;
        private Callback callback;
        /// <summary>
        /// Coroutine from the most recent press sound. It stays null until the first press.
        /// </summary>
        private Coroutine soundCoroutine;

        private void Awake()
        {

            // Read before any animation runs, so the stored value is the unanimated scale.
            defaultScale = gameObject.transform.localScale;
            IsAnimateDefault = DefaultAnimate;

            defaultWidgetsAlpha = new List<float>(Widgets.Count);
            // A null entry or a widget without a UIWidget throws inside the loop. The catch logs
            // this object's name so the broken button can be found, then rethrows, and Awake
            // fails.
            try
            {
                foreach (GameObject widget in Widgets)
                {
                    UIWidget wi = widget.GetComponent<UIWidget>();
                    defaultWidgetsAlpha.Add(wi.alpha);
                }
            }
            catch (System.Exception)
            {
                DebugController.LogError(gameObject.name);
                throw;
            }

            // The callback is built only when both the target and the method name are set.
            // Otherwise it stays null and OnClick does nothing.
            if (CallbackObject != null && !string.IsNullOrEmpty(CallbackMethod))
            {
                callback = new Callback(CallbackObject, CallbackMethod);
            }
        }

        private void OnPress(bool isPresed)
        {
            if (IsAnimatePress)
            {
                // Only the press-down message animates and plays the sound. The release passes
                // false and is ignored. If IsAnimatePress is off, no sound plays either.
                if (isPresed)
                {
                    AnimatePress();
                    soundCoroutine = UIAudioPlayer.Instance.PlaySound(OnPressSound);
                }
            }
        }

        private void OnClick()
        {
            if (callback == null) return;
            StartCoroutine(startCallbackCoroutine());
        }

        private IEnumerator startCallbackCoroutine()
        {
            // Yielding a Coroutine resumes only after that coroutine finishes. Without a stored
            // sound, or with WaiteSound off, the callback runs on the first step.
            if (WaiteSound && soundCoroutine != null)
            {
                yield return soundCoroutine;
            }
            callback.Invoke();
        }

        protected override IList<ISyncScenarioItem> GetDefaultScenarioItems()
        {
            // An empty array gives the base class no idle animation to run.
            if (!DefaultAnimate) return new ISyncScenarioItem[0];

            // With a resting scale of (1,1,1) and a factor of 1.07, the bounce goes to (1,1.07,1),
            // then (1.07,1,1), then back to (1,1,1), with PauseForDefaultAnimate between repeats.
            Vector3 scaleSmth = defaultScale;
            scaleSmth.y = scaleSmth.y * DefaultBounsScale;
            Vector3 scaleAll = defaultScale;
            scaleAll.x = scaleAll.x * DefaultBounsScale;
            return AnimationsHelper.GetScaleBounsScenario(gameObject, scaleSmth, scaleAll, defaultScale, PauseForDefaultAnimate);
        }

        public virtual SyncScenario AnimatePress()
        {
            return this.Animate( AnimationsHelper.GetPressScenario(gameObject,
                new Vector3(defaultScale.x*(1+PressScale), defaultScale.y*(1-PressScale*0.5f), defaultScale.z),
                defaultScale));
        }

        public virtual ISyncScenarioItem Hide()
        {
            // Idle animation is turned off first, so it does not restart while the button is
            // hidden.
            IsAnimateDefault = false;
            return Animate(AnimationsHelper.Hide(Widgets, gameObject, defaultScale*StartScale));
        }

        public virtual ISyncScenarioItem Show()
        {
            IsAnimateDefault = true;

            List<ISyncScenarioItem> itemList = new List<ISyncScenarioItem>(Widgets.Count);

            for (int i = 0; i < Widgets.Count; i++)
            {
                // A widget with no recorded alpha fades to 1. Each fade is linear and lasts 0.3
                // seconds.
                itemList.Add(new AlphaTween(Widgets[i], (i >= defaultWidgetsAlpha.Count) ? 1f : defaultWidgetsAlpha[i], 0.3f,
                    EaseType.Linear, TweenEndValueType.To, null));
            }
            CompositeItem itemComposite = new CompositeItem(itemList);

            itemList = new List<ISyncScenarioItem>(2);
            // The waiter comes first, so the scenario waits StartWaiteTime and then runs all the
            // fades together.
            itemList.Add(new TimeWaiterScenarioItem(StartWaiteTime, true));
            itemList.Add(itemComposite);

            // This scenario is played right away on its own. Only the scenario from
            // AnimationsHelper.Show below goes through Animate and is returned.
            SyncScenario scen = new SyncScenario(itemList);
            scen.Play();

            return Animate(AnimationsHelper.Show(Widgets, gameObject, defaultScale, defaultWidgetsAlpha, StartWaiteTime));
        }
    }
}
