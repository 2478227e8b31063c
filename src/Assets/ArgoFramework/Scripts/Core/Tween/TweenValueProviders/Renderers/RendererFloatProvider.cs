/*
 * Tweens a named float property on a renderer's material. The constructor looks up the renderer
 * once, on the GameObject or on the component's GameObject, and every read or write of Value goes
 * through the material's GetFloat or SetFloat with fieldName.
 */
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenValueProviders.Base;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Tween.TweenValueProviders.Renderers
{
    /// <summary>
    /// A float property of the material of the target's renderer (target: a GameObject or a component).
    /// </summary>
    public class RendererFloatProvider : ILogContext, IValueProvider<float>
    {
        private readonly Renderer renderer;
        private readonly string fieldName;

        public RendererFloatProvider(object target, string fieldName)
        {
            var gameObject = target as GameObject;
            renderer = gameObject != null ? gameObject.GetComponent<Renderer>() : ((Component)target).GetComponent<Renderer>();
            this.fieldName = fieldName;
        }

        public virtual float Value
        {
            get { return renderer.material.GetFloat(fieldName); }
            set { renderer.material.SetFloat(fieldName, value); }
        }
    }
}
