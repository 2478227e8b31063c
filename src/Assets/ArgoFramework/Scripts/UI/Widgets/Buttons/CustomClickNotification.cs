using UnityEngine;

namespace Assets.ArgoFramework.Scripts.UI.Widgets.Buttons
{
    /// <summary>
    /// On press-down, sets the current touch's click notification to the configured value, which
    /// then applies to that touch.
    /// </summary>
    public class CustomClickNotification : MonoBehaviour
    {
        public UICamera.ClickNotification ClickNotification;

        protected virtual void OnPress(bool isPressed)
        {
            if (isPressed)
            {
                UICamera.currentTouch.clickNotification = ClickNotification;
            }
        }
    }
}
