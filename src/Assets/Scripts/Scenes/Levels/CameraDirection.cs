/*
 * Camera framing for the level scene. InitValues turns the serialized angle, center offset and
 * distance into one center point and one view direction per level, and the tracker point is then
 * filled from the entry for the current level. InitValues must run before CurrentChenter or
 * CurrentDirection are read, and only once, because it overwrites Distance and CenterOffset with
 * their world-space values.
 */
using System;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.CommonImpl.Players;
using Assets.Scripts.Tracking;
using UnityEngine;

namespace Assets.Scripts.Scenes.Levels
{
    [Serializable]
    public class CameraDirection
    {
        public float Angle;
        public Vector3 CenterOffset;
        public float Distance;
        public Vector3 BackScale = Vector3.one;
        public Vector2 PlanetBackSize;

        [NonSerialized]
        public Vector3[] Centers;
        [NonSerialized]
        public Vector3[] Directions;

        public Vector3 CurrentChenter { get { return Centers[SharedPlayer.CurrentLevel]; } }
        public Vector3 CurrentDirection { get { return Directions[SharedPlayer.CurrentLevel]; } }

        public void InitValues()
        {
            // The arrays are sized by level count but filled once per planet, so any level without
            // a planet keeps zero vectors.
            Centers = new Vector3[PrefabSingleton<LevelsController, LevelsController.PrefabPath>.
                Instance.Levels.Count];
            Directions = new Vector3[PrefabSingleton<LevelsController, LevelsController.PrefabPath>.
                Instance.Levels.Count];
            // Converts the local distance to world units by transforming a forward vector of that
            // length through the content transform and keeping its z; with no rotation and a z
            // scale of 2, a distance of 5 becomes 10.
            Distance = PrefabSingleton<LevelsController, LevelsController.PrefabPath>.
                Instance.Content.transform.TransformVector(Vector3.forward * Distance).z;
            CenterOffset = PrefabSingleton<LevelsController, LevelsController.PrefabPath>.
                Instance.Content.transform.TransformVector(CenterOffset);

            for (int i = 0; i < PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.Planets.Length; i++)
            {
                Planet planet = PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.Planets[i];
                // The offset is rotated by the planet's rotation so it keeps the same place
                // relative to the planet.
                Centers[i] = planet.transform.position + planet.transform.rotation * CenterOffset;
                // Dividing by the magnitude gives a unit vector from the planet toward the
                // content's position, which is then scaled to Distance.
                Directions[i] = (PrefabSingleton<LevelsController, LevelsController.PrefabPath>.
                    Instance.Content.transform.
                    position - planet.transform.position)
                / (PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.
                    Content.transform.position - planet.transform.position)
                    .magnitude * Distance;
            }
        }

        /// <summary>
        /// Only angle, direction and center are set; every other field of the point keeps its
        /// value.
        /// </summary>
        public void SetCurrentValues(ref TrackerPoint point)
        {
            point.Angle = Angle;
            point.Direction = CurrentDirection;
            point.Center = CurrentChenter;
        }

        public TrackerPoint GetTrackertPoint()
        {
            // Starts from the controller's tracker value and replaces its per-level fields.
            TrackerPoint point = PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.Tracker.Value;
            SetCurrentValues(ref point);

            return point;
        }
    }
}
