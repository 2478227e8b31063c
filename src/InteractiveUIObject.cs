using UnityEngine;

/// <summary>
/// A UI object the hand cursor can point at, found by its id. Pivot is the point to point at,
/// as a local shift from the object's position.
/// </summary>
public class InteractiveUIObject : MonoBehaviour
{
    public string Id;
    public Vector3 Pivot;

    public Vector3 GetPivot()
    {
        return Pivot;
    }
}
