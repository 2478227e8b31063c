/*
 * A toggle-style button that tints every StateWidget with ActiveColor or InactiveColor. On click
 * it can flip its checked state, then calls the configured method with that state as the argument.
 * Awake always starts it unchecked.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core;
using UnityEngine;

public class ColorStateCallbackButton : CallbackButton
{
    public List<UIWidget> StateWidgets;
    public Color ActiveColor;
    public Color InactiveColor;
    public bool ToggleOnClick = false;

    protected bool Checked = false;

    void Awake()
    {
        SetChecked(false);
    }

    protected virtual void OnClick()
    {
        if (ToggleOnClick)
        {
            SetChecked(!Checked);
        }
        // A new Callback is built on each click, so it carries the Checked value after any toggle.
        if (CallbackObject != null && CallbackMethod != null)
        {
            Callback cb = new Callback(CallbackObject.gameObject, CallbackMethod, Checked);
            cb.Invoke();
        }
    }

    public void SetChecked(bool state)
    {
        Checked = state;
        foreach (UIWidget widget in StateWidgets)
        {
            widget.color = state ? ActiveColor : InactiveColor;
            // Invalidate is called after the color change so the widget redraws with the new
            // color.
            widget.Invalidate(false);
        }
    }

    public bool IsChecked()
    {
        return Checked;
    }
}
