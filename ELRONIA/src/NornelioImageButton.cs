/*
 * Shows an image button whose background switches to the pressed drawable while it is touched or
 * toggled on, and to the normal drawable otherwise.
 */
using Android.Content;
using Android.Widget;
using Android.Util;

namespace ELRONIA
{
    public class NornelioImageButton : ImageButton
    {
        bool _isToggled;
        bool _isSquare = false;

        /// <summary>
        /// Setting this reapplies the background at once, because no touch event would otherwise
        /// trigger a drawable-state update.
        /// </summary>
        public bool Toggled
        {
            get
            {
                return _isToggled;
            }
            set
            {
                _isToggled = value;
                DrawableStateChanged();
            }
        }

        public bool IsSquare
        {
            get
            {
                return _isSquare;
            }
            set
            {
                _isSquare = value;
                RequestLayout();
            }
        }

        public NornelioImageButton(Context context) : base(context) { }
        public NornelioImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public NornelioImageButton(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
        }

        /// <summary>
        /// Runs on every drawable-state change, such as a press or release, so the background
        /// follows both Pressed and the toggle; base is called afterwards so the usual state
        /// handling still happens.
        /// </summary>
        protected override void DrawableStateChanged()
        {
            if (Pressed || _isToggled)
            {
                this.SetBackgroundResource(Resource.Drawable.btn_pressed);
            }
            else
            {
                this.SetBackgroundResource(Resource.Drawable.btn_normal);
            }
            
            base.DrawableStateChanged();
        }
    }
}
