/*
 * Builds a two-sided border around a polyline in the XY plane and projects points onto sets of
 * infinite lines. GetBorder adds a vertex pair per point through InsertBorderVertices. Inner
 * points use a Z-rotated middle vector and the two ends use a perpendicular.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Helpers
{
    public static class VectorUtils
    {
        /// <summary>
        /// Rotates first about Z by -(180° − angle between the vectors)/2 and normalizes it. For
        /// first = second = (1,0,0) the angle is 0, the rotation is -90° and the result is
        /// (0,-1,0). A 90° turn rotates by -45°.
        /// </summary>
        public static Vector3 GetMiddleVector(Vector3 first, Vector3 second) {
            float angle = 180f - Vector3.Angle(first, second);
            Vector3 middle = Quaternion.Euler(0f, 0f, -angle / 2f) * first;
            middle.Normalize();

            return middle;
        }

        public static void InsertBorderVertices(List<Vector3> border, Vector3 point, Vector3 prevPoint, Vector3 nextPoint, float radius) {
            Vector3 incoming = point - prevPoint;
            Vector3 outgoing = nextPoint - point;
            Vector3 offset = GetMiddleVector(incoming, outgoing);
            offset *= radius;

            border.Add(point + offset);
            border.Add(point - offset);
        }

        /// <summary>
        /// End-cap offset: the scaled direction turned 90° in XY as (-y, x), keeping its z.
        /// GetBorder passes a direction pointing back along the path, so a path along +X gets
        /// (0,-radius), matching the straight-run middle vector.
        /// </summary>
        public static void InsertBorderVertices(List<Vector3> border, Vector3 point, Vector3 direction, float radius) {
            direction.Normalize();
            direction *= radius;
            Vector3 offset = new Vector3(-direction.y, direction.x, direction.z);

            border.Add(point + offset);
            border.Add(point - offset);
        }

        /// <summary>
        /// Returns 2N vertices, offset side then opposite side per point, and an empty list for
        /// fewer than two points.
        /// </summary>
        public static List<Vector3> GetBorder(List<Vector3> points, float radius) {
            List<Vector3> border = new List<Vector3>();

            if (points.Count > 1) {
                InsertBorderVertices(border, points[0], points[0] - points[1], radius);
            }

            for (int i = 1; i < points.Count - 1; i++) {
                InsertBorderVertices(border, points[i], points[i - 1], points[i + 1], radius);
            }

            if (points.Count > 1) {
                InsertBorderVertices(border, points[points.Count - 1], points[points.Count - 2] - points[points.Count - 1], radius);
            }

            return border;
        }

        public static Vector3 GetXProjection(Vector3 point) {
            return new Vector3(point.x, 0f, 0f);
        }

        /// <summary>
        /// An empty path returns Vector3.zero, and ties keep the earlier ray because the comparison
        /// is strict.
        /// </summary>
        public static Vector3 GetProjectionOnPath(List<Ray> path, Vector3 point) {
            if (path.Count == 0) {
                return Vector3.zero;
            }

            float minSqrDistance = SqrDistanceToLine(path[0], point);
            int nearestIndex = 0;

            for (int i = 1; i < path.Count; i++) {
                float sqrDistance = SqrDistanceToLine(path[i], point);
                if (minSqrDistance > sqrDistance) {
                    minSqrDistance = sqrDistance;
                    nearestIndex = i;
                }
            }

            return GetProjectionOnLine(path[nearestIndex], point);
        }

        /// <summary>
        /// Unity keeps Ray.direction at unit length, so this is the squared perpendicular distance
        /// to the infinite line, including points behind the origin.
        /// </summary>
        public static float SqrDistanceToLine(Ray ray, Vector3 point) {
            return Vector3.Cross(ray.direction, point - ray.origin).sqrMagnitude;
        }

        public static Vector3 GetProjectionOnLine(Ray ray, Vector3 point) {
            return ray.origin + ray.direction * Vector3.Dot(ray.direction, point - ray.origin);
        }
    }
}
