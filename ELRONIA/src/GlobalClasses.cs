/*
 * Keeps small persistent app state in one private shared-preferences store: an unlock flag and
 * per-feature counters, each read with a default, changed and committed back. It also shows
 * one-button alert dialogs and receives GCM push traffic. A broadcast receiver hands that traffic
 * to a service, which reports registration changes to a web endpoint on a thread-pool thread and
 * turns incoming messages into a system notification that opens EnterScreenActivity. An
 * interstitial ad listener tells the main activity when an ad closes. A static analytics helper
 * builds one tracker on first use and sends category/action events through it.
 */
using Android.App;
using Android.Content;
using Android.Gms.Analytics;
using Android.Gms.Ads;
using Android.Gms.Analytics.HitBuilders;

namespace ELRONIA
{
	public static class Global
	{
		//general

		public static ISharedPreferences GetSharedPrefences() //Careful to make sure explicit string names don't overlap
		{
			// Every getter and setter below goes through this one store, so all their keys share a
			// single namespace and must stay distinct.
			return Application.Context.GetSharedPreferences ("NORNELIO", FileCreationMode.Private);
		}

		//unlock all unlocked

		public static bool GetUnlockAllUnlocked()
		{
			ISharedPreferences prefs = GetSharedPrefences ();
			// Reads false until SetUnlockAllUnlocked has stored a value.
			return prefs.GetBoolean ("unlockAllUnlocked", false);
		}

		public static void SetUnlockAllUnlocked(bool value)
		{
			ISharedPreferences prefs = GetSharedPrefences ();
			ISharedPreferencesEditor editor = prefs.Edit();
			editor.PutBoolean("unlockAllUnlocked", value);
			// Commit writes synchronously, so a GetUnlockAllUnlocked call made right after sees
			// the new value.
			editor.Commit();
		}

		//handle display alerts in one place

		public static void DisplayAlert(Context context, string title, string message)
		{
			AlertDialog.Builder alert = new AlertDialog.Builder(context);
			// Only an exactly empty string is skipped; a null title or message is not equal to
			// string.Empty and is passed to the setter.
			if(title != string.Empty) alert.SetTitle(title);
			if (message != string.Empty) alert.SetMessage(message);
			// The handler is empty because tapping the button already dismisses the dialog.
			alert.SetNeutralButton("Ok", (sender, args) => {});
			alert.Show();
		}
			
		//for tutorials

		public static void IncrementNormalTutorialCount()
		{
			ISharedPreferences prefs = GetSharedPrefences ();
			// A missing key reads as 0, so the first call stores 1 and the third stores 3.
			int count = prefs.GetInt ("NormalTutorial", 0);
			count++;
			ISharedPreferencesEditor editor = prefs.Edit();
			editor.PutInt("NormalTutorial", count);
			editor.Commit();
		}

		/// <summary>
		/// Returns how many times IncrementNormalTutorialCount has committed, or 0 if it never has.
		/// </summary>
		public static int GetNormalTutorialCount()
		{
			ISharedPreferences prefs = GetSharedPrefences ();
			return prefs.GetInt ("NormalTutorial", 0);
		}

		/// <summary>
		/// Same read, add one and commit pattern as the normal tutorial counter, under its own key.
		/// </summary>
		public static void IncrementOverlaySecondTutorialCount()
		{
			ISharedPreferences prefs = GetSharedPrefences ();
			int count = prefs.GetInt ("OverlaySecondTutorial", 0);
			count++;
			ISharedPreferencesEditor editor = prefs.Edit();
			editor.PutInt("OverlaySecondTutorial", count);
			editor.Commit();
		}

		public static int GetOverlaySecondTutorialCount()
		{
			ISharedPreferences prefs = GetSharedPrefences ();
			return prefs.GetInt ("OverlaySecondTutorial", 0);
		}

		/// <summary>
		/// Same counter pattern, under the first overlay tutorial key.
		/// </summary>
		public static void IncrementOverlayFirstTutorialCount()
		{
			ISharedPreferences prefs = GetSharedPrefences ();
			int count = prefs.GetInt ("OverlayFirstTutorial", 0);
			count++;
			ISharedPreferencesEditor editor = prefs.Edit();
			editor.PutInt("OverlayFirstTutorial", count);
			editor.Commit();
		}

		public static int GetOverlayFirstTutorialCount()
		{
			ISharedPreferences prefs = GetSharedPrefences ();
			return prefs.GetInt ("OverlayFirstTutorial", 0);
		}

		/// <summary>
		/// Same counter pattern, under the mirror tutorial key.
		/// </summary>
		public static void IncrementMirrorTutorialCount()
		{
			ISharedPreferences prefs = GetSharedPrefences ();
			int count = prefs.GetInt ("MirrorTutorial", 0);
			count++;
			ISharedPreferencesEditor editor = prefs.Edit();
			editor.PutInt("MirrorTutorial", count);
			editor.Commit();
		}

		public static int GetMirrorTutorialCount()
		{
			ISharedPreferences prefs = GetSharedPrefences ();
			return prefs.GetInt ("MirrorTutorial", 0);
		}

		//overlay

		public static void IncrementMirrorOverlayCount()
		{
			// Same counter pattern, under the mirror overlay key, which is separate from the
			// mirror tutorial key.
			ISharedPreferences prefs = GetSharedPrefences ();
			int count = prefs.GetInt ("MirrorOverlay", 0);
			count++;
			ISharedPreferencesEditor editor = prefs.Edit();
			editor.PutInt("MirrorOverlay", count);
			editor.Commit();
		}

		public static int GetMirrorOverlayCount()
		{
			ISharedPreferences prefs = GetSharedPrefences ();
			return prefs.GetInt ("MirrorOverlay", 0);
		}
	}

	//push notifications

	[BroadcastReceiver(Permission="com.google.android.c2dm.permission.SEND")]
	[IntentFilter(new[] { "com.google.android.c2dm.intent.RECEIVE" }, Categories = new[] { "com.nornelio.ui" })]
	[IntentFilter(new[] { "com.google.android.c2dm.intent.REGISTRATION" }, Categories = new[] { "com.nornelio.ui" })]
	[IntentFilter(new[] { "com.google.android.gcm.intent.RETRY" }, Categories = new[] { "com.nornelio.ui" })]
	public class GcmBroadcastReceiver : Gcm.Client.GcmBroadcastReceiverBase<GcmService>
	{
		// GcmService's constructor passes this array to its base class, so the receiver and the
		// service use the same sender list.
		public static string[] SENDER_IDS = new string[] {"YOUR_GCM_SENDER_ID"};
	}

	[Service] //Must use the service tag
	public class GcmService : Gcm.Client.GcmServiceBase
	{
		public GcmService() : base(GcmBroadcastReceiver.SENDER_IDS) {}
		
		//device is registered with our backend service
		protected override void OnRegistered(Android.Content.Context context, string registrationId)
		{
			// The request runs on a pool thread so the callback returns at once. Any exception,
			// including a network failure, is only written to the console, and nothing here
			// retries the registration.
			System.Threading.ThreadPool.QueueUserWorkItem (o =>
				{
					try
					{
						System.Net.WebClient wc = new System.Net.WebClient();
						// For a token abc, the query becomes t=abc&u=TEST&v=f.
						string qs = "&v=f";
						wc.DownloadString("http://photoapp.example/aws/register_gcm.php?t=" + registrationId +
							"&u=" + "TEST" + qs);
					}
					catch(System.Exception e)
					{
						System.Console.WriteLine("OnRegistered Error: " + e.Message);
					}
				});
		}

		//device is unregistered from our backend service
		protected override void OnUnRegistered(Android.Content.Context context, string registrationId)
		{
			// An empty id skips the request entirely; a null id is not equal to string.Empty and
			// still reaches the request.
			if(registrationId != string.Empty)
			{
				System.Threading.ThreadPool.QueueUserWorkItem (o =>
					{
						try
						{
							string qs = "&v=f";
							System.Net.WebClient wc = new System.Net.WebClient();
							wc.DownloadString("http://photoapp.example/aws/unregister_gcm.php?t=" + registrationId + qs);
						}
						catch(System.Exception e)
						{
							System.Console.WriteLine("OnRegistered Error: " + e.Message);
						}
					});
			}
		}
		
		//a message is received from gcm - show it on screen
		protected override void OnMessage(Android.Content.Context context, Android.Content.Intent intent)
		{
			if(intent != null && intent.Extras != null)
			{
				// A message with no "default" extra still produces a notification, with empty
				// text.
				string message = intent.Extras.GetString("default", string.Empty);
				var notificationManager = (NotificationManager)context.GetSystemService (Context.NotificationService);
				// The third argument is the notification's when timestamp.
				var notification = new Notification (Resource.Drawable.Icon, message, 0);
				var title = "NORNELIO";
				var intent2 = new Intent (context, typeof(EnterScreenActivity));
				// ClearTop with SingleTop brings an existing EnterScreenActivity forward instead
				// of stacking a new copy above it.
				intent2.SetFlags(ActivityFlags.ClearTop|ActivityFlags.SingleTop);
				var pendingIntent = PendingIntent.GetActivity (context, 0, intent2, 0);
				notification.SetLatestEventInfo (context, title, message, pendingIntent);
				notification.Defaults |= NotificationDefaults.Sound;
				notification.Defaults |= NotificationDefaults.Vibrate;
				notification.Flags |= NotificationFlags.AutoCancel;
				// The fixed id 0 makes each new message replace the previous notification instead
				// of adding another one.
				notificationManager.Notify (0, notification);
			}
		}
		
		//called if an error happens - for now just return true, so app will continue
		protected override bool OnRecoverableError(Android.Content.Context context, string errorId)
		{
			return true;
		}
		
		//called if an error happens
		protected override void OnError(Android.Content.Context context, string errorId)
		{	
		}
	}

	//ads

	public class PLBannerAdListener : AdListener
	{
		private MainNornelioActivity _mainNornelioActivity;
		
		public PLBannerAdListener(MainNornelioActivity mainNornelioActivity)
		{
			_mainNornelioActivity = mainNornelioActivity;
		}
	}

	/// <summary>
	/// Forwards the interstitial's close event to the activity given at construction, which must
	/// not be null when the ad closes.
	/// </summary>
	public class PLInterstitialAdListener : AdListener
	{
		private MainNornelioActivity _mainNornelioActivity;
		
		public PLInterstitialAdListener(MainNornelioActivity mainNornelioActivity)
		{
			_mainNornelioActivity = mainNornelioActivity;
		}
		
		public override void OnAdClosed ()
		{
			base.OnAdClosed ();
			// Runs after the base handler, so the activity reacts only once default close handling
			// is done.
			_mainNornelioActivity.IntersitialAdClosed();
		}
	}

	//analytics

	public static class AnaliticTracker
	{
		/// <summary>
		/// Used only when GetTracker creates the tracker for the first time.
		/// </summary>
		public const string PROPERTY_ID = "UA-XXXXX-Y";
		/// <summary>
		/// Built on the first GetTracker call and then reused by every later call and by every
		/// TrackEvent call.
		/// </summary>
		private static Tracker _tracker;

		public static Tracker GetTracker()
		{
			// The settings below are applied once, at creation, and later calls return the same
			// configured instance.
			if(_tracker == null)
			{
				GoogleAnalytics analytics = GoogleAnalytics.GetInstance(Application.Context);
				_tracker = analytics.NewTracker(PROPERTY_ID);
				// With auto activity tracking on, activity starts are reported without explicit
				// calls.
				_tracker.EnableAutoActivityTracking(true);
				_tracker.EnableAdvertisingIdCollection(true);
			}

			return _tracker;
		}

		public static void TrackEvent(string category, string action)
		{
			Tracker tracker = GetTracker();
			// Each call sends one event hit that carries only the category and action.
			tracker.Send(new EventBuilder(category, action).Build());
		}
	}
}
