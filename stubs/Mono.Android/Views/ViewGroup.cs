// Stand-in of Android.Views.ViewGroup (children, layout params, child measure specs) and of
// ViewTreeObserver, whose global-layout listeners the window raises after each layout pass.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
	public abstract class ViewGroup : View
	{
		readonly List<View> children = new List<View> ();

		protected ViewGroup (Context context) : base (context)
		{
		}

		protected ViewGroup (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		protected ViewGroup (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle)
		{
		}

		protected ViewGroup (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public class LayoutParams : Java.Lang.Object
		{
			public const int MatchParent = -1;
			public const int WrapContent = -2;

			public LayoutParams (int width, int height)
			{
				Width = width;
				Height = height;
			}

			public LayoutParams (LayoutParams source) : this (source.Width, source.Height)
			{
			}

			public LayoutParams (Context c, IAttributeSet attrs)
			{
				Width = Res.Dimension (attrs, "layout_width");
				Height = Res.Dimension (attrs, "layout_height");
			}

			public int Width { get; set; }
			public int Height { get; set; }
		}

		public class MarginLayoutParams : LayoutParams
		{
			public MarginLayoutParams (int width, int height) : base (width, height)
			{
			}

			public MarginLayoutParams (LayoutParams source) : base (source)
			{
			}

			public MarginLayoutParams (Context c, IAttributeSet attrs) : base (c, attrs)
			{
				int all = Res.Dimension (attrs, "layout_margin", 0);
				LeftMargin = Res.Dimension (attrs, "layout_marginLeft", all);
				TopMargin = Res.Dimension (attrs, "layout_marginTop", all);
				RightMargin = Res.Dimension (attrs, "layout_marginRight", all);
				BottomMargin = Res.Dimension (attrs, "layout_marginBottom", all);
			}

			public int LeftMargin { get; set; }
			public int TopMargin { get; set; }
			public int RightMargin { get; set; }
			public int BottomMargin { get; set; }
		}

		public virtual void AddView (View child)
		{
			AddView (child, -1);
		}

		public virtual void AddView (View child, int index)
		{
			AddView (child, index, child.LayoutParameters ?? GenerateDefaultLayoutParams ());
		}

		public virtual void AddView (View child, LayoutParams @params)
		{
			AddView (child, -1, @params);
		}

		public virtual void AddView (View child, int index, LayoutParams @params)
		{
			// Android throws IllegalArgumentException and IllegalStateException with these
			// messages, where this stub throws ArgumentNullException and
			// InvalidOperationException.
			if (child == null)
				throw new ArgumentNullException (nameof (child), "Cannot add a null child view to a ViewGroup");
			if (child.parent != null)
				throw new InvalidOperationException ("The specified child already has a parent. You must call removeView() on the child's parent first.");
			if (!CheckLayoutParams (@params))
				@params = GenerateLayoutParams (@params);
			child.SetLayoutParamsQuiet (@params);
			// An index past the end is appended here; Android throws IndexOutOfBoundsException for
			// it.
			if (index < 0 || index > children.Count)
				children.Add (child);
			else
				children.Insert (index, child);
			child.parent = this;
			if (window != null)
				child.DispatchAttached (window);
			RequestLayout ();
		}

		public virtual void RemoveView (View view)
		{
			if (view == null || !children.Remove (view))
				return;
			view.parent = null;
			if (view.window != null)
				view.DispatchDetached ();
			RequestLayout ();
		}

		protected virtual LayoutParams GenerateDefaultLayoutParams ()
		{
			return new LayoutParams (LayoutParams.WrapContent, LayoutParams.WrapContent);
		}

		public virtual LayoutParams GenerateLayoutParams (IAttributeSet attrs)
		{
			return new LayoutParams (Context, attrs);
		}

		protected virtual LayoutParams GenerateLayoutParams (LayoutParams p)
		{
			return p;
		}

		protected virtual bool CheckLayoutParams (LayoutParams p)
		{
			return p != null;
		}

		internal override void DispatchAttached (Window w)
		{
			base.DispatchAttached (w);
			foreach (var child in children.ToArray ())
				child.DispatchAttached (w);
		}

		internal override void DispatchDetached ()
		{
			foreach (var child in children.ToArray ())
				child.DispatchDetached ();
			base.DispatchDetached ();
		}

		internal override View FindViewTraversal (int id)
		{
			if (Id == id)
				return this;
			foreach (var child in children) {
				var found = child.FindViewTraversal (id);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>The spec a child gets from this group's spec, less the space used, for its wanted size.</summary>
		public static int GetChildMeasureSpec (int spec, int padding, int childDimension)
		{
			var mode = MeasureSpec.GetMode (spec);
			int size = Math.Max (0, MeasureSpec.GetSize (spec) - padding);
			if (childDimension >= 0)
				return MeasureSpec.MakeMeasureSpec (childDimension, MeasureSpecMode.Exactly);
			// Under an unspecified spec the child gets size 0 here; Android, on recent API levels,
			// passes the remaining size along with the unspecified mode.
			if (mode == MeasureSpecMode.Unspecified)
				return MeasureSpec.MakeMeasureSpec (0, MeasureSpecMode.Unspecified);
			if (childDimension == LayoutParams.MatchParent && mode == MeasureSpecMode.Exactly)
				return MeasureSpec.MakeMeasureSpec (size, MeasureSpecMode.Exactly);
			return MeasureSpec.MakeMeasureSpec (size, MeasureSpecMode.AtMost);
		}

		internal IEnumerable<View> Children {
			get { return children; }
		}
	}

	public sealed class ViewTreeObserver : Java.Lang.Object
	{
		readonly List<IOnGlobalLayoutListener> listeners = new List<IOnGlobalLayoutListener> ();

		public interface IOnGlobalLayoutListener : IJavaObject
		{
			void OnGlobalLayout ();
		}

		public bool IsAlive { get; private set; } = true;

		public void AddOnGlobalLayoutListener (IOnGlobalLayoutListener listener)
		{
			// There is no IsAlive check here; Android throws IllegalStateException when a listener
			// is added to or removed from an observer that is no longer alive.
			if (listener == null)
				throw new ArgumentNullException (nameof (listener));
			lock (listeners)
				listeners.Add (listener);
		}

		public void RemoveOnGlobalLayoutListener (IOnGlobalLayoutListener victim)
		{
			lock (listeners)
				listeners.Remove (victim);
		}

		[Obsolete ("Use RemoveOnGlobalLayoutListener")]
		public void RemoveGlobalOnLayoutListener (IOnGlobalLayoutListener victim)
		{
			RemoveOnGlobalLayoutListener (victim);
		}

		/// <summary>Calls the listeners there were when it began; one removed meanwhile is still called, as Android does.</summary>
		public void DispatchOnGlobalLayout ()
		{
			IOnGlobalLayoutListener[] copy;
			lock (listeners)
				copy = listeners.ToArray ();
			foreach (var l in copy)
				l.OnGlobalLayout ();
		}

		/// <summary>A view's own observer joins the window's when the view is attached.</summary>
		internal void Merge (ViewTreeObserver floating)
		{
			lock (floating.listeners)
				foreach (var l in floating.listeners)
					AddOnGlobalLayoutListener (l);
			floating.IsAlive = false;
		}
	}
}
