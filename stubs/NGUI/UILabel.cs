// Stand-in for NGUI's UILabel: a text widget; its printed size is worked out from the text and font size.
using UnityEngine;

public class UILabel : UIWidget
{
    [SerializeField] protected string mText = "";
    [SerializeField] protected int mFontSize = 16;
    [SerializeField] protected UIFont mFont;
    [SerializeField] protected Font mTrueTypeFont;

    public string text { get { return mText; } set { mText = value ?? ""; } }
    public int fontSize { get { return mFontSize; } set { mFontSize = value; } }
    public UIFont bitmapFont { get { return mFont; } set { mFont = value; } }
    public Font trueTypeFont { get { return mTrueTypeFont; } set { mTrueTypeFont = value; } }

    // Each character is taken as half the font size wide; lines wrap at the widget's width.
    public Vector2 printedSize
    {
        get
        {
            if (mText.Length == 0) return Vector2.zero;
            float charWidth = mFontSize * 0.5f, maxWidth = 0f;
            int perLine = Mathf.Max(1, Mathf.FloorToInt(width / charWidth)), lines = 0;
            foreach (var line in mText.Split('\n'))
            {
                lines += Mathf.Max(1, (line.Length + perLine - 1) / perLine);
                maxWidth = Mathf.Max(maxWidth, Mathf.Min(line.Length, perLine) * charWidth);
            }
            return new Vector2(maxWidth, lines * mFontSize);
        }
    }
}
