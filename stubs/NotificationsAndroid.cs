// Stand-in for the OS's local notifications: keeps the device's list of scheduled notifications;
// nothing is shown.
using System.Collections.Generic;

public static class NotificationsAndroid
{
	public class Notification
	{
		public int id;
		public string title;
		public string subtitle;
		public string text;
		public int delaySeconds;
	}

	private static List<Notification> g_scheduled = new List<Notification>();

	// The scheduled notifications, for the host and tests to read.
	public static IList<Notification> Scheduled
	{
		get { return g_scheduled.AsReadOnly(); }
	}

	// Scheduling an id again replaces its notification, as the OS does.
	public static void SetupNotification(int id, string title, string subtitle, string text, int delaySeconds)
	{
		CancelNotification(id);
		Notification notification = new Notification();
		notification.id = id;
		notification.title = title;
		notification.subtitle = subtitle;
		notification.text = text;
		notification.delaySeconds = delaySeconds;
		g_scheduled.Add(notification);
	}

	public static void CancelNotification(int id)
	{
		g_scheduled.RemoveAll(n => n.id == id);
	}
}
