/*
 * Pushes one text to the plain label and the decorated label. It then resizes whichever background
 * component is assigned to the label's printed width and makes the collider as wide as that
 * background.
 */
using UnityEngine;

public class LabelWithBackground : MonoBehaviour 
{
    public UILabel Label;
    public LabelWithSideDecor LabelWithDecor;
    public LabelBackground LabelBackground;
    public LabelCompositeBackground LabelCompositeBackground;
    public BoxCollider Collider;

    public void SetText(string text)
    {
        if (Label != null)
        {
            Label.text = text;
        }
        
        if (LabelWithDecor != null)
        {
            LabelWithDecor.SetText(text);
        }

        if (null != LabelBackground)
        {
            // The background measures Label, so Label must be assigned when LabelBackground is.
            LabelBackground.SetBackgroundForText(Label);
            
            //При перерасчете размеров фона, нужно перерасчитать размер коллайдера.
            if (Collider != null)
            {
                // The collider keeps its height. The two-argument Vector3 sets z to 0.
                Collider.size = new Vector3(LabelBackground.Background.Width, Collider.size.y);
            }
        }

        if (null != LabelCompositeBackground)
        {
            LabelCompositeBackground.SetBackgroundForText(Label);
            
            //При перерасчете размеров фона, нужно перерасчитать размер коллайдера.
            if (Collider != null)
            {
                // Uses the width last passed to the composite controller, which is already
                // clamped.
                Collider.size = new Vector3(LabelCompositeBackground.CompositeSubstrate.GetWidth(), Collider.size.y);
            }
        }
    }

    /// <summary>
    /// The composite background wins when both are set. The result is its Background sprite's
    /// width.
    /// </summary>
    public int GetButtonWidth()
    {
        if (LabelCompositeBackground != null)
        {
            return LabelCompositeBackground.CompositeSubstrate.Background.Width;
        }
        if (LabelBackground != null)
        {
            return LabelBackground.Background.Width;
        }
        // Zero when neither background is assigned.
        return 0;
    }
}
