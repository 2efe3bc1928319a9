// The editor screen on the GL surface: what the screen's frame and the saved
// picture show, for lens pictures made here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using SkiaSharp;
using Xamarin.InAppBilling;
using Xunit;

/// <summary>
/// Drives the editor through text commands sent by Run. It builds lens pictures with Picture, then
/// reads back either the GL surface's frame through Screen or the file written to Pictures through
/// Saved. Each test boots, opens the editor on a lens picture and takes a photo. It then works the
/// bars and checks sampled pixels with Near against colours worked out by hand. The shared billing
/// flag is set only inside try and is cleared in finally.
/// </summary>
public class EditorTests : AppHarness
{
	/// <summary>
	/// Mid-grey, 100 on each channel, is the figure the blend sums below start from.
	/// </summary>
	static readonly SKColor Grey = new SKColor (100, 100, 100);

	/// <summary>An 800 by 800 picture: red top-left, green top-right, blue bottom half (or all one colour).</summary>
	string Picture (string name, SKColor? all = null)
	{
		// WritePicture returns the file's path, which the lens command takes. The four 400 by 400
		// quarters scale by 0.8 into the 640 frame, so the colour borders fall at 320.
		return WritePicture (name + ".png", 800, 800, canvas => {
			canvas.Clear (all ?? SKColors.Blue);
			if (all == null) {
				canvas.DrawRect (new SKRect (0, 0, 400, 400), new SKPaint { Color = SKColors.Red });
				canvas.DrawRect (new SKRect (400, 0, 800, 400), new SKPaint { Color = SKColors.Lime });
			}
		});
	}

	void OpenEditor (string lens)
	{
		Boot ();
		// The lens command gives the camera its picture before the editor opens. The wait below
		// polls screen at most 50 times, 100 ms apart, and simply stops after five seconds, so
		// Screen's Single fails later if no frame came.
		Run ("lens " + lens, "tap openCameraButton");
		// The activity adds its surface 200 ms after it opens; wait, as a user does, for the preview.
		for (int i = 0; i < 50 && !Run ("screen").Any (l => l.StartsWith ("frame: /")); i++)
			Thread.Sleep (100);
	}

	/// <summary>The screen command's view lines and the GL surface's frame.</summary>
	(List<string> Views, SKBitmap Frame) Screen ()
	{
		var lines = Run ("screen");
		// Single throws unless exactly one frame line is present. Substring (7) drops the seven
		// characters of "frame: " and leaves the path that SKBitmap.Decode reads.
		return (lines, SKBitmap.Decode (lines.Single (l => l.StartsWith ("frame: ")).Substring (7)));
	}

	static string ViewLine (List<string> lines, string id)
	{
		// TrimStart skips the indentation of nested views, and the space after id stops one id
		// from matching a longer one that starts with it. Single throws when the view is absent,
		// so callers use this as an existence check.
		return lines.Single (l => l.TrimStart ().StartsWith (id + " "));
	}

	SKBitmap Saved ()
	{
		// Single throws unless Pictures holds exactly one file, so each test must leave exactly
		// one saved picture.
		return SKBitmap.Decode (Directory.GetFiles (Path.Combine (Root, "sdcard", "Pictures")).Single ());
	}

	/// <summary>Saves with the tick, closes the ad that follows and returns the saved picture.</summary>
	SKBitmap Save ()
	{
		Run ("tap tickButton", "dialog Close");
		return Saved ();
	}

	static void Near (SKColor expected, SKColor actual, int tolerance = 8)
	{
		// Alpha is not compared. Red, green and blue may each differ by the tolerance, so with 8 a
		// reading of 107 still passes for Grey.
		Assert.True (Math.Abs (expected.Red - actual.Red) <= tolerance && Math.Abs (expected.Green - actual.Green) <= tolerance
			&& Math.Abs (expected.Blue - actual.Blue) <= tolerance, "expected " + expected + ", was " + actual);
	}

	/// <summary>Upright quadrants of Picture's picture in a 640 by 640 frame, clear of the watermark corner.</summary>
	static void AssertQuadrants (SKBitmap frame, SKColor topLeft, SKColor topRight, SKColor bottom)
	{
		// At the 0.8 scale, (160, 200) is in the red quarter and (440, 200) in the green one,
		// while (320, 480) lies below the 320 border in the blue half.
		Near (topLeft, frame.GetPixel (160, 200));
		Near (topRight, frame.GetPixel (440, 200));
		Near (bottom, frame.GetPixel (320, 480));
	}

	[Fact]
	public void PreviewShowsTheLensAndFlashAndSwitchFollow ()
	{
		OpenEditor (Picture ("lens"));
		AssertQuadrants (Screen ().Frame, SKColors.Red, SKColors.Lime, SKColors.Blue);
		// Each tap toggles the flash, and the button's image line follows it.
		Run ("tap flashButton");
		Assert.Contains ("image=FlashOnButton", ViewLine (Screen ().Views, "flashButton"));
		Run ("tap flashButton");
		Assert.Contains ("image=FlashOffButton", ViewLine (Screen ().Views, "flashButton"));
		// The front camera's preview is a mirror.
		Run ("tap switchCameraButton");
		AssertQuadrants (Screen ().Frame, SKColors.Lime, SKColors.Red, SKColors.Blue);
	}

	[Fact]
	public void TakePhotoShowsThePhotoAndOpensTheBars ()
	{
		OpenEditor (Picture ("lens"));
		// The grey lens set after the shot must not reach the frame, because the photo stays
		// frozen while the bars are open.
		Run ("tap cameraButton", "lens " + Picture ("grey", Grey));
		var screen = Screen ();
		AssertQuadrants (screen.Frame, SKColors.Red, SKColors.Lime, SKColors.Blue);
		// Once a photo is taken, the flash button carries the cancel image.
		Assert.Contains ("image=CancelButton", ViewLine (screen.Views, "flashButton"));
		// ViewLine throws for a missing bar button, so this loop asserts that all three exist.
		foreach (var id in new[] { "button_hsl", "button_filters", "button_frames" })
			ViewLine (screen.Views, id);
	}

	[Fact]
	public void HueTurnsTheSavedPicture ()
	{
		OpenEditor (Picture ("lens"));
		// +90 degrees: red becomes chartreuse, blue becomes rose.
		Run ("tap cameraButton", "tap button_hsl", "seek seekBarHue 27000", "tap tickButton");
		var saved = Save ();
		// Pure red at hue 0 moves to 90 degrees, which is (127.5, 255, 0) and is checked as 128
		// within tolerance. Blue at 240 moves to 330.
		Near (new SKColor (128, 255, 0), saved.GetPixel (160, 200));
		Near (new SKColor (255, 0, 128), saved.GetPixel (320, 480));
	}

	[Fact]
	public void FiltersBlendTheirTextureAndASecondTapRemovesIt ()
	{
		OpenEditor (Picture ("grey", Grey));
		Run ("tap cameraButton", "tap button_filters", "tap imageViewFilter1");
		// Screen with the mid-grey texture: 1 - (1 - 100/255)(1 - 128/255)
		Near (new SKColor (178, 178, 178), Screen ().Frame.GetPixel (320, 320));
		// Tapping the active filter again clears it, back to plain Grey.
		Run ("tap imageViewFilter1");
		Near (Grey, Screen ().Frame.GetPixel (320, 320));
		// Filter5 multiplies: 100 * 128 / 255
		Run ("tap imageViewFilter5", "tap tickButton");
		Near (new SKColor (50, 50, 50), Save ().GetPixel (320, 320));
	}

	[Fact]
	public void FrameIsDrawnOverThePicture ()
	{
		OpenEditor (Picture ("grey", Grey));
		Run ("tap cameraButton", "tap button_frames", "tap imageViewFrame1", "tap tickButton");
		var saved = Save ();
		// The points x = 4 and y = 636 lie in the frame's border on the left and bottom edges of
		// the 640 picture, while the centre keeps the photo's grey.
		Near (SKColors.White, saved.GetPixel (4, 320));
		Near (SKColors.White, saved.GetPixel (320, 636));
		Near (Grey, saved.GetPixel (320, 320));
	}

	[Fact]
	public void HorizontalMirrorSavesALeftRightSymmetricPicture ()
	{
		OpenEditor (Picture ("lens"));
		Run ("tap mirrorButton", "tap cameraButton", "tap tickButton");
		var saved = Save ();
		// Offset 0.25: each half shows the middle half of the photo, red then green.
		Near (SKColors.Red, saved.GetPixel (60, 200));
		Near (SKColors.Lime, saved.GetPixel (260, 200));
		// Rows in both the top and bottom colours, and columns 10 to 310 in steps of 25, are each
		// compared with their reflection across 319.5, using a tolerance of 12.
		foreach (var y in new[] { 200, 300, 500 })
			for (int x = 10; x < 320; x += 25)
				Near (saved.GetPixel (x, y), saved.GetPixel (639 - x, y), 12);
	}

	[Fact]
	public void DarkenOverlayKeepsTheDarkerPixel ()
	{
		OpenEditor (Picture ("lens"));
		Run ("tap overlayButton", "tap cameraButton", "lens " + Picture ("grey", Grey), "tap cameraButton",
			"tap imageViewOverlay2", "tap tickButton");
		// Darken keeps the lower channel of photo and grey: red (255, 0, 0) against 100 gives
		// (100, 0, 0), and green and blue work the same way.
		AssertQuadrants (Save (), new SKColor (100, 0, 0), new SKColor (0, 100, 0), new SKColor (0, 0, 100));
	}

	[Fact]
	public void SaveWritesThePictureThenTheInterstitialLeadsToShare ()
	{
		OpenEditor (Picture ("lens"));
		var lines = Run ("tap cameraButton", "tap tickButton");
		// All of these lines come back from the one Run that taps the tick.
		Assert.Contains ("hud: Saving Image", lines);
		Assert.Contains (lines, l => l.StartsWith ("scanned: sdcard/Pictures/nornelio_"));
		// Equal checks both order and count: the mode event comes first, then filter and frame at
		// -1 because none was picked.
		Assert.Equal (new[] { "analytics: mode_NORMAL from_camera", "analytics: filter -1", "analytics: frame -1" },
			lines.Where (l => l.StartsWith ("analytics:")));
		var saved = Saved ();
		// The saved file has the 640 by 640 frame size, not the 800 by 800 size of the lens
		// picture.
		Assert.Equal ((640, 640), (saved.Width, saved.Height));
		AssertQuadrants (saved, SKColors.Red, SKColors.Lime, SKColors.Blue);
		Assert.Contains (lines, l => l.StartsWith ("dialog: Advertisement"));
		// Closing the advertisement is what opens the share chooser.
		Assert.Contains (Run ("dialog Close"), l => l.StartsWith ("intent opened: share act=android.intent.action.SEND typ=image/*") && l.EndsWith ("chooser=\"Share\""));
	}

	[Fact]
	public void CancelAndBackReturnToThePreview ()
	{
		OpenEditor (Picture ("lens"));
		Run ("tap cameraButton", "lens " + Picture ("grey", Grey), "tap flashButton");
		var screen = Screen ();
		// The flash button now cancels the photo. The live grey lens shows again, the bar buttons
		// are gone and the button has its flash image back.
		Near (Grey, screen.Frame.GetPixel (320, 320));
		Assert.Contains ("image=FlashOffButton", ViewLine (screen.Views, "flashButton"));
		Assert.DoesNotContain (screen.Views, l => l.Contains ("button_hsl"));
		// Going back from a second photo also returns to the preview, now on the quartered lens. A
		// further back leaves the editor as Canceled.
		Run ("tap cameraButton", "lens " + Picture ("lens"), "back");
		AssertQuadrants (Screen ().Frame, SKColors.Red, SKColors.Lime, SKColors.Blue);
		Assert.Contains ("activity finished: MainNornelioActivity result=Canceled", Run ("back"));
	}

	[Fact]
	public void WatermarkCornerOpensTheUnlockScreenAndGoesWhenUnlocked ()
	{
		OpenEditor (Picture ("grey", Grey));
		Run ("tap cameraButton");
		// Before unlocking, a watermark covers the top-right corner at (576, 64).
		Assert.NotEqual (Grey, Screen ().Frame.GetPixel (576, 64));
		// The touch lands near the top-right of the surface view, where the watermark sits.
		Assert.Contains ("activity started: UnlockAllActivity {iapTarget=unlockall}", Run ("touch MultiTextureSurfaceView 1040 40"));
		// Paid is static and shared, so finally resets it even when the assert fails.
		BillingHandler.Paid = true;
		try {
			Assert.Contains ("activity finished: UnlockAllActivity result=Ok", Run ("tap unlockAllButton"));
		} finally {
			BillingHandler.Paid = false;
		}
		Run ("tap tickButton");
		// With the purchase done, the saved picture is plain grey where the watermark was.
		Near (Grey, Saved ().GetPixel (576, 64));
	}
}
