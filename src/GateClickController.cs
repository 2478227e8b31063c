/*
 * Raises a MoveGateEvent on press-down only; releases are ignored, and GameController handles the
 * event.
 */
using Assets.ArgoFramework.Scripts.Core.Events.Impl.GlobalEvents;
using UnityEngine;


public class GateClickController : MonoBehaviour
{
    void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            GlobalEventManager.Instance.Raise(new MoveGateEvent());
        }
    }
}
