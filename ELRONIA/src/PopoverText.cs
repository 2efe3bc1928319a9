/*
 * Tooltip bubble that places itself just above or just below an anchor view by setting its margins
 * in a RelativeLayout parent. The caller picks a side with SetAbove or SetBelow, which also shows
 * the matching arrow image and hides the other. Placement is recomputed when a side is picked,
 * whenever Visibility is assigned and once on the first global layout; the bubble measures itself
 * first, so one that was Gone at the last layout pass is placed by its real height.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Util;

namespace ELRONIA
{
    public class PopoverText : LinearLayout, ViewTreeObserver.IOnGlobalLayoutListener
    {
        private View _above;		// put tip above this view
        private View _below;		// put tip below this view

        private TextView _textView;

		ImageView _visibleArrow;
	
        public string Text
        {
            get { return _textView.Text; }
            set { _textView.Text = value; }
        }
  
        /// <summary>
        /// Overridden so that showing or hiding the bubble always re-runs placement.
        /// </summary>
        public override ViewStates Visibility
        {
            get { return base.Visibility; }
            set { base.Visibility = value; UpdateLayout(); }
        }

        public PopoverText(Context context) : base(context) 
        {
            Initialize();
        }

        public PopoverText(Context context, IAttributeSet attrs) : base(context, attrs) 
        {
            Initialize();
        }

        public PopoverText(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) 
        {
            Initialize();
        }

        private void Initialize() 
        {
            Visibility = ViewStates.Gone;

            LayoutInflater inflater = this.Context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;
            inflater.Inflate(Resource.Layout.PopoverText, this, true);

            _textView = FindViewById<TextView>(Resource.Id.textView);

            ViewTreeObserver.AddOnGlobalLayoutListener(this);
        }

        /// <summary>
        /// Does nothing unless the parent gives RelativeLayout parameters. Window coordinates, less the
        /// parent's, are used as margins. For an above anchor at y 400, a bubble 120 high and an arrow
        /// 20 high: TopMargin = 400 - 120 + 20 = 300, so the arrow overlaps the anchor's edge. For
        /// a below anchor at y 400 and 80 high: 400 + 80 - 20 = 460. With no anchor, anchorCoord stays
        /// {0,0}, so LeftMargin becomes 0 and TopMargin is left unchanged.
        /// </summary>
        public void UpdateLayout() {
            int[] anchorCoord = new int[2];
            int[] parentCoord = new int[2];

            RelativeLayout.LayoutParams layoutParams = LayoutParameters as RelativeLayout.LayoutParams;
            if (layoutParams == null) return;
            Measure(MeasureSpec.MakeMeasureSpec(layoutParams.Width, MeasureSpecMode.Exactly), MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
           
			// At most one anchor is set: SetAbove and SetBelow each clear the other.
			if( _above != null)
			{
				_above.GetLocationInWindow(anchorCoord);
				((View)Parent).GetLocationInWindow(parentCoord);
				layoutParams.TopMargin = anchorCoord[1] - parentCoord[1] - MeasuredHeight + _visibleArrow.MeasuredHeight;
				
			}else if( _below != null )
			{
				_below.GetLocationInWindow(anchorCoord);
				((View)Parent).GetLocationInWindow(parentCoord);
				layoutParams.TopMargin = anchorCoord[1] - parentCoord[1] + _below.MeasuredHeight - _visibleArrow.MeasuredHeight;
			}

            layoutParams.LeftMargin = anchorCoord[0] - parentCoord[0];

            // Assigning the parameters back makes the new margins take effect.
            LayoutParameters = layoutParams;
        }

        public void OnGlobalLayout() 
        {
            UpdateLayout();
            // The listener is removed after the first call, so this automatic placement happens
            // only once.
            ViewTreeObserver.RemoveGlobalOnLayoutListener(this);
        }

        public void SetAbove( View view )
        {
            FindViewById<ImageView>(Resource.Id.textViewArrowUp).Visibility = ViewStates.Gone;
            _visibleArrow = FindViewById<ImageView>(Resource.Id.textViewArrowDown);
            _visibleArrow.Visibility = ViewStates.Visible;
            _below = null;
            _above = view;
            UpdateLayout();
        }

        public void SetBelow( View view )
        {
            FindViewById<ImageView>(Resource.Id.textViewArrowDown).Visibility = ViewStates.Gone;
            _visibleArrow = FindViewById<ImageView>(Resource.Id.textViewArrowUp);
            _visibleArrow.Visibility = ViewStates.Visible;
            _above = null;
            _below = view;
            UpdateLayout();
        }
    }
}
