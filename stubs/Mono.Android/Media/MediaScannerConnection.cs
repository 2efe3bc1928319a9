// Stand-in of Android.Media.MediaScannerConnection: the scan runs off the main looper and reports
// each file that it finds.
using System.IO;
using System.Threading;
using Android.Content;
using Android.Host;

namespace Android.Media
{
	public class MediaScannerConnection : Java.Lang.Object
	{
		public interface IOnScanCompletedListener : Android.Runtime.IJavaObject
		{
			void OnScanCompleted (string path, Android.Net.Uri uri);
		}

		/// <summary>
		/// Ignores context and mimeTypes; Android hands the mime types to the media scanner.
		/// </summary>
		public static void ScanFile (Context context, string [] paths, string [] mimeTypes, IOnScanCompletedListener callback)
		{
			ThreadPool.QueueUserWorkItem (_ => {
				foreach (var path in paths) {
					bool found = System.IO.File.Exists (path);
					var shown = Device.Root != null ? Path.GetRelativePath (Device.Root, Path.GetFullPath (path)) : path;
					Device.Report ((found ? "scanned: " : "scan found no file: ") + shown);
					callback?.OnScanCompleted (path, found ? Android.Net.Uri.FromFile (new Java.IO.File (path)) : null);
				}
			});
		}
	}
}
