/*
 * Unity component that shows a [0,1] value by resizing a foreground sprite against the width the
 * background had at Awake. SetValue clamps the value, scales it to that width and keeps the result
 * between MinWidth and the maximum. It can also hide the foreground when the scaled width falls
 * under MinWidth.
 */
using Assets.ArgoFramework.Scripts.Core;

using System.Diagnostics.CodeAnalysis;

using UnityEngine;


[SuppressMessage(
	"StyleCop.CSharp.OrderingRules",
	"SA1204:StaticElementsMustAppearBeforeInstanceElements",
	Justification = "Use in inspector"), 
SuppressMessage(
	"StyleCop.CSharp.NamingRules",
	"SA1309:FieldNamesMustNotBeginWithUnderscore",
	Justification = "Use in inspector")]
public class LinearProgressBar : MonoBehaviour, IProgressBar
{
    // #INSPECTOR
    public ArgoSprite Background;
    public ArgoSprite Foreground;
    public int MinWidth;
    public bool DisableZeroWidth;

    private int maxWidth;

    private void Awake()
    {
        // Read once, so later changes to the background width are not picked up, and SetValue
        // before Awake scales against 0.
        maxWidth = Background.Width;
    }

    public void SetValue(float value)
    {
        int width = (int)(maxWidth * convertValue(value));

        Foreground.Width = convertWidth(width);

        if (DisableZeroWidth)
        {
            // This uses the width before clamping: with maxWidth 200, MinWidth 10 and value 0.03,
            // width is 6, so the sprite is set to 10 but hidden.
            Foreground.SetActive(!isZeroWidth(width));
        }
    }

    private float convertValue(float val)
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

    private int convertWidth(int width)
    {
        if (width < MinWidth)
        {
            width = MinWidth;
        }

        if (width > maxWidth)
        {
            width = maxWidth;
        }

        return width;
    }

    private bool isZeroWidth(int width)
    {
        return width < MinWidth;
    }
}
