// Stand-in of Android.Opengl.GLSurfaceView and GLUtils: the renderer runs on its own GL thread with
// a Mesa ES 2 context on a pbuffer of the holder's fixed size; each drawn frame is kept so that the
// device's screen command can write it as a PNG.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Android.Content;
using Android.Graphics;
using Android.Host;
using Android.Views;
using Javax.Microedition.Khronos.Egl;
using Javax.Microedition.Khronos.Opengles;
using SkiaSharp;

namespace Android.Opengl
{
	public enum Rendermode { WhenDirty = 0, Continuously = 1 }

	public class GLSurfaceView : SurfaceView
	{
		public interface IRenderer : Android.Runtime.IJavaObject
		{
			void OnSurfaceCreated (IGL10 gl, EGLConfig config);
			void OnSurfaceChanged (IGL10 gl, int width, int height);
			void OnDrawFrame (IGL10 gl);
		}

		readonly object gate = new object ();
		readonly Queue<Action> events = new Queue<Action> ();
		IRenderer renderer;
		int clientVersion = 1;
		bool requested = true, paused, drawing;
		byte [] lastFrame;
		int frameWidth, frameHeight;

		public GLSurfaceView (Context context) : base (context)
		{
		}

		public Rendermode RenderMode { get; set; } = Rendermode.Continuously;

		public void SetEGLContextClientVersion (int version)
		{
			// In this stub the call is accepted at any time. Android throws IllegalStateException
			// once setRenderer has run. Here the value takes effect if it is set before the loop
			// makes its context at the first resize.
			clientVersion = version;
		}

		public void SetRenderer (IRenderer renderer)
		{
			if (this.renderer != null)
				throw new InvalidOperationException ("setRenderer has already been called for this instance.");
			this.renderer = renderer;
			new Thread (Loop) { IsBackground = true, Name = "GLThread" }.Start ();
			Device.AddBusySource (() => {
				lock (gate)
					return drawing || !Gone && (events.Count > 0 || (requested && !paused));
			});
		}

		public void QueueEvent (Action action)
		{
			lock (gate) {
				events.Enqueue (action);
				Monitor.PulseAll (gate);
			}
		}

		public void RequestRender ()
		{
			lock (gate) {
				requested = true;
				Monitor.PulseAll (gate);
			}
		}

		public virtual void OnPause ()
		{
			// Only drawing stops. The context stays, so resuming brings no new OnSurfaceCreated.
			// Android by default releases the EGL context on pause and makes a new one on resume.
			lock (gate)
				paused = true;
		}

		public virtual void OnResume ()
		{
			lock (gate) {
				paused = false;
				requested = true;
				Monitor.PulseAll (gate);
			}
		}

		/// <summary>A view whose activity is destroyed gets no surface, as its window is gone.</summary>
		bool Gone {
			get { return Context is Android.App.Activity a && a.destroyed; }
		}

		internal override void OnSurfaceSize ()
		{
			lock (gate)
				Monitor.PulseAll (gate);
		}

		void Loop ()
		{
			Egl egl = null;
			IGL10 gl = new GL10 ();
			int width = 0, height = 0;
			while (true) {
				Action action = null;
				bool resize = false;
				lock (gate) {
					while (true) {
						if (Gone)
							return;
						resize = SurfaceWidth > 0 && (SurfaceWidth != width || SurfaceHeight != height);
						if (resize)
							break;
						if (width > 0 && events.Count > 0) {
							action = events.Dequeue ();
							drawing = true;
							break;
						}
						if (width > 0 && !paused && (requested || RenderMode == Rendermode.Continuously)) {
							requested = false;
							drawing = true;
							break;
						}
						Monitor.Wait (gate, RenderMode == Rendermode.Continuously ? 16 : Timeout.Infinite);
					}
					width = SurfaceWidth;
					height = SurfaceHeight;
				}
				try {
					if (resize) {
						bool created = egl == null;
						egl ??= new Egl (clientVersion);
						egl.MakeSurface (width, height);
						if (created)
							renderer.OnSurfaceCreated (gl, new EGLConfig (egl.Config));
						renderer.OnSurfaceChanged (gl, width, height);
						RequestRender ();
					} else if (action != null) {
						action ();
					} else {
						renderer.OnDrawFrame (gl);
						var pixels = new byte [width * height * 4];
						GLES20.ReadPixels (width, height, pixels);
						lock (gate) {
							lastFrame = pixels;
							frameWidth = width;
							frameHeight = height;
						}
					}
				} catch (Exception e) {
					Device.Crash (e);
				} finally {
					lock (gate)
						drawing = false;
				}
			}
		}

		/// <summary>Stand-in extra for the device's screen command: writes the last drawn frame as a PNG, or returns null before the first.</summary>
		public string WriteLastFrame (string pngPath)
		{
			byte [] pixels;
			int width, height;
			lock (gate) {
				pixels = lastFrame;
				width = frameWidth;
				height = frameHeight;
			}
			if (pixels == null)
				return null;
			using (var bitmap = GLUtils.FromGL (pixels, width, height))
			using (var data = bitmap.Encode (SKEncodedImageFormat.Png, 100))
			using (var file = File.Create (pngPath))
				data.SaveTo (file);
			return pngPath;
		}
	}

	public static class GLUtils
	{
		/// <summary>Uploads the bitmap's pixels, top row first, as RGBA to the bound texture.</summary>
		public static void TexImage2D (int target, int level, Bitmap bitmap, int border)
		{
			// Every bitmap becomes premultiplied RGBA 8888 here, whatever its config. Android
			// uploads in the format and type that the bitmap's own config gives.
			var rgba = Rgba (bitmap.Native);
			unsafe {
				fixed (byte* p = rgba)
					GLES20.TexImage2D (target, level, bitmap.Native.Width, bitmap.Native.Height, border, (IntPtr) p);
			}
		}

		internal static byte [] Rgba (SKBitmap source)
		{
			var info = new SKImageInfo (source.Width, source.Height, SKColorType.Rgba8888, SKAlphaType.Premul);
			var rgba = new byte [info.BytesSize];
			var handle = GCHandle.Alloc (rgba, GCHandleType.Pinned);
			try {
				using (var pixmap = source.PeekPixels ())
					if (pixmap == null || !pixmap.ReadPixels (info, handle.AddrOfPinnedObject (), info.RowBytes, 0, 0))
						throw new InvalidOperationException ("cannot read the bitmap's pixels");
			} finally {
				handle.Free ();
			}
			return rgba;
		}

		/// <summary>A bitmap of glReadPixels' RGBA rows, turned from bottom-up to top-down and made opaque.</summary>
		internal static SKBitmap FromGL (byte [] pixels, int width, int height)
		{
			var bitmap = new SKBitmap (new SKImageInfo (width, height, SKColorType.Rgba8888, SKAlphaType.Opaque));
			unsafe {
				byte* dst = (byte*) bitmap.GetPixels ();
				for (int y = 0; y < height; y++) {
					Marshal.Copy (pixels, (height - 1 - y) * width * 4, (IntPtr) (dst + y * width * 4), width * 4);
					for (int x = 0; x < width; x++)
						dst [y * width * 4 + x * 4 + 3] = 255;
				}
			}
			return bitmap;
		}
	}
}
