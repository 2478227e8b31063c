/*
 * Shows one progress point's state. NotStarted and Active leave the background untoggled, and Done
 * toggles it. Each state turns on at most one of the two marks. A value outside the three cases
 * changes nothing.
 */
using UnityEngine;

public class DiscreteProgressPoint: MonoBehaviour
{
    public ToggleWidget Background;
    public ArgoSprite ActiveMark;
    public ArgoSprite DoneMark;

    public void SetState(DiscreteProgressPointState state)
    {
        switch (state)
        {
            case DiscreteProgressPointState.NotStarted:
                Background.SetToggle(false);

                ActiveMark.gameObject.SetActive(false);
                DoneMark.gameObject.SetActive(false);
                break;
            case DiscreteProgressPointState.Active:
                Background.SetToggle(false);

                ActiveMark.gameObject.SetActive(true);
                DoneMark.gameObject.SetActive(false);
                break;
            case DiscreteProgressPointState.Done:
                Background.SetToggle(true);

                ActiveMark.gameObject.SetActive(false);
                DoneMark.gameObject.SetActive(true);
                break;
        }
    }
}
