// Replacement of the crop library's Java classes eu/elvetra/android/simplecropimage/MonitoredActivity,
// its LifeCycleListener and LifeCycleAdapter: an activity that tells its lifecycle listeners of each step.
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Runtime;

namespace SimpleCropImageJava
{
	public class MonitoredActivity : JavaReplacement
	{
		internal const string ListenerSignature = "(Leu/elvetra/android/simplecropimage/MonitoredActivity$LifeCycleListener;)V";
		const string StepSignature = "(Leu/elvetra/android/simplecropimage/MonitoredActivity;)V";

		// Listeners are Java objects: replacement objects, or managed objects that implement the Java interface.
		readonly List<object> listeners = new List<object> ();

		/// <summary>The activity that drives this Java object: its managed peer (the binding or its subclass).</summary>
		internal Activity Activity => (Activity) Peer;

		public void addLifeCycleListener (object listener)
		{
			lock (listeners)
				if (!listeners.Contains (listener))
					listeners.Add (listener);
		}

		public void removeLifeCycleListener (object listener)
		{
			lock (listeners)
				listeners.Remove (listener);
		}

		void Tell (string step)
		{
			object [] each;
			lock (listeners)
				each = listeners.ToArray ();
			foreach (var listener in each)
				Call (listener, step, StepSignature, this);
		}

		public virtual void onCreate (Bundle savedInstanceState) { Tell ("onActivityCreated"); }
		public virtual void onStart () { Tell ("onActivityStarted"); }
		public virtual void onResume () { Tell ("onActivityResumed"); }
		public virtual void onPause () { Tell ("onActivityPaused"); }
		public virtual void onStop () { Tell ("onActivityStopped"); }
		public virtual void onDestroy () { Tell ("onActivityDestroyed"); }

		/// <summary>The Java interface MonitoredActivity$LifeCycleListener (its calls go through JavaReplacement.Call).</summary>
		public interface LifeCycleListener
		{
		}

		public class LifeCycleAdapter : JavaReplacement, LifeCycleListener
		{
			public virtual void onActivityCreated (MonitoredActivity activity) { }
			public virtual void onActivityStarted (MonitoredActivity activity) { }
			public virtual void onActivityResumed (MonitoredActivity activity) { }
			public virtual void onActivityPaused (MonitoredActivity activity) { }
			public virtual void onActivityStopped (MonitoredActivity activity) { }
			public virtual void onActivityDestroyed (MonitoredActivity activity) { }
		}
	}
}
