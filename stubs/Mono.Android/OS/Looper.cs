// Stand-in of Android.OS: the main looper is one thread that runs posted work in order, as
// Android's UI thread does; Bundle keeps extras.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android.OS
{
	public sealed class Looper
	{
		readonly List<(long due, long seq, Action action)> queue = new List<(long, long, Action)> ();
		readonly Thread thread;
		long seq;
		bool busy;

		static Looper main;

		public static Looper MainLooper {
			get {
				if (main == null) {
					lock (typeof (Looper)) {
						if (main == null)
							main = new Looper ();
					}
				}
				return main;
			}
		}

		Looper ()
		{
			thread = new Thread (Loop) { IsBackground = true, Name = "main" };
			thread.Start ();
		}

		public bool IsCurrent {
			get { return Thread.CurrentThread == thread; }
		}

		/// <summary>True when nothing is running or waiting to run on this looper.</summary>
		public bool Idle {
			get { lock (queue) return !busy && queue.Count == 0; }
		}

		internal void Post (Action action, long delayMillis)
		{
			lock (queue) {
				queue.Add ((System.Environment.TickCount64 + Math.Max (0, delayMillis), seq++, action));
				Monitor.PulseAll (queue);
			}
		}

		/// <summary>Runs the action on this looper and waits for it; runs it at once when called on it.</summary>
		public void Run (Action action)
		{
			if (IsCurrent) {
				action ();
				return;
			}
			Exception error = null;
			using (var done = new ManualResetEventSlim ()) {
				Post (() => {
					try {
						action ();
					} catch (Exception e) {
						error = e;
					} finally {
						done.Set ();
					}
				}, 0);
				done.Wait ();
			}
			if (error != null)
				throw new AggregateException (error);
		}

		void Loop ()
		{
			while (true) {
				Action next = null;
				lock (queue) {
					while (next == null) {
						busy = false;
						if (queue.Count == 0) {
							Monitor.Wait (queue);
							continue;
						}
						int best = 0;
						for (int i = 1; i < queue.Count; i++)
							if (queue [i].due < queue [best].due || (queue [i].due == queue [best].due && queue [i].seq < queue [best].seq))
								best = i;
						long wait = queue [best].due - System.Environment.TickCount64;
						if (wait > 0) {
							Monitor.Wait (queue, (int) Math.Min (wait, 50));
							continue;
						}
						next = queue [best].action;
						queue.RemoveAt (best);
						busy = true;
					}
				}
				try {
					next ();
				} catch (Exception e) {
					Android.Host.Device.Crash (e);
				}
			}
		}
	}

	public class Handler : Java.Lang.Object
	{
		readonly Looper looper;

		/// <summary>
		/// Uses the main looper from any thread; Android's parameterless Handler takes the calling
		/// thread's looper and throws on a thread that has none.
		/// </summary>
		public Handler () : this (Looper.MainLooper)
		{
		}

		public Handler (Looper looper)
		{
			// A null looper gives the main looper here, where Android throws.
			this.looper = looper ?? Looper.MainLooper;
		}

		public Looper Looper {
			get { return looper; }
		}

		/// <summary>
		/// Every Post and PostDelayed here returns true; Android returns false when the looper is
		/// quitting.
		/// </summary>
		public bool Post (Action action)
		{
			looper.Post (action, 0);
			return true;
		}

		public bool Post (Java.Lang.IRunnable runnable)
		{
			looper.Post (runnable.Run, 0);
			return true;
		}

		public bool PostDelayed (Action action, long delayMillis)
		{
			looper.Post (action, delayMillis);
			return true;
		}

		public bool PostDelayed (Java.Lang.IRunnable runnable, long delayMillis)
		{
			looper.Post (runnable.Run, delayMillis);
			return true;
		}
	}

	public class Bundle : Java.Lang.Object
	{
		internal readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public Bundle ()
		{
		}

		public Bundle (Bundle other)
		{
			if (other != null)
				foreach (var pair in other.values)
					values [pair.Key] = pair.Value;
		}

		public bool ContainsKey (string key)
		{
			return values.ContainsKey (key);
		}

		public object Get (string key)
		{
			return values.TryGetValue (key, out var v) ? v : null;
		}

		public bool IsEmpty {
			get { return values.Count == 0; }
		}

		public void PutString (string key, string value) { values [key] = value; }
		public void PutInt (string key, int value) { values [key] = value; }
		public void PutBoolean (string key, bool value) { values [key] = value; }
		public void PutParcelable (string key, IParcelable value) { values [key] = value; }

		public string GetString (string key)
		{
			return Get (key) as string;
		}

		public string GetString (string key, string defaultValue)
		{
			return Get (key) as string ?? defaultValue;
		}

		public int GetInt (string key, int defaultValue = 0)
		{
			return Get (key) is int i ? i : defaultValue;
		}

		public bool GetBoolean (string key, bool defaultValue = false)
		{
			return Get (key) is bool b ? b : defaultValue;
		}

		public Java.Lang.Object GetParcelable (string key)
		{
			return Get (key) as Java.Lang.Object;
		}

		public override string ToString ()
		{
			var parts = new List<string> ();
			var keys = new List<string> (values.Keys);
			keys.Sort (StringComparer.Ordinal);
			foreach (var k in keys)
				parts.Add (k + "=" + values [k]);
			return "{" + string.Join (", ", parts) + "}";
		}
	}

	public interface IParcelable : Android.Runtime.IJavaObject
	{
	}
}
