/*
 * Makes a widget respond to input by making sure it has a collider and a ClickButton or
 * PressButton, then adding the action as a listener. An existing collider or button script is
 * reused; otherwise a BoxCollider is added, sized to the widget and set to resize with it. A null
 * widget throws a plain Exception.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.ArgoFramework.Scripts.UI.Widgets.Buttons
{
    internal class ButtonHelper
    {
        public static void InitButton(UIWidget button, UnityAction action)
        {
            if (button == null)
            {
                throw new Exception();
            }

            // A BoxCollider is added only when the object has no collider of any kind; an existing
            // collider keeps its own size.
            if (button.GetComponent<Collider>() == null)
            {
                button.gameObject.AddComponent<BoxCollider>();
                button.ResizeCollider();
                button.autoResizeBoxCollider = true;
            }

            ClickButton buttonScript = null;
            if ((buttonScript = button.GetComponent<ClickButton>()) == null)
            {
                buttonScript = button.gameObject.AddComponent<ClickButton>();
            }

            // Each call adds another listener, so initializing the same widget twice makes one
            // click run the action twice.
            buttonScript.onClick.AddListener(action);
        }

        public static void InitPresser(UIWidget button, UnityAction action)
        {
            if (button == null)
            {
                throw new Exception();
            }

            if (button.GetComponent<Collider>() == null)
            {
                button.gameObject.AddComponent<BoxCollider>();
                button.ResizeCollider();
                button.autoResizeBoxCollider = true;
            }

            PressButton pressButtonScript;
            if ((pressButtonScript = button.GetComponent<PressButton>()) == null)
            {
                pressButtonScript = button.gameObject.AddComponent<PressButton>();
            }

            // PressButton invokes this action on press and again every frame while it stays held.
            pressButtonScript.onPress.AddListener(action);
        }
    }
}
