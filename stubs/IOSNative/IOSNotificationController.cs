// Stand-in for Stan's iOS Native local notifications: answers the settings a test allowed and keeps what is
// scheduled and cancelled, for tests to read.
using System;
using System.Collections.Generic;
using SdkStandIns;

public class ISN_LocalNotification
{
    public ISN_LocalNotification(DateTime time, string message)
    {
        Date = time;
        Message = message;
    }

    public int Id { get; internal set; }
    public DateTime Date { get; private set; }
    public string Message { get; private set; }
}

public class IOSNotificationController
{
    static IOSNotificationController instance;
    int lastId;

    public static IOSNotificationController Instance { get { return instance ??= new IOSNotificationController(); } }

    /// <summary>Test hooks: the settings the user allows when asked (1 badge, 2 sound, 4 alert; none unless a test
    /// sets them), whether the user was asked, the notifications still scheduled (by id) and the ids cancelled.</summary>
    public static int AllowedSettings;
    public bool PermissionsRequested;
    public readonly Dictionary<int, ISN_LocalNotification> Scheduled = new Dictionary<int, ISN_LocalNotification>();
    public readonly List<int> Cancelled = new List<int>();

    public static event Action<int> OnNotificationSettingsInfoResult;

    public void RequestNotificationPermissions() { PermissionsRequested = true; }

    public void RequestNotificationSettings()
    {
        Later.Run(() => OnNotificationSettingsInfoResult?.Invoke(PermissionsRequested ? AllowedSettings : 0));
    }

    public int ScheduleNotification(ISN_LocalNotification notification)
    {
        notification.Id = ++lastId;
        Scheduled[lastId] = notification;
        return lastId;
    }

    public void CancelLocalNotificationById(int id)
    {
        Scheduled.Remove(id);
        Cancelled.Add(id);
    }
}
