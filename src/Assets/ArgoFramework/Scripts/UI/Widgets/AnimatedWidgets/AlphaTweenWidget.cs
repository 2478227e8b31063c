/*
 * Fades a widget's alpha using the TweenWidget's inherited functionData: one method returns a
 * tween toward its end value and the other plays a tween to its start value right away.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.UI.Widgets.AnimatedWidgets
{
    public class AlphaTweenWidget : TweenWidget
    {
        public override ISyncScenarioItem GetScenarioItem()
        {
            return new AlphaTween(this, functionData.EndValue, functionData.Duration,
                functionData.Function.SimulateFunction, TweenEndValueType.To, null);
        }
        public override void SetStartValue()
        {
            // This uses the constructor without a duration or easing function, and the tween is
            // played here rather than returned.
            new AlphaTween(this, functionData.StartValue, TweenEndValueType.To, null).Play();
        }
    }
}
