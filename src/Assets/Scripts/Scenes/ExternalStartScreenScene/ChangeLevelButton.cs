/*
 * Pulses a UI widget to hint that an unachieved but satisfied level lies in this button's
 * direction. Awake records the widget's starting position, size and color, then builds a looping
 * scenario that tweens away from those values and back. AnimateIfNeed finds the first such level
 * and plays the scenario only if that level is within half the level ring in the button's
 * direction. Stop halts the loop and RevertChanges restores the recorded values.
 */
namespace Assets.Scripts.Scenes.ExternalStartScreenScene
{
    using Assets.ArgoFramework.Scripts.Core.Singletons;
    using Assets.ArgoFramework.Scripts.Core.Structs;
    using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
    using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
    using Assets.ArgoFramework.Scripts.Core.Tween;
    using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
    using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects.Base;
    using Assets.Scripts.CommonImpl.Players;
    using Assets.Scripts.Scenes.Levels;

    using UnityEngine;

    [RequireComponent(typeof(UIWidget))]
    public class ChangeLevelButton : AnimatableButton
    {
        /// <summary>
        /// Offset added to the start position, because the outward move uses Shift rather than To.
        /// </summary>
        public Vector3 Motion;
        /// <summary>
        /// Per-axis multiplier applied to the starting local size for the outward half.
        /// </summary>
        public Vector2 SizeScale;
        public Color endColor;
        public float duration;
        public bool NeedNext;

        private ISyncScenarioItem _animation;
        private UIWidget _widget;
        private Vector3 _startPosition;
        private Index2 _startSize;
        private Color _startColor;

        private void Awake()
        {
            _widget = GetComponent<UIWidget>();
            _startPosition = _widget.transform.localPosition;
            _startSize = new Index2(_widget.width, _widget.height);
            _startColor = _widget.color;

            // Each half takes duration / 2, so one out-and-back cycle lasts duration; the return
            // half targets the values read here in Awake, not later ones.
            _animation = new SyncScenario(
                new CompositeItem(
                    new MoveTween(_widget, Motion, duration / 2, EaseType.Linear, TweenSpace.Local, TweenEndValueType.Shift),
                    new SizeTween(_widget, Vector2.Scale(_widget.localSize, SizeScale), duration / 2, EaseType.SineOutIn, TweenEndValueType.To),
                    new ColorTween(_widget, endColor, duration / 2, EaseType.SineOutIn, TweenEndValueType.To)),
                new CompositeItem(
                    new MoveTween(_widget, _startPosition, duration / 2, EaseType.Linear, TweenSpace.Local, TweenEndValueType.To),
                    new SizeTween(_widget, _widget.localSize, duration / 2, EaseType.SineOutIn, TweenEndValueType.To),
                    new ColorTween(_widget, _widget.color, duration / 2, EaseType.SineOutIn, TweenEndValueType.To)),
                new ActionScenarioItem(() =>
                    {
                        // Restarting from this action item makes the scenario repeat until Stop is
                        // called from outside.
                        _animation.Stop();
                        _animation.Play();
                    }));
        }
        
        public override void AnimateIfNeed()
        {
            for (var index = 0; index < PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.Levels.Count; index++)
            {
                // Only the first level that is unachieved yet satisfied counts; the break below
                // ends the search even when nothing plays.
                if (Singleton<Game>.Instance.Player.LevelResults[index].IsAchieved == false && Singleton<Game>.Instance.Player.IsSatisfy(index))
                {
                    if (NeedNext)
                    {
                        // Forward distance around the ring: with 6 levels, current 4 and index 1,
                        // -3 wraps to 3, which passes the <= 3 check.
                        var levelDiff = index - SharedPlayer.CurrentLevel;
                        if (levelDiff < 0)
                        {
                            levelDiff += PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.Levels.Count;
                        }
                        if (levelDiff <= PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.Levels.Count / 2f)
                        {
                            _animation.Play();
                        }
                    }
                    else
                    {
                        var levelDiff = SharedPlayer.CurrentLevel - index;
                        if (levelDiff < 0)
                        {
                            levelDiff += PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.Levels.Count;
                        }
                        // A strict check here means a level exactly half the ring away animates
                        // only the NeedNext button.
                        if (levelDiff < PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.Levels.Count / 2f)
                        {
                            _animation.Play();
                        }
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Writes back the values captured in Awake but does not stop the scenario.
        /// </summary>
        public override void RevertChanges()
        {
            _widget.width = _startSize.X;
            _widget.height = _startSize.Y;
            _widget.color = _startColor;
            transform.localPosition = _startPosition;
        }

        public override void Stop()
        {
            _animation.Stop();
        }
    }
}
