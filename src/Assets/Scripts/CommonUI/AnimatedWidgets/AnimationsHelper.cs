/*
 * Builds lists of scenario items for common hide, show, bounce and press animations on UI objects.
 * The methods only construct items and start nothing; the caller plays the returned list.
 * Durations and ease types are fixed here, so every caller gets the same timing.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using UnityEngine;

namespace Assets.Scripts.CommonUI.AnimatedWidgets
{
    public static class AnimationsHelper
    {
        /// <summary>
        /// The fade of all widgets to alpha 0 and the scale change of gameObject take 0.2 seconds
        /// each and are wrapped in one composite item, returned as a one-element array.
        /// </summary>
        public static IList<ISyncScenarioItem> Hide(List<GameObject> widgets, GameObject gameObject, Vector3 scale)
        {
            return new ISyncScenarioItem[]
            {
                new CompositeItem(new ISyncScenarioItem[]
                {
                    new AlphaTween(widgets, 0.0f, 0.2f),
                    new ScaleTween(gameObject, scale, 0.2f, EaseType.SineOut)
                })
            };
        }

        /// <summary>
        /// Waits waiteTime seconds, then scales gameObject to scale over 0.5 seconds with a
        /// bounce-out ease.
        /// </summary>
        public static IList<ISyncScenarioItem> Show(List<GameObject> widgets, GameObject gameObject, Vector3 scale,
            List<float> defaultWidgetsAlpha, float waiteTime)
        {
            return new ISyncScenarioItem[]
            {
                new TimeWaiterScenarioItem(waiteTime),
                new ScaleTween(gameObject, scale, 0.5f, EaseType.BounceOut)
            };
        }

        /// <summary>
        /// Played in list order this takes pause plus three seconds: with pause 0.5 it scales to
        /// yScale at 0.5..1.5 s, xScale at 1.5..2.5 s, and back to defaultScale at 2.5..3.5 s.
        /// </summary>
        public static IList<ISyncScenarioItem> GetScaleBounsScenario(object obj, Vector3 yScale, Vector3 xScale, Vector3 defaultScale, float pause)
        {
            return new ISyncScenarioItem[]
            {
                new TimeWaiterScenarioItem(pause),
                new ScaleTween(obj, yScale, 1f),
                new ScaleTween(obj, xScale, 1f),
                new ScaleTween(obj, defaultScale, 1f)
            };
        }

        /// <summary>
        /// Scales toward scale with an elastic-in ease, then back to defaultScale with a bounce-out
        /// ease, 0.5 seconds each.
        /// </summary>
        public static IList<ISyncScenarioItem> GetPressScenario(GameObject target, Vector3 scale, Vector3 defaultScale)
        {
            return new ISyncScenarioItem[]
            {
                new ScaleTween(target, scale, 0.5f, EaseType.ElasticIn),
                new ScaleTween(target, defaultScale, 0.5f, EaseType.BounceOut)
            };
        }

        /// <summary>
        /// One 0.4-second linear scale; the list is created with capacity 1 to match.
        /// </summary>
        public static IList<ISyncScenarioItem> GetPressUpScenario(GameObject target, Vector3 scale) 
        {
            var scenario = new List<ISyncScenarioItem>(1);

            scenario.Add( new ScaleTween(target, scale, 0.4f, EaseType.Linear));

            return scenario;
        }
    }
}
