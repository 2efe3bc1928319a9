/*
 * Inflates three seek bars for hue, saturation and lightness, exposes them as float properties,
 * and raises one shared HSLValueChanged event when any bar moves. The event carries no values, so
 * listeners read Hue, Saturation and Lightness back. Each property converts the bar's integer
 * progress, which is kept in hundredths.
 */
using System;

using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Util;

namespace ELRONIA
{
	public class HSLBarView : LinearLayout
	{
		public event EventHandler HSLValueChanged;
		SeekBar _hueBar;
		SeekBar _satBar;
		SeekBar _ligBar;

		public HSLBarView(Context context)
			: base(context)
		{
			Initialize();
		}

		public HSLBarView(Context context, IAttributeSet attrs)
			: base(context, attrs)
		{
			Initialize();
		}

		public HSLBarView(Context context, IAttributeSet attrs, int defStyle)
			: base(context, attrs, defStyle)
		{
			Initialize();
		}

		private void Initialize()
		{
			LayoutInflater inflater = Context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;

			inflater.Inflate(Resource.Layout.HSLBarView, this, true);

			_hueBar = FindViewById<SeekBar>(Resource.Id.seekBarHue);
			// A SeekBar reports changes made in code as well as by the user, so setting any
			// property below also raises HSLValueChanged.
			_hueBar.ProgressChanged += (sender, e) =>
			{
				if (null != HSLValueChanged)
				{
					HSLValueChanged(this, EventArgs.Empty);
				}
			};

			_satBar = FindViewById<SeekBar>(Resource.Id.seekBarSaturation);
			_satBar.ProgressChanged += (sender, e) =>
			{
				if (null != HSLValueChanged)
				{
					HSLValueChanged(this, EventArgs.Empty);
				}
			};

			_ligBar = FindViewById<SeekBar>(Resource.Id.seekBarLightness);
			_ligBar.ProgressChanged += (sender, e) =>
			{
				if (null != HSLValueChanged)
				{
					HSLValueChanged(this, EventArgs.Empty);
				}
			};
		}

		public float Hue
		{
			get
			{
				// Progress is kept in hundredths with an offset of 180: a progress of 18000 reads
				// as 0, and 0 reads as -180.
				return _hueBar.Progress / 100f - 180f;
			}
			set
			{
				// This is the inverse of the getter; for example, 90 becomes 27000. The int cast
				// truncates any digits past the second decimal place.
				_hueBar.Progress = (int)((value + 180f) * 100);
			}
		}

		public float Saturation
		{
			get
			{
				return _satBar.Progress / 100f;
			}
			set
			{
				_satBar.Progress = (int) (value * 100f);
			}
		}

		public float Lightness
		{
			get
			{
				return (_ligBar.Progress / 100f);
			}
			set
			{
				_ligBar.Progress = (int)(value * 100f);
			}
		}
	}
}
