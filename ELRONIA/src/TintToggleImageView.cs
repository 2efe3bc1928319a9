/*
 * An image view that draws a fixed color filter over its image while it is pressed or toggled, and
 * removes the filter otherwise. This gives the filter and frame bars a lasting selected look.
 */
using Android.Content;
using Android.Graphics;
using Android.Widget;
using Android.Util;

namespace ELRONIA
{
	public class TintToggleImageView : ImageView
	{
		private bool _isToggled;

		public bool Toggled
		{
			get
			{
				return _isToggled;
			}
			set
			{
				_isToggled = value;
				// Calling the state hook directly reapplies the tint at once, because toggling
				// changes no Android drawable state.
				this.DrawableStateChanged();
			}
		}

		public TintToggleImageView(Context context)
			: base(context)
		{
			Initialize();
		}

		public TintToggleImageView(Context context, IAttributeSet attrs)
			: base(context, attrs)
		{
			Initialize();
		}

		public TintToggleImageView(Context context, IAttributeSet attrs, int defStyle)
			: base(context, attrs, defStyle)
		{
			Initialize();
		}

		private void Initialize()
		{

		}

		protected override void DrawableStateChanged()
		{
			if (this.Pressed || _isToggled)
			{
				this.SetColorFilter(new Color(240, 102, 122, 128));
			}
			else
			{
				this.SetColorFilter(null);
			}

			base.DrawableStateChanged();
		}
	}
}
