/*
 * Sets the label text and resizes the background's height to the printed text plus the top and
 * bottom padding.
 */
using UnityEngine;

public class HorizontalTextBox : MonoBehaviour 
{
    public ArgoSprite Background;
    public UILabel Text;

    public int TopOffset = 3;
    public int BottomOffset = 5;

    public void SetText(string text)
    {
        Text.text = text;
        Background.Height = GetHeight();
    }

    public string GetText()
    {
        return Text.text;
    }

    public int GetHeight()
    {
        // Printed height is truncated to an int before the padding is added. A height of 20.6
        // gives 20 + 3 + 5 = 28.
        return (int) Text.printedSize.y + TopOffset + BottomOffset;
    }
}
