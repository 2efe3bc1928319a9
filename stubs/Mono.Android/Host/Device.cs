// The device stand-in's host side: the activity stack, the apps the device has, the main looper,
// the commands of the device shell (stubs/Device) and what each command changed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;

namespace Android.Host
{
	public static partial class Device
	{
		public const int ScreenWidth = 1080;
		public const int ScreenHeight = 1920;
		public const float Density = 3f;

		static readonly object gate = new object ();
		static readonly List<string> events = new List<string> ();
		static readonly Dictionary<string, Action<string>> commands = new Dictionary<string, Action<string>> ();
		/// <summary>Other parts of the device that may be working (the GL thread, a dialog's work): true while busy.</summary>
		static readonly List<Func<bool>> busySources = new List<Func<bool>> ();
		internal static readonly List<object> stack = new List<object> ();

		public static string Root { get; private set; }
		public static Assembly App { get; private set; }
		public static Type ResourceType { get; private set; }
		public static string PackageName { get; private set; } = "com.nornelio.ui";
		public static string AppDirectory { get; private set; }

		/// <summary>What the device's own chooser or picker holds open: the app and the request waiting for it.</summary>
		public class ExternalApp
		{
			public string Name;
			public Intent Intent;
			public Activity Caller;
			public int RequestCode;
		}

		static Device ()
		{
			Command ("back", _ => Back ());
			Command ("pick", Pick);
			Command ("cancel", _ => AnswerExternal (Result.Canceled, null));
			RegisterViewCommands ();
			RegisterAppCommands ();
			RegisterGraphicsCommands ();
		}

		static partial void RegisterViewCommands ();
		static partial void RegisterAppCommands ();
		static partial void RegisterGraphicsCommands ();
		static partial void LayoutScreen (Activity activity);

		public static void Command (string name, Action<string> run)
		{
			commands [name] = run;
		}

		public static void AddBusySource (Func<bool> busy)
		{
			lock (busySources)
				busySources.Add (busy);
		}

		/// <summary>Sets the device up for the app in appAssembly, with its storage under root.</summary>
		public static void Boot (Assembly appAssembly, string root)
		{
			App = appAssembly;
			Root = Path.GetFullPath (root);
			Directory.CreateDirectory (Root);
			AppDirectory = Path.GetDirectoryName (appAssembly.Location);
			ResourceType = appAssembly.GetTypes ().FirstOrDefault (t => t.Name == "Resource" && t.DeclaringType == null);
			// Stand-ins in other assemblies (vendors, the crop library's Java side) register on load.
			foreach (var file in Directory.GetFiles (AppDirectory, "*.dll")) {
				var name = Path.GetFileNameWithoutExtension (file);
				if (name == "Vendors")
					RuntimeHelpers.RunModuleConstructor (Assembly.Load (name).ManifestModule.ModuleHandle);
			}
			lock (gate)
				events.Clear ();
			Android.Content.SharedPreferences.Reset ();
			Android.Hardware.Camera.Reset ();
			snapshot = Snapshot ();
			// The fewest busy threads seen over a moment: the host's own steady work, not a passing job.
			poolBaseline = int.MaxValue;
			for (int i = 0; i < 8; i++, Thread.Sleep (25))
				poolBaseline = Math.Min (poolBaseline, PoolBusy ());
		}

		/// <summary>Pauses and destroys every activity, as a stopped process does, and forgets the screen stack.</summary>
		public static void Shutdown ()
		{
			Looper.MainLooper.Run (() => {
				while (Current != null) {
					var top = Current;
					lock (stack)
						stack.RemoveAt (stack.Count - 1);
					if (top is Activity a && !a.destroyed) {
						if (a.resumed)
							a.PerformPause ();
						a.PerformStop ();
						a.PerformDestroy ();
					}
				}
			});
			WaitIdle ();
			TakeEvents ();
		}

		public static Type LauncherType {
			get {
				return App.GetTypes ().First (t => t.GetCustomAttributes<ActivityAttribute> ().Any (a => a.MainLauncher));
			}
		}

		/// <summary>Starts the app's MainLauncher activity, as tapping its icon does.</summary>
		public static void Launch ()
		{
			Looper.MainLooper.Run (() => StartActivity (null, new Intent (Application.Context, LauncherType), -1));
		}

		/// <summary>Records a line of what the device shows; the shell prints them after each command.</summary>
		public static void Report (string line)
		{
			lock (gate)
				events.Add (line);
		}

		public static List<string> TakeEvents ()
		{
			lock (gate) {
				var copy = new List<string> (events);
				events.Clear ();
				return copy;
			}
		}

		internal static void Crash (Exception e)
		{
			Console.Error.WriteLine ("FATAL EXCEPTION: main\n" + e);
			Report ("crash: " + e.GetType ().Name + ": " + e.Message);
		}

		public static Java.IO.File Dir (string relative)
		{
			var path = Path.Combine (Root ?? Path.GetFullPath ("device"), relative);
			Directory.CreateDirectory (path);
			return new Java.IO.File (path);
		}

		/// <summary>The top screen's activity, or null when the device's own chooser or picker is on top.</summary>
		public static Activity Top {
			get { return Current as Activity; }
		}

		public static ExternalApp TopExternal {
			get { return Current as ExternalApp; }
		}

		public static Activity[] Activities {
			get { lock (stack) return stack.OfType<Activity> ().ToArray (); }
		}

		public static Java.Lang.Object GetSystemService (Context context, string name)
		{
			switch (name) {
			case Context.LayoutInflaterService:
				return new Android.Views.LayoutInflater (context);
			case Context.WindowService:
				return new Android.Views.WindowManagerImpl ();
			case Context.NotificationService:
				return Android.App.NotificationManager.Instance;
			}
			return null;
		}

		static object Current {
			get { lock (stack) return stack.Count == 0 ? null : stack [stack.Count - 1]; }
		}

		static string Describe (Intent intent)
		{
			var extras = intent.Extras;
			return intent.Component.Name + (extras == null ? "" : " " + extras);
		}

		/// <summary>Starts what the intent names: an activity of the app, or an app the device has.</summary>
		public static void StartActivity (Activity from, Intent intent, int requestCode)
		{
			if (!Looper.MainLooper.IsCurrent) {
				Looper.MainLooper.Run (() => StartActivity (from, intent, requestCode));
				return;
			}
			if (intent.Component == null) {
				OpenExternal (from, intent, requestCode);
				return;
			}
			var type = intent.Component;
			var activity = (Activity) Activator.CreateInstance (type);
			activity.Intent = intent;
			activity.caller = from;
			activity.requestCode = requestCode;
			var previous = Current as Activity;
			previous?.PerformPause ();
			lock (stack)
				stack.Add (activity);
			Report ("activity started: " + Describe (intent));
			activity.PerformCreate ();
			if (activity.finishing) {
				CompleteFinish (activity);
			} else {
				activity.PerformStart ();
				activity.PerformResume ();
				LayoutScreen (activity);
			}
			if (previous != null && Current != previous)
				previous.PerformStop ();
		}

		/// <summary>The apps the device has: a browser for http(s), a mail app, a share target and a picker.</summary>
		static void OpenExternal (Activity from, Intent intent, int requestCode)
		{
			string title = null;
			var target = intent;
			if (intent.Action == Intent.ActionChooser) {
				target = (Intent) intent.Extras.GetParcelable (Intent.ExtraIntent);
				title = intent.Extras.GetString (Intent.ExtraTitle);
			}
			string app = null;
			var scheme = target.Data?.Scheme;
			if (target.Package == null) {
				if (target.Action == Intent.ActionView && (scheme == "http" || scheme == "https"))
					app = "browser";
				else if (target.Action == Intent.ActionSendto && scheme == "mailto")
					app = "mail";
				else if (target.Action == Intent.ActionSend)
					app = "share";
				else if (target.Action == Intent.ActionGetContent)
					app = "picker";
			}
			if (app == null)
				throw new ActivityNotFoundException ("No Activity found to handle " + target);
			var line = "intent opened: " + app + " act=" + target.Action;
			if (target.Data != null)
				line += " dat=" + target.Data;
			if (target.Type != null)
				line += " typ=" + target.Type;
			var extras = target.Extras;
			if (extras != null)
				line += " extras=" + extras;
			if (title != null)
				line += " chooser=\"" + title + "\"";
			Report (line);
			var previous = Current as Activity;
			previous?.PerformPause ();
			lock (stack)
				stack.Add (new ExternalApp { Name = app, Intent = target, Caller = from, RequestCode = requestCode });
			previous?.PerformStop ();
		}

		/// <summary>Answers the device's own app on top (the picker) and returns to the caller.</summary>
		public static void AnswerExternal (Result result, Intent data)
		{
			Looper.MainLooper.Run (() => {
				var external = TopExternal;
				if (external == null)
					throw new InvalidOperationException ("no chooser or picker is open");
				lock (stack)
					stack.RemoveAt (stack.Count - 1);
				Report ("closed: " + external.Name + " result=" + result + (data?.Data != null ? " dat=" + data.Data : ""));
				Return (external.Caller, external.RequestCode, result, data);
			});
		}

		static void Pick (string file)
		{
			var path = Path.GetFullPath (file.Trim ());
			if (!File.Exists (path))
				throw new FileNotFoundException (path);
			AnswerExternal (Result.Ok, new Intent ().SetData (Android.Net.Uri.FromFile (new Java.IO.File (path))));
		}

		static void Return (Activity caller, int requestCode, Result result, Intent data)
		{
			var top = Current as Activity;
			if (top == null)
				return;
			if (caller == top && requestCode >= 0)
				top.PerformActivityResult (requestCode, result, data);
			top.PerformRestart ();
			top.PerformStart ();
			top.PerformResume ();
			LayoutScreen (top);
		}

		internal static void Finish (Activity activity)
		{
			if (activity.finishing)
				return;
			activity.finishing = true;
			// Android finishes after the current step returns; an activity finished while it is
			// being created is destroyed without being started.
			new Handler ().Post (() => {
				if (!activity.destroyed && stack.Contains (activity))
					CompleteFinish (activity);
			});
		}

		static void CompleteFinish (Activity activity)
		{
			if (activity.destroyed)
				return;
			bool wasTop = Current == activity;
			if (activity.resumed)
				activity.PerformPause ();
			lock (stack)
				stack.Remove (activity);
			Report ("activity finished: " + activity.GetType ().Name + " result=" + activity.resultCode + (activity.resultData?.Extras != null ? " " + activity.resultData.Extras : ""));
			if (wasTop)
				Return (activity.caller, activity.requestCode, activity.resultCode, activity.resultData);
			activity.PerformStop ();
			activity.PerformDestroy ();
		}

		/// <summary>The back key.</summary>
		public static void Back ()
		{
			Looper.MainLooper.Run (() => {
				if (TopExternal != null) {
					AnswerExternal (Result.Canceled, null);
					return;
				}
				Top?.PerformBackPressed ();
			});
		}

		internal static void ContentChanged (Activity activity)
		{
			if (activity.resumed)
				new Handler ().Post (() => LayoutScreen (activity));
		}

		/// <summary>Waits until the looper, the thread pool and every busy source have been quiet for a while.</summary>
		public static void WaitIdle (int timeoutMillis = 30000)
		{
			var end = System.Environment.TickCount64 + timeoutMillis;
			int quiet = 0;
			while (quiet < 4 && System.Environment.TickCount64 < end) {
				Thread.Sleep (25);
				quiet = IsIdle () ? quiet + 1 : 0;
			}
		}

		static bool IsIdle ()
		{
			if (!Looper.MainLooper.Idle)
				return false;
			if (PoolBusy () > poolBaseline || ThreadPool.PendingWorkItemCount > 0)
				return false;
			lock (busySources)
				return !busySources.Any (b => b ());
		}

		/// <summary>Pool threads busy with work of the host program itself (a test runner's), counted at boot.</summary>
		static int poolBaseline;

		static int PoolBusy ()
		{
			ThreadPool.GetMaxThreads (out int max, out _);
			ThreadPool.GetAvailableThreads (out int available, out _);
			return max - available - (Thread.CurrentThread.IsThreadPoolThread ? 1 : 0);
		}

		static Dictionary<string, (long, DateTime)> snapshot = new Dictionary<string, (long, DateTime)> ();

		static Dictionary<string, (long, DateTime)> Snapshot ()
		{
			var files = new Dictionary<string, (long, DateTime)> ();
			if (Root != null && Directory.Exists (Root))
				foreach (var f in Directory.GetFiles (Root, "*", SearchOption.AllDirectories)) {
					var info = new FileInfo (f);
					files [f] = (info.Length, info.LastWriteTimeUtc);
				}
			return files;
		}

		/// <summary>Runs one shell command, waits until the app is idle and returns what changed.</summary>
		public static List<string> Execute (string line)
		{
			line = line.Trim ();
			if (line.Length > 0) {
				int space = line.IndexOf (' ');
				var name = space < 0 ? line : line.Substring (0, space);
				var rest = space < 0 ? "" : line.Substring (space + 1);
				try {
					if (!commands.TryGetValue (name, out var run))
						throw new ArgumentException ("unknown command: " + name);
					run (rest);
				} catch (Exception e) {
					var inner = e is AggregateException || e is TargetInvocationException ? e.InnerException ?? e : e;
					Report ("error: " + inner.Message);
				}
			}
			WaitIdle ();
			var now = Snapshot ();
			foreach (var pair in now)
				if (!snapshot.TryGetValue (pair.Key, out var old) || old != pair.Value)
					if (!pair.Key.Contains ("shared_prefs"))
						Report ("file written: " + Path.GetRelativePath (Root, pair.Key) + " (" + pair.Value.Item1 + " bytes)");
			snapshot = now;
			return TakeEvents ();
		}
	}
}
