/*
 * An area event whose swipe phase, direction and movement are fixed at construction and read
 * through getter methods rather than properties. The area id goes to the base, where
 * AreaGameEventListener filters on it, so a listener receives only swipes from its own area.
 */
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Events.Impl.AreaEvents
{
    /// <summary>
    /// A swipe in an area: its phase, direction and movement since the swipe began.
    /// </summary>
    public class SwipeAreaEvent : AreaGameEvent
    {
        private readonly SwipeTouchEventType state;
        private readonly SwipeTouchEventDirection direction;
        private readonly Vector2 delta;

        public SwipeAreaEvent(string areaId, SwipeTouchEventType state, SwipeTouchEventDirection direction, Vector2 delta)
            : base(areaId)
        {
            this.state = state;
            this.direction = direction;
            this.delta = delta;
        }

        public SwipeTouchEventType GetState()
        {
            return state;
        }

        public SwipeTouchEventDirection GetDirection()
        {
            return direction;
        }

        public Vector2 GetDelta()
        {
            return delta;
        }
    }
}
