// Stand-in for Stan's Android Native local notifications: keeps what is scheduled and cancelled for tests to read.
using System.Collections.Generic;

public class AndroidNotificationManager
{
    int lastId;

    /// <summary>Test hooks: the notifications still scheduled (id → title, text, delay in seconds) and the ids cancelled.</summary>
    public readonly Dictionary<int, (string Title, string Text, int Seconds)> Scheduled = new Dictionary<int, (string, string, int)>();
    public readonly List<int> Cancelled = new List<int>();

    public int ScheduleLocalNotification(string title, string text, int seconds)
    {
        Scheduled[++lastId] = (title, text, seconds);
        return lastId;
    }

    public void CancelLocalNotification(int id, bool clearFromPrefs = true)
    {
        Scheduled.Remove(id);
        Cancelled.Add(id);
    }
}
