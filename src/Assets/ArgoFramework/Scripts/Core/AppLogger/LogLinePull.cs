/*
 * Pool of LogLine rows. Each newly created row is wired to the shared details widget and scroll
 * view.
 */
using Assets.ArgoFramework.Scripts.Core.Collections;

namespace Assets.ArgoFramework.Scripts.Core.AppLogger
{
    public class LogLinePull : ArgoPoolController<LogLine>
    {
        /// <summary>
        /// The value equals AppLogWidget's page size of 50, so one full page can be shown from the
        /// initial pool.
        /// </summary>
        public const int PoolSize = 50;

        public UIScrollView ScrollView;
        public LogDetailsWidget LogDetailsWidget;

        public LogLinePull()
            : base(false)
        { }

        public override int GetInitialPoolSize()
        {
            return PoolSize;
        }

        protected override void onSlotCreate(LogLine logLine)
        {
            logLine.Initialize(LogDetailsWidget, ScrollView);
        }
    }
}
