// Stand-in of the Gcm.Client component (GcmClient, GcmBroadcastReceiverBase, GcmServiceBase):
// the device's push service issues a registration id, and the shell's `push TEXT` and
// `unregister` deliver a message or drop the registration, through the app's push service.
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Gms.Common;
using Android.Host;

namespace Gcm.Client
{
	public static class GcmClient
	{
		const string Preferences = "com.google.android.gcm";
		const string RegistrationKey = "regId";

		[ModuleInitializer]
		internal static void RegisterCommands ()
		{
			Device.Command ("push", text => {
				var intent = new Intent ("com.google.android.c2dm.intent.RECEIVE").PutExtra ("default", text);
				Deliver ((service, id) => service.Message (intent));
			});
			Device.Command ("unregister", _ => {
				Deliver ((service, id) => service.Unregistered (id));
				Prefs.Edit ().Remove (RegistrationKey).Commit ();
			});
		}

		static ISharedPreferences Prefs {
			get { return Application.Context.GetSharedPreferences (Preferences, FileCreationMode.Private); }
		}

		public static void CheckDevice (Context context)
		{
			int result = GooglePlayServicesUtil.IsGooglePlayServicesAvailable (context);
			if (result != ConnectionResult.Success)
				throw new InvalidOperationException ("Device does not have Google Play services (" + result + ").");
		}

		/// <summary>Throws when the app's manifest lacks a permission that push needs.</summary>
		public static void CheckManifest (Context context)
		{
			var manifest = XDocument.Load (Path.Combine (Device.AppDirectory, "Properties", "AndroidManifest.xml"));
			XNamespace android = "http://schemas.android.com/apk/res/android";
			var granted = manifest.Root.Elements ("uses-permission").Select (e => (string) e.Attribute (android + "name")).ToList ();
			var needed = new [] { "com.google.android.c2dm.permission.RECEIVE", context.PackageName + ".permission.C2D_MESSAGE",
				"android.permission.WAKE_LOCK", "android.permission.GET_ACCOUNTS" };
			foreach (var permission in needed)
				if (!granted.Contains (permission))
					throw new InvalidOperationException ("Application does not define permission " + permission);
		}

		/// <summary>Registers the device for the senders; the app's push service hears the id in OnRegistered.</summary>
		public static void Register (Context context, params string [] senderIds)
		{
			if (senderIds == null || senderIds.Length == 0 || senderIds.Any (string.IsNullOrEmpty))
				throw new ArgumentException ("No sender ids to register for.");
			var id = Prefs.GetString (RegistrationKey, null);
			if (id == null) {
				id = "APA91" + Convert.ToHexString (RandomNumberGenerator.GetBytes (24)).ToLowerInvariant ();
				Prefs.Edit ().PutString (RegistrationKey, id).Commit ();
			}
			Deliver ((service, _) => service.Registered (id), id);
		}

		/// <summary>Runs the app's push service on a worker thread, as an IntentService does.</summary>
		static void Deliver (Action<GcmServiceBase, string> work, string id = null)
		{
			id ??= Prefs.GetString (RegistrationKey, null);
			if (id == null)
				throw new InvalidOperationException ("the device is not registered for push");
			var receiver = Device.App.GetTypes ().FirstOrDefault (t => ServiceOf (t) != null)
				?? throw new InvalidOperationException ("the app has no push receiver");
			var service = (GcmServiceBase) Activator.CreateInstance (ServiceOf (receiver));
			ThreadPool.QueueUserWorkItem (_ => {
				try {
					work (service, id);
				} catch (Exception e) {
					Console.Error.WriteLine ("FATAL EXCEPTION: GcmService\n" + e);
					Device.Report ("crash: " + e.GetType ().Name + ": " + e.Message);
				}
			});
		}

		static Type ServiceOf (Type receiver)
		{
			for (var t = receiver.BaseType; t != null; t = t.BaseType)
				if (t.IsGenericType && t.GetGenericTypeDefinition () == typeof (GcmBroadcastReceiverBase<>))
					return t.GetGenericArguments () [0];
			return null;
		}
	}

	/// <summary>The app's receiver of push intents; T is the service that handles them.</summary>
	public abstract class GcmBroadcastReceiverBase<T> : Java.Lang.Object where T : GcmServiceBase
	{
	}

	/// <summary>The app's push service (an IntentService on Android, so it is a context).</summary>
	public abstract class GcmServiceBase : ContextWrapper
	{
		protected GcmServiceBase (params string [] senderIds)
		{
			SenderIds = senderIds;
		}

		public string [] SenderIds { get; }

		internal void Registered (string id) { OnRegistered (this, id); }
		internal void Unregistered (string id) { OnUnRegistered (this, id); }
		internal void Message (Intent intent) { OnMessage (this, intent); }

		protected virtual void OnRegistered (Context context, string registrationId) { }
		protected virtual void OnUnRegistered (Context context, string registrationId) { }
		protected virtual void OnMessage (Context context, Intent intent) { }
		protected virtual bool OnRecoverableError (Context context, string errorId) { return true; }
		protected virtual void OnError (Context context, string errorId) { }
	}

	public partial class Resource
	{
		public class String
		{
			public static int library_name;
		}
	}
}
