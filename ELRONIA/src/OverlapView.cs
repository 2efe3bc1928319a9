/*
 * Measures a contentless view as the bar left below a square of the offered width: the offered
 * width by the offered height less that width.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Util;

namespace ELRONIA
{
    /// <summary>
    /// A simple view with no contents that marks where the bars overlap the camera frame, below
    /// its square picture
    /// </summary>
    public class OverlapView : View
    {
        public OverlapView(Context context) : base(context)
        {
        }

        public OverlapView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public OverlapView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        /// <summary>
        /// The spec sizes are used whatever their mode, so an offer of 1080 by 1530 gives 1080 by
        /// 450; an offer wider than high gives a height of 0.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);

            int width = MeasureSpec.GetSize(widthMeasureSpec);
            int height = MeasureSpec.GetSize(heightMeasureSpec);

            SetMeasuredDimension(width, Math.Max(0, height - width));
        }
    }
}
