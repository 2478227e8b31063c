/*
 * Base class for MonoBehaviour widgets that run one SyncScenario at a time, with an optional
 * default animation that subclasses supply. Animate interrupts any running scenario, stores the
 * new one in currentScenario and registers onStoped as its stop callback. When the current
 * scenario stops without force, the default starts again, so it keeps repeating while
 * IsAnimateDefault is true and the object is active in the hierarchy. OnEnable stops any scenario
 * left over and tries the default again.
 */
using Assets.ArgoFramework.Scripts.Core;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.UI.Widgets.AnimatedWidgets
{
    public abstract class AnimatedWidgetBase : MonoBehaviour
    {
        private bool isAnimateDefault = false;
        /// <summary>
        /// True only while the running scenario was started by AnimateDefault. Animate clears it,
        /// and AnimateDefault sets it afterwards.
        /// </summary>
        private bool isCurrentAnumationDefault = false;
        protected SyncScenario currentScenario = null;

        protected abstract IList<ISyncScenarioItem> GetDefaultScenarioItems();

        protected virtual void OnDisable()
        { }

        protected virtual void OnEnable()
        {
            if (currentScenario != null)
            {
                currentScenario.Stop();
            }
            AnimateDefault();
        }
        protected SyncScenario Animate(params ISyncScenarioItem[] scenarioItems)
        {
            return Animate((IList<ISyncScenarioItem>)scenarioItems);
        }
        protected virtual SyncScenario Animate(IList<ISyncScenarioItem> scenarioItems)
        {
            // A null or empty list starts nothing and leaves the current scenario running. The
            // caller gets null.
            if (scenarioItems == null || scenarioItems.Count == 0)
            {
                return null;
            }
            isCurrentAnumationDefault = false;
            if (currentScenario != null)
            {
                // The previous scenario is interrupted before currentScenario is replaced by the
                // new one.
                currentScenario.Interrupt();
            }
            SyncScenario scenario = currentScenario = new SyncScenario(scenarioItems, onStoped);
            scenario.Play();
            return scenario;
        }
        /// <summary>
        /// Stop callback for every scenario started by Animate. A scenario that is no longer
        /// current is ignored. For the current one the field is cleared and, unless the stop was
        /// forced, the default animation starts again.
        /// </summary>
        private void onStoped(SyncScenario scenario, bool force)
        {
            if (scenario == currentScenario)
            {
                currentScenario = null;
            }
            else
            {
                return;
            }
            if (!force)
            {
                AnimateDefault();
            }
        }
        protected void AnimateDefault()
        {
            if (!isAnimateDefault || !this.gameObject.activeInHierarchy)
            {
                return; 
            }
            Animate(GetDefaultScenarioItems());
            // Set after Animate, because Animate resets the flag to false.
            isCurrentAnumationDefault = true;
        }
        public bool IsAnimateDefault
        {
            get { return isAnimateDefault; }
            set
            {
                // Passes when the value changes, and also when the running animation is not the
                // default. In that case, setting true while nothing is playing starts the default.
                if (isAnimateDefault != value || !isCurrentAnumationDefault)
                {
                    isAnimateDefault = value;
                    if (value)
                    {
                        if (currentScenario == null)
                        {
                            AnimateDefault();
                        }
                    }
                    else
                    {
                        // Only a default animation is stopped here. A custom scenario keeps
                        // running.
                        if (isCurrentAnumationDefault && currentScenario != null)
                        {
                            currentScenario.Stop();
                        }
                    }
                }
            }
        }
    }
}
