/*
 * Sets a layer on a game object and every descendant by recursing through child transforms. The
 * public Transform extension recurses through itself, and the private GameObject overload performs
 * the same walk.
 */
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Helpers
{
    public static class LayerHelper
    {
        public static void SetLayer(this Transform trans, int layer)
        {
            trans.gameObject.layer = layer;
            foreach (Transform child in trans)
            {
                child.SetLayer(layer);
            }
        }

        private static void SetLayer(this GameObject gameObject, int layer)
        {
            gameObject.layer = layer;
            foreach (Transform child in gameObject.transform)
            {
                child.gameObject.SetLayer(layer);
            }
        }
    }
}
