// Stand-in of Android.Widget's layouts: LinearLayout (orientation, weights, gravity), FrameLayout,
// HorizontalScrollView and RelativeLayout (its rules), measuring and placing children as Android does.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	public enum Orientation { Horizontal = 0, Vertical = 1 }

	public enum LayoutRules { LeftOf = 0, RightOf = 1, Above = 2, Below = 3, AlignBaseline = 4, AlignLeft = 5, AlignTop = 6, AlignRight = 7, AlignBottom = 8, AlignParentLeft = 9, AlignParentTop = 10, AlignParentRight = 11, AlignParentBottom = 12, CenterInParent = 13, CenterHorizontal = 14, CenterVertical = 15 }

	public class LinearLayout : ViewGroup
	{
		public LinearLayout (Context context) : base (context)
		{
		}

		public LinearLayout (Context context, IAttributeSet attrs) : this (context, attrs, 0)
		{
		}

		public LinearLayout (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle)
		{
			if (attrs == null)
				return;
			Orientation = attrs.Android ("orientation") == "vertical" ? Orientation.Vertical : Orientation.Horizontal;
			Gravity = Res.Gravity (attrs, "gravity");
		}

		protected LinearLayout (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams (int width, int height) : base (width, height)
			{
			}

			public LayoutParams (int width, int height, float weight) : base (width, height)
			{
				Weight = weight;
			}

			public LayoutParams (ViewGroup.LayoutParams source) : base (source)
			{
			}

			public LayoutParams (Context c, IAttributeSet attrs) : base (c, attrs)
			{
				var w = attrs.Android ("layout_weight");
				if (w != null)
					Weight = float.Parse (w, System.Globalization.CultureInfo.InvariantCulture);
				Gravity = Res.Gravity (attrs, "layout_gravity");
			}

			public float Weight { get; set; }
			public GravityFlags Gravity { get; set; }
		}

		public Orientation Orientation { get; set; }

		public GravityFlags Gravity { get; set; }

		protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams ()
		{
			return Orientation == Orientation.Vertical ? new LayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent) : new LayoutParams (ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
		}

		public override ViewGroup.LayoutParams GenerateLayoutParams (IAttributeSet attrs)
		{
			return new LayoutParams (Context, attrs);
		}

		/// <summary>
		/// Only the size is copied, so the margins of a MarginLayoutParams from another layout are
		/// lost; Android's LinearLayout keeps them for apps targeting recent API levels.
		/// </summary>
		protected override ViewGroup.LayoutParams GenerateLayoutParams (ViewGroup.LayoutParams p)
		{
			return new LayoutParams (p);
		}

		protected override bool CheckLayoutParams (ViewGroup.LayoutParams p)
		{
			return p is LayoutParams;
		}

		// Sizes along the layout's axis ("main") and across it.
		bool Vertical { get { return Orientation == Orientation.Vertical; } }
		int Main (View v) { return Vertical ? v.MeasuredHeight : v.MeasuredWidth; }
		int Cross (View v) { return Vertical ? v.MeasuredWidth : v.MeasuredHeight; }
		int MainMargins (LayoutParams p) { return Vertical ? p.TopMargin + p.BottomMargin : p.LeftMargin + p.RightMargin; }
		int CrossMargins (LayoutParams p) { return Vertical ? p.LeftMargin + p.RightMargin : p.TopMargin + p.BottomMargin; }
		int MainSize (LayoutParams p) { return Vertical ? p.Height : p.Width; }
		int CrossSize (LayoutParams p) { return Vertical ? p.Width : p.Height; }

		void MeasureChild (View child, int mainSpec, int crossSpec)
		{
			if (Vertical)
				child.Measure (crossSpec, mainSpec);
			else
				child.Measure (mainSpec, crossSpec);
		}

		/// <summary>
		/// Android's LinearLayout also honours padding, weightSum and baseline alignment of
		/// horizontal children (on by default). It also measures match-parent children again at the
		/// final cross size when its cross spec is not exact. None of these happens here.
		/// </summary>
		protected override void OnMeasure (int widthMeasureSpec, int heightMeasureSpec)
		{
			int mainSpec = Vertical ? heightMeasureSpec : widthMeasureSpec;
			int crossSpec = Vertical ? widthMeasureSpec : heightMeasureSpec;
			bool exact = MeasureSpec.GetMode (mainSpec) == MeasureSpecMode.Exactly;
			var shown = Children.Where (c => c.Visibility != ViewStates.Gone).ToList ();
			int total = 0;
			float weights = 0;
			foreach (var child in shown) {
				var p = (LayoutParams) child.LayoutParameters;
				weights += p.Weight;
				if (p.Weight > 0 && MainSize (p) == 0 && exact)
					continue; // gets its share of what is left
				int size = p.Weight > 0 && MainSize (p) == 0 ? ViewGroup.LayoutParams.WrapContent : MainSize (p);
				MeasureChild (child, GetChildMeasureSpec (mainSpec, total + MainMargins (p), size), GetChildMeasureSpec (crossSpec, CrossMargins (p), CrossSize (p)));
				total += Main (child) + MainMargins (p);
			}
			foreach (var child in shown) {
				var p = (LayoutParams) child.LayoutParameters;
				if (p.Weight == 0 || MainSize (p) != 0 || !exact)
					continue;
				total += MainMargins (p);
			}
			int mainSize = ResolveSize (total, mainSpec);
			int left = mainSize - total;
			if (weights > 0 && left != 0) {
				foreach (var child in shown) {
					var p = (LayoutParams) child.LayoutParameters;
					if (p.Weight <= 0)
						continue;
					int share = (int) (left * p.Weight / weights);
					left -= share;
					weights -= p.Weight;
					bool deferred = MainSize (p) == 0 && exact;
					int size = Math.Max (0, (deferred ? 0 : Main (child)) + share);
					MeasureChild (child, MeasureSpec.MakeMeasureSpec (size, MeasureSpecMode.Exactly), GetChildMeasureSpec (crossSpec, CrossMargins (p), CrossSize (p)));
				}
			}
			int cross = 0;
			total = 0;
			foreach (var child in shown) {
				var p = (LayoutParams) child.LayoutParameters;
				total += Main (child) + MainMargins (p);
				cross = Math.Max (cross, Cross (child) + CrossMargins (p));
			}
			mainSize = ResolveSize (total, mainSpec);
			int crossSize = ResolveSize (cross, crossSpec);
			if (Vertical)
				SetMeasuredDimension (crossSize, mainSize);
			else
				SetMeasuredDimension (mainSize, crossSize);
		}

		protected override void OnLayout (bool changed, int l, int t, int r, int b)
		{
			int mainSpace = Vertical ? b - t : r - l, crossSpace = Vertical ? r - l : b - t;
			int mainShift = Vertical ? 4 : 0, crossShift = Vertical ? 0 : 4;
			var shown = Children.Where (c => c.Visibility != ViewStates.Gone).ToList ();
			int used = shown.Sum (c => Main (c) + MainMargins ((LayoutParams) c.LayoutParameters));
			int pos = Res.Place (Gravity, mainShift, mainSpace, used, 0, 0);
			foreach (var child in shown) {
				var p = (LayoutParams) child.LayoutParameters;
				var g = p.Gravity != GravityFlags.NoGravity ? p.Gravity : Gravity;
				pos += Vertical ? p.TopMargin : p.LeftMargin;
				int across = Res.Place (g, crossShift, crossSpace, Cross (child), Vertical ? p.LeftMargin : p.TopMargin, Vertical ? p.RightMargin : p.BottomMargin);
				if (Vertical)
					child.Layout (across, pos, across + child.MeasuredWidth, pos + child.MeasuredHeight);
				else
					child.Layout (pos, across, pos + child.MeasuredWidth, across + child.MeasuredHeight);
				pos += Main (child) + (Vertical ? p.BottomMargin : p.RightMargin);
			}
		}
	}

	public class FrameLayout : ViewGroup
	{
		public FrameLayout (Context context) : base (context)
		{
		}

		public FrameLayout (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		public FrameLayout (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle)
		{
		}

		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams (int width, int height) : base (width, height)
			{
			}

			public LayoutParams (int width, int height, GravityFlags gravity) : base (width, height)
			{
				Gravity = gravity;
			}

			public LayoutParams (ViewGroup.LayoutParams source) : base (source)
			{
			}

			public LayoutParams (Context c, IAttributeSet attrs) : base (c, attrs)
			{
				Gravity = Res.Gravity (attrs, "layout_gravity");
			}

			public GravityFlags Gravity { get; set; }
		}

		protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams ()
		{
			return new LayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
		}

		public override ViewGroup.LayoutParams GenerateLayoutParams (IAttributeSet attrs)
		{
			return new LayoutParams (Context, attrs);
		}

		/// <summary>
		/// Only the size is copied, so margins are dropped; Android's FrameLayout keeps the margins
		/// of a MarginLayoutParams for apps targeting recent API levels.
		/// </summary>
		protected override ViewGroup.LayoutParams GenerateLayoutParams (ViewGroup.LayoutParams p)
		{
			return new LayoutParams (p);
		}

		protected override bool CheckLayoutParams (ViewGroup.LayoutParams p)
		{
			return p is LayoutParams;
		}

		internal virtual int ChildWidthSpec (int widthMeasureSpec, LayoutParams p)
		{
			return GetChildMeasureSpec (widthMeasureSpec, p.LeftMargin + p.RightMargin, p.Width);
		}

		protected override void OnMeasure (int widthMeasureSpec, int heightMeasureSpec)
		{
			int w = 0, h = 0;
			var shown = Children.Where (c => c.Visibility != ViewStates.Gone).ToList ();
			foreach (var child in shown) {
				var p = (LayoutParams) child.LayoutParameters;
				child.Measure (ChildWidthSpec (widthMeasureSpec, p), GetChildMeasureSpec (heightMeasureSpec, p.TopMargin + p.BottomMargin, p.Height));
				w = Math.Max (w, child.MeasuredWidth + p.LeftMargin + p.RightMargin);
				h = Math.Max (h, child.MeasuredHeight + p.TopMargin + p.BottomMargin);
			}
			SetMeasuredDimension (ResolveSize (w, widthMeasureSpec), ResolveSize (h, heightMeasureSpec));
			// Children that match a frame that wraps them are measured again at its final size.
			foreach (var child in shown) {
				var p = (LayoutParams) child.LayoutParameters;
				// Android's FrameLayout measures match-parent children a second time only when
				// there are two or more of them; here a single one is measured again too.
				bool mw = p.Width == ViewGroup.LayoutParams.MatchParent && MeasureSpec.GetMode (widthMeasureSpec) != MeasureSpecMode.Exactly;
				bool mh = p.Height == ViewGroup.LayoutParams.MatchParent && MeasureSpec.GetMode (heightMeasureSpec) != MeasureSpecMode.Exactly;
				if (mw || mh)
					child.Measure (mw ? MeasureSpec.MakeMeasureSpec (Math.Max (0, MeasuredWidth - p.LeftMargin - p.RightMargin), MeasureSpecMode.Exactly) : ChildWidthSpec (widthMeasureSpec, p),
						mh ? MeasureSpec.MakeMeasureSpec (Math.Max (0, MeasuredHeight - p.TopMargin - p.BottomMargin), MeasureSpecMode.Exactly) : GetChildMeasureSpec (heightMeasureSpec, p.TopMargin + p.BottomMargin, p.Height));
			}
		}

		protected override void OnLayout (bool changed, int l, int t, int r, int b)
		{
			foreach (var child in Children) {
				if (child.Visibility == ViewStates.Gone)
					continue;
				var p = (LayoutParams) child.LayoutParameters;
				int x = Res.Place (p.Gravity, 0, r - l, child.MeasuredWidth, p.LeftMargin, p.RightMargin);
				int y = Res.Place (p.Gravity, 4, b - t, child.MeasuredHeight, p.TopMargin, p.BottomMargin);
				child.Layout (x, y, x + child.MeasuredWidth, y + child.MeasuredHeight);
			}
		}
	}

	/// <summary>Its child may be wider than it; the part outside shows when scrolled.</summary>
	public class HorizontalScrollView : FrameLayout
	{
		public HorizontalScrollView (Context context) : base (context)
		{
		}

		public HorizontalScrollView (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		public HorizontalScrollView (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle)
		{
		}

		/// <summary>
		/// On recent API levels Android's HorizontalScrollView passes the width left after margins
		/// and padding as the size of this unspecified spec, and it throws IllegalStateException
		/// when a second child is added. Here the size is 0 and any number of children is accepted.
		/// </summary>
		internal override int ChildWidthSpec (int widthMeasureSpec, LayoutParams p)
		{
			return MeasureSpec.MakeMeasureSpec (0, MeasureSpecMode.Unspecified);
		}
	}

	public class RelativeLayout : ViewGroup
	{
		const int NotSet = int.MinValue;
		readonly Dictionary<View, int[]> frames = new Dictionary<View, int[]> ();

		/// <summary>
		/// Android's RelativeLayout also reads gravity and ignoreGravity; this one takes no
		/// attributes of its own.
		/// </summary>
		public RelativeLayout (Context context) : base (context)
		{
		}

		public RelativeLayout (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		public RelativeLayout (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle)
		{
		}

		public new class LayoutParams : MarginLayoutParams
		{
			static readonly string[] names = { "toLeftOf", "toRightOf", "above", "below", "alignBaseline", "alignLeft", "alignTop", "alignRight", "alignBottom",
				"alignParentLeft", "alignParentTop", "alignParentRight", "alignParentBottom", "centerInParent", "centerHorizontal", "centerVertical" };
			readonly int[] rules = new int [names.Length];

			public LayoutParams (int width, int height) : base (width, height)
			{
			}

			/// <summary>Copies the size only, as Android does.</summary>
			public LayoutParams (ViewGroup.LayoutParams source) : base (source)
			{
			}

			public LayoutParams (Context c, IAttributeSet attrs) : base (c, attrs)
			{
				for (int i = 0; i < names.Length; i++) {
					var v = attrs.Android ("layout_" + names [i]);
					if (v == "true")
						rules [i] = -1;
					else if (v != null && v != "false")
						rules [i] = Res.Value (v);
				}
			}

			public void AddRule (LayoutRules verb)
			{
				rules [(int) verb] = -1;
			}

			public void AddRule (LayoutRules verb, int anchor)
			{
				rules [(int) verb] = anchor;
			}

			public int[] GetRules ()
			{
				return rules;
			}

			internal bool Has (LayoutRules verb)
			{
				return rules [(int) verb] != 0;
			}
		}

		protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams ()
		{
			return new LayoutParams (ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
		}

		public override ViewGroup.LayoutParams GenerateLayoutParams (IAttributeSet attrs)
		{
			return new LayoutParams (Context, attrs);
		}

		protected override ViewGroup.LayoutParams GenerateLayoutParams (ViewGroup.LayoutParams p)
		{
			return new LayoutParams (p);
		}

		protected override bool CheckLayoutParams (ViewGroup.LayoutParams p)
		{
			return p is LayoutParams;
		}

		/// <summary>The sibling a rule names; a gone one passes on to its own anchor of the same rule.</summary>
		View Anchor (LayoutParams p, LayoutRules verb)
		{
			int id = p.GetRules () [(int) verb];
			while (id > 0) {
				var anchor = Children.FirstOrDefault (c => c.Id == id);
				if (anchor == null || anchor.Visibility != ViewStates.Gone)
					return anchor;
				id = ((LayoutParams) anchor.LayoutParameters).GetRules () [(int) verb];
			}
			return null;
		}

		/// <summary>Children ordered so that each comes after the siblings it is placed by.</summary>
		List<View> Ordered ()
		{
			var left = Children.Where (c => c.Visibility != ViewStates.Gone).ToList ();
			var done = new List<View> ();
			while (left.Count > 0) {
				// A circular set of rules falls back to the first child left; Android's
				// RelativeLayout throws IllegalStateException for circular dependencies.
				var next = left.FirstOrDefault (c => ((LayoutParams) c.LayoutParameters).GetRules ().All (id => id <= 0 || !left.Any (o => o != c && o.Id == id))) ?? left [0];
				left.Remove (next);
				done.Add (next);
			}
			return done;
		}

		static int ChildSpec (int start, int end, int childSize, int startMargin, int endMargin, int mySize)
		{
			if (mySize < 0) {
				if (start != NotSet && end != NotSet)
					return MeasureSpec.MakeMeasureSpec (Math.Max (0, end - start), MeasureSpecMode.Exactly);
				if (childSize >= 0)
					return MeasureSpec.MakeMeasureSpec (childSize, MeasureSpecMode.Exactly);
				return MeasureSpec.MakeMeasureSpec (0, MeasureSpecMode.Unspecified);
			}
			int tempStart = start == NotSet ? startMargin : start;
			int tempEnd = end == NotSet ? mySize - endMargin : end;
			int available = tempEnd - tempStart;
			if (start != NotSet && end != NotSet || childSize == ViewGroup.LayoutParams.MatchParent)
				return MeasureSpec.MakeMeasureSpec (Math.Max (0, available), MeasureSpecMode.Exactly);
			if (childSize >= 0)
				return MeasureSpec.MakeMeasureSpec (available >= 0 ? Math.Min (available, childSize) : childSize, MeasureSpecMode.Exactly);
			return available >= 0 ? MeasureSpec.MakeMeasureSpec (available, MeasureSpecMode.AtMost) : MeasureSpec.MakeMeasureSpec (0, MeasureSpecMode.Unspecified);
		}

		// A frame is {left, top, right, bottom}; the axis is 0 for horizontal, 1 for vertical.
		void ApplyRules (LayoutParams p, int[] f, int axis, int mySize)
		{
			// AlignBaseline and the start/end rules are not applied here, and
			// alignWithParentIfMissing is not read, so a rule whose anchor is missing is skipped.
			// Android aligns baselines and, with that flag set, falls back to the parent's edge.
			var (before, after, alignStart, alignEnd, parentStart, parentEnd) = axis == 0
				? (LayoutRules.LeftOf, LayoutRules.RightOf, LayoutRules.AlignLeft, LayoutRules.AlignRight, LayoutRules.AlignParentLeft, LayoutRules.AlignParentRight)
				: (LayoutRules.Above, LayoutRules.Below, LayoutRules.AlignTop, LayoutRules.AlignBottom, LayoutRules.AlignParentTop, LayoutRules.AlignParentBottom);
			int startMargin = axis == 0 ? p.LeftMargin : p.TopMargin, endMargin = axis == 0 ? p.RightMargin : p.BottomMargin;
			f [axis] = f [axis + 2] = NotSet;
			if (Anchor (p, before) is View b && frames.TryGetValue (b, out var bf))
				f [axis + 2] = bf [axis] - Margin (b, axis, true) - endMargin;
			if (Anchor (p, after) is View a && frames.TryGetValue (a, out var af))
				f [axis] = af [axis + 2] + Margin (a, axis, false) + startMargin;
			if (Anchor (p, alignStart) is View s && frames.TryGetValue (s, out var sf))
				f [axis] = sf [axis] + startMargin;
			if (Anchor (p, alignEnd) is View e && frames.TryGetValue (e, out var ef))
				f [axis + 2] = ef [axis + 2] - endMargin;
			if (p.Has (parentStart))
				f [axis] = startMargin;
			if (p.Has (parentEnd) && mySize >= 0)
				f [axis + 2] = mySize - endMargin;
		}

		static int Margin (View v, int axis, bool start)
		{
			var p = (LayoutParams) v.LayoutParameters;
			return axis == 0 ? (start ? p.LeftMargin : p.RightMargin) : (start ? p.TopMargin : p.BottomMargin);
		}

		void Position (View child, LayoutParams p, int[] f, int axis, int mySize, bool wrap)
		{
			int size = axis == 0 ? child.MeasuredWidth : child.MeasuredHeight;
			int startMargin = axis == 0 ? p.LeftMargin : p.TopMargin;
			bool center = p.Has (LayoutRules.CenterInParent) || p.Has (axis == 0 ? LayoutRules.CenterHorizontal : LayoutRules.CenterVertical);
			if (f [axis] == NotSet && f [axis + 2] != NotSet)
				f [axis] = f [axis + 2] - size;
			else if (f [axis] != NotSet && f [axis + 2] == NotSet)
				f [axis + 2] = f [axis] + size;
			else if (f [axis] == NotSet) {
				f [axis] = center && !wrap && mySize >= 0 ? (mySize - size) / 2 : startMargin;
				f [axis + 2] = f [axis] + size;
			}
		}

		protected override void OnMeasure (int widthMeasureSpec, int heightMeasureSpec)
		{
			int myWidth = MeasureSpec.GetMode (widthMeasureSpec) == MeasureSpecMode.Unspecified ? -1 : MeasureSpec.GetSize (widthMeasureSpec);
			int myHeight = MeasureSpec.GetMode (heightMeasureSpec) == MeasureSpecMode.Unspecified ? -1 : MeasureSpec.GetSize (heightMeasureSpec);
			bool wrapWidth = MeasureSpec.GetMode (widthMeasureSpec) != MeasureSpecMode.Exactly;
			bool wrapHeight = MeasureSpec.GetMode (heightMeasureSpec) != MeasureSpecMode.Exactly;
			frames.Clear ();
			int width = 0, height = 0;
			var ordered = Ordered ();
			foreach (var child in ordered) {
				var p = (LayoutParams) child.LayoutParameters;
				var f = new int [4];
				ApplyRules (p, f, 0, myWidth);
				int heightSpec = myHeight < 0
					? (p.Height >= 0 ? MeasureSpec.MakeMeasureSpec (p.Height, MeasureSpecMode.Exactly) : MeasureSpec.MakeMeasureSpec (0, MeasureSpecMode.Unspecified))
					: MeasureSpec.MakeMeasureSpec (Math.Max (0, myHeight - p.TopMargin - p.BottomMargin), p.Height == ViewGroup.LayoutParams.MatchParent ? MeasureSpecMode.Exactly : MeasureSpecMode.AtMost);
				child.Measure (ChildSpec (f [0], f [2], p.Width, p.LeftMargin, p.RightMargin, myWidth), heightSpec);
				Position (child, p, f, 0, myWidth, wrapWidth);
				ApplyRules (p, f, 1, myHeight);
				child.Measure (ChildSpec (f [0], f [2], p.Width, p.LeftMargin, p.RightMargin, myWidth), ChildSpec (f [1], f [3], p.Height, p.TopMargin, p.BottomMargin, myHeight));
				Position (child, p, f, 1, myHeight, wrapHeight);
				frames [child] = f;
				width = Math.Max (width, f [2] + p.RightMargin);
				height = Math.Max (height, f [3] + p.BottomMargin);
			}
			width = wrapWidth ? ResolveSize (width, widthMeasureSpec) : MeasureSpec.GetSize (widthMeasureSpec);
			height = wrapHeight ? ResolveSize (height, heightMeasureSpec) : MeasureSpec.GetSize (heightMeasureSpec);
			// Once a wrapping layout knows its size, centered and end-aligned children move to it.
			foreach (var child in ordered) {
				var p = (LayoutParams) child.LayoutParameters;
				var f = frames [child];
				if (wrapWidth)
					Realign (p, f, 0, width, LayoutRules.CenterHorizontal, LayoutRules.AlignParentRight);
				if (wrapHeight)
					Realign (p, f, 1, height, LayoutRules.CenterVertical, LayoutRules.AlignParentBottom);
			}
			SetMeasuredDimension (width, height);
		}

		static void Realign (LayoutParams p, int[] f, int axis, int size, LayoutRules center, LayoutRules end)
		{
			int w = f [axis + 2] - f [axis];
			if (p.Has (LayoutRules.CenterInParent) || p.Has (center))
				f [axis] = (size - w) / 2;
			else if (p.Has (end))
				f [axis] = size - (axis == 0 ? p.RightMargin : p.BottomMargin) - w;
			else
				return;
			f [axis + 2] = f [axis] + w;
		}

		protected override void OnLayout (bool changed, int l, int t, int r, int b)
		{
			foreach (var child in Children)
				if (child.Visibility != ViewStates.Gone && frames.TryGetValue (child, out var f))
					child.Layout (f [0], f [1], f [2], f [3]);
		}
	}
}
