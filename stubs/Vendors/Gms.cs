// Stand-in of the Play services client libraries (Android.Gms.Common, Android.Gms.Ads.AdListener,
// Android.Gms.Analytics): the device has Play services, and analytics reports each event sent.
using System.Collections.Generic;
using Android.Content;
using Android.Host;

namespace Android.Gms.Common
{
	public class ConnectionResult : Java.Lang.Object
	{
		public const int Success = 0;
		public const int ServiceMissing = 1;
	}

	public static class GooglePlayServicesUtil
	{
		public static int IsGooglePlayServicesAvailable (Context context)
		{
			return context == null ? ConnectionResult.ServiceMissing : ConnectionResult.Success;
		}
	}
}

namespace Android.Gms.Ads
{
	public abstract class AdListener : Java.Lang.Object
	{
		public virtual void OnAdClosed () { }
	}
}

namespace Android.Gms.Analytics
{
	public class GoogleAnalytics : Java.Lang.Object
	{
		static readonly GoogleAnalytics instance = new GoogleAnalytics ();

		public static GoogleAnalytics GetInstance (Context context)
		{
			return instance;
		}

		public Tracker NewTracker (string trackingId)
		{
			return new Tracker (trackingId);
		}
	}

	public class Tracker : Java.Lang.Object
	{
		readonly string trackingId;

		internal Tracker (string trackingId)
		{
			this.trackingId = trackingId;
		}

		// The device has no activity or advertising-id tracking to switch.
		public void EnableAutoActivityTracking (bool enabled) { }
		public void EnableAdvertisingIdCollection (bool enabled) { }

		/// <summary>Sends a hit; the device reports events as "analytics: CATEGORY ACTION".</summary>
		public void Send (IDictionary<string, string> hit)
		{
			hit.TryGetValue ("&t", out var type);
			if (type == "event")
				Device.Report ("analytics: " + hit ["&ec"] + " " + hit ["&ea"]);
			else
				Device.Report ("analytics: " + type + " hit to " + trackingId);
		}
	}
}

namespace Android.Gms.Analytics.HitBuilders
{
	public class EventBuilder
	{
		readonly Dictionary<string, string> hit = new Dictionary<string, string> { { "&t", "event" } };

		public EventBuilder (string category, string action)
		{
			hit ["&ec"] = category;
			hit ["&ea"] = action;
		}

		public IDictionary<string, string> Build ()
		{
			return new Dictionary<string, string> (hit);
		}
	}
}
