// Stand-in's EGL (libEGL.so.1 of the machine's Mesa): the surfaceless platform, an ES 2 context and
// a pbuffer surface, and the EGL image calls that give SurfaceTexture its external texture.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Android.Opengl
{
	/// <summary>
	/// Holds one EGL display, config and context made on the calling thread; the constructor makes
	/// nothing current, so MakeSurface must run before any drawing, and ShareTexture works on
	/// whichever display and context are current, looking up its extension functions on its first
	/// call only.
	/// </summary>
	unsafe class Egl
	{
		const string Lib = "libEGL.so.1";
		const int PlatformSurfacelessMesa = 0x31DD, None = 0x3038, OpenGlEsApi = 0x30A0, GlTexture2dKhr = 0x30B1;

		[DllImport (Lib)] static extern IntPtr eglGetPlatformDisplay (int platform, IntPtr nativeDisplay, IntPtr* attribs);
		[DllImport (Lib)] static extern uint eglInitialize (IntPtr display, int* major, int* minor);
		[DllImport (Lib)] static extern uint eglBindAPI (int api);
		[DllImport (Lib)] static extern uint eglChooseConfig (IntPtr display, int* attribs, IntPtr* configs, int size, int* count);
		[DllImport (Lib)] static extern IntPtr eglCreateContext (IntPtr display, IntPtr config, IntPtr share, int* attribs);
		[DllImport (Lib)] static extern IntPtr eglCreatePbufferSurface (IntPtr display, IntPtr config, int* attribs);
		[DllImport (Lib)] static extern uint eglDestroySurface (IntPtr display, IntPtr surface);
		[DllImport (Lib)] static extern uint eglMakeCurrent (IntPtr display, IntPtr draw, IntPtr read, IntPtr context);
		[DllImport (Lib)] static extern int eglGetError ();
		[DllImport (Lib)] static extern IntPtr eglGetCurrentDisplay ();
		[DllImport (Lib)] static extern IntPtr eglGetCurrentContext ();
		[DllImport (Lib)] static extern IntPtr eglGetProcAddress (byte* name);

		public IntPtr Display, Config, Context, Surface;

		static Exception Error (string call)
		{
			return new InvalidOperationException (call + " failed: EGL error 0x" + eglGetError ().ToString ("X"));
		}

		/// <summary>Opens the display and makes an ES context of the given client version on this thread.</summary>
		public Egl (int clientVersion)
		{
			Display = eglGetPlatformDisplay (PlatformSurfacelessMesa, IntPtr.Zero, null);
			int major, minor, count;
			if (Display == IntPtr.Zero || eglInitialize (Display, &major, &minor) == 0)
				throw Error ("eglInitialize");
			eglBindAPI (OpenGlEsApi);
			// surface type pbuffer, renderable ES 2, RGBA 8888
			int* attribs = stackalloc int [] { 0x3033, 1, 0x3040, 4, 0x3024, 8, 0x3023, 8, 0x3022, 8, 0x3021, 8, None };
			IntPtr config;
			if (eglChooseConfig (Display, attribs, &config, 1, &count) == 0 || count == 0)
				throw Error ("eglChooseConfig");
			Config = config;
			// A requested client version below 2 is raised to 2, so a caller asking for an ES 1
			// context still gets an ES 2 one, unlike Android's EGL.
			int* contextAttribs = stackalloc int [] { 0x3098, Math.Max (2, clientVersion), None };
			Context = eglCreateContext (Display, Config, IntPtr.Zero, contextAttribs);
			if (Context == IntPtr.Zero)
				throw Error ("eglCreateContext");
		}

		/// <summary>Replaces the pbuffer surface with one of the given size and makes it current.</summary>
		public void MakeSurface (int width, int height)
		{
			if (Surface != IntPtr.Zero) {
				eglMakeCurrent (Display, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
				eglDestroySurface (Display, Surface);
			}
			int* attribs = stackalloc int [] { 0x3057, width, 0x3056, height, None };
			Surface = eglCreatePbufferSurface (Display, Config, attribs);
			if (Surface == IntPtr.Zero || eglMakeCurrent (Display, Surface, Surface, Context) == 0)
				throw Error ("eglCreatePbufferSurface");
		}

		static IntPtr Proc (string name)
		{
			fixed (byte* p = Encoding.ASCII.GetBytes (name + "\0")) {
				var f = eglGetProcAddress (p);
				if (f == IntPtr.Zero)
					throw new EntryPointNotFoundException (name);
				return f;
			}
		}

		static delegate* unmanaged<IntPtr, IntPtr, int, IntPtr, int*, IntPtr> createImage;
		static delegate* unmanaged<IntPtr, IntPtr, uint> destroyImage;
		static delegate* unmanaged<int, IntPtr, void> targetTexture;

		/// <summary>Makes the content of the 2D texture source the content of the external texture target.</summary>
		public static IntPtr ShareTexture (int source, int target, IntPtr oldImage)
		{
			if (createImage == null) {
				createImage = (delegate* unmanaged<IntPtr, IntPtr, int, IntPtr, int*, IntPtr>) Proc ("eglCreateImageKHR");
				destroyImage = (delegate* unmanaged<IntPtr, IntPtr, uint>) Proc ("eglDestroyImageKHR");
				targetTexture = (delegate* unmanaged<int, IntPtr, void>) Proc ("glEGLImageTargetTexture2DOES");
			}
			var display = eglGetCurrentDisplay ();
			if (oldImage != IntPtr.Zero)
				destroyImage (display, oldImage);
			int* attribs = stackalloc int [] { 0x30BC /* EGL_GL_TEXTURE_LEVEL_KHR */, 0, None };
			var image = createImage (display, eglGetCurrentContext (), GlTexture2dKhr, (IntPtr) source, attribs);
			if (image == IntPtr.Zero)
				throw Error ("eglCreateImageKHR");
			GLES20.GlBindTexture (GLES11Ext.GlTextureExternalOes, target);
			targetTexture (GLES11Ext.GlTextureExternalOes, image);
			return image;
		}
	}
}
