// Stand-in for the device's local notifications (static class LocalNotifications): scheduled notifications are kept and printed.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ScheduledNotification
{
    public int Id;
    public string Title;
    public string Message;
    public DateTime FireTime;
}

public static class LocalNotifications
{
    static readonly List<ScheduledNotification> scheduled = new List<ScheduledNotification>();
    static int lastId;

    public static IList<ScheduledNotification> Scheduled { get { return scheduled.AsReadOnly(); } }

    /// <summary>
    /// Nothing is shown on the device: the notification is only kept in the list and logged, with
    /// no firing at its time.
    /// </summary>
    public static int Schedule(string title, string message, DateTime fireTime)
    {
        var n = new ScheduledNotification { Id = ++lastId, Title = title, Message = message, FireTime = fireTime };
        scheduled.Add(n);
        Debug.Log("Notifications: scheduled #" + n.Id + " at " + fireTime.ToString("yyyy-MM-dd HH:mm:ss") + ": " + title + " | " + message);
        return n.Id;
    }

    public static void Cancel(int id)
    {
        int removed = scheduled.RemoveAll(n => n.Id == id);
        Debug.Log("Notifications: cancelled #" + id + (removed == 0 ? " (not scheduled)" : ""));
    }

    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void Init()
    {
        EngineHooks.Reset += () => { scheduled.Clear(); lastId = 0; };
    }
}
