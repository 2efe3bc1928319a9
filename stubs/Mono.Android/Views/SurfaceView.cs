// Stand-in of Android.Views.SurfaceView and ISurfaceHolder: the holder keeps the size of the
// drawing buffer (SetFixedSize), which GLSurfaceView gives its pbuffer surface.
using Android.Content;

namespace Android.Views
{
	public interface ISurfaceHolder : Android.Runtime.IJavaObject
	{
		void SetFixedSize (int width, int height);
	}

	public class SurfaceView : View
	{
		internal int SurfaceWidth, SurfaceHeight;

		public SurfaceView (Context context) : base (context)
		{
			Holder = new SurfaceHolder (this);
		}

		public ISurfaceHolder Holder { get; }

		/// <summary>Called when the holder's buffer size changes.</summary>
		internal virtual void OnSurfaceSize ()
		{
		}

		class SurfaceHolder : Java.Lang.Object, ISurfaceHolder
		{
			readonly SurfaceView view;

			public SurfaceHolder (SurfaceView view)
			{
				this.view = view;
			}

			public void SetFixedSize (int width, int height)
			{
				view.SurfaceWidth = width;
				view.SurfaceHeight = height;
				view.OnSurfaceSize ();
			}
		}
	}
}
