// The tutorial popovers and their counts, and the editor's layout that the bars rely on.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Android.Host;
using ELRONIA;
using SkiaSharp;
using Xunit;

public class ViewsTests : AppHarness
{
	List<string> PopoverTexts (params string[] commands)
	{
		// Keeps only the lines of a view with id textView and type TextView, and returns their
		// quoted text in screen order.
		return Run (commands).Select (l => Regex.Match (l, "^ *textView TextView .* text=\"([^\"]*)\"")).Where (m => m.Success).Select (m => m.Groups [1].Value).ToList ();
	}

	[Fact]
	public void TutorialPopoversShowTheFirstThreeTimesPerMode ()
	{
		Boot ();
		for (int visit = 1; visit <= 4; visit++) {
			Run ("tap openCameraButton");
			var normal = PopoverTexts ("screen");
			var mirror = PopoverTexts ("tap mirrorButton", "screen");
			Run ("back");
			if (visit <= 3) {
				Assert.Equal (new [] { "TAKE PHOTO", "OVERLAY", "MIRROR", "ALBUM" }, normal);
				Assert.Equal (new [] { "TAKE PHOTO", "ALBUM" }, mirror);
			} else {
				Assert.Empty (normal);
				Assert.Empty (mirror);
			}
		}
		// Bubbles first shown after the editor's layout pass sit against their buttons, above and below.
		var screen = Run ("tap openCameraButton", "tap overlayButton", "screen");
		// The dictionary is keyed by bubble text, so two bubbles with the same text would throw.
		// Each entry's bounds come from its own line.
		var text = screen.Where (l => l.Contains ("textView TextView")).ToDictionary (l => Regex.Match (l, "text=\"([^\"]*)\"").Groups [1].Value, l => Bounds (new List<string> { l }, "textView"));
		var camera = Bounds (screen, "cameraButton");
		var album = Bounds (screen, "albumButton");
		// In overlay mode the camera bubble reads TAKE 2 PHOTOS. Its bottom edge meets the camera
		// button's top, and the album bubble starts at the album button's bottom.
		Assert.Equal (camera.y, text ["TAKE 2 PHOTOS"].y + text ["TAKE 2 PHOTOS"].h);
		Assert.Equal (album.y + album.h, text ["ALBUM"].y);
		Run ("back");
		// The counts are read back from the preferences file, as after a restart.
		Device.Shutdown ();
		Boot (false);
		Assert.Equal (3, Global.GetNormalTutorialCount ());
		Assert.Equal (3, Global.GetMirrorTutorialCount ());
		Assert.Equal (3, Global.GetMirrorOverlayCount ());
	}

	static (int x, int y, int w, int h) Bounds (List<string> screen, string name)
	{
		// Matches the view by id either in the middle of a line or at its start, taking the first
		// such line.
		var m = Regex.Match (screen.First (l => l.Contains (" " + name + " ") || l.TrimStart ().StartsWith (name + " ")), "@(\\d+),(\\d+) (\\d+)x(\\d+)");
		return (int.Parse (m.Groups [1].Value), int.Parse (m.Groups [2].Value), int.Parse (m.Groups [3].Value), int.Parse (m.Groups [4].Value));
	}

	[Fact]
	public void BarsOpenBetweenTheSquarePictureAndTheBottomNav ()
	{
		Boot ();
		var photo = WritePicture ("lens.png", 800, 600, canvas => canvas.Clear (SKColors.Orange));
		var screen = Run ("lens " + photo, "tap openCameraButton", "tap cameraButton", "screen");
		var picture = Bounds (screen, "MultiTextureSurfaceView");
		var bar = Bounds (screen, "FiltersTextFramesBarView");
		var nav = Bounds (screen, "bottomNavView");
		// The surface is a 1080 wide square. The bar sits flush under it at full width, and the
		// nav sits flush under the bar.
		Assert.Equal ((1080, 1080), (picture.w, picture.h));
		Assert.Equal ((0, picture.y + picture.h, 1080), (bar.x, bar.y, bar.w));
		Assert.Equal (nav.y, bar.y + bar.h);
	}
}
