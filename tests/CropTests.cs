// The crop library: the album crop step in the editor, the CropImage screen, Util and
// MonitoredActivity's lifecycle listeners, called through the binding as the app calls them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Host;
using Android.OS;
using SimpleCropImage;
using SkiaSharp;
using Xunit;

public class CropTests : AppHarness
{
	/// <summary>
	/// Static, so the Host that the device builds from the intent's type can write to it;
	/// LifecycleListenersHearEachStep clears it before it starts.
	/// </summary>
	static readonly List<string> heard = new List<string> ();

	public class Host : MonitoredActivity
	{
		public Host ()
		{
			ActivityCreated += (s, e) => heard.Add ("created " + (e.P0 == this));
			ActivityStarted += (s, e) => heard.Add ("started");
			ActivityResumed += (s, e) => heard.Add ("resumed");
			ActivityPaused += (s, e) => heard.Add ("paused");
			ActivityStopped += (s, e) => heard.Add ("stopped");
			ActivityDestroyed += (s, e) => heard.Add ("destroyed");
			// A second listener beside the event handlers, so the test hears one step through a
			// LifeCycleAdapter subclass too.
			AddLifeCycleListener (new Adapter ());
		}
	}

	class Adapter : MonitoredActivity.LifeCycleAdapter
	{
		public override void OnActivityStopped (MonitoredActivity p0)
		{
			heard.Add ("adapter stopped");
		}
	}

	class Closing : Java.Lang.Object, Java.IO.ICloseable
	{
		public bool Closed;

		/// <summary>
		/// Sets Closed and then throws, so CloseSilently is shown both to call Close and to swallow
		/// its exception.
		/// </summary>
		public void Close ()
		{
			Closed = true;
			throw new Java.IO.IOException ("already closed");
		}
	}

	/// <summary>A width × height picture: red left third, middle third in the given colour, blue right third.</summary>
	string Picture (string name, int width, int height, SKColor middle)
	{
		// With width 300 the thirds are x 0–100 red, 100–200 middle colour and 200–300 blue.
		return WritePicture (name, width, height, canvas => {
			canvas.Clear (SKColors.Blue);
			canvas.DrawRect (new SKRect (0, 0, width / 3, height), new SKPaint { Color = SKColors.Red });
			canvas.DrawRect (new SKRect (width / 3, 0, width * 2 / 3, height), new SKPaint { Color = middle });
		});
	}

	/// <summary>The colour in the middle of the GL surface's frame that `screen` writes.</summary>
	SKColor Shown ()
	{
		// Takes the file path after the seven characters of "frame: ".
		var frame = Run ("screen").Single (l => l.StartsWith ("frame: ")).Substring (7);
		using (var b = SKBitmap.Decode (frame))
			return b.GetPixel (b.Width / 2, b.Height / 2);
	}

	static void AssertNear (SKColor want, SKColor got)
	{
		// Sums the channel differences, so a blend at the edge of a region still passes, while red
		// against lime (255 + 255) fails.
		Assert.True (Math.Abs (want.Red - got.Red) + Math.Abs (want.Green - got.Green) + Math.Abs (want.Blue - got.Blue) < 60, want + " != " + got);
	}

	Activity Start (Intent intent)
	{
		// A request code of -1 asks for no result; the empty Run lets the device reach the new
		// screen before Device.Top is read.
		Device.StartActivity (null, intent, -1);
		Run ("");
		return Device.Top;
	}

	[Fact]
	public void AlbumPictureIsCroppedSquareIntoTheEditor ()
	{
		Boot ();
		// The cancelled album pick must leave the camera picture on the surface, which the next
		// line checks.
		Run ("lens " + Picture ("lens.png", 90, 90, SKColors.Yellow), "tap openCameraButton", "tap albumButton", "cancel");
		AssertNear (SKColors.Yellow, Shown ());
		var started = Run ("tap albumButton", "pick " + Picture ("album.png", 900, 300, SKColors.Lime));
		Assert.Contains (started, l => l.StartsWith ("activity started: CropImage") && l.Contains ("outputX=640"));
		var finished = Run ("tap save").Single (l => l.StartsWith ("activity finished: CropImage result=Ok"));
		Assert.Equal ("MainNornelioActivity", Device.Top.GetType ().Name);
		// Takes the path from the report line up to the next comma or closing brace.
		using (var crop = SKBitmap.Decode (finished.Split ("image-path=") [1].Split (',', '}') [0])) {
			Assert.Equal ((640, 640), (crop.Width, crop.Height));
			// A square crop of the 900 × 300 picture, centred as CropRect does, spans x 300–600,
			// exactly the lime third, so both edges of the scaled crop stay lime.
			AssertNear (SKColors.Lime, crop.GetPixel (4, 320));
			AssertNear (SKColors.Lime, crop.GetPixel (635, 320));
		}
		AssertNear (SKColors.Lime, Shown ());
	}

	[Fact]
	public void CropScreenSavesDiscardsAndRotates ()
	{
		Boot (false);
		var file = Picture ("picture.png", 300, 90, SKColors.Lime);
		var original = File.ReadAllBytes (file);
		Start (new Intent (Application.Context, typeof (CropImage)).PutExtra ("image-path", file));
		Assert.Contains ("activity finished: CropImage result=Canceled", Run ("tap discard"));
		// Discard finishes with Canceled and never writes, so the file keeps its bytes.
		Assert.Equal (original, File.ReadAllBytes (file));

		Start (new Intent (Application.Context, typeof (CropImage)).PutExtra ("image-path", file)
			.PutExtra ("aspectX", 2).PutExtra ("aspectY", 1).PutExtra ("outputX", 60).PutExtra ("outputY", 30));
		var lines = Run ("tap rotateRight", "tap save");
		Assert.Contains (lines, l => l.StartsWith ("activity finished: CropImage result=Ok") && l.Contains ("image-path=" + file));
		// turned a quarter clockwise the picture is 90 × 300, red on top: the 2:1 crop is its middle 90 × 45, green
		using (var crop = SKBitmap.Decode (file)) {
			// The 90 × 45 crop has the same 2:1 ratio as the 60 × 30 output, so transform scales
			// it by 60 / 90 ≈ 0.67 (under 0.9) to exactly 60 × 30.
			Assert.Equal ((60, 30), (crop.Width, crop.Height));
			AssertNear (SKColors.Lime, crop.GetPixel (2, 2));
			AssertNear (SKColors.Lime, crop.GetPixel (57, 27));
		}
	}

	[Fact]
	public void UtilWorksForItsCallers ()
	{
		Boot (false);
		var host = (MonitoredActivity) Start (new Intent (Application.Context, typeof (Host)));
		var picture = BitmapFactory.DecodeFile (Picture ("picture.png", 300, 90, SKColors.Lime));

		var turned = Util.RotateImage (picture, -90);
		Assert.Equal ((90, 300), (turned.Width, turned.Height));
		// A quarter turn counter-clockwise brings the blue right third to the top.
		Assert.Equal ((uint) SKColors.Blue, (uint) turned.GetPixel (45, 5));

		var thumb = Util.Transform (new Matrix (), picture, 30, 30, true);
		Assert.Equal ((30, 30), (thumb.Width, thumb.Height));
		// Scale is 30 / 90; the 100 × 30 result is cut from x 35, which is original x 105–195, all
		// lime.
		Assert.Equal ((uint) SKColors.Lime, (uint) thumb.GetPixel (15, 15));
		var centred = Util.Transform (new Matrix (), picture, 400, 100, false);
		Assert.Equal ((400, 100), (centred.Width, centred.Height));
		// Without scaleUp the 300 × 90 picture, smaller than 400 × 100, is centred at x 50, y 5,
		// so x 20 stays transparent and x 60 is source x 10, red.
		Assert.Equal (0, centred.GetPixel (20, 50));
		Assert.Equal ((uint) SKColors.Red, (uint) centred.GetPixel (60, 50));

		Assert.Equal (0, Util.GetOrientationInDegree (host));
		Assert.NotNull (Util.CreateNativeAllocOptions ());
		var closing = new Closing ();
		Util.CloseSilently (closing);
		Assert.True (closing.Closed);

		bool? onMain = null;
		// Started on the main looper, as the crop screen's Save is; the job itself runs on a pool
		// thread, so onMain ends false.
		Looper.MainLooper.Run (() => Util.StartBackgroundJob (host, null, "Working", new Java.Lang.Runnable (() => onMain = Looper.MainLooper.IsCurrent), new Handler ()));
		var lines = Run ("");
		Assert.False (onMain);
		// The dialog shows once, and is dismissed after the job through the handler's Cleanup.
		Assert.Equal (new [] { "progress: Working", "progress dismissed" }, lines.Where (l => l.StartsWith ("progress")));
	}

	[Fact]
	public void LifecycleListenersHearEachStep ()
	{
		Boot (false);
		heard.Clear ();
		Start (new Intent (Application.Context, typeof (Host)));
		Run ("back");
		// "created True" shows that the event's argument is the Host itself.
		Assert.Equal (new [] { "created True", "started", "resumed", "paused", "stopped", "adapter stopped", "destroyed" }, heard);
	}
}
