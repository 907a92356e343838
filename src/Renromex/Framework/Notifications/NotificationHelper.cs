using System;

namespace Renromex.Framework.Notifications
{
	/// <summary>
	/// Schedules the device's local notifications by id; one id has at most one pending notice.
	/// </summary>
	public class NotificationHelper : NKDontDestroySingleton<NotificationHelper>
	{
		/// <summary>
		/// onClaim means the player has just started what the notice reports, so a notice left under
		/// the id is replaced; a refresh (onClaim false) keeps one already pending.
		/// </summary>
		public void ScheduleNotification(string id, string title, string message, int delaySeconds, bool onClaim)
		{
			if (!onClaim && DeviceNotifications.Scheduled.ContainsKey(id))
			{
				return;
			}
			DeviceNotifications.Scheduled[id] = (title, message, DateTime.UtcNow.AddSeconds(delaySeconds));
		}

		public void CancelNotification(string id)
		{
			DeviceNotifications.Scheduled.Remove(id);
		}

		public void ReduceTimer(string id, TimeSpan amount)
		{
			if (DeviceNotifications.Scheduled.TryGetValue(id, out var notice))
			{
				DeviceNotifications.Scheduled[id] = (notice.title, notice.message, notice.time - amount);
			}
		}
	}
}
