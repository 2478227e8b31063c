/*
 * Forwards the OnClick message to a serialized click event; nothing is invoked while the component
 * is disabled or its object is inactive in the hierarchy.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class  ClickButton : UnityEngine.MonoBehaviour
{
    [FormerlySerializedAs("onClick")] [SerializeField]
    private Button.ButtonClickedEvent m_OnClick = new Button.ButtonClickedEvent();

    public Button.ButtonClickedEvent onClick
    {
        get { return this.m_OnClick; }
        set { this.m_OnClick = value; }
    }

    protected virtual void OnClick()
    {
      if (!this.enabled || !this.gameObject.activeInHierarchy)
          return;
      this.m_OnClick.Invoke();
    }
}
