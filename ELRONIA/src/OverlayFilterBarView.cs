/*
 * Lays out six square overlay blend buttons and an alpha seek bar, and passes the chosen overlay
 * mode to the main activity. Each button is a sixth of the screen width wide. Picking a button
 * selects one blend mode (Lighten, Darken, Softlight, Multiply, Screen or Overlay) and marks only
 * that button as toggled. It also hides the alpha bar and shows the ad logo. Tapping the selected
 * button again untoggles it and switches to plain alpha overlay, which shows the alpha bar and
 * hides the ad logo. Changes to the alpha bar are announced to the activity without a value.
 */
using System;

using Android.Content;
using Android.Views;
using Android.Graphics;
using Android.Widget;
using Android.Util;

namespace ELRONIA
{
	public class OverlayFilterBarView : LinearLayout
	{
		MainNornelioActivity _mainNornelioActivity;

		SeekBar _alphaSeekBar;

		RelativeLayout _seekLayout;

		NornelioImageButton _overlay1Button;
		NornelioImageButton _overlay2Button;
		NornelioImageButton _overlay3Button;
		NornelioImageButton _overlay4Button;
		NornelioImageButton _overlay5Button;
		NornelioImageButton _overlay6Button;

		/// <summary>
		/// Progress is in hundredths, so 75 reads as 0.75; setting 0.755 stores 75 because the cast
		/// truncates.
		/// </summary>
		public float OverlayAlpha
		{
			get
			{
				return _alphaSeekBar.Progress * 0.01f;
			}
			set
			{
				_alphaSeekBar.Progress = (int)(value * 100);
			}
		}

		public OverlayFilterBarView(MainNornelioActivity mainNornelioActivity)
			: base(mainNornelioActivity)
		{
			_mainNornelioActivity = mainNornelioActivity;
			Initialize();
		}

		public OverlayFilterBarView(MainNornelioActivity mainNornelioActivity, IAttributeSet attrs)
			: base(mainNornelioActivity, attrs)
		{
			_mainNornelioActivity = mainNornelioActivity;
			Initialize();
		}

		public OverlayFilterBarView(MainNornelioActivity mainNornelioActivity, IAttributeSet attrs, int defStyle)
			: base(mainNornelioActivity, attrs, defStyle)
		{
			_mainNornelioActivity = mainNornelioActivity;
			Initialize();
		}

		private void Initialize()
		{
			LayoutInflater inflater = Context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;

			inflater.Inflate(Resource.Layout.OverlayFilterBarView, this, true);

			_overlay1Button = FindViewById<NornelioImageButton>(Resource.Id.imageViewOverlay1);
			_overlay2Button = FindViewById<NornelioImageButton>(Resource.Id.imageViewOverlay2);
			_overlay3Button = FindViewById<NornelioImageButton>(Resource.Id.imageViewOverlay3);
			_overlay4Button = FindViewById<NornelioImageButton>(Resource.Id.imageViewOverlay4);
			_overlay5Button = FindViewById<NornelioImageButton>(Resource.Id.imageViewOverlay5);
			_overlay6Button = FindViewById<NornelioImageButton>(Resource.Id.imageViewOverlay6);

			_overlay1Button.IsSquare = true;
			_overlay2Button.IsSquare = true;
			_overlay3Button.IsSquare = true;
			_overlay4Button.IsSquare = true;
			_overlay5Button.IsSquare = true;
			_overlay6Button.IsSquare = true;

			// Button size comes from the full display width; for example, 1080 pixels gives 180
			// pixels per button, so the six buttons together span the width.
			Display display = _mainNornelioActivity.WindowManager.DefaultDisplay;
			var size = new Android.Graphics.Point();
			display.GetSize(size);
			int width = (int)(size.X/6f);

			// One LayoutParams object, taken from the first button, is given to all six, so they
			// share the same instance and size.
			ViewGroup.LayoutParams layoutParams = _overlay1Button.LayoutParameters;
			layoutParams.Width = width;
			layoutParams.Height = width;

			_overlay1Button.LayoutParameters = layoutParams;
			_overlay2Button.LayoutParameters = layoutParams;
			_overlay3Button.LayoutParameters = layoutParams;
			_overlay4Button.LayoutParameters = layoutParams;
			_overlay5Button.LayoutParameters = layoutParams;
			_overlay6Button.LayoutParameters = layoutParams;

			_overlay1Button.Click += ButtonClicked;
			_overlay2Button.Click += ButtonClicked;
			_overlay3Button.Click += ButtonClicked;
			_overlay4Button.Click += ButtonClicked;
			_overlay5Button.Click += ButtonClicked;
			_overlay6Button.Click += ButtonClicked;

			_seekLayout = FindViewById<RelativeLayout>(Resource.Id.layoutSeekBar);

			// In this layout, the alpha bar has the id seekBarHue.
			_alphaSeekBar = FindViewById<SeekBar>(Resource.Id.seekBarHue);

			_alphaSeekBar.ProgressChanged += delegate
			{
				_mainNornelioActivity.UpdateOverlayAlpha();
			};
		}

		private void ButtonClicked(object sender, EventArgs e)
		{
			NornelioImageButton button = sender as NornelioImageButton;
			// A second tap on the active blend falls back to Alpha mode and shows the alpha
			// slider.
			if (button.Toggled == true)
			{
				button.Toggled = false;
				_seekLayout.Visibility = ViewStates.Visible;
				_mainNornelioActivity.SetOverlayType(OverlayType.Alpha);
				_mainNornelioActivity.HideAdLogo();
				return;
			}

			// All six buttons are cleared before the new one is marked, so only one stays
			// selected.
			_overlay1Button.Toggled = false;
			_overlay2Button.Toggled = false;
			_overlay3Button.Toggled = false;
			_overlay4Button.Toggled = false;
			_overlay5Button.Toggled = false;
			_overlay6Button.Toggled = false;

			button.Toggled = true;

			if (_overlay1Button == button)
			{
				_mainNornelioActivity.SetOverlayType(OverlayType.Lighten);
			}
			else if (_overlay2Button == button)
			{
				_mainNornelioActivity.SetOverlayType(OverlayType.Darken);
			}
			else if (_overlay3Button == button)
			{
				_mainNornelioActivity.SetOverlayType(OverlayType.Softlight);
			}
			else if (_overlay4Button == button)
			{
				_mainNornelioActivity.SetOverlayType(OverlayType.Multiply);
			}
			else if (_overlay5Button == button)
			{
				_mainNornelioActivity.SetOverlayType(OverlayType.Screen);
			}
			else if (_overlay6Button == button)
			{
				_mainNornelioActivity.SetOverlayType(OverlayType.Overlay);
			}
			// Blend modes hide the alpha slider completely (Gone, so it takes up no space) and
			// bring the ad logo back.
			_seekLayout.Visibility = ViewStates.Gone;

			_mainNornelioActivity.ShowAdLogo();
		}

	}
}
