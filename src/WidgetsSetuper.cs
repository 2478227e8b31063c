/*
 * Static setters that apply a value to a UI widget and skip the call when the target is null, so
 * callers need no null checks. There are also helpers that clamp progress values, shorten long
 * strings, start or stop a cyclic scale animation, and align a list of controllers. The class is
 * also the base of EntityWidget.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Загружает в виджет данные.
/// </summary>
public class WidgetsSetuper : MonoBehaviour
{
    public static void SetTexture(UITexture target, Texture2D texture2D)
    {
        if (null != target)
        {
            target.mainTexture = texture2D;
        }
    }

    public static void SetSprite(UISprite target, string spriteName)
    {
        if (null != target)
        {
            target.spriteName = spriteName;
        }
    }

    public static void SetSprite(ArgoSprite target, string spriteName)
    {
        if (null != target)
        {
            target.SpriteName = spriteName;
        }
    }

    public static void SetAlpha(UISprite target, float value)
    {
        if (null != target)
        {
            // Only alpha changes. The red, green and blue channels are read back from the current
            // color.
            target.color = new Color(target.color.r, target.color.g, target.color.b, value);
        }
    }

    public static void SetAlpha(ArgoSprite target, float value)
    {
        if (null != target)
        {
            target.Color = new Color(target.Color.r, target.Color.g, target.Color.b, value);
        }
    }

    public static void SetText(UILabel target, string text)
    {
        if (null != target)
        {
            target.text = text;
        }
    }

    public static void SetTextCaps(UILabel target)
    {
        if (null != target)
        {
            // Uppercases whatever text the label already has, so the text must be set first.
            target.text = target.text.ToUpper();
        }
    }

    public static void SetActive(MonoBehaviour target, bool active)
    {
        // Both the component and its GameObject are checked before toggling the whole object.
        if (null != target && null != target.gameObject)
        {
            target.gameObject.SetActive(active);
        }
    }

    public static void SetActive(GameObject target, bool active)
    {
        if (null != target)
        {
            target.SetActive(active);
        }
    }

    public static void SetColor(UIWidget target, Color color)
    {
        if (null != target)
        {
            target.color = color;
        }
    }

    public static void SetColor(ArgoSprite target, Color color)
    {
        if (null != target)
        {
            target.Color = color;
        }
    }


    /// <summary>
    /// Unlike the other setters, this overload is an instance method, so it needs a WidgetsSetuper
    /// to call it.
    /// </summary>
    public void SetFillAmount(UISprite target, float value)
    {
        if (null != target)
        {
            target.fillAmount = value;
        }
    }

    public static void SetFillAmount(ArgoSprite target, float value)
    {
        if (null != target)
        {
            target.FillAmount = value;
        }
    }

    public static void SetUISliderValue(UISlider slider, float value)
    {
        if (null != slider)
        {
            slider.value = value;
        }
    }

    public static void SetProgressBarValue(LinearProgressBar progressBar, float value)
    {
        if (null != progressBar)
        {
            // The value is clamped to 0..1 before it reaches the bar.
            progressBar.SetValue(converPrograssBarValue(value));
        }
    }

    /// <summary>
    /// Обрезает текст, если превышает длину в символах, заменяя оставшийся конец под ...
    /// Если текст меньше максимальной длины, то возвращается как есть.
    /// </summary>
    public static string TrimStringEnd(string typeName, int maxLength)
    {
        // Text of 9 characters with a limit of 5 becomes the first 5 characters plus "...", 8 in
        // all. Text at or under the limit is returned unchanged.
        if (typeName.Length > maxLength)
        {
            typeName = typeName.Substring(0, maxLength) + "...";
        }

        return typeName;
    }
    
    /// <summary>
    /// Засетить состояние SimpleScaleCyclicalAnimationWidget: стартует или стопает.
    /// </summary>
    public static void SetSimpleScaleCyclicalAnimationWidgetAnimation(GameObject obj, bool state)
    {
        if (null != obj)
        {
            SimpleScaleCyclicalAnimationWidget simpleScaleCyclicalAnimationWidget = obj.GetComponent<SimpleScaleCyclicalAnimationWidget>();
            if (null != simpleScaleCyclicalAnimationWidget)
            {
                // A start happens only if the animation is complete, and a stop only if it is not.
                // Repeated calls with the same state then leave a running animation alone.
                if (state)
                {
                    if (simpleScaleCyclicalAnimationWidget.IsComplete())
                    {
                        simpleScaleCyclicalAnimationWidget.StartAnimation();
                    }
                }
                else
                {
                    if (!simpleScaleCyclicalAnimationWidget.IsComplete())
                    {
                        simpleScaleCyclicalAnimationWidget.StopAnimation();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Align all given elements.
    /// </summary>
    public static void Align(List<AlignController> alignControllers)
    {
        // A null list is ignored. Each controller aligns in list order.
        if (alignControllers != null)
        {
            foreach (AlignController alignController in alignControllers)
            {
                alignController.Align();
            }
        }
    }

    /// <summary>
    /// Clamps to 0..1, so -0.2 becomes 0 and 1.5 becomes 1. NaN fails both comparisons and is
    /// returned as NaN.
    /// </summary>
    private static float converPrograssBarValue(float value)
    {
        if (value < 0)
        {
            return 0;
        }
        else if (value > 1)
        {
            return 1;
        }
        else
        {
            return value;
        }
    }
}
