/*
 * Places this object around a tracked point. On frames after the point changes, LateUpdate sets
 * the transform from Center, Direction and Angle, moves ContentToCenter onto the center, raises
 * PointChangeApplyed and clears the flag. Animate moves the point over time by tweening only the
 * fields that differ from the target, through three nested providers that each edit one field. The
 * providers read and write the whole TrackerPoint through Value, so every tween step marks the
 * point changed and the next LateUpdate applies it. The Changed flag starts false, so a point set
 * only in the Inspector is not applied until something changes it.
 */
using System;

using System.Collections.Generic;
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects.Base;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenValueProviders.Base;
using UnityEngine;

namespace Assets.Scripts.Tracking
{
    public class Tracker : MonoBehaviour, ILogContext, IValueProvider<TrackerPoint>
    {

        /// <summary>
        /// Receives the center position and the look rotation from before the Angle orbit, so it
        /// faces along Direction without the tilt.
        /// </summary>
        public GameObject ContentToCenter;
        [SerializeField]
        private TrackerPoint _point;
        public event Action<Tracker> PointChangeApplyed;

        void LateUpdate()
        {
            // Skips all work on frames where no setter stored a different value.
            if (_point.Changed)
            {
                transform.rotation = Quaternion.identity;
                // Stands back from Center by Direction. For example, Center (0,0,0) and Direction
                // (0,0,5) give position (0,0,-5), and LookAt then faces along +Z.
                transform.position = _point.Center - _point.Direction;
                transform.LookAt(_point.Center);
                ContentToCenter.transform.position = _point.Center;
                ContentToCenter.transform.rotation = transform.rotation;
                // Orbits around Center by Angle degrees about the tracker's own right axis,
                // keeping its distance and still facing the center. With Angle 30 it swings 30
                // degrees around that axis.
                transform.RotateAround(_point.Center, transform.rotation * Vector3.right, _point.Angle);
                if (PointChangeApplyed != null)
                {
                    PointChangeApplyed(this);
                }
                // Cleared after the handlers run, so the transform is recomputed once per change
                // rather than every frame.
                _point.Changed = false;
            }
        }

        /// <summary>
        /// The setter replaces the whole struct, including its Changed flag; this is how the nested
        /// providers, and the tweens driving them, trigger LateUpdate.
        /// </summary>
        public TrackerPoint Value
        {
            get { return _point; }
            set { _point = value; }
        }

        public ISyncScenarioItem Animate(TrackerPoint point, float duration)
        {
            var list = new List<ISyncScenarioItem>();
            // Compares each field with the current point, so fields that already match get no
            // tween.
            if (point.Center != _point.Center)
            {
                // Every tween is linear, uses the same duration and runs toward the target value
                // (TweenEndValueType.To).
                list.Add(new Vector3Tween(ListHelper.Create<IValueProvider<Vector3>>(new PositionValueProvider(this)), point.Center, duration, EaseType.Linear, TweenType.Undefined, TweenEndValueType.To, null));
            }
            if (point.Direction != _point.Direction)
            {
                list.Add(new Vector3Tween(ListHelper.Create<IValueProvider<Vector3>>(new DirectionValueProvider(this)), point.Direction, duration, EaseType.Linear, TweenType.Undefined, TweenEndValueType.To, null));
            }
            if (point.Angle != _point.Angle)
            {
                list.Add(new FloatTween(ListHelper.Create<IValueProvider<float>>(new AngleValueProvider(this)), point.Angle, duration, EaseType.Linear, TweenType.Undefined, TweenEndValueType.To, null));
            }
            // Groups the tweens into one CompositeItem, passes it to PlayAndReturnSelf and returns
            // that result.
            return new CompositeItem(list).PlayAndReturnSelf();
        }

        /// <summary>
        /// Exposes only Center to a Vector3 tween; the Direction and Angle providers below do the
        /// same for their own fields.
        /// </summary>
        public class PositionValueProvider : ILogContext, IValueProvider<Vector3>
        {
            private readonly IValueProvider<TrackerPoint> _provider;

            public PositionValueProvider(IValueProvider<TrackerPoint> provider)
            {
               _provider = provider;
            }

            public Vector3 Value
            {
                get { return _provider.Value.Center; }
                set
                {
                    // The struct is copied, edited and written back, because TrackerPoint is a
                    // struct and editing the returned copy alone would not reach the tracker. The
                    // write-back also carries Changed = true when the value differed.
                    var point = _provider.Value;
                    point.Center = value;
                    _provider.Value = point;
                }
            }
        }
        public class DirectionValueProvider : ILogContext, IValueProvider<Vector3>
        {
            private readonly IValueProvider<TrackerPoint> _provider;

            public DirectionValueProvider(IValueProvider<TrackerPoint> provider)
            {
               _provider = provider;
            }

            public Vector3 Value
            {
                get { return _provider.Value.Direction; }
                set
                {
                    // Each provider reads the current point before writing, so tweens on different
                    // fields running together do not undo each other's steps.
                    var point = _provider.Value;
                    point.Direction = value;
                    _provider.Value = point;
                }
            }
        }

        public class AngleValueProvider : ILogContext, IValueProvider<float>
        {
            private readonly IValueProvider<TrackerPoint> _provider;

            public AngleValueProvider(IValueProvider<TrackerPoint> provider)
            {
               _provider = provider;
            }

            public float Value
            {
                get { return _provider.Value.Angle; }
                set
                {
                    var point = _provider.Value;
                    point.Angle = value;
                    _provider.Value = point;
                }
            }
        }
    }
}
