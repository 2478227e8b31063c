/*
 * Holds a center, a direction and an angle, and sets a Changed flag whenever a setter stores a
 * different value. Setting an equal value leaves the flag as it was. Only the reader clears the
 * flag, and since this is a struct, each copy carries its own flag.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Tracking
{
    [Serializable]
    public struct TrackerPoint
    {
        [SerializeField]
        private Vector3 _center;

        [SerializeField]
        private Vector3 _direction;

        [SerializeField]
        private float _angle;

        /// <summary>
        /// Not serialized, so a point loaded from the scene starts with Changed false.
        /// </summary>
        private bool _changed;

        public Vector3 Center
        {
            get { return _center; }
            set { setValue(ref _center, value); }
        }

        public Vector3 Direction
        {
            get { return _direction; }
            set { setValue(ref _direction, value); }
        }

        public float Angle
        {
            get { return _angle; }
            set { setValue(ref _angle, value); }
        }

        public bool Changed
        {
            get { return _changed; }
            set { _changed = value; }
        }

        /// <summary>
        /// Uses the static object.Equals, which boxes both values and calls their Equals. For
        /// Vector3 that is an exact component match, so any tiny difference counts as a change.
        /// </summary>
        private void setValue<T>(ref T field, T value)
        {
            if (Equals(field, value))
            {
                return;
            }
            field = value;
            _changed = true;
        }
    }
}
