/*
 * Invokes onPress once on press-down and again in every Update while the press is held, until the
 * release clears the pressed flag. The flag is set in OnPress and read in Update.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace Assets.ArgoFramework.Scripts.UI.Widgets.Buttons
{
    internal class PressButton : MonoBehaviour
    {
        [FormerlySerializedAs("onPress")][SerializeField]
        private UnityEvent m_OnPress = new UnityEvent();

        private bool pressed;

        public UnityEvent onPress
        {
            get { return m_OnPress; }
            set { this.m_OnPress = value; }
        }


        protected virtual void OnPress(bool isDown)
        {
            if (isDown)
            {
                // A press that arrives while the component is disabled or inactive returns before
                // pressed is set, so no repeats begin.
                if (!this.enabled || !this.gameObject.activeInHierarchy)
                    return;
                this.m_OnPress.Invoke();
                pressed = true;
            }
            else
            {
                pressed = false;
            }
        }

        void Update()
        {
            if (pressed)
            {
                // Disabling during a hold skips invocations but leaves pressed set, so they resume
                // on re-enable unless a release has arrived.
                if (!this.enabled || !this.gameObject.activeInHierarchy)
                    return;

                this.m_OnPress.Invoke();
            }
        }
    }
}
