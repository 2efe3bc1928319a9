// Stand-in of Android.Content.Intent and Android.Net.Uri.
using System;
using System.Collections.Generic;
using Android.OS;

namespace Android.Content
{
	public class Intent : Java.Lang.Object, IParcelable
	{
		public const string ActionView = "android.intent.action.VIEW";
		public const string ActionSend = "android.intent.action.SEND";
		public const string ActionSendto = "android.intent.action.SENDTO";
		public const string ActionGetContent = "android.intent.action.GET_CONTENT";
		public const string ActionChooser = "android.intent.action.CHOOSER";
		public const string ExtraIntent = "android.intent.extra.INTENT";
		public const string ExtraTitle = "android.intent.extra.TITLE";

		Bundle extras;

		public Intent ()
		{
		}

		public Intent (string action)
		{
			Action = action;
		}

		public Intent (string action, Android.Net.Uri uri)
		{
			Action = action;
			Data = uri;
		}

		public Intent (Context packageContext, Type type)
		{
			Component = type;
		}

		public string Action { get; set; }
		public Android.Net.Uri Data { get; set; }
		public string Type { get; set; }
		public string Package { get; set; }
		public ActivityFlags Flags { get; set; }

		/// <summary>The activity class named by an explicit intent.</summary>
		public Type Component { get; set; }

		public Bundle Extras {
			get { return extras == null ? null : new Bundle (extras); }
		}

		Bundle Put ()
		{
			return extras ??= new Bundle ();
		}

		public Intent PutExtra (string name, string value) { Put ().PutString (name, value); return this; }
		public Intent PutExtra (string name, int value) { Put ().PutInt (name, value); return this; }
		public Intent PutExtra (string name, bool value) { Put ().PutBoolean (name, value); return this; }
		public Intent PutExtra (string name, IParcelable value) { Put ().PutParcelable (name, value); return this; }

		public string GetStringExtra (string name) { return extras?.GetString (name); }
		public int GetIntExtra (string name, int defaultValue) { return extras == null ? defaultValue : extras.GetInt (name, defaultValue); }
		public bool GetBooleanExtra (string name, bool defaultValue) { return extras == null ? defaultValue : extras.GetBoolean (name, defaultValue); }

		public Intent SetAction (string action) { Action = action; return this; }
		public Intent SetType (string type) { Type = type; return this; }
		public Intent SetData (Android.Net.Uri data) { Data = data; return this; }
		public Intent SetPackage (string packageName) { Package = packageName; return this; }
		public Intent SetFlags (ActivityFlags flags) { Flags = flags; return this; }
		public Intent AddFlags (ActivityFlags flags) { Flags |= flags; return this; }

		public static Intent CreateChooser (Intent target, string title)
		{
			var chooser = new Intent (ActionChooser);
			chooser.PutExtra (ExtraIntent, target);
			chooser.PutExtra (ExtraTitle, title);
			return chooser;
		}

		public override string ToString ()
		{
			var parts = new List<string> ();
			if (Component != null)
				parts.Add ("cmp=" + Component.Name);
			if (Action != null)
				parts.Add ("act=" + Action);
			if (Data != null)
				parts.Add ("dat=" + Data);
			if (Type != null)
				parts.Add ("typ=" + Type);
			if (Package != null)
				parts.Add ("pkg=" + Package);
			if (extras != null && !extras.IsEmpty)
				parts.Add ("extras=" + extras);
			return "Intent { " + string.Join (" ", parts) + " }";
		}
	}
}

namespace Android.Net
{
	public class Uri : Java.Lang.Object, IParcelable
	{
		readonly string text;

		Uri (string text)
		{
			this.text = text;
		}

		public static Uri Parse (string uriString)
		{
			return new Uri (uriString);
		}

		public static Uri FromParts (string scheme, string ssp, string fragment)
		{
			return new Uri (scheme + ":" + ssp + (string.IsNullOrEmpty (fragment) ? "" : "#" + fragment));
		}

		public static Uri FromFile (Java.IO.File file)
		{
			return new Uri ("file://" + file.AbsolutePath);
		}

		public string Scheme {
			get {
				int colon = text.IndexOf (':');
				return colon > 0 ? text.Substring (0, colon) : null;
			}
		}

		public string SchemeSpecificPart {
			get {
				int colon = text.IndexOf (':');
				return colon > 0 ? text.Substring (colon + 1) : text;
			}
		}

		/// <summary>The path: for file URIs the file's path on this machine.</summary>
		public string Path {
			get {
				if (Scheme == null)
					return text;
				var rest = SchemeSpecificPart;
				if (!rest.StartsWith ("//"))
					return null;
				int slash = rest.IndexOf ('/', 2);
				return slash < 0 ? "" : System.Uri.UnescapeDataString (rest.Substring (slash));
			}
		}

		public string Host {
			get {
				var rest = SchemeSpecificPart;
				if (!rest.StartsWith ("//"))
					return null;
				int slash = rest.IndexOf ('/', 2);
				return slash < 0 ? rest.Substring (2) : rest.Substring (2, slash - 2);
			}
		}

		public override string ToString ()
		{
			return text;
		}
	}
}
