// Stand-in of the ad SDK's Xamarin wrapper (Com.Braveto.Adtoappsdk.AdToAppXamarinWrapper): banners
// shown and removed at a position, and an interstitial shown as a dialog with a Close button; the
// listeners the app hands it hear each step.
using System.Collections.Generic;
using Android.App;
using Android.Host;
using Android.OS;

namespace Com.Braveto.Adtoappsdk
{
	public static class AdToAppXamarinWrapper
	{
		static readonly object gate = new object ();
		static readonly HashSet<Activity> initialized = new HashSet<Activity> ();
		static readonly HashSet<Activity> banners = new HashSet<Activity> ();
		static string adTypes;
		// The activity whose interstitial is shown; the ad's window goes with it.
		static Activity interstitialShowing;
		static IXamarinInterstitialListener interstitialListener;
		static IXamarinBannerListener bannerListener;

		public static void Initialize (Activity activity, string adTypes)
		{
			lock (gate) {
				initialized.Add (activity);
				AdToAppXamarinWrapper.adTypes = adTypes;
			}
		}

		public static void SetInterstitialAdListeners (IXamarinInterstitialListener interstitial, IXamarinBannerListener banner)
		{
			lock (gate) {
				interstitialListener = interstitial;
				bannerListener = banner;
			}
		}

		/// <summary>Shows a banner at x,y; the banner listener hears that it loaded, or failed before Initialize.</summary>
		public static void ShowBanner (Activity activity, int x, int y)
		{
			bool ready;
			lock (gate) {
				ready = initialized.Contains (activity);
				if (ready)
					banners.Add (activity);
			}
			if (ready)
				Device.Report ("banner shown at " + x + "," + y);
			var listener = bannerListener;
			new Handler ().Post (() => {
				if (ready)
					listener?.OnBannerLoad ();
				else
					listener?.OnBannerFailedToLoad ();
			});
		}

		public static void RemoveAllBanners (Activity activity)
		{
			bool removed;
			lock (gate)
				removed = banners.Remove (activity);
			if (removed)
				Device.Report ("banners removed");
		}

		public static void OnPause (Activity activity) { }
		public static void OnResume (Activity activity) { }

		public static void OnDestroy (Activity activity)
		{
			RemoveAllBanners (activity);
			lock (gate) {
				initialized.Remove (activity);
				if (interstitialShowing == activity)
					interstitialShowing = null;
			}
		}

		public static bool IsInterstitialAvailable {
			get { lock (gate) return initialized.Count > 0 && interstitialShowing == null; }
		}

		/// <summary>Shows the interstitial as a dialog; its Close button ends it and tells the listener.</summary>
		public static void ShowInterstitialAd (Activity activity)
		{
			IXamarinInterstitialListener listener;
			string types;
			lock (gate) {
				if (!initialized.Contains (activity) || interstitialShowing != null)
					return;
				interstitialShowing = activity;
				listener = interstitialListener;
				types = adTypes;
			}
			listener?.OnInterstitialStarted (types, "interstitial");
			var dialog = new AlertDialog.Builder (activity);
			dialog.SetTitle ("Advertisement");
			dialog.SetMessage ("An interstitial ad (" + types + ")");
			dialog.SetNeutralButton ("Close", (sender, args) => {
				lock (gate)
					interstitialShowing = null;
				listener?.OnInterstitialClosed (types, "interstitial");
			});
			dialog.Show ();
		}
	}
}
