// Stand-in of Android.Graphics.Matrix on SKMatrix, with Android's pre (this × other) and post (other × this) order.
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

		public Matrix (Matrix src)
		{
			if (src != null)
				native = src.native;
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

		public void Reset () { native = SKMatrix.Identity; }
		public void Set (Matrix src) { native = src == null ? SKMatrix.Identity : src.native; }
		public void SetTranslate (float dx, float dy) { native = SKMatrix.CreateTranslation (dx, dy); }
		public void SetScale (float sx, float sy) { native = SKMatrix.CreateScale (sx, sy); }
		public void SetScale (float sx, float sy, float px, float py) { native = SKMatrix.CreateScale (sx, sy, px, py); }
		public void SetRotate (float degrees) { native = Rotation (degrees, 0, 0); }
		public void SetRotate (float degrees, float px, float py) { native = Rotation (degrees, px, py); }

		public bool PreTranslate (float dx, float dy) { return Pre (SKMatrix.CreateTranslation (dx, dy)); }
		public bool PreScale (float sx, float sy) { return Pre (SKMatrix.CreateScale (sx, sy)); }
		public bool PreScale (float sx, float sy, float px, float py) { return Pre (SKMatrix.CreateScale (sx, sy, px, py)); }
		public bool PreRotate (float degrees) { return Pre (Rotation (degrees, 0, 0)); }
		public bool PreRotate (float degrees, float px, float py) { return Pre (Rotation (degrees, px, py)); }
		public bool PreConcat (Matrix other) { return Pre (other.native); }

		public bool PostTranslate (float dx, float dy) { return Post (SKMatrix.CreateTranslation (dx, dy)); }
		public bool PostScale (float sx, float sy) { return Post (SKMatrix.CreateScale (sx, sy)); }
		public bool PostScale (float sx, float sy, float px, float py) { return Post (SKMatrix.CreateScale (sx, sy, px, py)); }
		public bool PostRotate (float degrees) { return Post (Rotation (degrees, 0, 0)); }
		public bool PostRotate (float degrees, float px, float py) { return Post (Rotation (degrees, px, py)); }
		public bool PostConcat (Matrix other) { return Post (other.native); }

		public bool Invert (Matrix inverse)
		{
			if (!native.TryInvert (out var inv))
				return false;
			if (inverse != null)
				inverse.native = inv;
			return true;
		}

		/// <summary>Maps the x, y pairs of pts in place.</summary>
		public void MapPoints (float[] pts)
		{
			for (int i = 0; i + 1 < pts.Length; i += 2) {
				var p = native.MapPoint (pts [i], pts [i + 1]);
				pts [i] = p.X;
				pts [i + 1] = p.Y;
			}
		}

		public void GetValues (float[] values)
		{
			native.GetValues (values);
		}

		public void SetValues (float[] values)
		{
			native = new SKMatrix (values);
		}

		bool Pre (SKMatrix other)
		{
			native = SKMatrix.Concat (native, other);
			return true;
		}

		bool Post (SKMatrix other)
		{
			native = SKMatrix.Concat (other, native);
			return true;
		}

		/// <summary>As Skia's setRotate: sine and cosine snapped to zero, so quarter turns are exact.</summary>
		static SKMatrix Rotation (float degrees, float px, float py)
		{
			double rad = degrees * Math.PI / 180;
			float sin = (float) Math.Sin (rad), cos = (float) Math.Cos (rad);
			if (Math.Abs (sin) <= 1f / (1 << 16))
				sin = 0;
			if (Math.Abs (cos) <= 1f / (1 << 16))
				cos = 0;
			return new SKMatrix (cos, -sin, sin * py + (1 - cos) * px, sin, cos, -sin * px + (1 - cos) * py, 0, 0, 1);
		}
	}
}
