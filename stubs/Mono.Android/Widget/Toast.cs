// Stand-in of Android.Widget.Toast: a shown toast is reported.
using Android.Content;
using Android.Host;

namespace Android.Widget
{
	public enum ToastLength { Short = 0, Long = 1 }

	public class Toast : Java.Lang.Object
	{
		readonly string text;

		Toast (string text)
		{
			this.text = text;
		}

		/// <summary>
		/// Duration is ignored here, unlike Android's timed display.
		/// </summary>
		public static Toast MakeText (Context context, string text, ToastLength duration)
		{
			return new Toast (text);
		}

		public void Show ()
		{
			Device.Report ("toast: " + text);
		}
	}
}
