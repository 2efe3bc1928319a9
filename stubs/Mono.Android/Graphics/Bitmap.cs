// Stand-in of Android.Graphics.Bitmap on SkiaSharp: pixels are RGBA bytes, premultiplied, as Android's ARGB_8888 keeps them.
using System;
using System.IO;
using SkiaSharp;

namespace Android.Graphics
{
	public sealed class Bitmap : Java.Lang.Object
	{
		SKBitmap native;
		readonly int width, height;

		Bitmap (SKBitmap native, bool mutable)
		{
			this.native = native;
			width = native.Width;
			height = native.Height;
			IsMutable = mutable;
		}

		/// <summary>Stand-in member: the pixels (Rgba8888, premultiplied), e.g. for GLUtils.TexImage2D.</summary>
		public SKBitmap Native {
			get {
				if (native == null)
					throw new InvalidOperationException ("Can't use a recycled bitmap");
				return native;
			}
		}

		/// <summary>An immutable Bitmap over decoded Rgba8888 premultiplied pixels, as BitmapFactory gives.</summary>
		internal static Bitmap Decoded (SKBitmap bitmap)
		{
			return new Bitmap (bitmap, false);
		}

		static SKBitmap NewNative (int w, int h)
		{
			if (w <= 0 || h <= 0)
				throw new ArgumentException ("width and height must be > 0");
			var b = new SKBitmap (new SKImageInfo (w, h, SKColorType.Rgba8888, SKAlphaType.Premul));
			b.Erase (SKColors.Transparent);
			return b;
		}

		public int Width { get { return width; } }
		public int Height { get { return height; } }
		public bool IsMutable { get; private set; }
		public void Recycle ()
		{
			native?.Dispose ();
			native = null;
		}

		/// <summary>Copies the buffer's bytes from its position, row by row, into the pixels (RGBA, as Android's ARGB_8888 keeps them).</summary>
		public void CopyPixelsFromBuffer (Java.Nio.Buffer src)
		{
			int bytes = Native.ByteCount;
			if (src.Remaining () * src.elementSize < bytes)
				throw new ArgumentException ("Buffer not large enough for pixels");
			unsafe {
				new Span<byte> ((void*) src.Address, bytes).CopyTo (new Span<byte> ((void*) native.GetPixels (), bytes));
			}
			native.NotifyPixelsChanged ();
			src.Position (src.Position () + bytes / src.elementSize);
		}

		/// <summary>The colour at x, y as a non-premultiplied ARGB int.</summary>
		public int GetPixel (int x, int y)
		{
			if (x < 0 || y < 0 || x >= width || y >= height)
				throw new ArgumentException ("x and y must be inside the bitmap");
			return (int) (uint) Native.GetPixel (x, y);
		}

		public bool Compress (CompressFormat format, int quality, Stream stream)
		{
			if (stream == null)
				throw new NullReferenceException ();
			if (quality < 0 || quality > 100)
				throw new ArgumentException ("quality must be 0..100");
			return Native.Encode (stream, format.format, quality);
		}

		public static Bitmap CreateBitmap (int width, int height, Config config)
		{
			var b = new Bitmap (NewNative (width, height), true);
			if (config == Config.Rgb565)
				b.native.Erase (SKColors.Black);
			return b;
		}

		public static Bitmap CreateBitmap (Bitmap source, int x, int y, int width, int height)
		{
			return CreateBitmap (source, x, y, width, height, null, false);
		}

		/// <summary>As Android: the subset x, y, width, height drawn through m into the bounds of its transformed rectangle, moved to the origin.</summary>
		public static Bitmap CreateBitmap (Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
		{
			if (x < 0 || y < 0)
				throw new ArgumentException ("x and y must be >= 0");
			if (width <= 0 || height <= 0)
				throw new ArgumentException ("width and height must be > 0");
			if (x + width > source.Width)
				throw new ArgumentException ("x + width must be <= bitmap.width()");
			if (y + height > source.Height)
				throw new ArgumentException ("y + height must be <= bitmap.height()");
			bool identity = m == null || m.IsIdentity;
			if (!source.IsMutable && x == 0 && y == 0 && width == source.Width && height == source.Height && identity)
				return source;
			var dst = new SKRect (0, 0, width, height);
			var device = identity ? dst : m.native.MapRect (dst);
			var result = NewNative ((int) Math.Round (device.Width), (int) Math.Round (device.Height));
			using (var canvas = new SKCanvas (result))
			using (var paint = new SKPaint { IsAntialias = !identity && !m.RectStaysRect () }) {
				canvas.Translate (-device.Left, -device.Top);
				if (!identity)
					canvas.Concat (m.native);
				var sampling = new SKSamplingOptions (filter && !identity ? SKFilterMode.Linear : SKFilterMode.Nearest);
				canvas.DrawBitmap (source.Native, new SKRect (x, y, x + width, y + height), dst, sampling, paint);
			}
			return new Bitmap (result, true);
		}

		public static Bitmap CreateScaledBitmap (Bitmap src, int dstWidth, int dstHeight, bool filter)
		{
			var m = new Matrix ();
			if (src.Width != dstWidth || src.Height != dstHeight)
				m.SetScale (dstWidth / (float) src.Width, dstHeight / (float) src.Height);
			return CreateBitmap (src, 0, 0, src.Width, src.Height, m, filter);
		}

		public sealed class Config : Java.Lang.Object
		{
			public static readonly Config Argb8888 = new Config ();
			public static readonly Config Rgb565 = new Config ();
		}

		public sealed class CompressFormat : Java.Lang.Object
		{
			internal readonly SKEncodedImageFormat format;

			CompressFormat (SKEncodedImageFormat format)
			{
				this.format = format;
			}

			public static readonly CompressFormat Jpeg = new CompressFormat (SKEncodedImageFormat.Jpeg);
			public static readonly CompressFormat Png = new CompressFormat (SKEncodedImageFormat.Png);
		}
	}
}
