// Stand-in of Android.Graphics.Matrix on SKMatrix, with Android's post (other × this) order.
using System;
using SkiaSharp;

namespace Android.Graphics
{
	public class Matrix : Java.Lang.Object
	{
		internal SKMatrix native = SKMatrix.Identity;

		public Matrix ()
		{
		}

		public bool IsIdentity {
			get { return native.IsIdentity; }
		}

		/// <summary>True when a rectangle stays an upright rectangle: scale and translate, or a quarter turn with them.</summary>
		public bool RectStaysRect ()
		{
			var m = native;
			if (m.Persp0 != 0 || m.Persp1 != 0 || m.Persp2 != 1)
				return false;
			return (m.SkewX == 0 && m.SkewY == 0 && m.ScaleX != 0 && m.ScaleY != 0) || (m.ScaleX == 0 && m.ScaleY == 0 && m.SkewX != 0 && m.SkewY != 0);
		}

		public void SetScale (float sx, float sy) { native = SKMatrix.CreateScale (sx, sy); }
		public void SetRotate (float degrees) { native = Rotation (degrees); }
		public bool PostRotate (float degrees) { return Post (Rotation (degrees)); }

		bool Post (SKMatrix other)
		{
			native = SKMatrix.Concat (other, native);
			return true;
		}

		/// <summary>As Skia's setRotate: sine and cosine snapped to zero, so quarter turns are exact.</summary>
		static SKMatrix Rotation (float degrees)
		{
			double rad = degrees * Math.PI / 180;
			float sin = (float) Math.Sin (rad), cos = (float) Math.Cos (rad);
			if (Math.Abs (sin) <= 1f / (1 << 16))
				sin = 0;
			if (Math.Abs (cos) <= 1f / (1 << 16))
				cos = 0;
			return new SKMatrix (cos, -sin, 0, sin, cos, 0, 0, 0, 1);
		}
	}
}
