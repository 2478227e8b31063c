/*
 * Base for tween widgets: subclasses set the start state and supply a scenario item, and Play
 * resets to that state, starts the item and waits on it through this behaviour.
 */
using Assets.ArgoFramework.Scripts.Core.ArgoMath;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.UI.Widgets.AnimatedWidgets
{
    public abstract class TweenWidget : MonoBehaviour
    {
        [SerializeField]
        protected BoundedFloatFunction functionData;

        public abstract void SetStartValue();
        public abstract ISyncScenarioItem GetScenarioItem();

        [ContextMenu("Play")]
        public void Play()
        {
            SetStartValue();
            this.WaitOperations(GetScenarioItem().PlayAndReturnSelf());
        }
    }
}
