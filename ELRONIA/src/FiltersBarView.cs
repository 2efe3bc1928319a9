/*
 * Builds a scrolling strip of filter and texture toggle buttons with a hue bar, and reports each
 * choice to the main activity. The number the activity receives is the button's position in the
 * list plus one, so the list order must match the filter numbering; -1 means no filter. At most
 * one button stays toggled: picking one clears the rest, and tapping the toggled one switches
 * filtering off. The hue bar and its red and green images are shown only while a filter is chosen,
 * and the activity's ad logo is shown whenever they are hidden.
 */
using System;
using System.Collections.Generic;

using Android.Content;
using Android.Views;
using Android.Graphics;
using Android.Widget;
using Android.Util;

namespace ELRONIA
{
	public class FiltersBarView : LinearLayout
	{
		MainNornelioActivity _mainNornelioActivity;

		SeekBar _hueBar;

		/// <summary>
		/// The order of this list sets the filter numbers 1 to 27: the four named filters first,
		/// then Filter1 to Filter18, then Texture1 to Texture5.
		/// </summary>
		List<TintToggleImageView> _buttonList = new List<TintToggleImageView>();

		/// <summary>
		/// Uses the same mapping as the HSL hue bar: progress in hundredths offset by 180, so a
		/// progress of 18000 is a hue of 0.
		/// </summary>
		public float Hue
		{
			get
			{
				return _hueBar.Progress / 100f - 180f;
			}
			set
			{
				_hueBar.Progress = (int)((value + 180f) * 100);
			}
		}

		public FiltersBarView(MainNornelioActivity mainNornelioActivity)
			: base(mainNornelioActivity)
		{
			_mainNornelioActivity = mainNornelioActivity;
			Initialize();
		}

		public FiltersBarView(MainNornelioActivity mainNornelioActivity, IAttributeSet attrs)
			: base(mainNornelioActivity, attrs)
		{
			_mainNornelioActivity = mainNornelioActivity;
			Initialize();
		}

		public FiltersBarView(MainNornelioActivity mainNornelioActivity, IAttributeSet attrs, int defStyle)
			: base(mainNornelioActivity, attrs, defStyle)
		{
			_mainNornelioActivity = mainNornelioActivity;
			Initialize();
		}

		private void Initialize()
		{
			LayoutInflater inflater = Context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;

			inflater.Inflate(Resource.Layout.FiltersBarView, this, true);

			//filters layout
			HorizontalScrollView filtersBarLayout = FindViewById<HorizontalScrollView>(Resource.Id.hsvFilters);
			// Turns off the overscroll effect at both ends of the strip.
			filtersBarLayout.OverScrollMode = OverScrollMode.Never;

			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewEmboss));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewDream));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewSketch));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewMash));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewFilter1));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewFilter2));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewFilter3));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewFilter4));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewFilter5));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewFilter6));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewFilter7));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewFilter8));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewFilter9));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewFilter10));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewFilter11));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewFilter12));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewFilter13));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewFilter14));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewFilter15));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewFilter16));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewFilter17));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewFilter18));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewTexture1));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewTexture2));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewTexture3));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewTexture4));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewTexture5));

			for (int index = 0; index < _buttonList.Count; index++)
			{
				_buttonList[index].Click += ButtonClicked;
			}

			_hueBar = FindViewById<SeekBar>(Resource.Id.seekBarHue);

			// No value is passed here; the activity is only told that the hue changed.
			_hueBar.ProgressChanged += delegate
			{
				_mainNornelioActivity.UpdateFilterHue();
			};

			// The hue controls start hidden until a filter is chosen.
			HideSeekBar();
		}

		private void ButtonClicked(object sender, EventArgs e)
		{
			TintToggleImageView button = sender as TintToggleImageView;
			// A second tap on the selected button deselects it and sends -1 with no blend.
			if (button.Toggled == true)
			{
				button.Toggled = false;
				_mainNornelioActivity.SetFilter(-1, FilterBlend.None);
				HideSeekBar();
				return;
			}

			// The previous choice is cleared before the new one is toggled, so only one button is
			// selected.
			foreach (TintToggleImageView tmpButton in _buttonList)
			{
				if (tmpButton.Toggled)
				{
					tmpButton.Toggled = false;
				}
			}

			FilterBlend filterBlend = FilterBlend.Screen;

			// The position plus one becomes the filter number; for example, the fifth entry,
			// Filter1, becomes filter 5.
			int index = _buttonList.IndexOf(button) + 1;

			// Screen is the default blend, and the listed numbers get Multiply instead; for
			// example, 9 (Filter5) and 27 (Texture5).
			switch (index)
			{
				case 9:
				case 15:
				case 18:
				case 27:
				case 30:
				case 29:
				case 28:
				case 47:
					filterBlend = FilterBlend.Multiply;
					break;
				default:
					break;
			}

			_mainNornelioActivity.SetFilter(index, filterBlend);

			button.Toggled = true;

			ShowSeekBar();
		}

		private void HideSeekBar()
		{
			// The bar and the red and green images are hidden together, and the activity's ad logo
			// takes their place.
			SeekBar seekBar = FindViewById<SeekBar>(Resource.Id.seekBarHue);
			ImageView red = FindViewById<ImageView>(Resource.Id.imageViewRed);
			ImageView green = FindViewById<ImageView>(Resource.Id.imageViewGreen);

			seekBar.Visibility = Android.Views.ViewStates.Invisible;
			red.Visibility = Android.Views.ViewStates.Invisible;
			green.Visibility = Android.Views.ViewStates.Invisible;

			_mainNornelioActivity.ShowAdLogo();
		}

		private void ShowSeekBar()
		{
			// This reverses HideSeekBar: the hue controls become visible and the ad logo is
			// hidden.
			SeekBar seekBar = FindViewById<SeekBar>(Resource.Id.seekBarHue);
			ImageView red = FindViewById<ImageView>(Resource.Id.imageViewRed);
			ImageView green = FindViewById<ImageView>(Resource.Id.imageViewGreen);

			seekBar.Visibility = Android.Views.ViewStates.Visible;
			red.Visibility = Android.Views.ViewStates.Visible;
			green.Visibility = Android.Views.ViewStates.Visible;

			_mainNornelioActivity.HideAdLogo();
		}
	}
}
