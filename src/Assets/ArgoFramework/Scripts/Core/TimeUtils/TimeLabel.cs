/*
 * Shows WebTime's current UTC time on a UILabel in the full date/time format and redraws it
 * whenever WebTime reports a server sync, unsubscribing on destroy; the public methods request a
 * sync with a 60-second retry or redraw from the local estimate.
 */
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.TimeUtils
{
    public class TimeLabel : MonoBehaviour
    {
        [SerializeField]
        private UILabel Time;

        private void Awake()
        {
            onTimeUpdated(WebTime.UtcNow);
            WebTime.OnTimeUpdated += onTimeUpdated;
        }

        private void OnDestroy()
        {
            WebTime.OnTimeUpdated -= onTimeUpdated;
        }

        private void onTimeUpdated(System.DateTime utc)
        {
            Time.text = utc.ToString("F");
        }

        public void UpdateWebTime()
        {
            WebTime.UpdateDate(60);
        }

        public void UpdateLocalTime()
        {
            onTimeUpdated(WebTime.UtcNow);
        }
    }
}
