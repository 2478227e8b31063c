/*
 * Drives a tinted background whose hue-like Value in [0, 6] is turned into an RGB colour on a
 * texture and tweened to new values on request. The backdrop scale is interpolated between the
 * previous and current scenes' camera-direction scales. Awake stretches the star positions and the
 * texture's UV scale by the ratio of the UI root's active width to its manual width. It then
 * starts a coroutine that every two seconds shows a random number of pooled back stars, waits for
 * their animations and returns them to the pool.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core;
using Assets.ArgoFramework.Scripts.Core.Collections;
using Assets.ArgoFramework.Scripts.Core.Helpers;

using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects.Base;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenValueProviders;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenValueProviders.Base;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;

using Assets.ArgoFramework.Scripts.Core.TimeUtils;

using Assets.Scripts.CommonImpl.Players;
using Assets.Scripts.Scenes.MainScene;
using Assets.Scripts.Tracking;

using UnityEngine;

using Random = UnityEngine.Random;
using Math = System.Math;

public class BackgroundController : MonoBehaviour, ArgoFramework.ILogContext, IValueProvider<float>
{
    public UITexture Texture;

    public BackStarPool BackStars;

    public float Duration = 0.5f;
    public Vector3[] StarsPositions;

    /// <summary>
    /// The 0 to 6 range equals one period of the colour cycle (_PERIOD).
    /// </summary>
    [SerializeField]
    [Range(0, 6)]
    private float value = 3;

    private float _startValue;
    private ISyncScenarioItem _scenario;

    private RandomFixatedCollection<float> _colors;
    private RandomFixatedCollection<Vector3> _starPositions;

    private void Awake()
    {
        _colors = new RandomFixatedCollection<float>(generateColors());

        // Records the inspector value so ChangeToStartValue can tween back to it later.
        _startValue = value;

        // Assigning through the property applies the tint at once.
        Value = value;

        var rw = GetComponentInParent<UIRoot>();
        for (int i = 0; i < StarsPositions.Length; i++)
        {
            // Only x is scaled. For example, an active width of 1280 over a manual width of 1024
            // multiplies x by 1.25.
            StarsPositions[i].x *= rw.GetActiveWidth() / rw.manualWidth;
        }
        _starPositions = new RandomFixatedCollection<Vector3>(StarsPositions);

        StartCoroutine(starsScenario());

        // fix uv scale
        Material m = new Material(Texture.material);
        Vector2 textureScale = m.mainTextureScale;
        textureScale.x *= rw.GetActiveWidth() / rw.manualWidth;
        m.mainTextureScale = textureScale;

        Texture.material = m;
    }

    private IEnumerator starsScenario()
    {
        // Both lists are reused across rounds and cleared at the end of each round.
        List<BackStar> tackedStars = new List<BackStar>(BackStars.InitialPoolSize);
        List<ISyncOperation> items = new List<ISyncOperation>(BackStars.InitialPoolSize);
        while (true)
        {
            yield return new WaitForSeconds(2);
            // The int overload's upper bound is exclusive, so count runs from 1 to InitialPoolSize
            // inclusive; a size of 4 gives 1 to 4.
            var count = UnityEngine.Random.Range(1, BackStars.InitialPoolSize + 1);
            for (int i = 0; i < count; i++)
            {
                var backStar = BackStars.TakeSlot();
                backStar.transform.localPosition = _starPositions.GetNext();
                tackedStars.Add(backStar);
                items.Add(backStar.ShowScenarioItem.PlayAndReturnSelf());
            }
            // Waits for every star's show scenario to finish before releasing, so no star is
            // returned in the middle of its animation.
            yield return this.WaitOperations(items);

            for (int i = 0; i < tackedStars.Count; i++)
            {
                BackStars.ReleaseSlot(tackedStars[i]);
            }
            tackedStars.Clear();
            items.Clear();
        }
    }

    /// <summary>
    /// Without a previous scene the current scene's back scale is used directly. Otherwise the
    /// scale is interpolated by the length of the tracker's direction.
    /// </summary>
    public void OnTrackingPointChanged(Tracker tracker)
    {
        transform.localScale =
        CreepSceneLoader.Instance.PrevScene != null ?
        getBackScale(tracker.Value.Direction.magnitude,
                CreepSceneLoader.Instance.PrevScene.CameraDirection.BackScale, getDirection(CreepSceneLoader.Instance.PrevScene.CameraDirection),
            CreepSceneLoader.Instance.CurrentScene.CameraDirection.BackScale, getDirection(CreepSceneLoader.Instance.CurrentScene.CameraDirection))
            :
            CreepSceneLoader.Instance.CurrentScene.CameraDirection.BackScale;
    }

    /// <summary>
    /// Linear interpolation by direction length: with prevDir 2, newDir 4 and curDir 3, the result
    /// is halfway between the two scales. Equal directions or equal scales return prevScale, which
    /// also avoids dividing by zero. The result is not clamped, so a curDir outside the range
    /// extrapolates.
    /// </summary>
    public Vector3 getBackScale(float curDir, Vector3 prevScale, float prevDir, Vector3 newScale, float newDir)
    {
        float delta = newDir - prevDir;
        if (delta == 0)
        {
            return prevScale;
        }

        Vector3 scaleDelta = newScale - prevScale;
        if (scaleDelta == Vector3.zero)
        {
            return prevScale;
        }

        return prevScale + (curDir - prevDir) / delta * scaleDelta;
    }

    private static float getDirection(Assets.Scripts.Scenes.Levels.CameraDirection cameraDirection)
    {
        // Indexes Directions by the shared current level, so that index must be within the array.
        return cameraDirection.Directions[SharedPlayer.CurrentLevel].magnitude;
    }

    /// <summary>
    /// Tweens by the next offset from the colour collection, with the duration scaled by
    /// durationCoeff.
    /// </summary>
    public void Change(float rangeCoeff = 1, float durationCoeff = 1)
    {
        var delta = _colors.GetNext();
        chageToValue(delta, durationCoeff);
    }

    public void ChangeToStartValue()
    {
        // Passes the difference to the start value, so the tween ends exactly at _startValue.
        chageToValue(_startValue - value);
    }

    /// <summary>
    /// If the target wraps past 0 or 6, Value first jumps by the same number of periods so the
    /// tween still travels only delta. For example, Value 5.5 plus 1 gives 6.5, normalised to 0.5,
    /// so Value is set to -0.5 before tweening to 0.5.
    /// </summary>
    private void chageToValue(float delta, float durationCoeff = 1)
    {
        float newHue = Value + delta;

        bool needUpdate = normalize(ref newHue);

        if (needUpdate) 
        {
            Value = newHue - delta;
        }

        // Stops any unfinished tween so two tweens never drive Value at once.
        if (_scenario != null && !_scenario.IsComplete())
        {
            _scenario.Stop();
        }
        _scenario = new FloatTween(this, newHue, Duration * durationCoeff).PlayAndReturnSelf();
        
    }

    /// <summary>
    /// Wraps the hue into [0, 6] and returns whether any wrap happened. Exactly 6 stays 6, because
    /// only values above the period are reduced.
    /// </summary>
    private static bool normalize(ref float newHue)
    {
        bool normalized = false;
        while (newHue > _PERIOD)
        {
            newHue -= _PERIOD;
            normalized = true;
        }
        while (newHue < 0)
        {
            newHue += _PERIOD;
            normalized = true;
        }
        return normalized;
    }

    /// <summary>
    /// Yields ColorsCount evenly spaced offsets centred on zero. With 20 colours and period 6 they
    /// run from -3 to 2.7 in steps of 0.3.
    /// </summary>
    private IEnumerable<float> generateColors()
    {
        for (int i = 0; i < ColorsCount; i++)
        {
            yield return (i - ColorsCount / 2) * _PERIOD / ColorsCount;
        }
    }

    private float ColorsCount = 20;
    private const float _BOTTOM = 5;
    private const float _TOP = 116;

    private const float _DIVIDER = 255f;
    private const float _PERIOD = 6;

    public float Value
    {
        get { return value; }
        set { this.value = value;
            Texture.color = new Color(color(rValue(value)), color(gValue(value)), color(bValue(value)));
        }
    }
    /// <summary>
    /// The three channels form a piecewise-linear colour wheel over 0 to 6. Red is full up to 1,
    /// fades out by 2, stays 0 until 4, then rises and is full from 5. Green rises from 2 to 3,
    /// stays full to 5, then falls to 6. Blue rises from 0 to 1, stays full to 3, then falls to 4.
    /// For example, Value 3 gives red 0, green 1 and blue 1.
    /// </summary>
    private static float rValue(float i) { return i <= 1 || i >= 5 ? 1 : (i < 2 ? (2 - i) : (i <= 4 ? 0 : (i - 4))); }
    private static float gValue(float i) { return i <= 2 ? 0 : (i < 3 ? (i - 2) : (i <= 5 ? 1 : (6 - i))); }
    private static float bValue(float i) { return i < 1 ? i : (i <= 3 ? 1 : (i < 4 ? (4 - i) : 0)); }

    /// <summary>
    /// Maps a 0 to 1 channel level into 5 to 116 out of 255, so the tint stays dark: 0 gives about
    /// 0.02 and 1 about 0.455.
    /// </summary>
    private static float color(float i) { return (_BOTTOM + i * (_TOP - _BOTTOM)) / _DIVIDER; }
}
