using System;

namespace Renromex.Framework.Notifications
{
	public class NotificationHelper : NKDontDestroySingleton<NotificationHelper>
	{
		public void ScheduleNotification(string id, string title, string message, int delaySeconds, bool onClaim)
		{
			throw new NotImplementedException();
		}

		public void CancelNotification(string id)
		{
			throw new NotImplementedException();
		}

		public void ReduceTimer(string id, TimeSpan amount)
		{
			throw new NotImplementedException();
		}
	}
}
