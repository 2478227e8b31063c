/*
 * Widens a background sprite to fit a label's printed width plus a base width, clamped to a
 * minimum and a maximum.
 */
using UnityEngine;

public class LabelBackground : MonoBehaviour 
{
    public ArgoSprite Background;
    public float BackgroundEmptyWidth = 110f;
    public float BackgroundMinWidth = 110f;
    public float BackgroundMaxWidth = 550f;

    void Awake()
    {
        // A base width of zero means the sprite's current width is used as the base.
        if (BackgroundEmptyWidth == 0f)
        {
            BackgroundEmptyWidth = Background.Width;
        }
    }

    public void SetBackgroundWidth(float width)
    {
        Background.Width = (int)convertWidthValue(BackgroundEmptyWidth + width);
    }

    public void SetBackgroundForText(UILabel label)
    {
        SetBackgroundWidth(label.printedSize.x);
    }

    /// <summary>
    /// A limit of zero or less turns that bound off. The maximum is checked first. With base 110,
    /// text 300 gives 410, and text 500 gives 610, which clamps to 550.
    /// </summary>
    private float convertWidthValue(float width)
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
