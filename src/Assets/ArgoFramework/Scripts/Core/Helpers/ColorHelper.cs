/*
 * Changes the alpha of a colour or of the UIWidget colour on widgets, MonoBehaviours, GameObjects
 * and lists of them, and builds a Color from a hex RGB code. The object-based overloads look up
 * the UIWidget on each game object. When an object has none, they log an error and carry on, so
 * one bad entry does not stop the rest from being updated.
 */
using ArgoFramework;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Helpers
{
    public static class ColorHelper
    {
        /// <summary>
        /// Color is a struct, so the caller's value is untouched and only the returned copy has the
        /// new alpha.
        /// </summary>
        public static Color SetAlpha(float value, Color color)
        {
            color.a = value;
            return color;
        }

        public static void SetAlpha(float value, params UIWidget[] widgets)
        {
            foreach (var widget in widgets)
            {
                // Rebuilds the colour from the old r, g and b so that only alpha changes.
                widget.color = new Color(widget.color.r, widget.color.g, widget.color.b, value);
            }
        }

        public static void SetAlpha(float value, params MonoBehaviour[] objects)
        {
            foreach (var obj in objects)
            {
                // Looks only on the component's own game object, not its children.
                var widget = obj.gameObject.GetComponent<UIWidget>();
                if (null == widget)
                {
                    DebugController.LogError("Error! ColorHelper.SetAlpha() - incorrect argument");
                    continue;
                }

                widget.color = new Color(widget.color.r, widget.color.g, widget.color.b, value);
            }
        }

        public static void SetAlpha(float value, params GameObject[] objects)
        {
            foreach (var obj in objects)
            {
                var widget = obj.GetComponent<UIWidget>();
                if (null == widget)
                {
                    DebugController.LogError("Error! ColorHelper.SetAlpha() - incorrect argument");
                    continue;
                }

                widget.color = new Color(widget.color.r, widget.color.g, widget.color.b, value);
            }
        }

        public static void SetAlpha(float value, List<GameObject> objects)
        {
            foreach (var obj in objects)
            {
                var widget = obj.GetComponent<UIWidget>();
                if (null == widget)
                {
                    DebugController.LogError("Error! ColorHelper.SetAlpha() - incorrect argument");
                    continue;
                }

                widget.color = new Color(widget.color.r, widget.color.g, widget.color.b, value);
            }
        }

        /// <summary>
        /// Reads the first six characters as two-digit hex pairs for red, green and blue, so
        /// "FF8000" gives 255, 128 and 0. A leading '#' is not skipped, and a string shorter than
        /// six characters makes Substring throw.
        /// </summary>
        public static Color ColorByCode(string colorCode, byte alpha = 255)
        {
            return new Color32(System.Convert.ToByte(colorCode.Substring(0, 2), 16),
                               System.Convert.ToByte(colorCode.Substring(2, 2), 16),
                               System.Convert.ToByte(colorCode.Substring(4, 2), 16),
                               alpha);
        }
    }
}
