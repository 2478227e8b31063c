/*
 * Static point math for 2D and 3D vectors: Euclidean distance, and stepping a value toward a
 * target by a fixed amount without passing it. The vector MoveToward overloads run the scalar
 * version on each component, so each axis is clamped on its own.
 */
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Helpers
{
    public static class SpaceHelper
    {
        public static float GetDistance(Vector3 point1, Vector3 point2) {
            return Mathf.Sqrt(Mathf.Pow(point1.x - point2.x, 2f) + Mathf.Pow(point1.y - point2.y, 2f) + Mathf.Pow(point1.z - point2.z, 2f));
        }

        public static float GetDistance(Vector2 point1, Vector2 point2) {
            return Mathf.Sqrt(Mathf.Pow(point1.x - point2.x, 2f) + Mathf.Pow(point1.y - point2.y, 2f));
        }

        public static Vector3 MoveToward(Vector3 point, Vector3 targetPoint, float delta) {
            return new Vector3(MoveToward(point.x, targetPoint.x, delta), MoveToward(point.y, targetPoint.y, delta), MoveToward(point.z, targetPoint.z, delta));
        }

        public static Vector2 MoveToward(Vector2 point, Vector2 targetPoint, float delta) {
            return new Vector2(MoveToward(point.x, targetPoint.x, delta), MoveToward(point.y, targetPoint.y, delta));
        }

        /// <summary>
        /// Adds or subtracts delta toward targetValue and clamps at it, so value 1, target 2, delta
        /// 5 gives 2, not 6. Equal inputs come back unchanged, and a negative delta moves away from
        /// the target with no clamp.
        /// </summary>
        public static float MoveToward(float value, float targetValue, float delta) {
            if (value < targetValue) {
                value += delta;
                if (value > targetValue) {
                    value = targetValue;
                }
            } else if (value > targetValue) {
                value -= delta;
                if (value < targetValue) {
                    value = targetValue;
                }
            }

            return value;
        }
    }
}
