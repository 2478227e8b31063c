using UnityEngine;

/// <summary>
/// Facilitates tracking of an object position on Canvas
/// </summary>
public class ObjectPositionAnchor : MonoBehaviour
{
    /// <summary>
    /// The transform to track
    /// </summary>
    public Transform TrackingTransform;
    /// <summary>
    /// Local offset for tracking targer
    /// </summary>
    public Vector3 LocalOffset;
    /// <summary>
    /// When to update the anchors.
    /// </summary>
    public UIRect.AnchorUpdate updateAnchors = UIRect.AnchorUpdate.OnUpdate;

    void Start()
    {
        // OnStart and OnEnable position the anchor once. Only OnUpdate follows the target every
        // frame.
        if (updateAnchors == UIRect.AnchorUpdate.OnStart) updatePosition();
    }

    void OnEnable()
    {
        if (updateAnchors == UIRect.AnchorUpdate.OnEnable) updatePosition();
    }

    /// <summary>
    /// LateUpdate reads the target after Update has moved it this frame.
    /// </summary>
    void LateUpdate()
    {
        if (updateAnchors == UIRect.AnchorUpdate.OnUpdate) updatePosition();
    }

    private void updatePosition()
    {
        transform.position = TrackingTransform.position;
        // The offset is added in this object's parent space, not in the target's.
        transform.localPosition += LocalOffset;
    }
}
