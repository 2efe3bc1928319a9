/*
 * Measures a contentless view as a square whose side is the smaller of the offered width and
 * height.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Util;

namespace ELRONIA
{
    /// <summary>
    /// A simple view with no contents, but useful for viewing contents of a RelativeLayout at center
    /// </summary>
    public class EmptySquareView : View
    {
        /// <summary>
        /// Holds the side length from the latest measure pass.
        /// </summary>
        int _size;

        public EmptySquareView(Context context) : base(context)
        {
            Initialize();
        }

        public EmptySquareView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public EmptySquareView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }

        void Initialize()
        {
        }

        /// <summary>
        /// The spec sizes are used whatever their mode, so an offer of 720 by 1280 gives 720 by
        /// 720; SetMeasuredDimension replaces the base measurement.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);

            int width = MeasureSpec.GetSize(widthMeasureSpec);
            int height = MeasureSpec.GetSize(heightMeasureSpec);

            _size = Math.Min(width, height);

            SetMeasuredDimension(_size, _size);
        }
    }
}
