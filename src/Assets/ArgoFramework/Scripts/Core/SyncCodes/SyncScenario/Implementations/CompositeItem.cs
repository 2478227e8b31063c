/*
 * Runs several scenario items side by side as one item, forwarding Play, Stop and Pause to each
 * member and reporting complete only when every member is. The paused flag is its only state of
 * its own. It lets a Play that follows a Pause resume just the unfinished members instead of
 * restarting the finished ones.
 */
using System.Collections.Generic;
using ArgoFramework;

namespace Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations
{
    /// <summary>
    /// Plays all its items at once; complete when all are complete.
    /// </summary>
    public class CompositeItem : ILogContext, ISyncScenarioItem
    {
        /// <summary>
        /// A copy of the constructor argument, so later changes to the caller's collection are not
        /// seen here.
        /// </summary>
        private readonly List<ISyncScenarioItem> items;
        /// <summary>
        /// Set by Pause and cleared at the end of Play; it decides whether Play replays members
        /// that have already finished.
        /// </summary>
        private bool paused;

        public CompositeItem(params ISyncScenarioItem[] items) : this((IEnumerable<ISyncScenarioItem>)items)
        {
        }

        public CompositeItem(IEnumerable<ISyncScenarioItem> items)
        {
            this.items = new List<ISyncScenarioItem>(items);
        }

        public bool IsComplete()
        {
            // An empty list counts as complete, because TrueForAll holds over no elements.
            return items.TrueForAll(item => item.IsNullOrComplete());
        }

        public void Play()
        {
            // After a pause only the unfinished items resume; otherwise all (re)start.
            foreach (var item in items)
            {
                if (item != null && !(paused && item.IsComplete()))
                {
                    item.Play();
                }
            }
            paused = false;
        }

        public void Stop()
        {
            foreach (var item in items)
            {
                if (!item.IsNullOrComplete())
                {
                    item.Stop();
                }
            }
        }

        public void Pause()
        {
            paused = true;
            foreach (var item in items)
            {
                if (!item.IsNullOrComplete())
                {
                    item.Pause();
                }
            }
        }
    }
}
