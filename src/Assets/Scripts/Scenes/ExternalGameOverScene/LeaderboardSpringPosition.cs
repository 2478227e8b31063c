 /*
  * Wraps a SpringPosition on the same object and calls onUpdate every frame while it runs, so the
  * scroll view can lay items out again as the container moves. Begin reuses or adds the component,
  * restarts the spring toward the target, replaces the callback and enables this component. Update
  * disables it after a final callback once the spring stops, which is how callers detect a spring
  * in flight.
  */
 namespace Assets.Scripts.Scenes.ExternalGameOverScene
{
    using System;

    using UnityEngine;

    public class LeaderboardSpringPosition : MonoBehaviour
    {
        #region Public Fields

        public Action onUpdate;
        
        #endregion

        #region Fields

        private SpringPosition springPosition;
        
        #endregion

        #region  Methods

        private void Update()
        {
            if (this.onUpdate != null)
            {
                this.onUpdate();
            }
            if (!this.springPosition.enabled)
            {
                this.enabled = false;
            }
        }

        public static LeaderboardSpringPosition Begin(GameObject go, Vector3 pos, float strength, Action onUpdate)
        {
            var comp = go.GetComponent<LeaderboardSpringPosition>();
            if (comp == null)
            {
                comp = go.AddComponent<LeaderboardSpringPosition>();
            }

            comp.springPosition = SpringPosition.Begin(go, pos, strength);
            comp.onUpdate = onUpdate;
            if (!comp.enabled)
            {
                comp.enabled = true;
            }
            return comp;
        }

        #endregion
    }
}
