/*
 * Drives a sprite's size and alpha from a float tween value, repeating the start-to-end
 * interpolation every StepGetter.Step units. StepGetter must be assigned before Value is set,
 * because the setter reads it.
 */
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenValueProviders.Base;
using UnityEngine;

namespace Assets.Scripts.Scenes.MainScene.Creeps
{
    [RequireComponent(typeof(UISprite))]
    [ExecuteInEditMode]
    public class DefenceView : MonoBehaviour, ILogContext, IValueProvider<float> {
        [SerializeField]
        private UISprite _sprite;

        [SerializeField] private Vector2 _startSize;
        [SerializeField]
        private Vector2 _endSize;
        [SerializeField]
        private float _startAlpha;
        [SerializeField]
        private float _endAlpha;

        private float _value;
        private IStepGetter _stepGetter;

        public float Value {
            get
            {
                return _value;
            }             set {
                _value = value;
                var step = StepGetter.Step;
                // This is the fraction within the current step. With step 10 and value 25, part is
                // 0.5, which gives the midpoint size and alpha. A value of exactly 30 wraps part
                // back to 0, the start look.
                var part = (value%step)/step;
                var calcSize = _startSize + (_endSize - _startSize)*part;
                _sprite.width = (int)calcSize.x;
                _sprite.height = (int)calcSize.y;
                _sprite.alpha = _startAlpha + (_endAlpha - _startAlpha)*part;
            }
        }

        public IStepGetter StepGetter {
            get
            {
                return _stepGetter;
            }
            set { _stepGetter = value; }
        }
        public UISprite Sprite { get { return _sprite; } }
    }
}
