/*
 * Unity component that maps a [0,1] value onto the range IndicatorMinValue..IndicatorMaxValue. It
 * drives either the width or the fill amount of the indicator background and, if set, a foreground
 * kept a fixed rim smaller. Init computes the range span and the rim from the sprites' starting
 * sizes. SetValue runs Init first when needed, so the rim is always measured before any value is
 * applied. Awake applies StartValue only if Init has not already run.
 */
using Assets.ArgoFramework.Scripts.Core;

using System.Diagnostics.CodeAnalysis;

using UnityEngine;


[DisallowMultipleComponent, SuppressMessage(
	"StyleCop.CSharp.NamingRules",
	"SA1309:FieldNamesMustNotBeginWithUnderscore",
	Justification = "Use in inspector")]
public class ProgressBar : MonoBehaviour, IProgressBar
{
    // #INSPECTOR
    public ArgoSprite Background;
    public ArgoSprite IndicatorBackground;
    public ArgoSprite IndicatorForeground;

    public float IndicatorMinValue;
    public float IndicatorMaxValue;

    public ProgressBarEffect Effect;
    public float StartValue;

    private float Value;

    private float Delta;
    /// <summary>
    /// Size gap between background and foreground, measured in Init: pixels for Width, fill units
    /// for Fill.
    /// </summary>
    private float IndicatorRim;

    private bool initialized;

    private void Awake()
    {
        if (!initialized)
        {
            Init();

            SetValue(StartValue);
        }
    }

    public void Init()
    {
        Delta = IndicatorMaxValue - IndicatorMinValue;

        if (null != IndicatorForeground)
        {
            switch (Effect)
            {
                case ProgressBarEffect.Width:
                    IndicatorRim = IndicatorBackground.Width - IndicatorForeground.Width;
                    break;

                case ProgressBarEffect.Fill:
                    IndicatorRim = IndicatorBackground.FillAmount - IndicatorForeground.FillAmount;
                    break;
            }
        }

        initialized = true;
    }

    public void SetValue(float val)
    {
        if (!initialized)
        {
            Init();
        }

        Value = _ConvertValue(val);

        // Example: min 20, max 220 and value 0.5 give 20 + 200 * 0.5 = 120; with a rim of 4 the
        // foreground becomes 116.
        var resultValue = IndicatorMinValue + Delta * Value;

        // An Effect other than Width or Fill matches no case, so no sprite changes, though Value
        // is still stored.
        switch (Effect)
        {
            case ProgressBarEffect.Width:
                IndicatorBackground.Width = (int)resultValue;
                if (null != IndicatorForeground)
                {
                    IndicatorForeground.Width = (int)(resultValue - IndicatorRim);
                }
                break;

            case ProgressBarEffect.Fill:
                IndicatorBackground.FillAmount = resultValue;
                if (null != IndicatorForeground)
                {
                    IndicatorForeground.FillAmount = resultValue - IndicatorRim;
                }
                break;
        }
    }

    /// <summary>
    /// Value of tag [0; 1].
    /// </summary>
    /// <returns>Value.</returns>
    public float GetValue()
    {
        // Returns the clamped input, not the mapped indicator size.
        return Value;
    }

    /// <summary>
    /// Clamp value to [0;1] interval.
    /// </summary>
    /// <param name="val">Value to convert.</param>
    /// <returns>Converted [0;1] value.</returns>
    public float _ConvertValue(float val)
    {
        if (val < 0f)
        {
            return 0f;
        }

        if (val > 1.0f)
        {
            return 1.0f;
        }

        return val;
    }
}
