using Assets.ArgoFramework.Scripts.Core.Tween.TweenValueProviders.Base;
using UnityEngine;

/// <summary>
/// Lets a float tween drive a progress bar.
/// </summary>
public class ProgressBarValueProvider : MonoBehaviour, IValueProvider<float>
{
    public UIProgressBar ProgressBar;

    public float Value
    {
        get { return ProgressBar.value; }
        set { ProgressBar.value = value; }
    }
}
