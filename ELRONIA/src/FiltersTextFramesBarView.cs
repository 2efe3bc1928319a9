/*
 * Inflates a toolbar of three image buttons and turns each button's click into one of three events
 * with no data: HSL, filters or frames. All four constructors run the same setup, including the
 * one Android uses to wrap an existing Java object. The events are therefore wired however the
 * view is created. Each event is raised with this bar as the sender and is skipped when nothing
 * has subscribed.
 */
using System;

using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Graphics;
using Android.Widget;
using Android.Util;

namespace ELRONIA
{
	public class FiltersTextFramesBarView : LinearLayout
	{
		public event EventHandler HSLButtonClicked;
		public event EventHandler FiltersButtonClicked;
		public event EventHandler FramesButtonClicked;

		public FiltersTextFramesBarView(Context context)
			: base(context)
		{
			Initialize();
		}

		public FiltersTextFramesBarView(Context context, IAttributeSet attrs)
			: base(context, attrs)
		{
			Initialize();
		}

		public FiltersTextFramesBarView(Context context, IAttributeSet attrs, int defStyle)
			: base(context, attrs, defStyle)
		{
			Initialize();
		}

		public FiltersTextFramesBarView(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
			Initialize();
		}

		private void Initialize()
		{
			LayoutInflater inflater = Context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;

			// Inflating with this view as the parent makes the buttons its children, so the
			// FindViewById calls below can find them.
			inflater.Inflate(Resource.Layout.FiltersTextFramesBarView, this, true);

			NornelioImageButton hslButton = FindViewById<NornelioImageButton>(Resource.Id.button_hsl);
			hslButton.Click += (sender, e) =>
			{
				if (null != HSLButtonClicked)
				{
					HSLButtonClicked(this, EventArgs.Empty);
				}
			};

			NornelioImageButton filtersButton = FindViewById<NornelioImageButton>(Resource.Id.button_filters);
			filtersButton.Click += (sender, e) =>
			{
				if (null != FiltersButtonClicked)
				{
					FiltersButtonClicked(this, EventArgs.Empty);
				}
			};

			NornelioImageButton framesButton = FindViewById<NornelioImageButton>(Resource.Id.button_frames);
			framesButton.Click += (sender, e) =>
			{
				if (null != FramesButtonClicked)
				{
					FramesButtonClicked(this, EventArgs.Empty);
				}
			};
		}
	}
}
