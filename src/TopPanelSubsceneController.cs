/*
 * Receives subscene events by name. The main load event activates the panel's object and makes the
 * panel fully opaque, while the session-state event has no effect.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.Scripts.CommonImpl.Players;
using UnityEngine;

public class TopPanelSubsceneEvents
{
    public const string LoadSubsceneMainEvent = "LoadSubsceneMainEvent";
    public const string SetSessionStateEvent = "SetSessionState";
}

public class TopPanelSubsceneContext
{ }

public class TopPanelSubsceneController: MonoBehaviour, ISubsceneObjectController
{
    private const string _CREEPS_COUNT_TEMPLATE = "{0} creeps";
    public UIPanel Panel;

    SimulateScenarioItem tween;

    public void UpdateData(string eventType, object contextObject)
    {
        // The cast runs before the switch, so a context of another type throws even for event
        // names that are not handled. A null context casts without error.
        var context = (TopPanelSubsceneContext)contextObject;
        switch (eventType)
        {
            case TopPanelSubsceneEvents.LoadSubsceneMainEvent:
                onLoadSubsceneMainEvent(context);
                break;
            case TopPanelSubsceneEvents.SetSessionStateEvent:
                onSetSessionStateEvent(context);
                break;
        }
    }

    private void onLoadSubsceneMainEvent(TopPanelSubsceneContext context)
    {
        gameObject.SetActive(true);
        Panel.alpha = 1;
    }

    private void onSetSessionStateEvent(TopPanelSubsceneContext context)
    {
    }
}
