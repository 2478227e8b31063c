/*
 * Shifts a mesh's vertices so that a chosen point of their axis-aligned bounding box moves to the
 * origin.
 */
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Helpers
{
    public static class MeshHelper
    {
        /// <summary>
        /// center is a per-axis fraction of the bounds, where 0 picks the minimum and 1 the
        /// maximum. For x spanning 2 to 6 with center.x 0.5, the pivot x is 4 and the vertices end
        /// up spanning -2 to 2.
        /// </summary>
        public static void SetCenter(this Mesh mesh, Vector3 center)
        {
            Vector3[] vertices = (Vector3[])mesh.vertices.Clone();
            if(vertices.Length == 0)
            {
                // An empty mesh is left as is, so the MinValue and MaxValue starting bounds are
                // never used as a pivot.
                return;
            }

            Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
            Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            foreach(Vector3 vert in vertices)
            {
                if(vert.x > max.x)
                {
                    max.x = vert.x;
                }
                if(vert.x < min.x)
                {
                    min.x = vert.x;
                }
                if(vert.y > max.y)
                {
                    max.y = vert.y;
                }
                if(vert.y < min.y)
                {
                    min.y = vert.y;
                }
                if(vert.z > max.z)
                {
                    max.z = vert.z;
                }
                if(vert.z < min.z)
                {
                    min.z = vert.z;
                }
            }

            Vector3 centerPoint = min + Vector3.Scale(max - min, center);
            for(int i = 0; i < vertices.Length; ++i)
            {
                vertices[i] -= centerPoint;
            }

            // Assigning the whole array back is what applies the shift to the mesh.
            mesh.vertices = vertices;
        }
    }
}
