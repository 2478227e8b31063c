using UnityEngine;

/// <summary>
/// Компонент для изменения ширины составной подложки.
/// </summary>
public class CompositeSubstrateResizeController: MonoBehaviour
{
    /// <summary>
    /// Разница высот отдельных спрайтов компонетов подложки (в пикселях).
    /// Используется для вычисления масштаба переднего плана.
    /// </summary>
    public int DeltaHeigth = 14;

    /// <summary>
    /// Разница ширин отдельных спрайтов компонетов подложки (в пикселях).
    /// При изменении ширины полной подложки, происходит добавление или вычитание разницы.
    /// </summary>
    public int DeltaWidth = 22;

    public ArgoSprite Background;
    public ArgoSprite Foreground;
    public ArgoSprite ForegroundLine;
    public ArgoSprite Frame;

    /// <summary>
    /// Значение для ширины на момент запуска.
    /// </summary>
    public int StartWidth;

    private float ForegroundScale;
    private int Width;

    /// <summary>
    /// A StartWidth of zero or less leaves the sprites at their scene sizes until SetWidth is
    /// called.
    /// </summary>
    void Awake()
    {
        if (StartWidth > 0)
        {
            SetWidth(StartWidth);
        }
    }

    /// <summary>
    /// Width is stored first so GetWidth reflects the request even when some sprites are missing.
    /// </summary>
    public void SetWidth(int width)
    {
        Width = width;
        _SetBackgroundWidth(width);
        _SetForegroundWidth(width);
        _SetForegroundLineWidth(width);
        _SetFrameWidth(width);
    }

    public int GetWidth()
    {
        return Width;
    }

    private void _SetBackgroundWidth(int width)
    {
        if (null != Background)
        {
            Background.Width = width;
        }
    }

    private void _SetForegroundWidth(int width)
    {
        if (null != Foreground)
        {
            if (null != Background)
            {
                // Foreground is scaled so its height sits DeltaHeigth inside the background: a 100
                // px background with 14 gives a scale of 0.86.
                ForegroundScale = (Background.Height - DeltaHeigth) / (float) Background.Height;
                Foreground.Height = Background.Height;
            }
            else
            {
                // Without a background the foreground keeps its current x scale, applied evenly to
                // all axes.
                ForegroundScale = Foreground.transform.localScale.x;
            }
            Foreground.transform.localScale = new Vector3(ForegroundScale, ForegroundScale, ForegroundScale);
            // Width is divided by the scale so the scaled result is width minus DeltaWidth on
            // screen: 200 wide with 22 and scale 0.86 gives 207.
            Foreground.Width = (int)((width - DeltaWidth) * (1 / ForegroundScale));
        }
    }

    private void _SetForegroundLineWidth(int width)
    {
        if (null != ForegroundLine)
        {
            ForegroundLine.Width = (int)((width - DeltaWidth) * (1 / ForegroundLine.transform.localScale.x));
        }
    }

    private void _SetFrameWidth(int width)
    {
        if (null != Frame)
        {
            Frame.Width = width;
        }
    }
}
