/*
 * Extension methods that split a Matrix4x4 into position, rotation and scale. They also copy these
 * to or from a Transform's local values, so a matrix and a Transform can describe the same local
 * placement.
 */
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Helpers
{
    public static class Matrix4X4Extensions
    {
        /// <summary>
        /// Uses the third column as forward and the second as up and rebuilds the rotation with
        /// LookRotation; only their directions matter, so scale in those columns does not change
        /// the result.
        /// </summary>
        public static Quaternion GetRotation(this Matrix4x4 matrix)
        {
            Vector3 forward;
            forward.x = matrix.m02;
            forward.y = matrix.m12;
            forward.z = matrix.m22;
            Vector3 upwards;
            upwards.x = matrix.m01;
            upwards.y = matrix.m11;
            upwards.z = matrix.m21;
            return Quaternion.LookRotation(forward, upwards);
        }

        /// <summary>
        /// The translation sits in the fourth column.
        /// </summary>
        public static Vector3 GetPosition(this Matrix4x4 matrix)
        {
            Vector3 vec3;
            vec3.x = matrix.m03;
            vec3.y = matrix.m13;
            vec3.z = matrix.m23;
            return vec3;
        }

        /// <summary>
        /// Each axis scale is the length of its matching column, all four rows included: a first
        /// column of (2,0,0,0) gives x = 2.
        /// </summary>
        public static Vector3 GetScale(this Matrix4x4 matrix)
        {
            Vector3 scale;
            Vector4 abs0 = new Vector4(matrix.m00, matrix.m10, matrix.m20, matrix.m30);
            scale.x = abs0.magnitude;
            Vector4 abs1 = new Vector4(matrix.m01, matrix.m11, matrix.m21, matrix.m31);
            scale.y = abs1.magnitude;
            Vector4 abs2 = new Vector4(matrix.m02, matrix.m12, matrix.m22, matrix.m32);
            scale.z = abs2.magnitude;
            return scale;
        }

        public static void SetByMatrix(this Transform transform, Matrix4x4 matrix)
        {
            transform.localPosition = matrix.GetPosition();
            transform.localRotation = matrix.GetRotation();
            transform.localScale = matrix.GetScale();
        }

        /// <summary>
        /// The ref receiver lets SetTRS overwrite the caller's own matrix variable rather than a
        /// copy.
        /// </summary>
        public static void SetByTransform(this ref Matrix4x4 matrix, Transform transform)
        {
            matrix.SetTRS(transform.localPosition, transform.localRotation, transform.localScale);
        }
    }
}
