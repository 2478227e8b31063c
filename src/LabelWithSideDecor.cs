/*
 * Centres a label between two decor sprites and keeps them at half the printed text width plus
 * Offset on each side. The synchronous SetText only moves the decors. The coroutine overload can
 * hide the decors and stop their flickering first, change the text, restart the flickering, and
 * finally set their visibility. Both decors are optional. Nothing happens without a label.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Box with label and side deco elements
/// </summary>
public class LabelWithSideDecor : ArgoWidget 
{
    public UILabel ActionDescription;
    public ArgoSprite ActionDescriptionLeftDecor;
    public ArgoSprite ActionDescriptionRightDecor;

    /// <summary>
    /// Horizontal offset for decors relative to the label edges
    /// </summary>
    public float Offset = 0f;

    /// <summary>
    /// Applies the same color to the label and both decor sprites.
    /// </summary>
    public void SetColor(Color color)
    {
        setColor(ActionDescription, color);
        setColor(ActionDescriptionLeftDecor, color);
        setColor(ActionDescriptionRightDecor, color);
    }
    /// <summary>
    /// Must run as a coroutine. With animateDecor on, the decors are hidden and it yields on the
    /// left decor's StopFlickering, then the right one's, before the text changes. Each decor then
    /// needs a ShiftAndFadeWidget.
    /// </summary>
    public IEnumerator SetText(string text, bool showDecor, bool animateDecor)
    {
        if (ActionDescription != null)
        {
            if(animateDecor)
            {
                setActive(ActionDescriptionLeftDecor, false);
                setActive(ActionDescriptionRightDecor, false);
                if (ActionDescriptionLeftDecor != null)
                    yield return ActionDescriptionLeftDecor.GetComponent<ShiftAndFadeWidget>().StopFlickering();
                if (ActionDescriptionRightDecor != null)
                    yield return ActionDescriptionRightDecor.GetComponent<ShiftAndFadeWidget>().StopFlickering();
            }
            // Calls the synchronous overload below, which updates the text and moves the decors.
            SetText(text);
            if(animateDecor)
            {
                if (ActionDescriptionLeftDecor != null)
                    ActionDescriptionLeftDecor.GetComponent<ShiftAndFadeWidget>().SetFlickering(true);
                if (ActionDescriptionRightDecor != null)
                    ActionDescriptionRightDecor.GetComponent<ShiftAndFadeWidget>().SetFlickering(true);
            } 
            // Final visibility follows showDecor in both modes, so the decors hidden above become
            // visible again only if showDecor is true.
            setActive(ActionDescriptionLeftDecor, showDecor);
            setActive(ActionDescriptionRightDecor, showDecor);
        }
    }

    public void SetText(string text)
    {
        if (ActionDescription != null)
        {
            ActionDescription.text = text;

            // A printed width of 120 and an Offset of 10 give 70. The left decor goes to x -70 and
            // the right to x 70, and both keep their y and z.
            float offset = ActionDescription.printedSize.x/2 + Offset;
            
            if (ActionDescriptionLeftDecor != null)
            {
                ActionDescriptionLeftDecor.transform.localPosition = new Vector3(-offset,
                    ActionDescriptionLeftDecor.transform.localPosition.y, ActionDescriptionLeftDecor.transform.localPosition.z);
            }
            
            if (ActionDescriptionRightDecor != null)
            {
                ActionDescriptionRightDecor.transform.localPosition = new Vector3(offset,
                    ActionDescriptionRightDecor.transform.localPosition.y, ActionDescriptionRightDecor.transform.localPosition.z);
            }
        }
    }
}
