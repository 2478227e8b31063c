/*
 * Exposes the gift's opacity as one float that a tween can read and write, using the single
 * whole-mesh renderer when one is assigned and otherwise the separate cap and box renderers. It
 * can also copy another gift's pose onto itself and onto its cap and box.
 */
using ArgoFramework;

using Assets.ArgoFramework.Scripts.Core.Tween.TweenValueProviders.Base;

using UnityEngine;

namespace Assets.Scripts.Scenes.ExternalStartScreenScene.Gifts
{
    public class GiftBox : MonoBehaviour, ILogContext, IValueProvider<float>
    {
        public MeshRenderer Cap;
        public MeshRenderer Box;
        public MeshRenderer Whole;

        public float Value
        {
            get
            {
                // In the split case only the cap is read, but the setter writes the same alpha to
                // both parts, so they stay equal.
                if (Whole != null)
                    return Whole.material.color.a;
                else
                    return Cap.material.color.a;
            }
            set
            {
                if (Whole != null)
                    Whole.material.color = Assets.ArgoFramework.Scripts.Core.Helpers.ColorHelper.SetAlpha(value, Whole.material.color);
                else
                {
                    Cap.material.color = Assets.ArgoFramework.Scripts.Core.Helpers.ColorHelper.SetAlpha(value, Cap.material.color);
                    Box.material.color = Assets.ArgoFramework.Scripts.Core.Helpers.ColorHelper.SetAlpha(value, Box.material.color);
                }
            }
        }

        public void DoSame(GiftBox source)
        {
            doSame(source, this);
            doSame(source.Cap, Cap);
            doSame(source.Box, Box);
        }

        private static void doSame(Component source, Component dest)
        {
            // Rotation is copied in world space, while scale and position are copied as local
            // values, so parts line up only if their parents do.
            dest.transform.rotation = source.transform.rotation;
            dest.transform.localScale = source.transform.localScale;
            dest.transform.localPosition = source.transform.localPosition;
        }
    }
}
