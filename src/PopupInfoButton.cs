using UnityEngine;

/// <summary>
/// The info button of a popup; it keeps the type of the popup it belongs to.
/// </summary>
public class PopupInfoButton : MonoBehaviour
{
    public string PopupType { get; private set; }

    public void SetPopupType(string name)
    {
        PopupType = name;
    }
}
