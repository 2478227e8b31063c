/*
 * Counts mini-sessions per level in memory and, when the app is paused, sends one event per level
 * plus a total, then clears the counts. Init subscribes the pause handler, and Increment is
 * expected between pauses.
 */
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.CommonImpl.Storyline;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.CommonImpl.Analytics
{
    public class SessionsChecker : Singleton<SessionsChecker>
    {
        private Dictionary<int, int> currentSession = new Dictionary<int, int>();

        public void Increment(int level)
        {
            // The first call for a level stores 1, and later calls add 1.
            if (!currentSession.ContainsKey(level))
                currentSession[level] = 1;
            else currentSession[level] += 1;
        }

        protected override void Init(GameObject root)
        {
            Singleton<ArgoApp>.Instance.ApplicationPause += onApplicationPause;
        }

        private void onApplicationPause(bool b)
        {
            // Resume (false) is ignored; the counts are only flushed on pause.
            if (!b)
                return;
            foreach (var item in currentSession)
            {
                AnalyticsUtils.SendEvent(getKey(item.Key), item.Value);
            }
            // With level 1 at 2 and level 3 at 1, the sends are "MiniSessions:1"=2 and
            // "MiniSessions:3"=1, then "MiniSessions:All"=3. With no counts, only "All" is sent,
            // with 0. The clear starts the next pause period from zero.
            AnalyticsUtils.SendEvent(getKey("All"), currentSession.Values.Sum());
            currentSession.Clear();
        }

        private static string getKey(object key)
        {
            return string.Format("MiniSessions:{0}", key);
        }
    }
}
