using UnityEngine;

/// <summary>
/// Marks the front menu of a scene, faded out while an overlay scene is in the foreground.
/// </summary>
public class FirstPlaneMenuObjectTag : MonoBehaviour
{
}
