/*
 * Resolves a tween target into getter and setter pairs for the property that a TweenType names.
 * GetProviders walks the target recursively through Collect, which flattens collections and passes
 * each GameObject or component to Create. Create finds the transform, rect, widget, label,
 * renderer or audio source it needs and wraps closures over it in the private Provider class. A
 * target for which no provider can be built adds nothing, so the result may be empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.Audio;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenValueProviders;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Tween.TweenValueProviders.Base
{
    /// <summary>
    /// Turns a tween target into the value providers of the tweened property. A target may be a provider, a
    /// collection of targets, a GameObject or a component (then its GameObject, e.g. its transform).
    /// For alpha a GameObject gives its NGUI rect, else its renderer's colour, else (neither) its children.
    /// </summary>
    public class ValueProviderBuilder
    {
        public static readonly ValueProviderBuilder Instance = new ValueProviderBuilder();

        public IEnumerable<IValueProvider<T>> GetProviders<T>(TweenType type, object target)
        {
            var providers = new List<IValueProvider<T>>();
            Collect(type, target, providers);
            return providers;
        }

        private void Collect<T>(TweenType type, object target, List<IValueProvider<T>> providers)
        {
            // A destroyed Unity object is not a null reference in C#, but its overloaded bool
            // conversion is false, so this check drops both null references and destroyed objects.
            if (target == null || target is UnityEngine.Object && !(UnityEngine.Object)target)
            {
                return;
            }
            if (target is IValueProvider<T>)
            {
                providers.Add((IValueProvider<T>)target);
                return;
            }
            var targets = target as IEnumerable;
            // Components are excluded because Transform implements IEnumerable over its children;
            // without this check a Transform target would tween its children instead of itself.
            if (targets != null && !(target is Component))
            {
                foreach (var item in targets)
                {
                    Collect(type, item, providers);
                }
                return;
            }
            // The as cast also drops a provider whose value type differs from T, for example a
            // Quaternion provider for ShortestRotation when T is Vector3.
            var provider = Create(type, target) as IValueProvider<T>;
            if (provider != null)
            {
                providers.Add(provider);
            }
            else if (type == TweenType.Alpha)
            {
                // Only alpha falls back to the children: a container with neither a rect nor a
                // renderer fades by fading each child, recursively to any depth.
                foreach (Transform child in ToGameObject(target).transform)
                {
                    Collect(type, child.gameObject, providers);
                }
            }
        }

        private static GameObject ToGameObject(object target)
        {
            return target as GameObject ?? ((Component)target).gameObject;
        }

        private static object Create(TweenType type, object target)
        {
            var gameObject = ToGameObject(target);
            var transform = gameObject.transform;
            // A target that is itself a UIRect, UILabel or Renderer is used directly; otherwise
            // the first such component on its GameObject is used, so a caller can pick a component
            // by passing it.
            var rect = target as UIRect ?? gameObject.GetComponent<UIRect>();
            var widget = rect as UIWidget;
            var label = target as UILabel ?? gameObject.GetComponent<UILabel>();
            var renderer = target as Renderer ?? gameObject.GetComponent<Renderer>();
            switch (type)
            {
                case TweenType.Move:
                    // The closures capture transform instead of a value read once, so every get or
                    // set of Value works on the live property.
                    return new Provider<Vector3>(() => transform.position, v => transform.position = v);
                case TweenType.MoveLocal:
                    return new Provider<Vector3>(() => transform.localPosition, v => transform.localPosition = v);
                case TweenType.Scale:
                    return new Provider<Vector3>(() => transform.localScale, v => transform.localScale = v);
                case TweenType.Rotation:
                    return new Provider<Vector3>(() => transform.eulerAngles, v => transform.eulerAngles = v);
                case TweenType.RotationLocal:
                    return new Provider<Vector3>(() => transform.localEulerAngles, v => transform.localEulerAngles = v);
                case TweenType.ShortestRotation:
                    return new Provider<Quaternion>(() => transform.rotation, v => transform.rotation = v);
                case TweenType.ShortestRotationLocal:
                    return new Provider<Quaternion>(() => transform.localRotation, v => transform.localRotation = v);
                case TweenType.Alpha:
                    // An NGUI rect takes priority over a renderer. A renderer's alpha is changed
                    // by reading the whole colour, setting a and writing it back, because Color is
                    // a struct.
                    if (rect != null)
                    {
                        return new UIRectAlphaProvider(rect);
                    }
                    return renderer == null ? null : new Provider<float>(() => renderer.material.color.a, v =>
                    {
                        var color = renderer.material.color;
                        color.a = v;
                        renderer.material.color = color;
                    });
                case TweenType.Color:
                    if (widget != null)
                    {
                        return new Provider<Color>(() => widget.color, v => widget.color = v);
                    }
                    return renderer == null ? null : new Provider<Color>(() => renderer.material.color, v => renderer.material.color = v);
                case TweenType.Size2D:
                    return widget == null ? null : new Provider<Vector2>(() => widget.localSize, v =>
                    {
                        // Widget sizes are integers, so the tweened size is rounded;
                        // Mathf.RoundToInt sends halves to the even number, so 10.5 becomes 10.
                        widget.width = Mathf.RoundToInt(v.x);
                        widget.height = Mathf.RoundToInt(v.y);
                    });
                case TweenType.Audio:
                    var source = gameObject.GetComponent<ArgoAudioSource>();
                    return source == null ? null : new Provider<float>(() => source.Volume, v => source.Volume = v);
                case TweenType.FloatNumber:
                case TweenType.IntNumber:
                    if (label == null)
                    {
                        return null;
                    }
                    var isInt = type == TweenType.IntNumber;
                    return new Provider<float>(() =>
                    {
                        float number;
                        // Label text that does not parse as a float reads as 0, so a tween on a
                        // label that shows a word starts from 0.
                        return float.TryParse(label.text, out number) ? number : 0f;
                    }, v => label.text = isInt ? Mathf.RoundToInt(v).ToString() : v.ToString());
            }
            return null;
        }

        private class Provider<T> : ILogContext, IValueProvider<T>
        {
            private readonly Func<T> get;
            private readonly Action<T> set;

            public Provider(Func<T> get, Action<T> set)
            {
                this.get = get;
                this.set = set;
            }

            public T Value
            {
                get { return get(); }
                set { set(value); }
            }
        }
    }
}
