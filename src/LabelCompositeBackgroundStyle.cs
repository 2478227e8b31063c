/*
 * Picks a background, foreground and frame color by style type. Channels are written as 0–255
 * values divided by 255. Background and frame are the same in all four styles, and only the
 * foreground differs.
 */
using UnityEngine;

public class LabelCompositeBackgroundStyle
{
    private readonly Color GOLD__BACKGROUND_COLOR = new Color(41/255f, 36/255f, 23/255f, 1f);
    private readonly Color GOLD__FOREGROUND_COLOR = new Color(254/255f, 222/255f, 145/255f, 1f);
    private readonly Color GOLD__FRAME_COLOR = new Color(207/255f, 196/255f, 169/255f, 1f);

    private readonly Color MITHRIL__BACKGROUND_COLOR = new Color(41/255f, 36/255f, 23/255f, 1f);
    private readonly Color MITHRIL__FOREGROUND_COLOR = new Color(148/255f, 233/255f, 254/255f, 1f);
    private readonly Color MITHRIL__FRAME_COLOR = new Color(207/255f, 196/255f, 169/255f, 1f);

    private readonly Color STANDART__BACKGROUND_COLOR = new Color(41/255f, 36/255f, 23/255f, 1f);
    private readonly Color STANDART__FOREGROUND_COLOR = new Color(212/255f, 198/255f, 166/255f, 1f);
    private readonly Color STANDART__FRAME_COLOR = new Color(207/255f, 196/255f, 169/255f, 1f);

    private readonly Color START_BATTLE__BACKGROUND_COLOR = new Color(41/255f, 36/255f, 23/255f, 1f);
    private readonly Color START_BATTLE__FOREGROUND_COLOR = new Color(253/255f, 80/255f, 33/255f, 1f);
    private readonly Color START_BATTLE__FRAME_COLOR = new Color(207/255f, 196/255f, 169/255f, 1f);

    /// <summary>
    /// Filled in the constructor and read only through the three getters.
    /// </summary>
    private Color BackgroundColor;
    private Color ForegroundColor;
    private Color FrameColor;

    /// <summary>
    /// A type not covered by the switch leaves all three colors at the default of zero, which is
    /// transparent black.
    /// </summary>
    public LabelCompositeBackgroundStyle(LabelCompositeBackgroundStyleType type)
    {
        switch (type)
        {
            case LabelCompositeBackgroundStyleType.GOLD:
                BackgroundColor = GOLD__BACKGROUND_COLOR;
                ForegroundColor = GOLD__FOREGROUND_COLOR;
                FrameColor = GOLD__FRAME_COLOR;
                break;
            case LabelCompositeBackgroundStyleType.MITHRIL:
                BackgroundColor = MITHRIL__BACKGROUND_COLOR;
                ForegroundColor = MITHRIL__FOREGROUND_COLOR;
                FrameColor = MITHRIL__FRAME_COLOR;
                break;
            case LabelCompositeBackgroundStyleType.STANDART:
                BackgroundColor = STANDART__BACKGROUND_COLOR;
                ForegroundColor = STANDART__FOREGROUND_COLOR;
                FrameColor = STANDART__FRAME_COLOR;
                break;
            case LabelCompositeBackgroundStyleType.START_BATTLE:
                BackgroundColor = START_BATTLE__BACKGROUND_COLOR;
                ForegroundColor = START_BATTLE__FOREGROUND_COLOR;
                FrameColor = START_BATTLE__FRAME_COLOR;
                break;
        }
    }

    public Color GetBackgroundColor()
    {
        return BackgroundColor;
    }

    public Color GetForegroundColor()
    {
        return ForegroundColor;
    }

    public Color GetFrameColor()
    {
        return FrameColor;
    }
}
