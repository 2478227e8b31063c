/*
 * Tracks the time elapsed since Init or Reset and maps it through the template's simulate
 * function, from StartValue to EndValue over Duration. Once the time is past Duration, the value
 * is fixed at EndValue. Init must be called before CurrentValue is read.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies
{
    [Serializable]
    public class ChangableField
    {
        private ChangableFieldTemplate _template;
        private float _currentTime;
        private Assets.ArgoFramework.Scripts.Core.Tween.TweenSimulators.SimulateFunctions.ISimulateFunction _simulateFunction;

        public void Init(ChangableFieldTemplate template)
        {
            _template = template;
            _simulateFunction = template.Function.SimulateFunction;
            Reset();
        }

        public void Reset()
        {
            _currentTime = 0f;
        }

        public void UpdateCurrentValue(float deltaTime)
        {
            _currentTime += deltaTime;
        }

        public float CurrentValue
        {
            get
            {
                // At exactly Duration the function is still evaluated; only later times return
                // EndValue directly.
                return _currentTime <= _template.Duration ? processedCurrentValue : _template.EndValue;
            }
        }

        private float processedCurrentValue
        {
            get
            {
                return _simulateFunction.Invoke(_currentTime, _template.StartValue, _template.EndValue, _template.Duration);
            }
        }
    }
}
