using UnityEngine;

/// <summary>
/// Компонент для установки ширины составного фона UILabel с компонентом CompositeSubstrateResizeController.
/// </summary>
public class LabelCompositeBackground : MonoBehaviour 
{
    public CompositeSubstrateResizeController CompositeSubstrate;

    /// <summary>
    /// Базовая ширина составного фона надписи (для пустой надписи).
    /// </summary>
    public float BackgroundEmptyWidth;
    /// <summary>
    /// Минимальная ширина составного фона надписи.
    /// </summary>
    public float BackgroundMinWidth;
    /// <summary>
    /// Максимальная ширина составного фона надписи.
    /// </summary>
    public float BackgroundMaxWidth;

    void Awake()
    {
        // Zero means take the substrate start width as the empty width.
        if (BackgroundEmptyWidth == 0f)
        {
            BackgroundEmptyWidth = CompositeSubstrate.StartWidth;
        }
    }

    /// <summary>
    /// The given width is added to the empty width, then clamped and truncated to whole pixels.
    /// </summary>
    public void SetBackgroundWidth(float width)
    {
        CompositeSubstrate.SetWidth((int) _ConvertWidthValue(BackgroundEmptyWidth + width));
    }

    public void SetBackgroundForText(UILabel label)
    {
        SetBackgroundWidth(label.printedSize.x);
    }

    /// <summary>
    /// Background, Foreground and Frame must all be assigned; ForegroundLine keeps its colour.
    /// </summary>
    public void SetStyle(LabelCompositeBackgroundStyle style)
    {
        CompositeSubstrate.Background.Color = style.GetBackgroundColor();
        CompositeSubstrate.Foreground.Color = style.GetForegroundColor();
        CompositeSubstrate.Frame.Color = style.GetFrameColor();
    }

    /// <summary>
    /// A limit of zero or less turns that bound off; the maximum wins if the limits cross.
    /// </summary>
    private float _ConvertWidthValue(float width)
    {
        if (BackgroundMaxWidth > 0 && width > BackgroundMaxWidth)
        {
            return BackgroundMaxWidth;
        }

        if (BackgroundMinWidth > 0 && width < BackgroundMinWidth)
        {
            return BackgroundMinWidth;
        }

        return width;
    }
}
