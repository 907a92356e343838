// Stand-in for the device's local notification service (not a real OS service): keeps the schedule of pending
// notifications by id; nothing is shown.
using System;
using System.Collections.Generic;

public static class DeviceNotifications
{
	public static readonly Dictionary<string, (string title, string message, DateTime time)> Scheduled = new Dictionary<string, (string title, string message, DateTime time)>();
}
