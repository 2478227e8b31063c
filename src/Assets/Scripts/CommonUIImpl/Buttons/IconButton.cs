using UnityEngine;

namespace Assets.Scripts.CommonUIImpl.Buttons
{
    /// <summary>
    /// An icon that shows one sprite when available and another when not.
    /// </summary>
    public class IconButton : MonoBehaviour
    {
        public UISprite Icon;
        public string AvailableSprite;
        public string NotAvailableSprite;

        public bool IsAvailable
        {
            set { Icon.spriteName = value ? AvailableSprite : NotAvailableSprite; }
        }
    }
}
