// What runs through the vendor stand-ins and the backend replacement: push registration,
// location tips, billing (also paid from test code), ads and analytics.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Android.App;
using Android.Host;
using Android.OS;
using Backend;
using ELRONIA;
using SkiaSharp;
using Xamarin.InAppBilling;
using Xunit;

/// <summary>
/// Checks the app's outgoing calls for push registration, location tips, billing, ads and
/// analytics. Each is read from the lines Run returns or from the requests that a local
/// RegistrationServer records. The server starts once for the whole run, and every request reaches
/// it through HTTP_PROXY. Token reads the latest registered token back from the server's request
/// log. Billing answers unpaid unless a test sets BillingHandler.Paid, which each such test clears
/// again in finally.
/// </summary>
public class VendorTests : AppHarness
{
	/// <summary>
	/// This is shared by every test in the run, so Requests and Tokens gather across tests and the
	/// asserts read the latest request rather than a count.
	/// </summary>
	static RegistrationServer backend;

	// .NET reads HTTP_PROXY once, at the process's first request, and every test that launches
	// the app registers for push: so one backend serves the whole test run from its start.
	[ModuleInitializer]
	internal static void StartBackend ()
	{
		// Port 0 lets the system pick a free port, which is read back through Port. The log is
		// discarded.
		backend = new RegistrationServer (0) { Log = _ => { } };
		System.Environment.SetEnvironmentVariable ("HTTP_PROXY", "http://127.0.0.1:" + backend.Port);
	}

	static string Token {
		// For "/aws/register_gcm.php?t=X&u=..." the split gives "...?t", X, "u" and more, so index
		// 1 is the token of the latest registration.
		get { return backend.Requests.Last (r => r.Contains ("/register_gcm.php")).Split ('=', '&') [1]; }
	}

	[Fact]
	public void LaunchStartsLocationAndRegistersTheTokenWithTheBackend ()
	{
		var lines = Boot ();
		Assert.Contains ("location sdk started: YOUR_XONE_APP_ID", lines);
		// The boot's registration is the last request, and it must have exactly this query shape.
		Assert.Matches (@"^/aws/register_gcm\.php\?t=APA91[0-9a-f]+&u=TEST&v=f$", backend.Requests.Last ());
		// The backend keeps the token as registered.
		Assert.Contains (Token, backend.Tokens);
	}

	[Fact]
	public void LocationTipsFollowEnterLeaveAndResume ()
	{
		Boot ();
		Assert.Contains ("tip shown: Harbour", Run ("enter Harbour"));
		Assert.Contains ("tip hidden: Harbour", Run ("leave"));
		Run ("tap emailButton");
		// In the background the screen does not listen; back on top it shows the current location's tip.
		Assert.DoesNotContain (Run ("enter Museum"), l => l.StartsWith ("tip"));
		Assert.Contains ("tip shown: Museum", Run ("cancel"));
	}

	[Fact]
	public void PushMessageIsPostedAsNotification ()
	{
		Boot ();
		Assert.Contains ("notification: NORNELIO: Sale ends today (opens EnterScreenActivity)", Run ("push Sale ends today"));
	}

	[Fact]
	public void DroppedRegistrationIsSentToTheBackend ()
	{
		Boot ();
		var token = Token;
		Run ("unregister");
		// Unregistering sends the same token, and the token then leaves the backend's set.
		Assert.Equal ("/aws/unregister_gcm.php?t=" + token + "&v=f", backend.Requests.Last ());
		Assert.DoesNotContain (token, backend.Tokens);
	}

	[Fact]
	public void BuyShowsThePriceAndTheUnpaidStoreRefuses ()
	{
		Boot ();
		Run ("tap unlockAllButton");
		var button = Device.Top.FindViewById<Android.Widget.Button> (ELRONIA.Resource.Id.unlockAllButton);
		Assert.Equal ("Tap to 'UNLOCK EVERYTHING' for $2.99", button.Text);
		Assert.Contains (Run ("tap unlockAllButton"), l => l.StartsWith ("dialog: Error | Error purchasing item."));
		// The refusal leaves the unlock flag off.
		Assert.False (Global.GetUnlockAllUnlocked ());
	}

	[Fact]
	public void RestoreFindsNoPurchases ()
	{
		Boot ();
		Assert.Contains (Run ("tap restoreButton"), l => l.StartsWith ("dialog: | No purchases found to restore."));
		// Dismissing the no-purchases alert closes the unlock screen as Canceled.
		Assert.Contains ("activity finished: UnlockAllActivity result=Canceled", Run ("dialog Ok"));
	}

	[Fact]
	public void InterstitialCloseAndAdClosedOpenTheShareChooser ()
	{
		var lens = WritePicture ("lens.png", 800, 600, canvas => canvas.Clear (new SKColor (200, 120, 40)));
		Boot ();
		// The editor shows its banner at x 0 as it opens.
		Assert.Contains (Run ("lens " + lens, "tap openCameraButton"), l => l.StartsWith ("banner shown at 0,"));
		Run ("tap cameraButton");
		var saved = Run ("tap tickButton");
		Assert.Contains ("analytics: mode_NORMAL from_camera", saved);
		Assert.Contains (saved, l => l.StartsWith ("dialog: Advertisement"));
		Assert.Contains (Run ("dialog Close"), l => l.StartsWith ("intent opened: share act=android.intent.action.SEND") && l.EndsWith ("chooser=\"Share\""));
		Run ("back");
		var editor = (MainNornelioActivity) Device.Top;
		// The listener is built by hand on the main looper and told that the ad closed. It then
		// opens the share chooser again from the editor.
		Looper.MainLooper.Run (() => new PLInterstitialAdListener (editor).OnAdClosed ());
		Assert.Contains (Run (""), l => l.StartsWith ("intent opened: share"));
	}

	[Fact]
	public void TrackEventSendsItsEvent ()
	{
		Boot (false);
		AnaliticTracker.TrackEvent ("frame", "7");
		Assert.Contains ("analytics: frame 7", Run (""));
	}

	[Fact]
	public void PaidStoreUnlocksAndTheEditorDropsWatermarkAndBanners ()
	{
		BillingHandler.Paid = true;
		try {
			Boot ();
			Run ("tap openCameraButton");
			Assert.Contains ("activity started: UnlockAllActivity {iapTarget=unlockall}", Run ("touch MultiTextureSurfaceView 1000 40"));
			var lines = Run ("tap unlockAllButton");
			Assert.True (Global.GetUnlockAllUnlocked ());
			Assert.Contains ("activity finished: UnlockAllActivity result=Ok", lines);
			Assert.Contains ("banners removed", lines);
			var editor = (MainNornelioActivity) Device.Top;
			// RenderWatermark lives on the renderer of the private _surfaceView field, which is
			// reached by reflection.
			var view = editor.GetType ().GetField ("_surfaceView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue (editor);
			var renderer = view.GetType ().GetProperty ("Renderer").GetValue (view);
			Assert.False ((bool) renderer.GetType ().GetProperty ("RenderWatermark").GetValue (renderer));
			// A restore now reports the one purchase.
			Assert.Contains (Run ("back", "tap restoreButton"), l => l.StartsWith ("dialog: | Restored 1 purchase."));
		} finally {
			BillingHandler.Paid = false;
		}
	}

	[Fact]
	public void AlreadyOwnedAnswerUnlocksAndCloses ()
	{
		BillingHandler.Paid = true;
		try {
			Boot ();
			Run ("tap unlockAllButton", "tap unlockAllButton");
			// Clearing the local flag means the next purchase meets a store that already holds the
			// item. That purchase still unlocks and closes as Ok.
			Global.SetUnlockAllUnlocked (false);
			var lines = Run ("tap unlockAllButton", "tap unlockAllButton");
			Assert.Contains ("dialog: Success | You already owned this product. [Ok]", lines);
			Assert.Contains ("activity finished: UnlockAllActivity result=Ok", lines);
			Assert.True (Global.GetUnlockAllUnlocked ());
		} finally {
			BillingHandler.Paid = false;
		}
	}
}
