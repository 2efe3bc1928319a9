// Stand-in of Android.Graphics' small value types: Color (Xamarin's struct), ColorFilter, Point.
namespace Android.Graphics
{
	public struct Color
	{
		readonly int argb;

		public Color (int r, int g, int b, int a)
		{
			argb = (a & 0xff) << 24 | (r & 0xff) << 16 | (g & 0xff) << 8 | (b & 0xff);
		}
	}

	/// <summary>The type of ImageView.SetColorFilter's other overload (the app passes null to it).</summary>
	public class ColorFilter : Java.Lang.Object
	{
	}

	public class Point : Java.Lang.Object
	{
		public int X { get; set; }
		public int Y { get; set; }
	}
}
