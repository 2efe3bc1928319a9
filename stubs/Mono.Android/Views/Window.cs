// Stand-in of Android.Views.Window, the window manager and the display: an activity's window holds
// its view tree's observer and runs the tree's measure/layout pass at the device's screen size.
using System;
using Android.App;
using Android.Host;
using Android.OS;

namespace Android.Views
{
	public enum WindowFeatures { NoTitle = 1 }

	[Flags]
	public enum WindowManagerFlags { Fullscreen = 1024 }

	public class Window : Java.Lang.Object
	{
		readonly Activity activity;
		readonly object gate = new object ();
		bool scheduled, inLayout;

		public Window (Activity activity)
		{
			this.activity = activity;
		}

		public WindowManagerFlags Flags { get; private set; }

		public void SetFlags (WindowManagerFlags flags, WindowManagerFlags mask)
		{
			Flags = (Flags & ~mask) | (flags & mask);
		}

		internal ViewTreeObserver Observer { get; } = new ViewTreeObserver ();

		/// <summary>Measures and lays out the content view at the screen size, then raises global layout.</summary>
		internal void PerformLayout ()
		{
			var root = activity.ContentView;
			if (root == null)
				return;
			if (root.window != this) {
				if (root.window != null)
					root.DispatchDetached ();
				root.DispatchAttached (this);
			}
			inLayout = true;
			try {
				root.Measure (View.MeasureSpec.MakeMeasureSpec (Device.ScreenWidth, MeasureSpecMode.Exactly),
					View.MeasureSpec.MakeMeasureSpec (Device.ScreenHeight, MeasureSpecMode.Exactly));
				root.Layout (0, 0, Device.ScreenWidth, Device.ScreenHeight);
			} finally {
				inLayout = false;
			}
			Observer.DispatchOnGlobalLayout ();
		}

		/// <summary>Posts one layout pass to the main looper; asks made while one waits or runs join it.</summary>
		internal void ScheduleLayout ()
		{
			lock (gate) {
				if (scheduled || inLayout)
					return;
				scheduled = true;
			}
			new Handler (Looper.MainLooper).Post (() => {
				lock (gate)
					scheduled = false;
				if (!activity.destroyed)
					PerformLayout ();
			});
		}
	}

	public interface IWindowManager : Android.Runtime.IJavaObject
	{
		Display DefaultDisplay { get; }
	}

	public class WindowManagerImpl : Java.Lang.Object, IWindowManager
	{
		public Display DefaultDisplay { get; } = new Display ();
	}

	public enum SurfaceOrientation { Rotation0 = 0, Rotation90 = 1, Rotation180 = 2, Rotation270 = 3 }

	/// <summary>The device's screen: 1080x1920, held upright.</summary>
	public class Display : Java.Lang.Object
	{
		public SurfaceOrientation Rotation {
			get { return SurfaceOrientation.Rotation0; }
		}

		public void GetSize (Android.Graphics.Point outSize)
		{
			outSize.X = Device.ScreenWidth;
			outSize.Y = Device.ScreenHeight;
		}
	}
}
