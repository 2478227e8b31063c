/*
 * Background star whose Value maps linearly to a uniform local scale, where Value 1 gives a scale
 * of 20 on each axis. ShowScenarioItem lazily builds a scenario that tweens Value up to 1 over 1 s
 * with quint-out easing, then down to 0 over 0.3 s with quad-in, so the star grows and then
 * shrinks away. ExecuteInEditMode makes the component run in the editor as well.
 */
using System;

using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects.Base;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenValueProviders.Base;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.Scripts.Scenes.MainScene
{
    [ExecuteInEditMode]
    public class BackStar : MonoBehaviour, global::ArgoFramework.ILogContext, IValueProvider<float>
    {
        private const float _SIZE_SCALE = 20f;

        private ISyncScenarioItem _showScenarioItem;

        public float Value
        {
            // Reads only the x scale, which is valid because the setter always writes a uniform
            // scale.
            get { return transform.localScale.x / _SIZE_SCALE; }
            set {transform.localScale = Vector3.one * _SIZE_SCALE * value;}
        }

        public ISyncScenarioItem ShowScenarioItem
        {
            get
            {
                // Built once and cached, so every show reuses this same scenario instance instead
                // of allocating a new one.
                return _showScenarioItem ?? (_showScenarioItem = new SyncScenario(
                    new FloatTween(this, 1f, 1f, EaseType.QuintOut)
                    , new FloatTween(this, 0f, 0.3f, EaseType.QuadIn)
                    )
                    );
            }
        }
    }
}
