// Replacement of the crop library's Java classes eu/elvetra/android/simplecropimage/Util and
// Util$BackgroundJob: bitmap helpers on Android.Graphics, and work run off the UI thread under a progress dialog.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Threading;
using Android.App;
using Android.Graphics;
using Android.Host;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Java.IO;
using SkiaSharp;

namespace SimpleCropImageJava
{
	public class Util : JavaReplacement
	{
		[ModuleInitializer]
		internal static void RegisterClasses ()
		{
			const string package = "eu/elvetra/android/simplecropimage/";
			Register (package + "Util", typeof (Util));
			Register (package + "Util$BackgroundJob", typeof (BackgroundJob));
			Register (package + "MonitoredActivity", typeof (MonitoredActivity));
			Register (package + "MonitoredActivity$LifeCycleListener", typeof (MonitoredActivity.LifeCycleListener));
			Register (package + "MonitoredActivity$LifeCycleAdapter", typeof (MonitoredActivity.LifeCycleAdapter));
			Register (package + "CropImage", typeof (CropImage));
			Device.AddBusySource (() => Volatile.Read (ref running) > 0);
		}

		static int running;

		public static void closeSilently (ICloseable c)
		{
			try {
				c?.Close ();
			} catch (System.Exception) {
			}
		}

		public static BitmapFactory.Options createNativeAllocOptions ()
		{
			return new BitmapFactory.Options ();
		}

		public static int getOrientationInDegree (Activity activity)
		{
			switch (activity.WindowManager.DefaultDisplay.Rotation) {
			case SurfaceOrientation.Rotation90: return 90;
			case SurfaceOrientation.Rotation180: return 180;
			case SurfaceOrientation.Rotation270: return 270;
			default: return 0;
			}
		}

		public static Bitmap rotateImage (Bitmap src, float degree)
		{
			var matrix = new Matrix ();
			matrix.PostRotate (degree);
			return Bitmap.CreateBitmap (src, 0, 0, src.Width, src.Height, matrix, true);
		}

		/// <summary>The source scaled (by scaler, set here) to cover target width × height and cut to it, centred;
		/// without scaleUp a source smaller than the target is centred in it unscaled.</summary>
		public static Bitmap transform (Matrix scaler, Bitmap source, int targetWidth, int targetHeight, bool scaleUp)
		{
			if (!scaleUp && (source.Width < targetWidth || source.Height < targetHeight))
				return Centre (source, targetWidth, targetHeight);
			float scale = (float) source.Width / source.Height > (float) targetWidth / targetHeight
				? targetHeight / (float) source.Height : targetWidth / (float) source.Width;
			var scaled = source;
			if (scale < .9f || scale > 1f) {
				scaler.SetScale (scale, scale);
				scaled = Bitmap.CreateBitmap (source, 0, 0, source.Width, source.Height, scaler, true);
			}
			int dx = System.Math.Max (0, scaled.Width - targetWidth), dy = System.Math.Max (0, scaled.Height - targetHeight);
			return Bitmap.CreateBitmap (scaled, dx / 2, dy / 2, System.Math.Min (targetWidth, scaled.Width), System.Math.Min (targetHeight, scaled.Height));
		}

		/// <summary>A width × height picture with the middle of source drawn unscaled in its middle.</summary>
		internal static Bitmap Centre (Bitmap source, int width, int height)
		{
			var result = Bitmap.CreateBitmap (width, height, Bitmap.Config.Argb8888);
			int sx = System.Math.Max (0, (source.Width - width) / 2), sy = System.Math.Max (0, (source.Height - height) / 2);
			int w = System.Math.Min (width, source.Width), h = System.Math.Min (height, source.Height);
			int dx = (width - w) / 2, dy = (height - h) / 2;
			using (var canvas = new SKCanvas (result.Native))
				canvas.DrawBitmap (source.Native, new SKRect (sx, sy, sx + w, sy + h), new SKRect (dx, dy, dx + w, dy + h));
			return result;
		}

		public static void startBackgroundJob (MonitoredActivity activity, string title, string message, object job, Handler handler)
		{
			var dialog = ProgressDialog.Show (activity.Activity, title, message, true, false);
			var background = new BackgroundJob (activity, job, dialog, handler);
			Interlocked.Increment (ref running);
			ThreadPool.QueueUserWorkItem (_ => {
				try {
					Call (background, "run", "()V");
				} catch (System.Exception e) {
					// an uncaught exception on a Java thread ends the app, as one on the main looper does
					new Handler ().Post (() => ExceptionDispatchInfo.Throw (e));
				} finally {
					Interlocked.Decrement (ref running);
				}
			});
		}

		/// <summary>Runs its job, then dismisses the dialog through the handler; it hides and shows the dialog
		/// as the activity stops and starts, and dismisses it when the activity goes.</summary>
		public class BackgroundJob : MonitoredActivity.LifeCycleAdapter
		{
			readonly MonitoredActivity activity;
			readonly object job;
			readonly ProgressDialog dialog;
			readonly Handler handler;

			public BackgroundJob (MonitoredActivity activity, object job, ProgressDialog dialog, Handler handler)
			{
				this.activity = activity;
				this.job = job;
				this.dialog = dialog;
				this.handler = handler;
				Call (activity, "addLifeCycleListener", MonitoredActivity.ListenerSignature, this);
			}

			void Cleanup ()
			{
				Call (activity, "removeLifeCycleListener", MonitoredActivity.ListenerSignature, this);
				dialog?.Dismiss ();
			}

			public virtual void run ()
			{
				try {
					Call (job, "run", "()V");
				} finally {
					handler.Post (Cleanup);
				}
			}

			public override void onActivityDestroyed (MonitoredActivity a) { Cleanup (); }
			public override void onActivityStopped (MonitoredActivity a) { dialog?.Dismiss (); }
			public override void onActivityStarted (MonitoredActivity a) { dialog?.Show (); }
		}
	}
}
