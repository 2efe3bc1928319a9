/*
 * Runs the single photo-editing screen: it captures or imports a square 640-pixel photo, passes it
 * through a small state machine, and shows one editing bar at a time until the result is saved and
 * shared. Input arrives from two places: the camera through MultiTextureSurfaceView calling
 * TakenPhoto, and the gallery through OnActivityResult, which sends the picked image through a
 * crop activity before TakenPhoto. The current CameraMode (Normal, Mirror, Overlay) and
 * NornelioState decide which bar, tutorial popover and back/tick behaviour apply. Texture and
 * effect changes are handed to the surface view through QueueEvent. Banner ads, the logo,
 * interstitials and location tips are driven by flags that a purchase can switch off.
 */
using System;
using System.IO;
using System.Threading;

using Android.App;
using Android.OS;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Util;
using Android.Graphics;
using Android.Media;
using Android.Net;
using Android.Gms.Common;
using Android.Views.Animations;
using Android.Content.PM;
using AndroidHUD;

using Com.Braveto.Adtoappsdk;

using Xone;

using SimpleCropImage;

namespace ELRONIA
{
	/// <summary>
	/// Portrait-only activity. It listens for one global layout pass, location-tip events,
	/// interstitial callbacks and banner callbacks, and owns every overlay bar placed over the
	/// camera preview.
	/// </summary>
	[Activity (Label = "NORNELIO", ScreenOrientation = ScreenOrientation.Portrait)]
	public class MainNornelioActivity : Activity, ViewTreeObserver.IOnGlobalLayoutListener, IXoneListener, IXamarinInterstitialListener, IXamarinBannerListener
	{
		/// <summary>
		/// Request codes used to tell apart the gallery picker, the crop activity and the unlock
		/// purchase screen in OnActivityResult.
		/// </summary>
		public static int REQUEST_CODE_GALLERY = 1;
		public static int REQUEST_CODE_TAKE_PICTURE = 2;
		public static int REQUEST_CODE_CROP_IMAGE = 3;
		public static int REQUEST_CODE_IAPUNLOCK = 4;

		/// <summary>
		/// Created asynchronously in OnCreate, so it stays null for roughly the first 200 ms; only
		/// OnPause and OnResume check for that.
		/// </summary>
		private MultiTextureSurfaceView _surfaceView = null;
		private FrameLayout _frameLayout = null;
		private RelativeLayout _mainLayout = null;
		/// <summary>
		/// Current step of the editing flow. It starts at TakeFirstPhoto and returns there on
		/// cancel or back from the first editing step.
		/// </summary>
		private NornelioState _nornelioState = NornelioState.TakeFirstPhoto;
		/// <summary>
		/// Chosen with the overlay and mirror toggle buttons, which turn each other off; Normal is
		/// the fallback when both are off.
		/// </summary>
		private CameraMode _cameraMode = CameraMode.Normal;
		/// <summary>
		/// Disposed and cleared on back and on cancel.
		/// </summary>
		private Bitmap _savedImage = null;

		/// <summary>
		/// Each bar field holds the bar currently added to _frameLayout, or null. Show methods
		/// replace any existing instance; Dismiss methods null the field only after their slide-out
		/// animation ends.
		/// </summary>
		private FiltersTextFramesBarView _filtersTextFramesBarView = null;
		private HSLBarView _hslBarView = null;
		private FiltersBarView _filterBarView = null;
		private FramesBarView _framesBarView = null;
		private OverlayFilterBarView _overlayFilterBarView = null;

		/// <summary>
		/// When true, the flash button shows the cancel icon and a click on it discards the current
		/// edit instead of toggling the flash.
		/// </summary>
		private bool _flashIsCancel = false;

		// Banner Ad
		private bool _bannerView = false;
		/// <summary>
		/// _bannerX and _bannerY hold the last banner position computed in OnGlobalLayout and are
		/// reused whenever ShowAdLogo redisplays the banner.
		/// </summary>
		private string _bannerSize = "";
		private int _bannerX = 0;
		private int _bannerY = 0;

		// Interstitial Ad
		private bool _interstitialAd = false;

		/// <summary>
		/// Shown in the area below the preview only while banner ads are off; HideAdLogo and
		/// ShowAdLogo fade it using its Alpha as the visible/hidden flag.
		/// </summary>
		private ImageView _logoView;

		// Tutorials
		private PopoverText _popoverTextTakePhoto;
		/// <summary>
		/// Tutorial popovers are created in OnGlobalLayout, so the show methods that touch them
		/// must not run before the first layout pass.
		/// </summary>
		private PopoverText _popoverTextSecondPhoto;
		private PopoverText _popoverTextTwoPhotos;
		private PopoverText _popoverTextAlbum;
		private PopoverText _popoverTextMirror;
		private PopoverText _popoverTextOverlay;

		// Xone
		private Xone.XoneTip xoneTip;
		/// <summary>
		/// Stays 0 until OnGlobalLayout measures the top bar; ShowTipView does nothing while it is
		/// 0, and its value is used as the tip's offset.
		/// </summary>
		private int topNavHeight = 0;

		/// <summary>
		/// Start of the current timing interval for LogLoadTime, which logs the elapsed
		/// milliseconds and then restarts the interval.
		/// </summary>
		DateTime now = DateTime.Now;
		private string TAG = "NORNELIO";
		private void LogLoadTime (int index)
		{
			Android.Util.Log.Info (TAG, index.ToString () + " - " + (DateTime.Now - now).TotalMilliseconds);
			now = DateTime.Now;
		}

		/// <summary>
		/// Gallery image copied to local storage; it is also the file that is decoded once cropping
		/// finishes.
		/// </summary>
		private Java.IO.File _tempFile;

		// State
		private float _mirrorOffset = 0.25f;
		private float _overlayAlpha = 0.5f;

		/// <summary>
		/// Location context waiting to be shown as a tip. It is cleared once a tip is shown or the
		/// location is left, so OnGlobalLayout only shows a pending one.
		/// </summary>
		private ILocationContext _context;

		/// <summary>
		/// Image HSL defaults are the identity adjustment: no hue shift, saturation and lightness
		/// at 1.
		/// </summary>
		private float _imageHue = 0.0f;
		private float _imageSaturation = 1.0f;
		private float _imageLightness = 1.0f;

		private float _filterHue = 0.0f;

		/// <summary>
		/// Names of the saved first and second photos, used to delete them and to reload textures.
		/// An empty value means no file is recorded.
		/// </summary>
		private string _firstFileName = string.Empty;
		private string _secondFileName = string.Empty;

		/// <summary>
		/// -1 means no frame or filter is chosen; ReloadTextures only reapplies values that are 0
		/// or greater, and both values are sent to analytics as they are.
		/// </summary>
		private int _frameNumber = -1;
		private int _filterNumber = -1;

		/// <summary>
		/// File URI string of the last saved result. It stays empty if saving failed, and
		/// ShareToInstagram then does nothing.
		/// </summary>
		private string _resultFileName = string.Empty;

		private MirrorBarView _mirrorBarView = null;

		/// <summary>
		/// Record whether each photo came from the gallery, for the analytics source string built
		/// in SaveAndShareBitmap.
		/// </summary>
		private bool _firstPhotoFromAlbum = false;
		private bool _secondPhotoFromAlbum = false;
		/// <summary>
		/// Numeric code of the last chosen overlay blend type, 0 to 7, set in SetOverlayType and
		/// used only in analytics.
		/// </summary>
		private int _overlayNumber = 0;

		public CameraMode CameraMode
		{
			get
			{
				return _cameraMode;
			}
		}

		public NornelioState NornelioState
		{
			get
			{
				return _nornelioState;
			}
		}

		/// <summary>
		/// Builds the screen: it initialises the tip and ad libraries, wires the toolbar buttons,
		/// creates the preview surface asynchronously and waits for the first layout pass to place
		/// everything that needs measured sizes.
		/// </summary>
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			
			if (XoneManager.IsSupported (this)) {
				XoneManager.Init (this, "YOUR_XONE_APP_KEY");
			}

			AdToAppXamarinWrapper.Initialize(this, "image" );
			AdToAppXamarinWrapper.SetInterstitialAdListeners (this, this);

			RequestWindowFeature (WindowFeatures.NoTitle);

			SetContentView (Resource.Layout.MainNornelioLayout);
			Window.SetFlags (WindowManagerFlags.Fullscreen, WindowManagerFlags.Fullscreen);
			RequestedOrientation = ScreenOrientation.Portrait;
			_frameLayout = FindViewById<FrameLayout> (Resource.Id.cameraFrameLayout);

			NornelioImageButton backButton = FindViewById (Resource.Id.backButton) as NornelioImageButton;
			backButton.Click += BackButtonClicked;

			NornelioImageButton flashButton = FindViewById (Resource.Id.flashButton) as NornelioImageButton;
			flashButton.Click += FlashButtonClicked;

			NornelioImageButton switchCameraButton = FindViewById (Resource.Id.switchCameraButton) as NornelioImageButton;
			switchCameraButton.Click += SwitchCameraButtonClicked;

			NornelioImageButton albumButton = FindViewById (Resource.Id.albumButton) as NornelioImageButton;
			albumButton.Click += AlbumButtonClicked;

			NornelioImageButton tickButton = FindViewById (Resource.Id.tickButton) as NornelioImageButton;
			tickButton.Click += TickButtonClicked;

			NornelioImageButton overlayButton = FindViewById (Resource.Id.overlayButton) as NornelioImageButton;
			overlayButton.Click += OverlayButtonClicked;

			NornelioImageButton cameraButton = FindViewById (Resource.Id.cameraButton) as NornelioImageButton;
			cameraButton.Click += CameraButtonClicked;

			NornelioImageButton mirrorButton = FindViewById (Resource.Id.mirrorButton) as NornelioImageButton;
			mirrorButton.Click += MirrorButtonClicked;

			_logoView = FindViewById<ImageView> (Resource.Id.logoView);

			_mainLayout = FindViewById<RelativeLayout> (Resource.Id.mainLayout);

			// The surface view is created from a pool thread after a 200 ms pause, and
			// RunOnUiThread is needed because views may only be created and added on the UI
			// thread.
			ThreadPool.QueueUserWorkItem (state => {
				Thread.Sleep(200);
				RunOnUiThread(() => {
					_surfaceView = new MultiTextureSurfaceView(this);
					_surfaceView.Touch += (object sender, View.TouchEventArgs e) => {
						// While the full unlock has not been bought, a finger-up on the preview
						// can open the purchase screen: any tap while editing a mirror, otherwise
						// only taps in the top-right corner.
						if(e.Event.Action == Android.Views.MotionEventActions.Up) {
							if(!Global.GetUnlockAllUnlocked()) {
								if(_nornelioState == NornelioState.Mirror) {
									Intent iapIntent = new Intent(BaseContext, typeof(UnlockAllActivity) );
									iapIntent.PutExtra("iapTarget", "unlockall");
									StartActivityForResult(iapIntent, MainNornelioActivity.REQUEST_CODE_IAPUNLOCK);
								} else {
									// Both coordinates are divided by the view width. For a
									// 1000-pixel-wide view, a tap at (850, 150) gives 0.85 and
									// 0.15, which opens the purchase screen.
									float x = e.Event.GetX() / _surfaceView.Width;
									float y = e.Event.GetY() / _surfaceView.Width;
									if(x >= 0.8f && y <= 0.2f) {
										Intent iapIntent = new Intent(BaseContext, typeof(UnlockAllActivity) );
										iapIntent.PutExtra("iapTarget", "unlockall");
										StartActivityForResult(iapIntent, MainNornelioActivity.REQUEST_CODE_IAPUNLOCK);
									}
								}
							} 
						}
					};
					_frameLayout.AddView(_surfaceView);
					// The watermark is drawn only until the unlock is bought; the purchase result
					// later switches it off.
					_surfaceView.Renderer.RenderWatermark = !Global.GetUnlockAllUnlocked();
				});
			});

			// Banners and interstitials are enabled only for users who have not bought the unlock.
			if (!Global.GetUnlockAllUnlocked ()) {
				_bannerView = true;
				_interstitialAd = true;
			}

			// OnGlobalLayout needs measured sizes, so the placement of the logo, popovers and
			// banner is deferred to this listener, which removes itself after its first call.
			_mainLayout.ViewTreeObserver.AddOnGlobalLayoutListener(this);
		}
		/// <summary>
		/// Assumed banner height in pixels for the screen width: 90 for widths of 728 and up, 50
		/// below. Height is not used.
		/// </summary>
		private int GetPossibleBannerHeight(int width, int height)
		{
			if (width >= 728) {
				return 90;
			} else {
				return 50;
			}
		}
		private string SelectBannerSize(int width, int height)
		{
			if (width >= 1024) {
				return "1024x90";
			}
			if (width >= 768) {
				return "768x90";
			}
			if (width >= 728) {
				return "768x90";
			}
			if (width >= 320 && height >= 250) {
				return "320x250";
			}
			if (width >= 320 && height >= 50) {
				return "320x50";
			}
			if (width >= 300 && height >= 250) {
				return "300x250";
			}
			if (width >= 300 && height >= 50) {
				return "300x50";
			}
			return "300x50";
		}
		private int AdjustBannerPos(int width)
		{
			if (width >= 1024) {
				return (width - 1024) / 2;
			}
			if (width >= 768) {
				return (width - 768) / 2;
			}
			if (width >= 728) {
				return (width - 728) / 2;
			}
			if (width >= 320) {
				return (width - 320) / 2;
			}
			if (width >= 300) {
				return (width - 300) / 2;
			}
			return 0;
		}

		/// <summary>
		/// Shows a location tip below the top bar, replacing any tip already shown. It returns
		/// early until the top bar has been measured, and on success clears _context so
		/// OnGlobalLayout does not show the same tip again.
		/// </summary>
		private void ShowTipView(ILocationContext context, bool animated)
		{
			if (topNavHeight == 0)
			{
				return;
			}
			if (XoneManager.IsSupported (this))
			{
				var styleBuilder = XoneTipStyle.NewBuilder();

				styleBuilder.SetOffset(topNavHeight);

				HideTipView(false);
				this.xoneTip = new XoneTip(this, context, styleBuilder.Build());
				this.xoneTip.Show(animated);

				_context = null;
			}
		}

		/// <summary>
		/// Safe to call repeatedly: it only dismisses when a tip exists, then forgets it.
		/// </summary>
		private void HideTipView(bool animated)
		{
			if (this.xoneTip != null)
			{
				this.xoneTip.Dismiss(animated);
				this.xoneTip = null;
			}
		}

		/// <summary>
		/// Runs once after the first layout. It records the top bar height, shows any pending tip,
		/// centres the logo in the free space below the preview, creates and places the tutorial
		/// popovers, and positions the banner.
		/// </summary>
		public void OnGlobalLayout() {
			LinearLayout topNav = FindViewById<LinearLayout> (Resource.Id.topNavView);
			LinearLayout bottomNav = FindViewById<LinearLayout> (Resource.Id.bottomNavView);
			OverlapView overlapBar = FindViewById<OverlapView> (Resource.Id.overlapBarView);

			topNavHeight = topNav.MeasuredHeight;

			if (_context != null) {
				ShowTipView (_context, true);
			}

			// Free vertical space for the logo: the gap between the overlap bar and the bottom
			// bar, minus the logo's own height.
			int logoViewHeight = bottomNav.Top - overlapBar.Top;
			logoViewHeight -= _logoView.MeasuredHeight;

			RelativeLayout.LayoutParams logoViewLayoutParams = new RelativeLayout.LayoutParams (_logoView.LayoutParameters);
			// Centres the logo in that gap. For example, bottom bar top 1500, overlap bar top 1100
			// and logo height 100 leave 300 spare, so the margin is the top bar height + 1100 +
			// 150.
			logoViewLayoutParams.TopMargin = topNav.MeasuredHeight + overlapBar.Top + (int)(logoViewHeight * 0.5f);

			_logoView.LayoutParameters = logoViewLayoutParams;

			// With banners enabled the logo stays hidden, because the banner uses that space.
			if (!_bannerView) {
				_logoView.Visibility = Android.Views.ViewStates.Visible;
			}

			NornelioImageButton takePhotoButton = FindViewById<NornelioImageButton> (Resource.Id.cameraButton);
			NornelioImageButton albumButton = FindViewById<NornelioImageButton> (Resource.Id.albumButton);
			NornelioImageButton overlayButton = FindViewById<NornelioImageButton> (Resource.Id.overlayButton);
			NornelioImageButton mirrorButton = FindViewById<NornelioImageButton> (Resource.Id.mirrorButton);

			_popoverTextAlbum = new PopoverText (this);
			_popoverTextAlbum.Text = "ALBUM";
			_popoverTextTwoPhotos = new PopoverText (this);
			_popoverTextTwoPhotos.Text = "TAKE 2 PHOTOS";
			_popoverTextTakePhoto = new PopoverText (this); 
			_popoverTextTakePhoto.Text = "TAKE PHOTO";
			_popoverTextSecondPhoto = new PopoverText (this);
			_popoverTextSecondPhoto.Text = "TAKE 2ND PHOTO";
			_popoverTextOverlay = new PopoverText (this);
			_popoverTextOverlay.Text = "OVERLAY";
			_popoverTextMirror = new PopoverText (this);
			_popoverTextMirror.Text = "MIRROR";

			// These three popovers share one set of layout parameters: each is as wide as the
			// camera button and centred horizontally. Their vertical position is set later by
			// SetAbove.
			RelativeLayout.LayoutParams layoutParams = new RelativeLayout.LayoutParams (takePhotoButton.Width, ViewGroup.LayoutParams.WrapContent);
			layoutParams.AddRule (LayoutRules.CenterHorizontal);
			_mainLayout.AddView (_popoverTextTwoPhotos, layoutParams);
			_mainLayout.AddView (_popoverTextTakePhoto, layoutParams);
			_mainLayout.AddView (_popoverTextSecondPhoto, layoutParams);

			layoutParams = new RelativeLayout.LayoutParams (overlayButton.Width, ViewGroup.LayoutParams.WrapContent);
			layoutParams.AddRule (LayoutRules.AlignParentLeft);
			_mainLayout.AddView (_popoverTextOverlay, layoutParams);

			layoutParams = new RelativeLayout.LayoutParams (mirrorButton.Width, ViewGroup.LayoutParams.WrapContent);
			layoutParams.AddRule (LayoutRules.AlignParentRight);
			_mainLayout.AddView (_popoverTextMirror, layoutParams);

			// The album popover gets no alignment rule here; ShowAlbumTutorial places it with
			// SetBelow.
			layoutParams = new RelativeLayout.LayoutParams (albumButton.Width, ViewGroup.LayoutParams.WrapContent);
			_mainLayout.AddView (_popoverTextAlbum, layoutParams);

			// The popovers start hidden; the normal-mode tutorial and the overlay/mirror hints
			// then show whichever the stored counters still allow.
			HideAllTutorials ();
			ShowNormalTutorial ();

			ShowOverlayMirror ();

			if (_bannerView) {
				int width = Resources.DisplayMetrics.WidthPixels;
				int height = Resources.DisplayMetrics.HeightPixels;

				_bannerX = 0;
				// Places the banner above the camera button and the logo gap. For a 1080x1920
				// screen, banner height 90, button height 200 and a logo gap of 300, the y
				// position is 1920 - 90 - 200 - 300 = 1330.
				_bannerY = height - GetPossibleBannerHeight (width, height) - takePhotoButton.MeasuredHeight - logoViewHeight;

				AdToAppXamarinWrapper.ShowBanner (this, _bannerX, _bannerY);
			}

			// RemoveOnGlobalLayoutListener exists from Jelly Bean onwards; older versions only
			// have the deprecated RemoveGlobalOnLayoutListener. Removing the listener makes this
			// method run once.
			if (Build.VERSION.SdkInt >= BuildVersionCodes.JellyBean) {
				_mainLayout.ViewTreeObserver.RemoveOnGlobalLayoutListener (this);
			} else {
				_mainLayout.ViewTreeObserver.RemoveGlobalOnLayoutListener (this);
			}

		}

		/// <summary>
		/// Null checks let this run before OnGlobalLayout has created the popovers.
		/// </summary>
		private void HideAllTutorials() {
			if (_popoverTextTwoPhotos != null) {
				_popoverTextTwoPhotos.Visibility = Android.Views.ViewStates.Gone;
			}
			if (_popoverTextTakePhoto != null) {
				_popoverTextTakePhoto.Visibility = Android.Views.ViewStates.Gone;
			}
			if (_popoverTextSecondPhoto != null) {
				_popoverTextSecondPhoto.Visibility = Android.Views.ViewStates.Gone;
			}
			if (_popoverTextAlbum != null) {
				_popoverTextAlbum.Visibility = Android.Views.ViewStates.Gone;
			}
			if (_popoverTextOverlay != null) {
				_popoverTextOverlay.Visibility = Android.Views.ViewStates.Gone;
			}
			if (_popoverTextMirror != null) {
				_popoverTextMirror.Visibility = Android.Views.ViewStates.Gone;
			}
		}

		/// <summary>
		/// The following show helpers assume OnGlobalLayout has already created their popovers.
		/// Each makes one popover visible and anchors it to its button.
		/// </summary>
		public void ShowTakePhotoTutorial() {
			NornelioImageButton takePhotoButton = FindViewById<NornelioImageButton> (Resource.Id.cameraButton);
			_popoverTextTakePhoto.Visibility = Android.Views.ViewStates.Visible;
			_popoverTextTakePhoto.SetAbove (takePhotoButton);
		}
		public void ShowTakeTwoPhotosTutorial() {
			NornelioImageButton takePhotoButton = FindViewById<NornelioImageButton> (Resource.Id.cameraButton);
			_popoverTextTwoPhotos.Visibility = Android.Views.ViewStates.Visible;
			_popoverTextTwoPhotos.SetAbove (takePhotoButton);
		}
		public void ShowTakeSecondPhotoTutorial() {
			NornelioImageButton takePhotoButton = FindViewById<NornelioImageButton> (Resource.Id.cameraButton);
			_popoverTextSecondPhoto.Visibility = Android.Views.ViewStates.Visible;
			_popoverTextSecondPhoto.SetAbove (takePhotoButton);
		}
		public void ShowAlbumTutorial() {
			NornelioImageButton albumButton = FindViewById<NornelioImageButton> (Resource.Id.albumButton);
			_popoverTextAlbum.Visibility = Android.Views.ViewStates.Visible;
			_popoverTextAlbum.SetBelow (albumButton);
		}

		/// <summary>
		/// The hardware back key takes the same path as the on-screen back button, so leaving the
		/// activity only happens from the first capture step.
		/// </summary>
		public override void OnBackPressed ()
		{
			BackButtonClicked (null, null);
		}

		/// <summary>
		/// Steps back one level in the editing flow. The current CameraMode chooses the previous
		/// state, and each branch undoes the bar, photo file, camera and flash/cancel button state
		/// of the level it leaves.
		/// </summary>
		private void BackButtonClicked (object sender, EventArgs e) {
			if (_savedImage != null) {
				_savedImage.Dispose ();
				_savedImage = null;
			}

			if (_nornelioState == NornelioState.TakeFirstPhoto) {
				base.OnBackPressed ();
				return;
			}

			// Overlay capture backs out one photo at a time. From Overlay it returns to taking the
			// second photo; from TakeSecondPhoto it discards the first photo. Neither state
			// matches a later check, so the method then ends.
			if (_cameraMode == CameraMode.Overlay) {
				if (_nornelioState == NornelioState.Overlay) {
					// The camera must be reinitialised because taking the second photo switched
					// the preview to showing the still images.
					_surfaceView.InitCamera ();
					_nornelioState = NornelioState.TakeSecondPhoto;
					DeleteSecondTempImage ();
					ShowOverlaySecondTutorial ();
					ShowAdLogo ();
					DismissOverlayFilterBar ();

					_flashIsCancel = false;
					UpdateFlashCancelButton ();
				} else if (_nornelioState == NornelioState.TakeSecondPhoto) {
					DeleteFirstTempImage ();
					_nornelioState = NornelioState.TakeFirstPhoto;
					ShowAdLogo ();
					ShowOverlayFirstTutorial ();
				}
			}

			// From the main editing bar, mirror and overlay edits return to their adjustment step
			// and keep their photos. A normal edit discards its photo and restarts the camera.
			if (_nornelioState == NornelioState.FiltersFrameText) {
				if (_cameraMode == CameraMode.Mirror) {
					_nornelioState = NornelioState.Mirror;
					DismissFiltersTextFramesBar (); 
					ShowMirrorTutorial ();
				} else if (_cameraMode == CameraMode.Overlay) {
					_nornelioState = NornelioState.Overlay;
					ShowOverlayFirstTutorial ();
					DismissFiltersTextFramesBar (); 
				} else {
					DeleteFirstTempImage ();
					_nornelioState = NornelioState.TakeFirstPhoto;
					_mirrorOffset = 0.25f;
					ShowNormalTutorial ();
					RestartCamera ();
					DismissFiltersTextFramesBar (); 
				}
				_flashIsCancel = false;
				UpdateFlashCancelButton();
				return;
			}

			// Leaving mirror adjustment discards the photo and returns to capture;
			// DismissMirrorBar also sets TakeFirstPhoto.
			if (_nornelioState == NornelioState.Mirror) {
				DeleteFirstTempImage ();
				_nornelioState = NornelioState.TakeFirstPhoto;
				_mirrorOffset = 0.25f;
				RestartCamera ();
				ShowMirrorTutorial ();

				DismissMirrorBar ();

				_flashIsCancel = false;
				UpdateFlashCancelButton();
				return;
			}

			// Sub-bars (filters, frames, HSL) close back to the main editing bar, and their
			// Dismiss methods restore the FiltersFrameText state.
			if (_nornelioState == NornelioState.Filters) {
				DismissFiltersBar (); 
				return;
			}

			if (_nornelioState == NornelioState.Frames) {
				DismissFramesBar (); 
				return;
			}

			if (_nornelioState == NornelioState.HSL) {
				DismissHSLBar (); 
				return;
			}
		}

		/// <summary>
		/// Receives a captured or gallery image and turns it into a 640x640 square. It then
		/// advances the state machine for the current mode. The UI part runs through RunOnUiThread,
		/// so the caller may be on another thread.
		/// </summary>
		public void TakenPhoto(Bitmap bitmap, bool fromCamera) {

			if (_nornelioState == NornelioState.TakeFirstPhoto) {
				_firstPhotoFromAlbum = !fromCamera;
			} else if (_nornelioState == NornelioState.TakeSecondPhoto) {
				_secondPhotoFromAlbum = !fromCamera;
			}

			// Camera frames are scaled so the shorter side is 640. A 1920x1080 frame has scale
			// 1080/640 = 1.6875, giving 1137x640, and the crop starts at x = (1137 - 640) / 2 =
			// 248. A portrait 1080x1920 frame becomes 640x1137 and is cropped from the top row.
			if (fromCamera) {
				int width = 0;
				int height = 0;

				if (bitmap.Width > bitmap.Height) {
					float scale = bitmap.Height / 640.0f; 
					height = 640;
					width = (int)(bitmap.Width / scale);
				} else {
					float scale = bitmap.Width / 640.0f; 
					width = 640;
					height = (int)(bitmap.Height / scale);
				}
				Matrix matrix = new Matrix ();
				// The square is mirrored horizontally and then rotated by the camera orientation
				// while being cut out; the input bitmap and the intermediate scaled copy are
				// recycled.
				matrix.SetScale (-1, 1);
				matrix.PostRotate (_surfaceView.Renderer.CameraOrientation);
				Bitmap squareBitmap = Bitmap.CreateScaledBitmap (bitmap, width, height, false);
				bitmap.Recycle();
				bitmap = Bitmap.CreateBitmap(squareBitmap, (int)((width - 640) * 0.5f), 0, 640, 640, matrix, false);
				squareBitmap.Recycle ();
		 	} else {
				// Gallery images arrive already cropped to 640x640 and are only flipped
				// vertically. The crop reads from 0,0 and therefore needs an image of at least
				// 640x640.
				Matrix matrix = new Matrix ();
				matrix.SetScale (1, -1);
				bitmap = Bitmap.CreateBitmap (bitmap, 0, 0, 640, 640, matrix, false);
			}

			RunOnUiThread (() => {
				_surfaceView.Renderer.RenderLock = false;
				// Normal and Mirror modes go straight to editing with one photo. Mirror editing
				// stays render-locked until the unlock is bought, so a tap opens the purchase
				// screen.
				if (_cameraMode == CameraMode.Normal) {
					_surfaceView.MultiTextureRenderMode = MultiTextureRenderMode.OpenGL;
					_nornelioState = NornelioState.FiltersFrameText;
					SetFirstPhoto (bitmap);

					_flashIsCancel = true;
					UpdateFlashCancelButton ();
				} else if (_cameraMode == CameraMode.Mirror) {
					_surfaceView.MultiTextureRenderMode = MultiTextureRenderMode.OpenGL;
					if (!Global.GetUnlockAllUnlocked ()) {
						_surfaceView.Renderer.RenderLock = true;
					}
					_nornelioState = NornelioState.FiltersFrameText;
					SetFirstPhoto (bitmap);

					_flashIsCancel = true;
					UpdateFlashCancelButton ();
				} else if (_cameraMode == CameraMode.Overlay) {
					// Overlay needs two photos: the first is stored and the camera restarted for
					// the second; after the second, the state becomes Overlay and the
					// blend-strength bar appears.
					if (_nornelioState == NornelioState.TakeFirstPhoto) {
						_nornelioState = NornelioState.TakeSecondPhoto;
						SetFirstPhoto (bitmap);
						_surfaceView.InitCamera ();

						ShowOverlaySecondTutorial ();
					} else if (_nornelioState == NornelioState.TakeSecondPhoto) {
						_surfaceView.MultiTextureRenderMode = MultiTextureRenderMode.OpenGL; 
						_nornelioState = NornelioState.Overlay;
						SetSecondPhoto (bitmap);

						_flashIsCancel = true;
						UpdateFlashCancelButton ();

						_surfaceView.MultiTextureRenderMode = MultiTextureRenderMode.OpenGL; 
						HideAllTutorials ();

						ShowOverlayFilterBar();
					}
				}
			});

		}

		private void RestartCamera() {
			_surfaceView.RestartCamera ();
		}

		/// <summary>
		/// Deletes the recorded first photo file if it exists and always clears the name, even if
		/// deletion threw, so a later SetFirstPhoto creates a new name.
		/// </summary>
		private void DeleteFirstTempImage() {
			if (_firstFileName != string.Empty) {
				try {
					Java.IO.File mFile = new Java.IO.File (this.CacheDir, _firstFileName);
					if (mFile.Exists ()) {
						mFile.Delete ();
					}
				} 
				catch (Exception e) {
					Console.WriteLine ("DeleteFirstTempImage Error: " + e.Message);
				}
				_firstFileName = string.Empty;
			}
		}

		/// <summary>
		/// Same as DeleteFirstTempImage, for the second photo.
		/// </summary>
		private void DeleteSecondTempImage() {
			if (_secondFileName != string.Empty) {
				try {
					Java.IO.File mFile = new Java.IO.File (this.CacheDir, _secondFileName);
					if (mFile.Exists ()) {
						mFile.Delete ();
					}
				} 
				catch (Exception e) {
					Console.WriteLine ("DeleteSecondTempImage Error: " + e.Message);
				}
				_secondFileName = string.Empty;
			}
		}

		/// <summary>
		/// Runs when the flash button is showing cancel. It discards both photos, resets every
		/// image adjustment, closes every bar, returns to first-photo capture with the tutorial for
		/// the current mode, and restarts the camera.
		/// </summary>
		private void CancelButtonClicked() {
			_flashIsCancel = false;
			UpdateFlashCancelButton ();

			DeleteFirstTempImage ();
			DeleteSecondTempImage ();

			if (_savedImage != null) {
				_savedImage.Dispose ();
				_savedImage = null;
			}

			_mirrorOffset = 0.25f;
			_imageHue = 0.0f;
			_filterHue = 0.0f;
			_imageSaturation = 1.0f;
			_imageLightness = 1.0f;

			DismissFontColor ();
			DismissFiltersBar ();
			DismissFramesBar ();
			DismissFiltersTextFramesBar ();
			DismissOverlayFilterBar ();
			DismissHSLBar ();
			DismissMirrorBar ();
			
			_nornelioState = NornelioState.TakeFirstPhoto;

			if (_cameraMode == CameraMode.Overlay) {
				ShowOverlayFirstTutorial ();
			} else if (_cameraMode == CameraMode.Mirror) {
				ShowMirrorTutorial ();
			} else {
				ShowNormalTutorial ();
			}

			ShowAdLogo ();

			_surfaceView.RestartCamera ();
		}

		/// <summary>
		/// Keeps the flash button icon in step with _flashIsCancel and, when not cancelling, with
		/// the renderer's flash state. It reads _surfaceView, so it needs the surface to exist.
		/// </summary>
		private void UpdateFlashCancelButton() {

			NornelioImageButton flashButton = FindViewById (Resource.Id.flashButton) as NornelioImageButton;
			if (_flashIsCancel) {
				flashButton.SetImageResource(Resource.Drawable.CancelButton);
			} else {
				if (_surfaceView.Renderer.FlashOn) {
					flashButton.SetImageResource(Resource.Drawable.FlashOnButton);
				} else {
					flashButton.SetImageResource(Resource.Drawable.FlashOffButton);
				}
			}
			flashButton.RequestLayout ();
		}

		/// <summary>
		/// One button, two roles: cancel while editing, flash toggle while capturing. ToggleFlash
		/// returns the new flash state, which picks the icon.
		/// </summary>
		private void FlashButtonClicked (object sender, EventArgs e) {
			if (_flashIsCancel) {
				CancelButtonClicked ();
			} else {
				bool isFlashOn = _surfaceView.Renderer.ToggleFlash();
				NornelioImageButton flashButton = FindViewById (Resource.Id.flashButton) as NornelioImageButton;
				if (isFlashOn) {
					flashButton.SetImageResource(Resource.Drawable.FlashOnButton);
				} else {
					flashButton.SetImageResource(Resource.Drawable.FlashOffButton);
				}
				flashButton.RequestLayout ();
			}
		}
		private void SwitchCameraButtonClicked (object sender, EventArgs e) {
			_surfaceView.Renderer.ToggleCameraFacing ();
		}
		/// <summary>
		/// The gallery can only replace a photo while one is being captured; at other steps the
		/// button does nothing.
		/// </summary>
		private void AlbumButtonClicked (object sender, EventArgs e) {
			if (_nornelioState == NornelioState.TakeFirstPhoto || _nornelioState == NornelioState.TakeSecondPhoto) {
				Intent intent = new Intent();
				intent.SetType("image/*");
				intent.SetAction(Intent.ActionGetContent);
				StartActivityForResult (Intent.CreateChooser (intent, "Select photo"), REQUEST_CODE_GALLERY);
			}
		}

		/// <summary>
		/// Copies in 1 KB chunks until Read returns 0, which marks the end of the stream; the
		/// caller closes both streams.
		/// </summary>
		public static void CopyStream(BufferedStream input, Java.IO.FileOutputStream output)
		{
			byte[] buffer = new byte[1024];
			int read;
			while ((read = input.Read(buffer, 0, buffer.Length)) != 0) {
				output.Write (buffer, 0, read);
			}
		}

		/// <summary>
		/// Handles returns from the gallery, crop and purchase screens. A cancelled or failed
		/// result only restarts the camera if a photo is still being captured.
		/// </summary>
		protected override void OnActivityResult(int requestCode, Android.App.Result resultCode, Intent data)
		{
			base.OnActivityResult (requestCode, resultCode, data);

			if (resultCode == Result.Ok) {
				if (requestCode == REQUEST_CODE_GALLERY) {

					// The gallery image is copied to a local file first, because the crop activity
					// is given a file path rather than the content URI. External storage is used
					// when mounted, otherwise the app's files directory.
					_surfaceView.Renderer.StopCamera ();

					if (_tempFile != null) {
						_tempFile.Delete ();
					}
					string state = Android.OS.Environment.ExternalStorageState;
					if (Android.OS.Environment.MediaMounted == state) { //we have sd card
						_tempFile = new Java.IO.File (Android.OS.Environment.ExternalStorageDirectory, "temp_photo.jpg");
					} else {
						_tempFile = new Java.IO.File (this.FilesDir, "temp_photo.jpg");
					}

					BufferedStream inputStream = new BufferedStream(ContentResolver.OpenInputStream(data.Data));
					Java.IO.FileOutputStream outputStream = new Java.IO.FileOutputStream (_tempFile);
					try {
						CopyStream (inputStream, outputStream);
					} finally {
						outputStream.Close ();
						inputStream.Close ();
					}

					Intent intent = new Intent(this, typeof(CropImage));
					intent.PutExtra ("image-path", _tempFile.Path);
					intent.PutExtra ("data", true);

					intent.PutExtra ("scaleUpIfNeeded", true);
					intent.PutExtra ("scale", true);
					// Asks the crop screen for a 1:1 region of 640x640, the size the gallery
					// branch of TakenPhoto expects.
					intent.PutExtra ("outputX", 640);
					intent.PutExtra ("outputY", 640);
					intent.PutExtra ("scale", true);
					intent.PutExtra ("aspectX", 1);
					intent.PutExtra ("aspectY", 1);

					StartActivityForResult (intent, REQUEST_CODE_CROP_IMAGE);


				} else if (requestCode == REQUEST_CODE_CROP_IMAGE) {

					_surfaceView.Renderer.StopCamera ();

					// The returned path is only checked for null; the bitmap itself is decoded
					// from _tempFile.
					string path = data.GetStringExtra ("image-path");
					if (path == null) {
						return;
					}

					// When the second overlay photo comes from the gallery, the stored first photo
					// is reloaded into the surface first.
					if (_nornelioState == NornelioState.TakeSecondPhoto) {
						ReloadTextures ();
					}

					Bitmap bitmap = BitmapFactory.DecodeFile (_tempFile.Path);
					TakenPhoto (bitmap, false);

				} else if (requestCode == REQUEST_CODE_IAPUNLOCK) {
					// The purchase screen may return OK without unlocking, so the stored unlock
					// flag is checked again before the lock, watermark, banners and interstitial
					// are switched off.
					if (Global.GetUnlockAllUnlocked ()) {
						_surfaceView.Renderer.RenderLock = false;
						_surfaceView.Renderer.RenderWatermark = false;
						AdToAppXamarinWrapper.RemoveAllBanners(this);
						_bannerView = false;
						_interstitialAd = false;
					}
				}
			} else {
				if (_nornelioState == NornelioState.TakeFirstPhoto || _nornelioState == NornelioState.TakeSecondPhoto) {
					_surfaceView.InitCamera ();
				}
			}
		}

		/// <summary>
		/// Confirms the current step: mirror or overlay adjustment moves on to the main editing
		/// bar; sub-bars close back to it; on the main editing bar the image is rendered for
		/// saving. Capture steps are ignored.
		/// </summary>
		private void TickButtonClicked (object sender, EventArgs e) {
			if (_nornelioState == NornelioState.Mirror) {
				_nornelioState = NornelioState.FiltersFrameText;

				ShowFiltersTextFramesBar ();

				_flashIsCancel = true;
				UpdateFlashCancelButton ();
				return;
			}

			if (_nornelioState == NornelioState.Overlay) {
				_nornelioState = NornelioState.FiltersFrameText;

				ShowFiltersTextFramesBar ();

				_flashIsCancel = true;
				UpdateFlashCancelButton ();
				return;
			}

			if (_nornelioState != NornelioState.TakeFirstPhoto) {
				if (_nornelioState == NornelioState.TakeSecondPhoto) {
					return;
				}

				if (_nornelioState == NornelioState.Filters) {
					DismissFiltersBar (); 
					return;
				}

				if (_nornelioState == NornelioState.Frames) {
					DismissFramesBar (); 
					return;
				}

				if (_nornelioState == NornelioState.HSL) {
					DismissHSLBar (); 
					return;
				}

				if (_nornelioState == NornelioState.FiltersFrameText) {
					// The saving HUD stays up until SaveAndShareBitmap dismisses it.
					AndHUD.Shared.Show (this, "Saving Image", -1, MaskType.Black, null, null, true);
					_surfaceView.SaveBitmap ();
				}
			}
		}

		/// <summary>
		/// Toggles overlay mode and clears mirror mode. It is ignored while the second overlay
		/// photo is awaited, so the mode cannot change halfway through a pair.
		/// </summary>
		private void OverlayButtonClicked (object sender, EventArgs e) {
			if (_nornelioState == NornelioState.TakeSecondPhoto) {
				return;
			}
			NornelioImageButton overlayButton = FindViewById (Resource.Id.overlayButton) as NornelioImageButton;
			NornelioImageButton mirrorButton = FindViewById (Resource.Id.mirrorButton) as NornelioImageButton;
			if (mirrorButton.Toggled) {
				mirrorButton.Toggled = false;
			}

			if (overlayButton.Toggled) {
				overlayButton.Toggled = false;
				_cameraMode = CameraMode.Normal;
				ShowNormalTutorial ();
			} else {
				ShowOverlayFirstTutorial ();
				overlayButton.Toggled = true;
				_cameraMode = CameraMode.Overlay;
			}
		}
		private void CameraButtonClicked (object sender, EventArgs e) {
			_surfaceView.TakePhoto ();
		}
		/// <summary>
		/// Mirror counterpart of OverlayButtonClicked: it turns the overlay toggle off and flips
		/// mirror mode.
		/// </summary>
		private void MirrorButtonClicked (object sender, EventArgs e) {
			if (_nornelioState == NornelioState.TakeSecondPhoto) {
				return;
			}
			NornelioImageButton overlayButton = FindViewById (Resource.Id.overlayButton) as NornelioImageButton;
			NornelioImageButton mirrorButton = FindViewById (Resource.Id.mirrorButton) as NornelioImageButton;

			if (overlayButton.Toggled) {
				overlayButton.Toggled = false;
			}

			if (mirrorButton.Toggled) {
				mirrorButton.Toggled = false;
				_cameraMode = CameraMode.Normal;
				ShowNormalTutorial ();
			} else {
				mirrorButton.Toggled = true;
				_cameraMode = CameraMode.Mirror;
				ShowMirrorTutorial ();
			}
		}

		protected override void OnDestroy() {
			AdToAppXamarinWrapper.OnDestroy(this);
			base.OnDestroy ();
		}

		protected override void OnStart() {
			base.OnStart ();
		}

		protected override void OnStop() {
			base.OnStop ();
		}

		/// <summary>
		/// Pauses the ad wrapper and the surface, then stops receiving location events until
		/// OnResume sets the listener again.
		/// </summary>
		protected override void OnPause() {
			AdToAppXamarinWrapper.OnPause(this);

			base.OnPause();

			if(_surfaceView != null) {
				_surfaceView.OnPause();
			}
			XoneManager.SetListener(null);
		}

		/// <summary>
		/// Resumes ads and the surface, then refreshes the tip from the library's current location.
		/// A tip the user dismissed is not shown again, and the context is still stored for
		/// OnGlobalLayout.
		/// </summary>
		protected override void OnResume() {
			base.OnResume();

			AdToAppXamarinWrapper.OnResume(this);

			if(_surfaceView != null) {
				_surfaceView.OnResume();
			}

			HideTipView(false);

			if (XoneManager.IsSupported (this))
			{
				ILocationContext context = XoneManager.CurrentContext;
				_context = context;

				if (context != null && !context.DismissedByUser)
				{
					ShowTipView(context, false);
				}

				XoneManager.SetListener(this);
			}
		}

		/// <summary>
		/// Shows the tip now if the top bar is measured; otherwise the stored context is picked up
		/// by OnGlobalLayout.
		/// </summary>
		void IXoneListener.OnEnteredXoneLocation(ILocationContext context)
		{
			_context = context;
			if (topNavHeight > 0)
			{
				ShowTipView(context, true);
			}
		}

		void IXoneListener.OnExitedXoneLocation(ILocationContext context)
		{
			_context = null;
			HideTipView(true);
		}

		/// <summary>
		/// Saves the photo as a full-quality JPEG under a name obtained once from CreateTempFile,
		/// so ReloadTextures can restore it. It then loads the photo as texture 0, resets all
		/// adjustments, and opens the bar for the current mode.
		/// </summary>
		private void SetFirstPhoto (Bitmap bitmap) {
			if (_firstFileName == string.Empty) {
				Java.IO.File mFile;
				mFile = Java.IO.File.CreateTempFile ("nornelio1", ".jpg", this.CacheDir);
				_firstFileName = mFile.Name;
			}

			Stream fileOutputStream = null;
			try {
				fileOutputStream = OpenFileOutput (_firstFileName, FileCreationMode.Private);
				bitmap.Compress (Bitmap.CompressFormat.Jpeg, 100, fileOutputStream);
			} catch (Exception e) {
				// A failed write clears the name, so ReloadTextures skips this photo and the next
				// call asks for a new name.
				_firstFileName = string.Empty;
				Console.WriteLine (e.Message);
			} finally {
				if (fileOutputStream != null) {
					fileOutputStream.Close ();
					fileOutputStream = null;
				}
			}

			// The texture upload and HSL reset are queued on the surface instead of being run
			// directly.
			_surfaceView.QueueEvent (() => {
				_surfaceView.SetBitmap (bitmap, 0);
				_surfaceView.SetHSL (_imageHue, _imageSaturation, _imageLightness) ;
			});

			_mirrorOffset = 0.25f;
			_filterHue = 0.0f;
			_imageHue = 0.0f;
			_imageSaturation = 1.0f;
			_imageLightness = 1.0f;

			// TakenPhoto sets FiltersFrameText before calling this, so Normal mode opens the main
			// editing bar and Mirror mode starts with a horizontal split and its offset bar.
			if (_cameraMode == CameraMode.Normal) {
				if (_nornelioState == NornelioState.FiltersFrameText) {
					_flashIsCancel = true;
					UpdateFlashCancelButton ();

					ShowFiltersTextFramesBar ();
				}
			} else if (_cameraMode == CameraMode.Mirror) {
				if (_nornelioState == NornelioState.FiltersFrameText) {
					_surfaceView.QueueEvent (() => {
						_surfaceView.SetMirrorType(MirrorType.Horizontal);
					});

					ShowMirrorBar ();
					OrganizeViews ();
				}
			}
		}

		/// <summary>
		/// Saves the second overlay photo the same way as SetFirstPhoto, loads it as texture 1, and
		/// resets the blend to alpha at 0.5 strength.
		/// </summary>
		private void SetSecondPhoto (Bitmap bitmap) {
			if (_secondFileName == string.Empty) {
				Java.IO.File mFile;
				mFile = Java.IO.File.CreateTempFile ("nornelio2", ".jpg", this.CacheDir);
				_secondFileName = mFile.Name;
			}

			Stream fileOutputStream = null;
			try {
				fileOutputStream = OpenFileOutput (_secondFileName, FileCreationMode.Private);
				bitmap.Compress (Bitmap.CompressFormat.Jpeg, 100, fileOutputStream);
			} catch (Exception e) {
				_secondFileName = string.Empty;
				Console.WriteLine (e.Message);
			} finally {
				if (fileOutputStream != null) {
					fileOutputStream.Close ();
					fileOutputStream = null;
				}
			}

			_surfaceView.QueueEvent (() => {
				_overlayAlpha = 0.5f;
				_surfaceView.SetBitmap (bitmap, 1);
				_surfaceView.SetOverlayType(OverlayType.Alpha);
				_surfaceView.SetOverlayAlpha (_overlayAlpha);

				_surfaceView.MultiTextureRenderMode = MultiTextureRenderMode.OpenGL; 
			});
		}

		private void OrganizeViews() {
		}

		private void ShowFontColor() {

		}

		private void DismissFontColor() {

		}

		/// <summary>
		/// Slides the main editing bar (filters, HSL, frames) up from the bottom, replacing any
		/// existing instance. The bar fills the space under the square preview.
		/// </summary>
		private void ShowFiltersTextFramesBar () {

			if (_filtersTextFramesBarView != null) {
				_frameLayout.RemoveView (_filtersTextFramesBarView);
				_filtersTextFramesBarView.Dispose ();
				_filtersTextFramesBarView = null;
			}

			HideAllTutorials ();
			ShowAdLogo ();

			_filtersTextFramesBarView = new FiltersTextFramesBarView (this);
			_filtersTextFramesBarView.HSLButtonClicked += (object sender, System.EventArgs e) => {
				ShowHSLBar ();
			};
			_filtersTextFramesBarView.FiltersButtonClicked += (object sender, System.EventArgs e) => {
				ShowFiltersBar ();
			};
			_filtersTextFramesBarView.FramesButtonClicked += (object sender, System.EventArgs e) => {
				ShowFramesBar ();
			};

			// Height is the frame height minus its width, the space left under a square preview.
			// For 1080x1700 the bar is 620 high with a 1080 top margin. The animation slides it up
			// from its own height to zero.
			FrameLayout.LayoutParams layoutParams = new FrameLayout.LayoutParams (_frameLayout.MeasuredWidth, _frameLayout.MeasuredHeight - _frameLayout.MeasuredWidth);
			layoutParams.TopMargin = _frameLayout.MeasuredHeight - layoutParams.Height;

			_frameLayout.AddView(_filtersTextFramesBarView, layoutParams);

			TranslateAnimation animation = new TranslateAnimation(0, 0, layoutParams.Height, 0);
			animation.Interpolator = new LinearInterpolator();
			animation.Duration = 200;
			animation.FillAfter = true;

			_filtersTextFramesBarView.StartAnimation (animation);
		}

		/// <summary>
		/// Slides the bar down by its measured height. Removal and disposal are posted to a Handler
		/// so they happen after the animation callback has returned, not inside it. The field stays
		/// set until then.
		/// </summary>
		private void DismissFiltersTextFramesBar () {
			if (_filtersTextFramesBarView == null) {
				return;
			}

			ShowAdLogo ();

			TranslateAnimation animation = new TranslateAnimation(0, 0, 0, _filtersTextFramesBarView.MeasuredHeight);
			animation.Interpolator = new LinearInterpolator();
			animation.Duration = 200;
			animation.FillAfter = true;

			animation.AnimationEnd += (object sender, Android.Views.Animations.Animation.AnimationEndEventArgs e) => {  

				new Handler().Post (() => {
					_frameLayout.RemoveView (_filtersTextFramesBarView);
					_filtersTextFramesBarView.Dispose ();
					_filtersTextFramesBarView = null;
				});
			};
			_filtersTextFramesBarView.StartAnimation (animation);
		}

		/// <summary>
		/// Opens the HSL bar with the current image values. Slider changes are stored and sent
		/// straight to the surface, and the state becomes HSL so back and tick close this bar.
		/// </summary>
		private void ShowHSLBar () {
			if (_hslBarView != null) {
				_frameLayout.RemoveView (_hslBarView);
				_hslBarView.Dispose ();
				_hslBarView = null;
			}

			HideAdLogo ();

			_nornelioState = NornelioState.HSL;

			_hslBarView = new HSLBarView (this);
			_hslBarView.Hue = _imageHue;
			_hslBarView.Saturation = _imageSaturation;
			_hslBarView.Lightness = _imageLightness;
			_hslBarView.HSLValueChanged += (object sender, EventArgs e) => {
				_imageHue = _hslBarView.Hue;
				_imageSaturation = _hslBarView.Saturation;
				_imageLightness = _hslBarView.Lightness;
				_surfaceView.SetHSL (_imageHue, _imageSaturation, _imageLightness) ;
			};

			FrameLayout.LayoutParams layoutParams = new FrameLayout.LayoutParams (_frameLayout.MeasuredWidth, _frameLayout.MeasuredHeight - _frameLayout.MeasuredWidth);
			layoutParams.TopMargin = _frameLayout.MeasuredHeight - layoutParams.Height;

			_frameLayout.AddView(_hslBarView, layoutParams);

			TranslateAnimation animation = new TranslateAnimation(0, 0, layoutParams.Height, 0);
			animation.Interpolator = new LinearInterpolator();
			animation.Duration = 200;
			animation.FillAfter = true;

			_hslBarView.StartAnimation (animation);
		}

		/// <summary>
		/// Returns to the main editing bar state at once; the view itself is removed after the
		/// slide-out, as in DismissFiltersTextFramesBar.
		/// </summary>
		private void DismissHSLBar () {
			if (_hslBarView == null) {
				return;
			}

			_nornelioState = NornelioState.FiltersFrameText;

			ShowAdLogo ();

			TranslateAnimation animation = new TranslateAnimation(0, 0, 0, _hslBarView.MeasuredHeight);
			animation.Interpolator = new LinearInterpolator();
			animation.Duration = 200;
			animation.FillAfter = true;

			animation.AnimationEnd += (object sender, Android.Views.Animations.Animation.AnimationEndEventArgs e) => {  

				new Handler().Post (() => {
					_frameLayout.RemoveView (_hslBarView);
					_hslBarView.Dispose ();
					_hslBarView = null;
				});
			};
			_hslBarView.StartAnimation (animation);
		}

		/// <summary>
		/// Opens the mirror offset bar with the default offset of 0.25 and enters the Mirror state.
		/// The logo or banner is hidden while the bar covers that area.
		/// </summary>
		private void ShowMirrorBar () {
			if (_mirrorBarView != null) {
				_frameLayout.RemoveView (_mirrorBarView);
				_mirrorBarView.Dispose ();
				_mirrorBarView = null;
			}

			_mirrorOffset = 0.25f;

			HideAllTutorials ();
			HideAdLogo ();

			_nornelioState = NornelioState.Mirror;

			_mirrorBarView = new MirrorBarView (this);
			_mirrorBarView.MirrorOffset = _mirrorOffset;

			FrameLayout.LayoutParams layoutParams = new FrameLayout.LayoutParams (_frameLayout.MeasuredWidth, _frameLayout.MeasuredHeight - _frameLayout.MeasuredWidth);
			layoutParams.TopMargin = _frameLayout.MeasuredHeight - layoutParams.Height;

			_frameLayout.AddView(_mirrorBarView, layoutParams);

			TranslateAnimation animation = new TranslateAnimation(0, 0, layoutParams.Height, 0);
			animation.Interpolator = new LinearInterpolator();
			animation.Duration = 200;
			animation.FillAfter = true;

			_mirrorBarView.StartAnimation (animation);
		}

		/// <summary>
		/// Resets the state to first-photo capture, unlike the other Dismiss methods, which return
		/// to the main editing bar.
		/// </summary>
		private void DismissMirrorBar () {
			if (_mirrorBarView == null) {
				return;
			}

			_nornelioState = NornelioState.TakeFirstPhoto;

			ShowAdLogo ();

			TranslateAnimation animation = new TranslateAnimation(0, 0, 0, _mirrorBarView.MeasuredHeight);
			animation.Interpolator = new LinearInterpolator();
			animation.Duration = 200;
			animation.FillAfter = true;

			animation.AnimationEnd += (object sender, Android.Views.Animations.Animation.AnimationEndEventArgs e) => {  
				new Handler().Post (() => {
					_frameLayout.RemoveView (_mirrorBarView);
					_mirrorBarView.Dispose ();
					_mirrorBarView = null;
				});
			};
			_mirrorBarView.StartAnimation (animation);
		}

		/// <summary>
		/// Opens the filter bar primed with the current filter hue and sets the Filters state.
		/// </summary>
		private void ShowFiltersBar () {
			if (_filterBarView != null) {
				_frameLayout.RemoveView (_filterBarView);
				_filterBarView.Dispose ();
				_filterBarView = null;
			}

			_nornelioState = NornelioState.Filters;

			_filterBarView = new FiltersBarView (this);
			_filterBarView.Hue = _filterHue;

			FrameLayout.LayoutParams layoutParams = new FrameLayout.LayoutParams (_frameLayout.MeasuredWidth, _frameLayout.MeasuredHeight - _frameLayout.MeasuredWidth);
			layoutParams.TopMargin = _frameLayout.MeasuredHeight - layoutParams.Height;

			_frameLayout.AddView(_filterBarView, layoutParams);

			TranslateAnimation animation = new TranslateAnimation(0, 0, layoutParams.Height, 0);
			animation.Interpolator = new LinearInterpolator();
			animation.Duration = 200;
			animation.FillAfter = true;

			_filterBarView.StartAnimation (animation);
		}

		private void DismissFiltersBar () {
			if (_filterBarView == null) {
				return;
			}

			_nornelioState = NornelioState.FiltersFrameText;

			TranslateAnimation animation = new TranslateAnimation(0, 0, 0, _filterBarView.MeasuredHeight);
			animation.Interpolator = new LinearInterpolator();
			animation.Duration = 200;
			animation.FillAfter = true;

			animation.AnimationEnd += (object sender, Android.Views.Animations.Animation.AnimationEndEventArgs e) => {  

				new Handler().Post (() => {
					_frameLayout.RemoveView (_filterBarView);
					_filterBarView.Dispose ();
					_filterBarView = null;
				});
			};
			_filterBarView.StartAnimation (animation);
		}

		/// <summary>
		/// Opens the frame picker and sets the Frames state.
		/// </summary>
		private void ShowFramesBar () {
			if (_framesBarView != null) {
				_frameLayout.RemoveView (_framesBarView);
				_framesBarView.Dispose ();
				_framesBarView = null;
			}

			_nornelioState = NornelioState.Frames;
			_framesBarView = new FramesBarView (this);

			FrameLayout.LayoutParams layoutParams = new FrameLayout.LayoutParams (_frameLayout.MeasuredWidth, _frameLayout.MeasuredHeight - _frameLayout.MeasuredWidth);
			layoutParams.TopMargin = _frameLayout.MeasuredHeight - layoutParams.Height;

			_frameLayout.AddView(_framesBarView, layoutParams);

			TranslateAnimation animation = new TranslateAnimation(0, 0, layoutParams.Height, 0);
			animation.Interpolator = new LinearInterpolator();
			animation.Duration = 200;
			animation.FillAfter = true;

			_framesBarView.StartAnimation (animation);

		}

		private void DismissFramesBar () {
			if (_framesBarView == null) {
				return;
			}

			_nornelioState = NornelioState.FiltersFrameText;

			TranslateAnimation animation = new TranslateAnimation(0, 0, 0, _framesBarView.MeasuredHeight);
			animation.Interpolator = new LinearInterpolator();
			animation.Duration = 200;
			animation.FillAfter = true;

			animation.AnimationEnd += (object sender, Android.Views.Animations.Animation.AnimationEndEventArgs e) => {  

				new Handler().Post (() => {
					_frameLayout.RemoveView (_framesBarView);
					_framesBarView.Dispose ();
					_framesBarView = null;
				});
			};
			_framesBarView.StartAnimation (animation);
		}

		/// <summary>
		/// Opens the overlay blend bar with the current alpha; the alpha is assigned after the view
		/// is added to the layout.
		/// </summary>
		private void ShowOverlayFilterBar () {
			if (_overlayFilterBarView != null) {
				_frameLayout.RemoveView (_overlayFilterBarView);
				_overlayFilterBarView.Dispose ();
				_overlayFilterBarView = null;
			}
			HideAdLogo ();

			_overlayFilterBarView = new OverlayFilterBarView (this);

			FrameLayout.LayoutParams layoutParams = new FrameLayout.LayoutParams (_frameLayout.MeasuredWidth, _frameLayout.MeasuredHeight - _frameLayout.MeasuredWidth);
			layoutParams.TopMargin = _frameLayout.MeasuredHeight - layoutParams.Height;

			_frameLayout.AddView(_overlayFilterBarView, layoutParams);
			_overlayFilterBarView.OverlayAlpha = _overlayAlpha;

			TranslateAnimation animation = new TranslateAnimation(0, 0, layoutParams.Height, 0);
			animation.Interpolator = new LinearInterpolator();
			animation.Duration = 200;
			animation.FillAfter = true;

			_overlayFilterBarView.StartAnimation (animation);
		}

		/// <summary>
		/// It does not change the state; callers set it themselves.
		/// </summary>
		private void DismissOverlayFilterBar () {
			if (_overlayFilterBarView == null) {
				return;
			}

			TranslateAnimation animation = new TranslateAnimation(0, 0, 0, _overlayFilterBarView.MeasuredHeight);
			animation.Interpolator = new LinearInterpolator();
			animation.Duration = 200;
			animation.FillAfter = true;

			animation.AnimationEnd += (object sender, Android.Views.Animations.Animation.AnimationEndEventArgs e) => {  

				new Handler().Post (() => {
					_frameLayout.RemoveView (_overlayFilterBarView);
					_overlayFilterBarView.Dispose ();
					_overlayFilterBarView = null;
				});
			};
			_overlayFilterBarView.StartAnimation (animation);
		}

		/// <summary>
		/// Selects a filter by number and builds its asset path. For example, 3 gives
		/// "Filters/03_filter.jpg", and a negative number gives no path. The number is kept so
		/// ReloadTextures can reapply it.
		/// </summary>
		public void SetFilter(int filterNumber, FilterBlend filterBlend) {
			_filterNumber = filterNumber;
			string assetString = string.Empty;
			if (_filterNumber >= 0) {
				assetString = "Filters/" + filterNumber.ToString("D2") + "_filter.jpg";
			}
			_surfaceView.QueueEvent (() => {
				_surfaceView.SetFilter(assetString, filterBlend);
			});
		}

		/// <summary>
		/// Copies the hue from the open filter bar, so it needs that bar to exist.
		/// </summary>
		public void UpdateFilterHue() {
			_filterHue = _filterBarView.Hue;
			_surfaceView.QueueEvent (() => {
				_surfaceView.SetFilterHue(_filterHue);
			});
		}

		/// <summary>
		/// Frame counterpart of SetFilter: for example, 7 gives "Frames/07_frame.png".
		/// </summary>
		public void SetFrame(int frameNumber) {
			_frameNumber = frameNumber;
			string assetString = string.Empty;
			if (frameNumber >= 0) {
				assetString = "Frames/" + frameNumber.ToString("D2") + "_frame.png";
			}
			_surfaceView.QueueEvent (() => {
				_surfaceView.SetFrame(assetString);
			});
		}

		/// <summary>
		/// Reads the offset from the open mirror bar and queues it; it needs that bar to exist.
		/// </summary>
		public void UpdateMirrorOffset() {
			_mirrorOffset = _mirrorBarView.MirrorOffset;
			_surfaceView.QueueEvent (() => {
				_surfaceView.SetMirrorOffset (_mirrorOffset);
			});
		}

		public void SetMirrorType(MirrorType mirrorType) {
			_surfaceView.QueueEvent (() => {
				_surfaceView.SetMirrorType (mirrorType);
			});
		}

		/// <summary>
		/// Reads the blend strength from the open overlay bar and queues it.
		/// </summary>
		public void UpdateOverlayAlpha() {
			_overlayAlpha = _overlayFilterBarView.OverlayAlpha;
			_surfaceView.QueueEvent (() => {
				_surfaceView.SetOverlayAlpha (_overlayAlpha);
			});
		}

		/// <summary>
		/// Records a small number for each blend type for analytics (1 Lighten to 7 Alpha, 0
		/// otherwise) and queues the change on the surface.
		/// </summary>
		public void SetOverlayType(OverlayType overlayType) {
			switch (overlayType) {
			case OverlayType.Lighten:
				_overlayNumber = 1;
				break;
			case OverlayType.Darken:
				_overlayNumber = 2;
				break;
			case OverlayType.Softlight:
				_overlayNumber = 3;
				break;
			case OverlayType.Multiply:
				_overlayNumber = 4;
				break;
			case OverlayType.Screen:
				_overlayNumber = 5;
				break;
			case OverlayType.Overlay:
				_overlayNumber = 6;
				break;
			case OverlayType.Alpha:
				_overlayNumber = 7;
				break;
			default:
				_overlayNumber = 0;
				break;
			}
			_surfaceView.QueueEvent (() => {
				_surfaceView.SetOverlayType(overlayType);
			});
		}

		/// <summary>
		/// Rebuilds the surface textures from the saved photo files, then reapplies the chosen
		/// frame and filter. All of this runs inside one queued event, and a missing or unreadable
		/// file is logged and skipped.
		/// </summary>
		public void ReloadTextures() {
			_surfaceView.QueueEvent (() => {
				if (_firstFileName != string.Empty) {
					Stream fileinputstream = null;
					Bitmap bitmap = null;
					try {
						fileinputstream = OpenFileInput (_firstFileName);
						bitmap = BitmapFactory.DecodeStream (fileinputstream);
						if (bitmap != null) {
							_surfaceView.SetBitmap (bitmap, 0);
						}
					} catch (Exception e) {
						Console.WriteLine ("LoadBitmap Error: " + e.Message);
					} finally {
						if (fileinputstream != null) {
							fileinputstream.Close ();
							fileinputstream.Dispose ();
							fileinputstream = null;
						}
					}
				}

				if (_secondFileName != string.Empty) {
					Stream fileinputstream = null;
					Bitmap bitmap = null;
					try {
						fileinputstream = OpenFileInput (_secondFileName);
						bitmap = BitmapFactory.DecodeStream (fileinputstream);
						if (bitmap != null) {
							_surfaceView.SetBitmap (bitmap, 1);
						}
					} catch (Exception e) {
						Console.WriteLine ("LoadBitmap Error: " + e.Message);
					} finally {
						if (fileinputstream != null) {
							fileinputstream.Close ();
							fileinputstream.Dispose ();
							fileinputstream = null;
						}
					}
				}

				// SetFrame and SetFilter each queue a further event, so these run after the
				// current queued event.
				if (_frameNumber >= 0) {
					SetFrame (_frameNumber);
				}

				if (_filterNumber >= 0) {
					SetFilter (_filterNumber, _surfaceView.Renderer.FilterBlend);
				}
			});
		}

		public bool IsIntagramInstalled()
		{
			bool isIG = false;
			try
			{
				ApplicationInfo info = this.PackageManager.GetApplicationInfo("com.instagram.android", 0);
				if (info != null)
				{
					isIG = true;
				}
			}
			catch (Exception e)
			{
				isIG = false;
			}
			return isIG;
		}

		/// <summary>
		/// Opens a share chooser for the saved result with a caption and read permission for the
		/// receiving app. It does nothing if the last save failed.
		/// </summary>
		public void ShareToInstagram()
		{
			if (_resultFileName == string.Empty) {
				return;
			}
			Android.Net.Uri myImageFileUri = Android.Net.Uri.Parse(_resultFileName);
			try
			{
				Intent shareIntent = new Intent("android.intent.action.SEND");
				shareIntent.SetType("image/*");
				shareIntent.PutExtra ("android.intent.extra.TEXT", "I created this image using @Nornelio #Nornelio");
				shareIntent.PutExtra("android.intent.extra.STREAM", myImageFileUri);
				shareIntent.AddFlags(ActivityFlags.GrantReadUriPermission);
				this.StartActivity(Intent.CreateChooser(shareIntent, "Share" ));
			}
			catch (Exception e)
			{
				Toast.MakeText(this, "Error: " + e.Message, ToastLength.Short).Show();
			}
		}

		/// <summary>
		/// Sharing starts only after the interstitial closes; RunOnUiThread is used because the
		/// close callback comes from the ad listener.
		/// </summary>
		public void IntersitialAdClosed() {
			RunOnUiThread (() => {
				ShareToInstagram ();
			});
		}

		/// <summary>
		/// Writes the rendered result as a PNG into the public Pictures folder, named with the
		/// seconds since 1970 in local time. It then registers the file with the media scanner,
		/// dismisses the HUD, logs analytics, and either shows an interstitial or shares directly.
		/// </summary>
		public void SaveAndShareBitmap(Bitmap bitmap) {
			_resultFileName = string.Empty;
			Java.IO.File file = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures);
			string timestamp = ( DateTime.Now - new DateTime(1970,1,1).ToLocalTime() ).TotalSeconds.ToString();
			Java.IO.File myfile = new Java.IO.File(file, "nornelio_" + timestamp + ".jpg" );
			file.Mkdirs();
			Java.IO.OutputStream outputStream = null;
			try {
				using( var stream = new MemoryStream() ) {
					// PNG is lossless, so the quality value 0 has no effect on the output.
					bitmap.Compress( Bitmap.CompressFormat.Png, 0, stream);
					byte[] bitmapData = stream.ToArray();

					outputStream = new Java.IO.FileOutputStream(myfile);
					outputStream.Write(bitmapData);
					outputStream.Flush();
					outputStream.Close();
					outputStream = null;

					MediaScannerConnection.ScanFile(this, new string[]{myfile.ToString()}, null, null);

					// Stored only after a successful write and scan; on failure it stays empty,
					// and ShareToInstagram later does nothing.
					_resultFileName = myfile.ToURI().ToString();
				}
			} catch( Exception e1 ) {
				Console.WriteLine( e1.Message );
				RunOnUiThread (() => Toast.MakeText (this, "Error: " + e1.Message, ToastLength.Short).Show ());
			} finally {
				if(outputStream != null) {
					outputStream.Close();
					outputStream = null;
				}
			}

			RunOnUiThread (() => {
				AndHUD.Shared.Dismiss (null);

				string modeName = "mode_NORMAL";
				if (_cameraMode == CameraMode.Mirror) {
					modeName = "mode_MIRROR";
				} else if (_cameraMode == CameraMode.Overlay) {
					modeName = "mirror_OVERLAY";
				}

				// Overlay results record both photo sources and the blend number. For example,
				// camera then album with Darken gives "from_camera_album_2".
				string source = "";
				if (_cameraMode == CameraMode.Overlay) {
					source = "from_" + (_firstPhotoFromAlbum ? "album_" : "camera_") + (_secondPhotoFromAlbum ? "album_" : "camera_") + _overlayNumber.ToString();
				} else {
					source = _firstPhotoFromAlbum ? "from_album" : "from_camera";
				}

				AnaliticTracker.TrackEvent(modeName, source);
				AnaliticTracker.TrackEvent("filter", _filterNumber.ToString());
				AnaliticTracker.TrackEvent("frame", _frameNumber.ToString());

				// Without interstitials, or when none is loaded, sharing happens at once;
				// otherwise OnInterstitialClosed starts it.
				if (!_interstitialAd) {
					ShareToInstagram ();
					return;
				}

				if (AdToAppXamarinWrapper.IsInterstitialAvailable) {
					AdToAppXamarinWrapper.ShowInterstitialAd (this);
				} else {
					ShareToInstagram ();
				}
			});
		}

		/// <summary>
		/// Frees the area below the preview for a bar: it fades the logo out when banners are off,
		/// or removes the banners when they are on. The fade runs only if the logo is fully
		/// visible.
		/// </summary>
		public void HideAdLogo() {
			if (!_bannerView) {
				if (_logoView.Alpha == 1.0f) {
					AlphaAnimation animation = new AlphaAnimation (1.0f, 0.0f);
					animation.Duration = 200;
					animation.FillBefore = true;
					animation.FillEnabled = true;
					animation.AnimationEnd += (object sender, Android.Views.Animations.Animation.AnimationEndEventArgs e) => {  

						RunOnUiThread (() => {
							_logoView.Alpha = 0.0f;
							_logoView.Visibility = ViewStates.Gone;
						});
					};
					_logoView.StartAnimation(animation);
				}
			} else {
				AdToAppXamarinWrapper.RemoveAllBanners(this);
			}
		}

		/// <summary>
		/// Reverse of HideAdLogo. It sets Alpha to 1 before fading in, so a repeated call sees a
		/// visible logo and does nothing. With banners on, it redisplays the banner at the position
		/// stored in OnGlobalLayout.
		/// </summary>
		public void ShowAdLogo() {
			if (!_bannerView) {
				if (_logoView.Alpha == 0.0f) {
					_logoView.Alpha = 1.0f;
					AlphaAnimation animation = new AlphaAnimation (0.0f, 1.0f);
					animation.Duration = 200;
					animation.FillBefore = true;
					animation.FillEnabled = true;
					animation.FillAfter = true;
					animation.AnimationStart += (object sender, Android.Views.Animations.Animation.AnimationStartEventArgs e) => {  
						RunOnUiThread (() => {
							_logoView.Visibility = ViewStates.Visible;
						});
					};
					animation.AnimationEnd += (object sender, Android.Views.Animations.Animation.AnimationEndEventArgs e) => {  
						RunOnUiThread (() => {
							_logoView.Alpha = 1.0f;
						});
					};
					_logoView.StartAnimation(animation);
				}
			} else {
				AdToAppXamarinWrapper.ShowBanner(this, _bannerX, _bannerY);
			}
		}

		/// <summary>
		/// Shows the take-photo and album hints while the stored count for normal mode is at most
		/// 2, and counts each showing.
		/// </summary>
		private void ShowNormalTutorial() {
			HideAllTutorials ();

			if (Global.GetNormalTutorialCount () <= 2) {
				ShowTakePhotoTutorial ();
				ShowAlbumTutorial ();

				Global.IncrementNormalTutorialCount ();
			}
		}

		/// <summary>
		/// Unlike the other tutorials, this one has no count limit; it is shown each time the
		/// second overlay photo is awaited.
		/// </summary>
		private void ShowOverlaySecondTutorial() {
			HideAllTutorials ();

			ShowTakeSecondPhotoTutorial ();
			ShowAlbumTutorial ();
			Global.IncrementOverlaySecondTutorialCount ();
		}

		private void ShowOverlayFirstTutorial() {
			HideAllTutorials ();
			if (Global.GetOverlayFirstTutorialCount() <= 2) {
				ShowTakeTwoPhotosTutorial ();
				ShowAlbumTutorial ();
				Global.IncrementOverlayFirstTutorialCount ();
			}
		}

		private void ShowMirrorTutorial() {
			HideAllTutorials ();

			if (Global.GetMirrorTutorialCount () <= 2) {
				ShowTakePhotoTutorial ();
				ShowAlbumTutorial ();
				Global.IncrementMirrorTutorialCount ();
			}
		}

		/// <summary>
		/// Points out the overlay and mirror buttons while their shared stored count is at most 2.
		/// </summary>
		private void ShowOverlayMirror() {

			if (Global.GetMirrorOverlayCount() <= 2) {
				NornelioImageButton overlayButton = FindViewById<NornelioImageButton> (Resource.Id.overlayButton);
				NornelioImageButton mirrorButton = FindViewById<NornelioImageButton> (Resource.Id.mirrorButton);
				_popoverTextOverlay.Visibility = Android.Views.ViewStates.Visible;
				_popoverTextOverlay.SetAbove (overlayButton);
				_popoverTextMirror.Visibility = Android.Views.ViewStates.Visible;
				_popoverTextMirror.SetAbove (mirrorButton);
				Global.IncrementMirrorOverlayCount ();
			}
		}

		#region IXamarinInterstitialListener implementation
		public void OnFirstInterstitialLoad (string p0, string p1)
		{
		}
		public void OnInterstitialClicked (string p0, string p1)
		{
		}
		/// <summary>
		/// Closing the interstitial is what starts the share after a save.
		/// </summary>
		public void OnInterstitialClosed (string p0, string p1)
		{
			IntersitialAdClosed ();
			Console.WriteLine ("OnInterstitialClosed");
		}
		public void OnInterstitialStarted (string p0, string p1)
		{
		}
		#endregion

		#region IXamarinBannerListener implementation
		public void OnBannerClicked ()
		{
		}
		public void OnBannerFailedToLoad ()
		{
		}
		public void OnBannerLoad ()
		{
		}
		#endregion
	}

}
