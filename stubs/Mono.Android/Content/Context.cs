// Stand-in of Android.Content: contexts, intents, preferences (kept in a file under DEVICE_ROOT),
// the content resolver and the package manager of the device stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Host;
using Android.OS;
using Android.Runtime;

namespace Android.Content
{
	public enum FileCreationMode { Private = 0, Append = 32768, WorldReadable = 1, WorldWriteable = 2 }

	[Flags]
	public enum ActivityFlags { ClearTop = 67108864, SingleTop = 536870912, NewTask = 268435456, GrantReadUriPermission = 1, NoHistory = 1073741824 }

	public abstract class Context : Java.Lang.Object
	{
		public const string LayoutInflaterService = "layout_inflater";
		public const string NotificationService = "notification";
		public const string WindowService = "window";

		protected Context ()
		{
		}

		protected Context (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public virtual string PackageName {
			get { return Device.PackageName; }
		}

		public virtual Java.Lang.Object GetSystemService (string name)
		{
			return Device.GetSystemService (this, name);
		}

		public virtual ISharedPreferences GetSharedPreferences (string name, FileCreationMode mode)
		{
			return SharedPreferences.Get (name);
		}

		public virtual Java.IO.File FilesDir {
			get { return Device.Dir ("data/files"); }
		}

		public virtual Java.IO.File CacheDir {
			get { return Device.Dir ("data/cache"); }
		}

		public virtual Stream OpenFileOutput (string name, FileCreationMode mode)
		{
			var path = Path.Combine (FilesDir.Path, name);
			return new FileStream (path, mode == FileCreationMode.Append ? FileMode.Append : FileMode.Create, FileAccess.Write);
		}

		public virtual Stream OpenFileInput (string name)
		{
			var path = Path.Combine (FilesDir.Path, name);
			if (!System.IO.File.Exists (path))
				throw new Java.IO.FileNotFoundException (path + " (No such file or directory)");
			return new FileStream (path, FileMode.Open, FileAccess.Read);
		}

		public virtual ContentResolver ContentResolver {
			get { return new ContentResolver (); }
		}

		public virtual PackageManager PackageManager {
			get { return new PackageManager (); }
		}

		public virtual Resources Resources {
			get { return Resources.System; }
		}

		public virtual AssetManager Assets {
			get { return new AssetManager (); }
		}

		public virtual void StartActivity (Intent intent)
		{
			Device.StartActivity (this as Activity, intent, -1);
		}

		public virtual void StartActivity (Type type)
		{
			StartActivity (new Intent (this, type));
		}
	}

	public class ContextWrapper : Context
	{
		Context baseContext;

		public ContextWrapper ()
		{
		}

		public ContextWrapper (Context baseContext)
		{
			this.baseContext = baseContext;
		}

		protected ContextWrapper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public virtual Context BaseContext {
			get { return baseContext ?? this; }
		}
	}

	public class ActivityNotFoundException : Exception
	{
		public ActivityNotFoundException (string message) : base (message)
		{
		}
	}

	public class ContentResolver : Java.Lang.Object
	{
		/// <summary>Opens file URIs (the picker answers with one) and content URIs of device files.</summary>
		public Stream OpenInputStream (Android.Net.Uri uri)
		{
			var path = uri.Path;
			if (path == null || !System.IO.File.Exists (path))
				throw new Java.IO.FileNotFoundException ("No content provider: " + uri);
			return new FileStream (path, FileMode.Open, FileAccess.Read);
		}
	}

	public interface ISharedPreferences : IJavaObject
	{
		bool GetBoolean (string key, bool defValue);
		int GetInt (string key, int defValue);
		string GetString (string key, string defValue);
		bool Contains (string key);
		ISharedPreferencesEditor Edit ();
	}

	public interface ISharedPreferencesEditor : IJavaObject
	{
		ISharedPreferencesEditor PutBoolean (string key, bool value);
		ISharedPreferencesEditor PutInt (string key, int value);
		ISharedPreferencesEditor PutString (string key, string value);
		ISharedPreferencesEditor Remove (string key);
		bool Commit ();
		void Apply ();
	}

	/// <summary>Preferences kept as lines "type key value" in DEVICE_ROOT/data/shared_prefs/NAME.txt.</summary>
	class SharedPreferences : Java.Lang.Object, ISharedPreferences
	{
		static readonly Dictionary<string, SharedPreferences> open = new Dictionary<string, SharedPreferences> ();
		readonly string file;
		readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public static SharedPreferences Get (string name)
		{
			lock (open) {
				var file = Path.Combine (Device.Dir ("data/shared_prefs").Path, name + ".txt");
				if (!open.TryGetValue (file, out var prefs))
					open [file] = prefs = new SharedPreferences (file);
				return prefs;
			}
		}

		/// <summary>Forgets the open files, as a restarted process would.</summary>
		internal static void Reset ()
		{
			lock (open)
				open.Clear ();
		}

		SharedPreferences (string file)
		{
			this.file = file;
			if (!System.IO.File.Exists (file))
				return;
			foreach (var line in System.IO.File.ReadAllLines (file)) {
				var parts = line.Split (' ', 3);
				if (parts.Length < 3)
					continue;
				values [parts [1]] = parts [0] switch {
					"bool" => bool.Parse (parts [2]),
					"int" => int.Parse (parts [2]),
					_ => (object) parts [2],
				};
			}
		}

		T Read<T> (string key, T defValue)
		{
			lock (values)
				return values.TryGetValue (key, out var v) && v is T t ? t : defValue;
		}

		public bool GetBoolean (string key, bool defValue) { return Read (key, defValue); }
		public int GetInt (string key, int defValue) { return Read (key, defValue); }
		public string GetString (string key, string defValue) { return Read (key, defValue); }

		public bool Contains (string key)
		{
			lock (values)
				return values.ContainsKey (key);
		}

		public ISharedPreferencesEditor Edit ()
		{
			return new Editor (this);
		}

		class Editor : Java.Lang.Object, ISharedPreferencesEditor
		{
			readonly SharedPreferences prefs;
			readonly Dictionary<string, object> changes = new Dictionary<string, object> ();

			public Editor (SharedPreferences prefs)
			{
				this.prefs = prefs;
			}

			public ISharedPreferencesEditor PutBoolean (string key, bool value) { changes [key] = value; return this; }
			public ISharedPreferencesEditor PutInt (string key, int value) { changes [key] = value; return this; }
			public ISharedPreferencesEditor PutString (string key, string value) { changes [key] = value; return this; }
			public ISharedPreferencesEditor Remove (string key) { changes [key] = null; return this; }

			public bool Commit ()
			{
				lock (prefs.values) {
					foreach (var pair in changes) {
						if (pair.Value == null)
							prefs.values.Remove (pair.Key);
						else
							prefs.values [pair.Key] = pair.Value;
					}
					var lines = prefs.values.OrderBy (p => p.Key, StringComparer.Ordinal).Select (p =>
						(p.Value is bool ? "bool" : p.Value is int ? "int" : "string") + " " + p.Key + " " + p.Value);
					System.IO.File.WriteAllLines (prefs.file, lines);
				}
				return true;
			}

			public void Apply ()
			{
				Commit ();
			}
		}
	}
}

namespace Android.Content.PM
{
	public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }

	[Flags]
	public enum PackageInfoFlags { None = 0, MetaData = 128 }

	public class ApplicationInfo : Java.Lang.Object
	{
		public string PackageName { get; set; }
	}

	public class PackageManager : Java.Lang.Object
	{
		public class NameNotFoundException : Exception
		{
			public NameNotFoundException (string name) : base (name)
			{
			}
		}

		/// <summary>Only this app is installed among the packages that the app asks for.</summary>
		public ApplicationInfo GetApplicationInfo (string packageName, PackageInfoFlags flags)
		{
			if (packageName != Device.PackageName)
				throw new NameNotFoundException (packageName);
			return new ApplicationInfo { PackageName = packageName };
		}
	}
}

namespace Android.Content.Res
{
	/// <summary>The app's Assets folder, copied beside the app's assembly.</summary>
	public class AssetManager : Java.Lang.Object
	{
		public Stream Open (string fileName)
		{
			var path = Path.Combine (Device.AppDirectory ?? AppContext.BaseDirectory, "Assets", fileName);
			if (!global::System.IO.File.Exists (path))
				throw new Java.IO.FileNotFoundException (fileName);
			return new FileStream (path, FileMode.Open, FileAccess.Read);
		}
	}

	public class Resources : Java.Lang.Object
	{
		public static Resources System { get; } = new Resources ();

		public Android.Util.DisplayMetrics DisplayMetrics {
			get {
				return new Android.Util.DisplayMetrics { WidthPixels = Device.ScreenWidth, HeightPixels = Device.ScreenHeight, Density = Device.Density };
			}
		}
	}
}

namespace Android.Util
{
	public class DisplayMetrics : Java.Lang.Object
	{
		public int WidthPixels { get; set; }
		public int HeightPixels { get; set; }
		public float Density { get; set; }
	}
}
