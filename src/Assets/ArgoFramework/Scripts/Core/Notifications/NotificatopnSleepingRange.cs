/*
 * Moves a notification time out of a daily quiet window, 22:00 to 10:00 by default; the
 * constructor reduces both bounds to a time of day.
 */
using System;

namespace Assets.ArgoFramework.Scripts.Core.Notifications
{
    public class NotificatopnSleepingRange
    {
        public static readonly NotificatopnSleepingRange Default = new NotificatopnSleepingRange(TimeSpan.FromHours(22), TimeSpan.FromHours(10));

        public readonly TimeSpan From;
        public readonly TimeSpan To;

        private static TimeSpan escapeTimeOfDay(TimeSpan timeSpan)
        {
            // Drops whole days, so 26 hours becomes 2 hours.
            return timeSpan - TimeSpan.FromDays((long)timeSpan.TotalDays);
        }

        public NotificatopnSleepingRange(TimeSpan from, TimeSpan to)
        {
            From = escapeTimeOfDay(from);
            To = escapeTimeOfDay(to);
        }

        public DateTime Apply(DateTime time)
        {

            var endDay = time.TimeOfDay;

            // From after To means the window crosses midnight: with the default, 23:30 goes to
            // 10:00 next day and 03:00 to 10:00 the same day.
            if (From > To)
            {
                if (endDay > From)
                {
                    endDay = To.Add(TimeSpan.FromDays(1));
                }

                if (endDay < To)
                {
                    endDay = To;
                }
            }
            else
            {
                // Window inside one day; only times strictly between the bounds move to To.
                if (endDay > From && endDay < To)
                {
                    endDay = To;
                }
            }

            return time.Date.Add(endDay);
        }
    }
}
