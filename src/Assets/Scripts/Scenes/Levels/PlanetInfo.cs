using System;
using UnityEngine;

namespace Assets.Scripts.Scenes.Levels
{
    /// <summary>
    /// Per-level look of the creeps: the meteor mesh.
    /// </summary>
    [Serializable]
    public class PlanetInfo
    {
        public Mesh MetoritMesh;
    }
}
