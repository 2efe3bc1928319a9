// Drives the app on the device stand-in as the device shell does, one fresh device a test.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Host;
using SkiaSharp;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public abstract class AppHarness : IDisposable
{
	protected readonly string Root = Path.Combine (Path.GetTempPath (), "elronia-test-" + Guid.NewGuid ().ToString ("N"));

	/// <summary>Boots a fresh device; with launch, starts the launcher screen as the shell does.</summary>
	protected List<string> Boot (bool launch = true)
	{
		Device.Boot (typeof (ELRONIA.Resource).Assembly, Root);
		if (!launch)
			return new List<string> ();
		Device.Launch ();
		return Run ("");
	}

	/// <summary>Runs shell commands and returns every line they printed; fails on a crash.</summary>
	protected List<string> Run (params string [] commands)
	{
		var lines = new List<string> ();
		foreach (var c in commands)
			lines.AddRange (Device.Execute (c));
		Assert.DoesNotContain (lines, l => l.StartsWith ("crash:") || l.StartsWith ("error:"));
		return lines;
	}

	/// <summary>Writes a width × height PNG drawn by draw under the device's folder and returns its path.</summary>
	protected string WritePicture (string name, int width, int height, Action<SKCanvas> draw)
	{
		Directory.CreateDirectory (Root);
		var path = Path.Combine (Root, name);
		using (var bitmap = new SKBitmap (width, height)) {
			using (var canvas = new SKCanvas (bitmap))
				draw (canvas);
			using (var file = File.Create (path))
				bitmap.Encode (file, SKEncodedImageFormat.Png, 100);
		}
		return path;
	}

	public virtual void Dispose ()
	{
		Device.Shutdown ();
	}
}
