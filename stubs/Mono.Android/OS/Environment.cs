// Stand-in of Android.OS.Environment and Build: the device's external storage is DEVICE_ROOT/sdcard.
using Android.Host;

namespace Android.OS
{
	public static class Environment
	{
		public const string MediaMounted = "mounted";
		public const string DirectoryPictures = "Pictures";

		public static string ExternalStorageState {
			// Always mounted in this stub; Android reports the storage's actual state.
			get { return MediaMounted; }
		}

		public static Java.IO.File ExternalStorageDirectory {
			get { return Device.Dir ("sdcard"); }
		}

		public static Java.IO.File GetExternalStoragePublicDirectory (string type)
		{
			return new Java.IO.File (ExternalStorageDirectory, type);
		}
	}

	public enum BuildVersionCodes { JellyBean = 16, Lollipop = 21 }

	public static class Build
	{
		public static class VERSION
		{
			/// <summary>The stand-in's API level.</summary>
			public static BuildVersionCodes SdkInt {
				get { return BuildVersionCodes.Lollipop; }
			}
		}
	}
}
