using UnityEngine;

/// <summary>
/// Marks the backdrop UI of a scene, faded out while an overlay scene is in the foreground.
/// </summary>
public class BgPlaneUIObjectTag : MonoBehaviour
{
}
