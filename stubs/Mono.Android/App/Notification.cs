// Stand-in of Android.App.Notification, NotificationManager and PendingIntent: a posted notification
// is reported with its title, text and the screen it opens.
using System;
using Android.Content;
using Android.Host;

namespace Android.App
{
	[Flags]
	public enum NotificationDefaults { All = -1, Sound = 1, Vibrate = 2, Lights = 4 }

	[Flags]
	public enum NotificationFlags { ShowLights = 1, OngoingEvent = 2, AutoCancel = 16 }

	[Flags]
	public enum PendingIntentFlags { UpdateCurrent = 134217728, OneShot = 1073741824 }

	public class Notification : Java.Lang.Object
	{
		internal string title, text;
		internal PendingIntent contentIntent;

		public Notification (int icon, string tickerText, long when)
		{
		}

		public NotificationDefaults Defaults { get; set; }
		public NotificationFlags Flags { get; set; }

		public void SetLatestEventInfo (Context context, string contentTitle, string contentText, PendingIntent contentIntent)
		{
			title = contentTitle;
			text = contentText;
			this.contentIntent = contentIntent;
		}
	}

	public class PendingIntent : Java.Lang.Object
	{
		internal Intent intent;

		PendingIntent (Intent intent)
		{
			this.intent = intent;
		}

		public static PendingIntent GetActivity (Context context, int requestCode, Intent intent, PendingIntentFlags flags)
		{
			return new PendingIntent (intent);
		}
	}

	public class NotificationManager : Java.Lang.Object
	{
		internal static readonly NotificationManager Instance = new NotificationManager ();

		public void Notify (int id, Notification notification)
		{
			var opens = notification.contentIntent?.intent?.Component?.Name;
			Device.Report ("notification: " + notification.title + ": " + notification.text + (opens == null ? "" : " (opens " + opens + ")"));
		}
	}
}
