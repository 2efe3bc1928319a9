/*
 * Shows a scrolling strip of 24 frame toggle buttons and tells the main activity which frame to
 * apply. The frame number sent is the button's position in the list plus one, so Frame1 to Frame24
 * map to 1 to 24, and -1 means no frame. Only one button stays toggled: a new pick clears the
 * others, and a second tap on the current one removes the frame.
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
	public class FramesBarView : LinearLayout
	{
		MainNornelioActivity _mainNornelioActivity;

		/// <summary>
		/// The order of this list fixes the frame numbers sent to the activity.
		/// </summary>
		List<TintToggleImageView> _buttonList = new List<TintToggleImageView>();

		public FramesBarView(MainNornelioActivity mainNornelioActivity)
			: base(mainNornelioActivity)
		{
			_mainNornelioActivity = mainNornelioActivity;
			Initialize();
		}

		public FramesBarView(Context context, IAttributeSet attrs)
			: base(context, attrs)
		{
			_mainNornelioActivity = context as MainNornelioActivity;
			Initialize();
		}

		public FramesBarView(Context context, IAttributeSet attrs, int defStyle)
			: base(context, attrs, defStyle)
		{
			_mainNornelioActivity = context as MainNornelioActivity;
			Initialize();
		}

		private void Initialize()
		{
			LayoutInflater inflater = Context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;

			inflater.Inflate(Resource.Layout.FramesBarView, this, true);

			//filters layout
			HorizontalScrollView filtersBarLayout = FindViewById<HorizontalScrollView>(Resource.Id.hsvFilters);
			// Turns off the overscroll effect at both ends of the strip.
			filtersBarLayout.OverScrollMode = OverScrollMode.Never;

			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewFrame1));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewFrame2));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewFrame3));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewFrame4));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewFrame5));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewFrame6));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewFrame7));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewFrame8));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewFrame9));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewFrame10));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewFrame11));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewFrame12));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewFrame13));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewFrame14));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewFrame15));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewFrame16));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewFrame17));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewFrame18));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewFrame19));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewFrame20));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewFrame21));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewFrame22));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewFrame23));
			_buttonList.Add(FindViewById<TintToggleImageView>(Resource.Id.imageViewFrame24));

			// Every button shares one handler, which works out which button was tapped from the
			// sender.
			for (int index = 0; index < _buttonList.Count; index++)
			{
				_buttonList[index].Click += ButtonClicked;
			}
		}

		/// <summary>
		/// The sender is cast with as; every sender wired to this handler is a TintToggleImageView
		/// from the list.
		/// </summary>
		private void ButtonClicked(object sender, EventArgs e)
		{
			TintToggleImageView button = sender as TintToggleImageView;
			// Tapping the active frame again turns frames off with -1 instead of applying the
			// frame again.
			if (button.Toggled == true)
			{
				button.Toggled = false;
				_mainNornelioActivity.SetFrame(-1);
				return;
			}

			// Any earlier selection is cleared, so at most one frame button shows the toggled
			// tint.
			foreach (TintToggleImageView tmpButton in _buttonList)
			{
				if (tmpButton.Toggled)
				{
					tmpButton.Toggled = false;
				}
			}

			// IndexOf counts from zero, so the first button, Frame1, gives 1, leaving -1 free to
			// mean no frame.
			int index = _buttonList.IndexOf(button) + 1;

			_mainNornelioActivity.SetFrame(index);

			// The button is toggled only after the activity call, so its tint shows the new
			// choice.
			button.Toggled = true;
		}
	}
}
