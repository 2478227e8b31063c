/*
 * Toggle button: a click flips the subclass-defined Enable flag and fades Cross to match, hidden
 * when Enable is true and fully visible when it is false. On enable, Cross is set to the current
 * state with a 0.01-second tween, which acts as an almost instant snap.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using Assets.ArgoFramework.Scripts.UI.Widgets.AnimatedWidgets;
using UnityEngine;

public abstract class CheckButtonWidget : AnimatedWidgetBase
{
	public GameObject Cross;
    public float ShowHideCrossTime = 0.5f;

    protected abstract bool Enable { get; set; }

    protected override void OnEnable()
	{
        base.OnEnable();
		animateCross(Enable, 0.01f);
	}

	private void OnClick()
	{
		bool flag = !Enable;
		Enable = flag;
		animateCross(flag, ShowHideCrossTime);
	}

    protected override IList<ISyncScenarioItem> GetDefaultScenarioItems()
    {
        return new ISyncScenarioItem[] {};
    }

    private void animateCross(bool fade, float duration)
	{
		if (Cross != null)
		{
		    // fade true targets alpha 0, false targets alpha 1, using the back-in ease.
		    Animate(new AlphaTween(Cross, (!fade) ? 1f : 0f, duration, TweenPerformer.Ease[EaseType.BackIn]));
		}
	  }
}
