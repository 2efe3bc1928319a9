// Stand-in of Android.App.Activity and Application: the device (Host/Device.cs) creates
// activities and drives their lifecycle on the main looper, as Android's activity manager does.
using System;
using Android.Content;
using Android.Content.PM;
using Android.Host;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
	public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

	public partial class Activity : ContextWrapper
	{
		internal Activity caller;
		internal int requestCode = -1;
		internal Result resultCode = Result.Canceled;
		internal Intent resultData;
		internal bool finishing, destroyed, resumed;
		View contentView;
		Window window;

		public Activity ()
		{
		}

		protected Activity (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public virtual Intent Intent { get; set; }

		public ScreenOrientation RequestedOrientation { get; set; }

		public Window Window {
			get { return window ??= new Window (this); }
		}

		public virtual IWindowManager WindowManager {
			get { return Device.GetSystemService (this, WindowService) as IWindowManager; }
		}

		/// <summary>The view set with SetContentView (the stand-in's screen root).</summary>
		public View ContentView {
			get { return contentView; }
		}

		public Application Application {
			get { return Application.Instance; }
		}

		/// <summary>
		/// Ignores the feature and always returns true, unlike Android, where the request goes to
		/// the window, the result tells whether the feature is supported, and a request made after
		/// content is set throws.
		/// </summary>
		public bool RequestWindowFeature (WindowFeatures featureId)
		{
			return true;
		}

		public virtual void SetContentView (int layoutResID)
		{
			SetContentView (LayoutInflater.From (this).Inflate (layoutResID, null));
		}

		public virtual void SetContentView (View view)
		{
			contentView = view;
			Device.ContentChanged (this);
		}

		public View FindViewById (int id)
		{
			return contentView?.FindViewById (id);
		}

		public T FindViewById<T> (int id) where T : View
		{
			return FindViewById (id) as T;
		}

		public void RunOnUiThread (Action action)
		{
			if (Looper.MainLooper.IsCurrent)
				action ();
			else
				new Handler ().Post (action);
		}

		public void StartActivityForResult (Intent intent, int requestCode)
		{
			Device.StartActivity (this, intent, requestCode);
		}

		public void StartActivityForResult (Type activityType, int requestCode)
		{
			StartActivityForResult (new Intent (this, activityType), requestCode);
		}

		public override void StartActivity (Intent intent)
		{
			Device.StartActivity (this, intent, -1);
		}

		public void SetResult (Result resultCode)
		{
			this.resultCode = resultCode;
			resultData = null;
		}

		public void SetResult (Result resultCode, Intent data)
		{
			this.resultCode = resultCode;
			resultData = data;
		}

		public virtual void Finish ()
		{
			Device.Finish (this);
		}

		public virtual void OnBackPressed ()
		{
			Finish ();
		}

		protected virtual void OnCreate (Bundle savedInstanceState)
		{
			JavaLifecycle ("onCreate");
		}

		protected virtual void OnStart ()
		{
			JavaLifecycle ("onStart");
		}

		protected virtual void OnRestart ()
		{
		}

		protected virtual void OnResume ()
		{
			JavaLifecycle ("onResume");
		}

		protected virtual void OnPause ()
		{
			JavaLifecycle ("onPause");
		}

		protected virtual void OnStop ()
		{
			JavaLifecycle ("onStop");
		}

		protected virtual void OnDestroy ()
		{
			JavaLifecycle ("onDestroy");
		}

		protected virtual void OnActivityResult (int requestCode, Result resultCode, Intent data)
		{
		}

		/// <summary>For a binding of a Java activity, tells the Java side of the lifecycle step (Runtime/JNIEnv.cs).</summary>
		partial void JavaLifecycle (string method);

		internal void PerformCreate () { OnCreate (null); }
		internal void PerformStart () { OnStart (); }
		internal void PerformRestart () { OnRestart (); }
		internal void PerformResume () { resumed = true; OnResume (); }
		internal void PerformPause () { resumed = false; OnPause (); }
		internal void PerformStop () { OnStop (); }
		internal void PerformDestroy () { destroyed = true; OnDestroy (); }
		internal void PerformBackPressed () { OnBackPressed (); }
		internal void PerformActivityResult (int requestCode, Result resultCode, Intent data) { OnActivityResult (requestCode, resultCode, data); }
	}

	public class Application : ContextWrapper
	{
		/// <summary>
		/// One plain Application is shared by every activity, unlike Android, which gives the
		/// instance of the manifest's application class, possibly a subclass.
		/// </summary>
		internal static Application Instance = new Application ();

		public static Context Context {
			get { return Instance; }
		}
	}
}
