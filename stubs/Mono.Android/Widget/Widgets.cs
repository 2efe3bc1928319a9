// Stand-in of Android.Widget's leaf views: ImageView and ImageButton (image resource or bitmap, color filter),
// TextView and Button (text), SeekBar (progress within max, ProgressChanged as Android raises it).
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	public class ImageView : View
	{
		public ImageView (Context context) : base (context)
		{
		}

		public ImageView (Context context, IAttributeSet attrs) : this (context, attrs, 0)
		{
		}

		public ImageView (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle)
		{
			if (attrs?.Android ("src") is string src)
				SetImageResource (Res.Value (src));
		}

		/// <summary>The image's drawable resource id, or 0.</summary>
		public int ImageResource { get; private set; }

		/// <summary>The color the image is tinted with, or null.</summary>
		public Color? TintColor { get; private set; }

		/// <summary>The bitmap shown, or null.</summary>
		public Bitmap ImageBitmap { get; private set; }

		public void SetImageResource (int resId)
		{
			if (resId != 0)
				Res.Drawable (resId);
			ImageResource = resId;
			ImageBitmap = null;
		}

		public void SetImageBitmap (Bitmap bm)
		{
			ImageBitmap = bm;
			ImageResource = 0;
		}

		public void SetColorFilter (Color color)
		{
			TintColor = color;
		}

		/// <summary>Null clears the tint.</summary>
		public void SetColorFilter (ColorFilter cf)
		{
			TintColor = null;
		}

		protected override void OnMeasure (int widthMeasureSpec, int heightMeasureSpec)
		{
			SetMeasuredDimension (Leaf.Size (48, widthMeasureSpec), Leaf.Size (48, heightMeasureSpec));
		}
	}

	public class ImageButton : ImageView
	{
		public ImageButton (Context context) : base (context)
		{
		}

		public ImageButton (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		public ImageButton (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle)
		{
		}
	}

	public class TextView : View
	{
		string text = "";

		public TextView (Context context) : base (context)
		{
		}

		public TextView (Context context, IAttributeSet attrs) : this (context, attrs, 0)
		{
		}

		public TextView (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle)
		{
			if (attrs?.Android ("text") is string t)
				text = Res.Text (t);
		}

		public string Text {
			get { return text; }
			set {
				text = value ?? "";
				RequestLayout ();
			}
		}

		/// <summary>About 8dp a character on one 48dp line.</summary>
		protected override void OnMeasure (int widthMeasureSpec, int heightMeasureSpec)
		{
			SetMeasuredDimension (Leaf.Size (Math.Max (48, 8 * text.Length + 16), widthMeasureSpec), Leaf.Size (48, heightMeasureSpec));
		}
	}

	public class Button : TextView
	{
		public Button (Context context) : base (context)
		{
		}

		public Button (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		public Button (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle)
		{
		}
	}

	public class SeekBar : View
	{
		int progress, max = 100;

		public SeekBar (Context context) : base (context)
		{
		}

		public SeekBar (Context context, IAttributeSet attrs) : this (context, attrs, 0)
		{
		}

		public SeekBar (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle)
		{
			if (attrs?.Android ("max") is string m)
				max = Math.Max (0, int.Parse (m));
			if (attrs?.Android ("progress") is string p)
				progress = Math.Clamp (int.Parse (p), 0, max);
		}

		public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

		public class ProgressChangedEventArgs : EventArgs
		{
			public ProgressChangedEventArgs (SeekBar seekBar, int progress, bool fromUser)
			{
				SeekBar = seekBar;
				Progress = progress;
				FromUser = fromUser;
			}

			public SeekBar SeekBar { get; }
			public int Progress { get; }
			public bool FromUser { get; }
		}

		public virtual int Max {
			get { return max; }
			set {
				max = Math.Max (0, value);
				if (progress > max)
					progress = max;
			}
		}

		/// <summary>Setting it in code raises ProgressChanged too, when the value changes.</summary>
		public virtual int Progress {
			get { return progress; }
			set { SetProgress (value, false); }
		}

		/// <summary>Moves the thumb as a drag by the user does.</summary>
		public void SetProgressFromUser (int value)
		{
			SetProgress (value, true);
		}

		void SetProgress (int value, bool fromUser)
		{
			value = Math.Clamp (value, 0, max);
			if (value == progress)
				return;
			progress = value;
			ProgressChanged?.Invoke (this, new ProgressChangedEventArgs (this, value, fromUser));
		}

		protected override void OnMeasure (int widthMeasureSpec, int heightMeasureSpec)
		{
			SetMeasuredDimension (Leaf.Size (200, widthMeasureSpec), Leaf.Size (48, heightMeasureSpec));
		}
	}

	static class Leaf
	{
		/// <summary>A leaf's size along one axis: its content's (in dp) within what the spec allows.</summary>
		internal static int Size (int dp, int measureSpec)
		{
			return View.ResolveSize ((int) (dp * Android.Host.Device.Density), measureSpec);
		}
	}
}
