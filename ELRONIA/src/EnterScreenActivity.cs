/*
 * Launcher screen. OnCreate starts the Xone location SDK and tries GCM push registration. It also
 * wires buttons that open social, e-mail and store links, or start MainNornelioActivity or
 * UnlockAllActivity; an "iapTarget" extra tells UnlockAllActivity whether to buy or restore. While
 * the screen is in the foreground it listens for Xone location events and shows a XoneTip for the
 * current location context. The tip is dismissed before another screen is opened.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;

using Gcm.Client;
using Xone;

namespace ELRONIA
{
	[Activity(Label = "NORNELIO", ScreenOrientation=ScreenOrientation.Portrait, Theme = "@style/Theme.Splash", MainLauncher = true)]
	public class EnterScreenActivity : Activity, IXoneListener 
	{
        XoneTip xoneTip;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			
            // Init runs before any other XoneManager use, since OnResume reads CurrentContext and
            // registers the listener.
            XoneManager.Init(this, "YOUR_XONE_APP_ID");

			SetContentView (Resource.Layout.EnterScreenLayout);
			Window.SetFlags(WindowManagerFlags.Fullscreen, WindowManagerFlags.Fullscreen);
			RequestedOrientation = ScreenOrientation.Portrait;

			// Any failure here, such as missing Play Services or manifest problems, is only
			// logged, so the screen still opens without push registration.
			try 
			{	// Check device for Play Services APK. 
				// If check succeeds, proceed with GCM registration.
				GcmClient.CheckDevice( this );
				GcmClient.CheckManifest( this );
				GcmClient.Register( this, GcmBroadcastReceiver.SENDER_IDS );
			} catch (System.Exception e) { 
				System.Console.WriteLine("Error: "+e.Message);
			}

			var instagramButton = FindViewById<ImageButton>(Resource.Id.instagramButton);
			instagramButton.Click += delegate {

				Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse("http://instagram.com/_u/exampleaccount")); 
				// SetPackage limits the intent to the installed app; if that app is absent,
				// StartActivity throws ActivityNotFoundException and the catch opens the web
				// profile instead.
				intent.SetPackage("com.instagram.android"); 
				try { 
					StartActivity(intent); 
				} catch (ActivityNotFoundException) { 
					StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("http://instagram.com/exampleaccount"))); 
				}

			};

			var emailButton = FindViewById<ImageButton>(Resource.Id.emailButton);
			emailButton.Click += delegate {

                // ACTION_SENDTO with a mailto URI limits the chooser to apps that handle e-mail.
                Intent emailIntent = new Intent( Intent.ActionSendto, Android.Net.Uri.FromParts("mailto", "info@contact.example", string.Empty));
                StartActivity(Intent.CreateChooser(emailIntent, "Send email using"));

			};

			var openCameraButton = FindViewById<ImageButton>(Resource.Id.openCameraButton);
			openCameraButton.Click += delegate {
				HideTipView(false);
				StartActivity( typeof(MainNornelioActivity) );
			};

			var playstoreButton = FindViewById<ImageButton>(Resource.Id.playstoreButton);
			playstoreButton.Click += delegate {

				var packageName = "com.example.puglife";
	            try {
	                // The market scheme opens the Play Store app; without a handler for it, the
	                // catch falls back to the web store page.
	                StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://details?id=" + packageName)));
	            } catch (ActivityNotFoundException){
	                StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("http://play.google.com/store/apps/details?id=" + packageName)));
	            }

			};

			var unlockAllButton = FindViewById<ImageButton>(Resource.Id.unlockAllButton);
			unlockAllButton.Click += delegate {
					
				HideTipView(false);

				Intent mainIntent = new Intent(this .BaseContext, typeof(UnlockAllActivity) );
				// "unlockall" is also the product ID that UnlockAllActivity matches against the
				// store inventory.
				mainIntent.PutExtra("iapTarget", "unlockall" );
				this.StartActivity(mainIntent);

			};

			var restoreButton = FindViewById<ImageButton>(Resource.Id.restoreButton);
			restoreButton.Click += delegate {
					
				HideTipView(false);

				Intent mainIntent = new Intent(this .BaseContext, typeof(UnlockAllActivity) );
				// "restore" switches UnlockAllActivity to reading existing purchases instead of
				// buying.
				mainIntent.PutExtra("iapTarget", "restore" );
				this.StartActivity(mainIntent);

			};

		}

		protected override void OnDestroy ()
		{
			base.OnDestroy ();
		}

		protected override void OnActivityResult (int requestCode, Result resultCode, Intent data)
		{
			base.OnActivityResult (requestCode, resultCode, data);
		}

		protected override void OnStart()
		{
			base.OnStart ();
		}

	    private void ShowTipView(ILocationContext context, bool animated)
	    {
	        // A tip already shown is dismissed first, as the field can hold one tip only.
	        HideTipView(false);
	        // Keeps the new tip in xoneTip so that HideTipView can dismiss it later.
	        xoneTip = new XoneTip(this, context, XoneTipStyle.NewBuilder().Build());
	        xoneTip.Show( animated );
	    }

	    private void HideTipView(bool animated)
	    {
	        if (xoneTip != null)
	        {
	            xoneTip.Dismiss(animated);
	            // Clearing the field makes repeated HideTipView calls do nothing.
	            xoneTip = null;
	        }
	    }

		protected override void OnResume()
		{
			base.OnResume();

			// Any earlier tip is removed first, then it is shown again only when a current
			// location context exists that the user has not dismissed.
			HideTipView( false );

            ILocationContext context = XoneManager.CurrentContext;

            if (context != null && !context.DismissedByUser)
            {
                ShowTipView(context, false);
            }
            // The listener is set only between OnResume and OnPause, so location callbacks arrive
            // only while this screen is in the foreground.
            XoneManager.SetListener(this);

		}

	    void IXoneListener.OnEnteredXoneLocation(ILocationContext context)
	    {
	        ShowTipView(context, true);
	    }

	    void IXoneListener.OnExitedXoneLocation(ILocationContext context)
	    {
	        HideTipView(true);
	    }
	    
	    protected override void OnPause()
		{
			base.OnPause();
            XoneManager.SetListener(null);
		}
		
		protected override void OnStop()
		{
			base.OnStop();
		}
	}
}
