// Stand-in of Android.Graphics.BitmapFactory on SkiaSharp's codecs: null for bytes it cannot decode, EXIF rotation ignored.
using System;
using System.IO;
using SkiaSharp;

namespace Android.Graphics
{
	public class BitmapFactory : Java.Lang.Object
	{
		public class Options : Java.Lang.Object
		{
			public bool InJustDecodeBounds { get; set; }
			public int InSampleSize { get; set; }
			public int OutWidth { get; set; }
			public int OutHeight { get; set; }
		}

		public static Bitmap DecodeByteArray (byte[] data, int offset, int length)
		{
			if (offset < 0 || length < 0 || offset + length > data.Length)
				throw new IndexOutOfRangeException ();
			return Decode (SKData.CreateCopy (new ReadOnlySpan<byte> (data, offset, length)), null);
		}

		public static Bitmap DecodeStream (Stream stream)
		{
			if (stream == null)
				return null;
			using (var copy = new MemoryStream ()) {
				stream.CopyTo (copy);
				return Decode (SKData.CreateCopy (copy.GetBuffer (), (ulong) copy.Length), null);
			}
		}

		public static Bitmap DecodeFile (string pathName)
		{
			return DecodeFile (pathName, null);
		}

		/// <summary>As Android: null (and the error logged) when the file is missing or not a picture.</summary>
		public static Bitmap DecodeFile (string pathName, Options opts)
		{
			if (!File.Exists (pathName)) {
				Console.Error.WriteLine ("BitmapFactory: Unable to decode stream: java.io.FileNotFoundException: " + pathName);
				return null;
			}
			return Decode (SKData.Create (pathName), opts);
		}

		static Bitmap Decode (SKData data, Options opts)
		{
			using (data)
			using (var codec = data == null ? null : SKCodec.Create (data)) {
				if (opts != null)
					opts.OutWidth = opts.OutHeight = -1;
				if (codec == null)
					return null;
				var info = codec.Info;
				int sample = 1;
				// Android rounds the sample size down to a power of two.
				while (opts != null && sample * 2 <= opts.InSampleSize)
					sample *= 2;
				var size = new SKSizeI (Math.Max (1, info.Width / sample), Math.Max (1, info.Height / sample));
				if (opts != null) {
					opts.OutWidth = size.Width;
					opts.OutHeight = size.Height;
					if (opts.InJustDecodeBounds)
						return null;
				}
				var full = new SKBitmap (new SKImageInfo (info.Width, info.Height, SKColorType.Rgba8888, SKAlphaType.Premul));
				var result = codec.GetPixels (full.Info, full.GetPixels ());
				if (result != SKCodecResult.Success && result != SKCodecResult.IncompleteInput) {
					full.Dispose ();
					return null;
				}
				if (sample == 1)
					return Bitmap.Decoded (full);
				var scaled = new SKBitmap (new SKImageInfo (size.Width, size.Height, SKColorType.Rgba8888, SKAlphaType.Premul));
				full.ScalePixels (scaled, new SKSamplingOptions (SKFilterMode.Linear));
				full.Dispose ();
				return Bitmap.Decoded (scaled);
			}
		}
	}
}
