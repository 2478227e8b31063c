using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenValueProviders.Base;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Tween.TweenValueProviders
{
    /// <summary>
    /// Alpha of the NGUI rect (widget or panel) on the owner's GameObject.
    /// </summary>
    public class UIRectAlphaProvider : ILogContext, IValueProvider<float>
    {
        private readonly UIRect rect;

        public UIRectAlphaProvider(Component owner)
        {
            rect = owner as UIRect ?? owner.GetComponent<UIRect>();
        }

        public float Value
        {
            get { return rect.alpha; }
            set { rect.alpha = value; }
        }
    }
}
