/*
 * Switches groups of UI widgets between an enabled color and a disabled color. ToggleWidget stores
 * the state and passes it to each color set, which recolors its own widgets. Awake applies the
 * initial state chosen in the inspector.
 */
using Assets.ArgoFramework.Scripts.Core;

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

[Serializable]
[SuppressMessage(
	"StyleCop.CSharp.OrderingRules",
	"SA1201:ElementsMustAppearInTheCorrectOrder",
	Justification = "Use in inspector")]
public class ToggleColorWidgetSet
{
    // via inspector
    public List<UIWidget> Widgets;

    public UnityEngine.Color DecorsColorEnable;
    public UnityEngine.Color DecorsColorDisable;

    /// <summary>
    /// A null list and null entries are skipped, so partly filled inspector lists still work.
    /// </summary>
    public void SetToggle(bool state)
    {
        if (null == Widgets)
        {
            return;
        }

        foreach (UIWidget widget in Widgets)
        {
            if (null != widget)
            {
                widget.color = !state ? DecorsColorDisable : DecorsColorEnable;
            }
        }
    }
}

[SuppressMessage(
	"StyleCop.CSharp.OrderingRules",
	"SA1201:ElementsMustAppearInTheCorrectOrder",
	Justification = "Use in inspector")]
public class ToggleWidget : ArgoWidget
{
    //#INSPECTOR
    public List<ToggleColorWidgetSet> ColorWidgetSets;

    private bool isEnabled;

    /// <summary>
    /// Read only in Awake, to pick the starting state.
    /// </summary>
    public ToggleInitializeStateType InitializeState = ToggleInitializeStateType.DISABLE;

    public bool IsEnabled
    {
        get { return isEnabled; }
    }

    private void Awake()
    {
        SetToggle(ToggleInitializeStateType.ENABLE == InitializeState);
    }

    /// <summary>
    /// Toggle colors, switch sprite.
    /// </summary>
    /// <param name="state">State.</param>
    public void SetToggle(bool state)
    {
        isEnabled = state;

        // ColorWidgetSets itself must be assigned; only its entries are checked for null.
        foreach (ToggleColorWidgetSet widgetSet in ColorWidgetSets)
        {
            if (null != widgetSet)
            {
                widgetSet.SetToggle(state);
            }
        }
    }
}
