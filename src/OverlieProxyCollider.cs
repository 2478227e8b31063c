using Assets.ArgoFramework.Scripts.Core.Helpers;
using System.Collections.Generic;
using UnityEngine;

public class OverlieProxyCollider : MonoBehaviour
{
    public BoxCollider ProxyCollider;

    private BoxCollider soucreCollider;
    private HashSet<ProxyColliderActions> proxyActions;

    private bool firstDragAction = false;

    public void SetSource(
        BoxCollider sourceCollider,
        Bounds bounds,
        params ProxyColliderActions[] actions)
    {

        soucreCollider = sourceCollider;
        // A zero-size bounds means none was given, so the source collider's own box is copied.
        if (bounds.size != Vector3.zero)
        {
            ProxyCollider.size = bounds.size;
            ProxyCollider.center = bounds.center;
        }
        else
        {
            ProxyCollider.size = sourceCollider.size;
            ProxyCollider.center = sourceCollider.center;
        }

        gameObject.SetCameraRelativePositionVector(sourceCollider.gameObject.GetCameraRelativePositionVector());
        gameObject.transform.rotation = sourceCollider.transform.rotation;
        gameObject.transform.localScale = sourceCollider.gameObject.GetTotalScale();

        // Null or empty actions fall back to click, drag and press; duplicates collapse in the
        // set.
        proxyActions = (actions == null || actions.Length <= 0) ?
            getDefaultProxyActions() :
            new HashSet<ProxyColliderActions>(actions);
    }
    
    protected void OnPress(bool isDown)
    {
        if (proxyActions.Contains(ProxyColliderActions.PRESS))
        {
            soucreCollider.gameObject.SendMessage("OnPress", isDown);
        }

        // Set whether or not PRESS is forwarded, so the start-drag locks know the next drag is the
        // first after a press.
        firstDragAction = isDown;
    }

    protected void OnClick()
    {

        if (proxyActions.Contains(ProxyColliderActions.CLICK))
        {
            soucreCollider.gameObject.SendMessage("OnClick");
        }
    }

    protected void OnDrag(Vector2 delta)
    {
        if (proxyActions.Contains(ProxyColliderActions.DRAG))
        {
            if (proxyActions.Contains(ProxyColliderActions.ONLY_HORIZONTAL))
            {
                delta.y = 0;
            }
            if (proxyActions.Contains(ProxyColliderActions.ONLY_VERTICAL))
            {
                delta.x = 0;
            }
            // Start-drag locks zero an axis only on the first drag after a press, then clear the
            // flag; with both set, only the horizontal lock applies.
            if(proxyActions.Contains(ProxyColliderActions.ONLY_HORIZONTAL_START_DRAG) && firstDragAction)
            {
                delta.y = 0;
                firstDragAction = false;
            }
            if (proxyActions.Contains(ProxyColliderActions.ONLY_VERTICAL_START_DRAG) && firstDragAction)
            {
                delta.x = 0;
                firstDragAction = false;
            }
            soucreCollider.gameObject.SendMessage("OnDrag", delta);
        }
    }

    private HashSet<ProxyColliderActions> getDefaultProxyActions()
    {
        return new HashSet<ProxyColliderActions>(new ProxyColliderActions[] { ProxyColliderActions.CLICK, ProxyColliderActions.DRAG, ProxyColliderActions.PRESS });
    }
}
