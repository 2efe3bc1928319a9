// Stand-in of Android.Views.View: the view tree's node with its attributes, state, events,
// measure and layout (the pass itself runs from Window.PerformLayout), as Android's view does.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views.Animations;

namespace Android.Views
{
	public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

	public enum MeasureSpecMode { Unspecified = 0, AtMost = int.MinValue, Exactly = 0x40000000 }

	public enum OverScrollMode { Always = 0, IfContentScrolls = 1, Never = 2 }

	public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3 }

	[Flags]
	public enum GravityFlags { NoGravity = 0, CenterHorizontal = 1, Left = 3, Right = 5, CenterVertical = 16, Top = 48, Bottom = 80, Center = 17 }

	public sealed class MotionEvent : Java.Lang.Object
	{
		readonly float x, y;

		internal MotionEvent (MotionEventActions action, float x, float y)
		{
			Action = action;
			this.x = x;
			this.y = y;
		}

		public MotionEventActions Action { get; }
		public float GetX () { return x; }
		public float GetY () { return y; }
	}

	public class View : Java.Lang.Object
	{
		public const int NoId = -1;

		readonly Context context;
		internal ViewGroup parent;
		internal Window window;
		ViewGroup.LayoutParams layoutParams;
		ViewStates visibility;
		bool enabled = true, pressed;
		int measuredWidth, measuredHeight, left, top, right, bottom;
		ViewTreeObserver floatingObserver;
		Animation animation;

		public View (Context context)
		{
			this.context = context;
		}

		public View (Context context, IAttributeSet attrs) : this (context, attrs, 0)
		{
		}

		public View (Context context, IAttributeSet attrs, int defStyle)
		{
			this.context = context;
			if (attrs == null)
				return;
			// Only id, visibility, enabled, alpha and a resource background are read here;
			// Android's View also reads padding, clickable, minimum sizes and many more
			// attributes.
			Id = Res.IdValue (attrs.Android ("id"));
			var v = attrs.Android ("visibility");
			visibility = v == "gone" ? ViewStates.Gone : v == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
			enabled = attrs.Android ("enabled") != "false";
			if (attrs.Android ("alpha") is string a)
				Alpha = float.Parse (a, System.Globalization.CultureInfo.InvariantCulture);
			if (attrs.Android ("background") is string bg && bg.StartsWith ("@"))
				SetBackgroundResource (Res.Value (bg));
		}

		protected View (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public Context Context {
			get { return context; }
		}

		public virtual int Id { get; set; } = NoId;

		public ViewGroup Parent {
			get { return parent; }
		}

		public virtual ViewStates Visibility {
			get { return visibility; }
			set {
				if (visibility == value)
					return;
				visibility = value;
				RequestLayout ();
			}
		}

		public float Alpha { get; set; } = 1f;

		public virtual bool Enabled {
			get { return enabled; }
			set {
				if (enabled == value)
					return;
				enabled = value;
				DrawableStateChanged ();
			}
		}

		public virtual bool Pressed {
			get { return pressed; }
			set {
				if (pressed == value)
					return;
				pressed = value;
				DrawableStateChanged ();
			}
		}

		public virtual OverScrollMode OverScrollMode { get; set; }

		/// <summary>The background drawable's resource id, or 0.</summary>
		public int BackgroundResource { get; private set; }

		/// <summary>Runs when a state that drawables follow changes (pressed, enabled, attached).</summary>
		protected virtual void DrawableStateChanged ()
		{
		}

		public void SetBackgroundResource (int resid)
		{
			if (resid != 0)
				Res.Drawable (resid);
			BackgroundResource = resid;
		}

		public virtual ViewGroup.LayoutParams LayoutParameters {
			get { return layoutParams; }
			set {
				// Android throws NullPointerException with this message instead.
				layoutParams = value ?? throw new ArgumentNullException ("value", "Layout parameters cannot be null");
				RequestLayout ();
			}
		}

		internal void SetLayoutParamsQuiet (ViewGroup.LayoutParams p)
		{
			layoutParams = p;
		}

		// Measure and layout

		public static class MeasureSpec
		{
			public static int MakeMeasureSpec (int size, MeasureSpecMode mode) { return (size & 0x3fffffff) | (int) mode; }
			public static int GetSize (int measureSpec) { return measureSpec & 0x3fffffff; }
			public static MeasureSpecMode GetMode (int measureSpec) { return (MeasureSpecMode) (measureSpec & unchecked ((int) 0xc0000000)); }
		}

		public static int ResolveSize (int size, int measureSpec)
		{
			int specSize = MeasureSpec.GetSize (measureSpec);
			switch (MeasureSpec.GetMode (measureSpec)) {
			case MeasureSpecMode.Exactly:
				return specSize;
			case MeasureSpecMode.AtMost:
				return Math.Min (size, specSize);
			default:
				return size;
			}
		}

		public static int GetDefaultSize (int size, int measureSpec)
		{
			return MeasureSpec.GetMode (measureSpec) == MeasureSpecMode.Unspecified ? size : MeasureSpec.GetSize (measureSpec);
		}

		public void Measure (int widthMeasureSpec, int heightMeasureSpec)
		{
			// There is no measure cache and no check that OnMeasure set a size; Android's View
			// throws IllegalStateException when OnMeasure does not call SetMeasuredDimension.
			OnMeasure (widthMeasureSpec, heightMeasureSpec);
		}

		/// <summary>A plain view takes the space offered; widgets measure their content instead.</summary>
		protected virtual void OnMeasure (int widthMeasureSpec, int heightMeasureSpec)
		{
			// Android passes the suggested minimum size (from minWidth/minHeight or the
			// background) instead of 0, so under an unspecified spec a plain view measures 0 here.
			SetMeasuredDimension (GetDefaultSize (0, widthMeasureSpec), GetDefaultSize (0, heightMeasureSpec));
		}

		protected void SetMeasuredDimension (int measuredWidth, int measuredHeight)
		{
			this.measuredWidth = measuredWidth;
			this.measuredHeight = measuredHeight;
		}

		public int MeasuredWidth { get { return measuredWidth; } }
		public int MeasuredHeight { get { return measuredHeight; } }
		public int Left { get { return left; } }
		public int Top { get { return top; } }
		public int Right { get { return right; } }
		public int Bottom { get { return bottom; } }
		public int Width { get { return right - left; } }
		public int Height { get { return bottom - top; } }

		public void Layout (int l, int t, int r, int b)
		{
			bool changed = l != left || t != top || r != right || b != bottom;
			left = l;
			top = t;
			right = r;
			bottom = b;
			// OnLayout runs on every call here; Android's View skips it when the bounds are
			// unchanged and no layout was requested.
			OnLayout (changed, l, t, r, b);
		}

		protected virtual void OnLayout (bool changed, int left, int top, int right, int bottom)
		{
		}

		/// <summary>
		/// Scroll offsets and transforms, which Android subtracts or applies, are ignored here.
		/// </summary>
		public void GetLocationInWindow (int[] location)
		{
			int x = left, y = top;
			for (View p = parent; p != null; p = p.parent) {
				x += p.left;
				y += p.top;
			}
			location [0] = x;
			location [1] = y;
		}

		/// <summary>Asks for a new layout pass of the window, posted once however often it is asked.</summary>
		public virtual void RequestLayout ()
		{
			window?.ScheduleLayout ();
		}

		public ViewTreeObserver ViewTreeObserver {
			get { return window != null ? window.Observer : floatingObserver ??= new ViewTreeObserver (); }
		}

		internal virtual void DispatchAttached (Window w)
		{
			window = w;
			if (floatingObserver != null) {
				w.Observer.Merge (floatingObserver);
				floatingObserver = null;
			}
			DrawableStateChanged ();
		}

		internal virtual void DispatchDetached ()
		{
			window = null;
		}

		// Finding views

		public View FindViewById (int id)
		{
			return id == NoId ? null : FindViewTraversal (id);
		}

		public T FindViewById<T> (int id) where T : View
		{
			var view = FindViewById (id);
			if (view == null || view is T)
				return (T) view;
			throw new InvalidCastException ("Unable to convert instance of type '" + view.GetType ().FullName + "' to type '" + typeof (T).FullName + "'.");
		}

		internal virtual View FindViewTraversal (int id)
		{
			return Id == id ? this : null;
		}

		// Events

		public event EventHandler Click;
		public event EventHandler<TouchEventArgs> Touch;

		public class TouchEventArgs : EventArgs
		{
			public TouchEventArgs (bool handled, MotionEvent e)
			{
				Handled = handled;
				Event = e;
			}

			public bool Handled { get; set; }
			public MotionEvent Event { get; }
		}

		public bool PerformClick ()
		{
			if (Click == null)
				return false;
			Click (this, EventArgs.Empty);
			return true;
		}

		/// <summary>The Touch handlers get the event first (handled unless they say otherwise), then OnTouchEvent.</summary>
		public virtual bool DispatchTouchEvent (MotionEvent e)
		{
			if (Touch != null && enabled) {
				var args = new TouchEventArgs (true, e);
				Touch (this, args);
				if (args.Handled)
					return true;
			}
			return OnTouchEvent (e);
		}

		/// <summary>A clickable view is pressed while touched and clicks when released.</summary>
		public virtual bool OnTouchEvent (MotionEvent e)
		{
			// Here a view is clickable only if it has a Click handler, not by a clickable flag.
			// Move events are ignored, so a finger that slides off still clicks; Android drops the
			// press once the pointer leaves the view's bounds.
			if (Click == null)
				return false;
			if (!enabled)
				return true;
			switch (e.Action) {
			case MotionEventActions.Down:
				Pressed = true;
				break;
			case MotionEventActions.Up:
				if (Pressed) {
					PerformClick ();
					Pressed = false;
				}
				break;
			case MotionEventActions.Cancel:
				Pressed = false;
				break;
			}
			return true;
		}

		// Animations

		public Animation Animation {
			get { return animation; }
		}

		/// <summary>Starts the animation: a running one ends first, as Android detaches it.</summary>
		public void StartAnimation (Animation animation)
		{
			var old = this.animation;
			this.animation = animation;
			old?.End ();
			animation.Start (this);
		}

		internal void AnimationEnded (Animation a)
		{
			if (animation == a && !a.FillAfter)
				animation = null;
		}
	}
}
