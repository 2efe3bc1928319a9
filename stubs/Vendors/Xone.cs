// Stand-in of the Xone location SDK (XoneManager, location contexts, listener, tips): the shell's
// `enter NAME` and `leave` move the device into or out of a named location, and tips report
// when they show or hide.
using System;
using System.Runtime.CompilerServices;
using Android.App;
using Android.Content;
using Android.Host;
using Android.OS;
using Android.Runtime;

namespace Xone
{
	public interface ILocationContext : IJavaObject
	{
		string Name { get; }
		bool DismissedByUser { get; }
	}

	public interface IXoneListener : IJavaObject
	{
		void OnEnteredXoneLocation (ILocationContext context);
		void OnExitedXoneLocation (ILocationContext context);
	}

	public static class XoneManager
	{
		class Location : Java.Lang.Object, ILocationContext
		{
			public string Name { get; set; }
			// The stand-in's tips have no close control, so the user never dismisses one.
			public bool DismissedByUser { get; }
		}

		static readonly object gate = new object ();
		// State of the device (its storage root) the SDK runs on.
		static string root;
		static bool started;
		static ILocationContext current;
		static IXoneListener listener;

		[ModuleInitializer]
		internal static void RegisterCommands ()
		{
			Device.Command ("enter", name => {
				name = name.Trim ();
				if (name.Length == 0)
					throw new ArgumentException ("enter needs a location name");
				Move (new Location { Name = name });
			});
			Device.Command ("leave", _ => {
				if (CurrentContext == null)
					throw new InvalidOperationException ("the device is in no location");
				Move (null);
			});
		}

		static void Sync ()
		{
			if (root != Device.Root) {
				root = Device.Root;
				started = false;
				current = null;
				listener = null;
			}
		}

		/// <summary>The device leaves its location, if any, and enters the new one; the listener hears it on the main looper.</summary>
		static void Move (ILocationContext next)
		{
			ILocationContext old;
			lock (gate) {
				Sync ();
				if (!started)
					throw new InvalidOperationException ("the location SDK is not started");
				old = current;
				current = next;
			}
			Looper.MainLooper.Run (() => {
				if (old != null)
					listener?.OnExitedXoneLocation (old);
				if (next != null)
					listener?.OnEnteredXoneLocation (next);
			});
		}

		public static bool IsSupported (Context context)
		{
			return context != null;
		}

		public static void Init (Context context, string appId)
		{
			if (string.IsNullOrEmpty (appId))
				throw new ArgumentException ("no app id for the location SDK");
			lock (gate) {
				Sync ();
				if (started)
					return;
				started = true;
			}
			Device.Report ("location sdk started: " + appId);
		}

		public static ILocationContext CurrentContext {
			get { lock (gate) { Sync (); return current; } }
		}

		public static void SetListener (IXoneListener value)
		{
			lock (gate) {
				Sync ();
				listener = value;
			}
		}
	}

	public class XoneTipStyle : Java.Lang.Object
	{
		public int Offset { get; private set; }

		public static Builder NewBuilder ()
		{
			return new Builder ();
		}

		public class Builder : Java.Lang.Object
		{
			int offset;

			public Builder SetOffset (int offset)
			{
				this.offset = offset;
				return this;
			}

			public XoneTipStyle Build ()
			{
				return new XoneTipStyle { Offset = offset };
			}
		}
	}

	/// <summary>The tip for a location, shown over the activity.</summary>
	public class XoneTip : Java.Lang.Object
	{
		readonly ILocationContext context;
		bool shown;

		public XoneTip (Activity activity, ILocationContext context, XoneTipStyle style)
		{
			this.context = context;
		}

		public void Show (bool animated)
		{
			if (shown)
				return;
			shown = true;
			Device.Report ("tip shown: " + context.Name);
		}

		public void Dismiss (bool animated)
		{
			if (!shown)
				return;
			shown = false;
			Device.Report ("tip hidden: " + context.Name);
		}
	}
}
