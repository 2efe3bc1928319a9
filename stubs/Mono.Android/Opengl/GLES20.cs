// Stand-in of Android.Opengl.GLES20 and GLES11Ext: the calls go to the machine's Mesa (libGLESv2.so.2)
// on the thread whose EGL context is current (GLSurfaceView's GL thread).
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Android.Opengl
{
	public static unsafe class GLES20
	{
		const string Lib = "libGLESv2.so.2";

		public const int GlZero = 0, GlOne = 1, GlTriangleStrip = 5;
		public const int GlOneMinusSrcColor = 0x0301, GlOneMinusSrcAlpha = 0x0303, GlDstColor = 0x0306;
		public const int GlBlend = 0x0BE2, GlColorBufferBit = 0x4000, GlTexture2d = 0x0DE1, GlTexture0 = 0x84C0;
		public const int GlTextureMagFilter = 0x2800, GlTextureMinFilter = 0x2801, GlTextureWrapS = 0x2802, GlTextureWrapT = 0x2803;
		public const int GlLinear = 0x2601, GlClampToEdge = 0x812F, GlUnsignedByte = 0x1401, GlFloat = 0x1406, GlRgba = 0x1908;
		public const int GlFragmentShader = 0x8B30, GlVertexShader = 0x8B31, GlCompileStatus = 0x8B81, GlLinkStatus = 0x8B82, GlInfoLogLength = 0x8B84;
		public const int GlFramebuffer = 0x8D40, GlColorAttachment0 = 0x8CE0;

		[DllImport (Lib, EntryPoint = "glActiveTexture")] public static extern void GlActiveTexture (int texture);
		[DllImport (Lib, EntryPoint = "glAttachShader")] public static extern void GlAttachShader (int program, int shader);
		[DllImport (Lib, EntryPoint = "glBindFramebuffer")] public static extern void GlBindFramebuffer (int target, int framebuffer);
		[DllImport (Lib, EntryPoint = "glBindTexture")] public static extern void GlBindTexture (int target, int texture);
		[DllImport (Lib, EntryPoint = "glBlendFunc")] public static extern void GlBlendFunc (int sfactor, int dfactor);
		[DllImport (Lib, EntryPoint = "glClear")] public static extern void GlClear (int mask);
		[DllImport (Lib, EntryPoint = "glClearColor")] public static extern void GlClearColor (float red, float green, float blue, float alpha);
		[DllImport (Lib, EntryPoint = "glCompileShader")] public static extern void GlCompileShader (int shader);
		[DllImport (Lib, EntryPoint = "glCreateProgram")] public static extern int GlCreateProgram ();
		[DllImport (Lib, EntryPoint = "glCreateShader")] public static extern int GlCreateShader (int type);
		[DllImport (Lib, EntryPoint = "glDeleteProgram")] public static extern void GlDeleteProgram (int program);
		[DllImport (Lib, EntryPoint = "glDeleteShader")] public static extern void GlDeleteShader (int shader);
		[DllImport (Lib, EntryPoint = "glDisable")] public static extern void GlDisable (int cap);
		[DllImport (Lib, EntryPoint = "glDisableVertexAttribArray")] public static extern void GlDisableVertexAttribArray (int index);
		[DllImport (Lib, EntryPoint = "glDrawArrays")] public static extern void GlDrawArrays (int mode, int first, int count);
		[DllImport (Lib, EntryPoint = "glEnable")] public static extern void GlEnable (int cap);
		[DllImport (Lib, EntryPoint = "glEnableVertexAttribArray")] public static extern void GlEnableVertexAttribArray (int index);
		[DllImport (Lib, EntryPoint = "glFramebufferTexture2D")] public static extern void GlFramebufferTexture2D (int target, int attachment, int textarget, int texture, int level);
		[DllImport (Lib, EntryPoint = "glGetError")] public static extern int GlGetError ();
		[DllImport (Lib, EntryPoint = "glLinkProgram")] public static extern void GlLinkProgram (int program);
		[DllImport (Lib, EntryPoint = "glTexParameteri")] public static extern void GlTexParameteri (int target, int pname, int param);
		[DllImport (Lib, EntryPoint = "glUniform1f")] public static extern void GlUniform1f (int location, float x);
		[DllImport (Lib, EntryPoint = "glUniform1i")] public static extern void GlUniform1i (int location, int x);
		[DllImport (Lib, EntryPoint = "glUniform3f")] public static extern void GlUniform3f (int location, float x, float y, float z);
		[DllImport (Lib, EntryPoint = "glUseProgram")] public static extern void GlUseProgram (int program);
		[DllImport (Lib, EntryPoint = "glViewport")] public static extern void GlViewport (int x, int y, int width, int height);

		[DllImport (Lib)] static extern int glGetAttribLocation (int program, byte* name);
		[DllImport (Lib)] static extern int glGetUniformLocation (int program, byte* name);
		[DllImport (Lib)] static extern void glGenTextures (int n, int* textures);
		[DllImport (Lib)] static extern void glDeleteTextures (int n, int* textures);
		[DllImport (Lib)] static extern void glGenFramebuffers (int n, int* framebuffers);
		[DllImport (Lib)] static extern void glGetProgramiv (int program, int pname, int* param);
		[DllImport (Lib)] static extern void glGetShaderiv (int shader, int pname, int* param);
		[DllImport (Lib)] static extern void glGetProgramInfoLog (int program, int size, int* length, byte* log);
		[DllImport (Lib)] static extern void glGetShaderInfoLog (int shader, int size, int* length, byte* log);
		[DllImport (Lib)] static extern void glShaderSource (int shader, int count, byte** strings, int* lengths);
		[DllImport (Lib)] static extern void glUniformMatrix4fv (int location, int count, byte transpose, float* value);
		[DllImport (Lib)] static extern void glVertexAttribPointer (int index, int size, int type, byte normalized, int stride, IntPtr pointer);
		[DllImport (Lib)] static extern void glTexImage2D (int target, int level, int internalformat, int width, int height, int border, int format, int type, IntPtr pixels);
		[DllImport (Lib)] static extern void glReadPixels (int x, int y, int width, int height, int format, int type, IntPtr pixels);

		static byte [] Z (string s)
		{
			return Encoding.UTF8.GetBytes (s + "\0");
		}

		public static int GlGetAttribLocation (int program, string name) { fixed (byte* p = Z (name)) return glGetAttribLocation (program, p); }
		public static int GlGetUniformLocation (int program, string name) { fixed (byte* p = Z (name)) return glGetUniformLocation (program, p); }

		/// <summary>
		/// These array overloads check only that offset indexes the array, which throws
		/// IndexOutOfRangeException or NullReferenceException; Android throws
		/// IllegalArgumentException for a null array, a negative offset or too few elements after
		/// offset.
		/// </summary>
		public static void GlGenTextures (int n, int [] textures, int offset) { fixed (int* p = &textures [offset]) glGenTextures (n, p); }
		public static void GlDeleteTextures (int n, int [] textures, int offset) { fixed (int* p = &textures [offset]) glDeleteTextures (n, p); }
		public static void GlGenFramebuffers (int n, int [] framebuffers, int offset) { fixed (int* p = &framebuffers [offset]) glGenFramebuffers (n, p); }
		public static void GlGetProgramiv (int program, int pname, int [] @params, int offset) { fixed (int* p = &@params [offset]) glGetProgramiv (program, pname, p); }
		public static void GlGetShaderiv (int shader, int pname, int [] @params, int offset) { fixed (int* p = &@params [offset]) glGetShaderiv (shader, pname, p); }

		public static string GlGetProgramInfoLog (int program)
		{
			int length;
			glGetProgramiv (program, GlInfoLogLength, &length);
			var log = new byte [Math.Max (1, length)];
			fixed (byte* p = log) glGetProgramInfoLog (program, log.Length, &length, p);
			return Encoding.UTF8.GetString (log, 0, length);
		}

		public static string GlGetShaderInfoLog (int shader)
		{
			int length;
			glGetShaderiv (shader, GlInfoLogLength, &length);
			var log = new byte [Math.Max (1, length)];
			fixed (byte* p = log) glGetShaderInfoLog (shader, log.Length, &length, p);
			return Encoding.UTF8.GetString (log, 0, length);
		}

		public static void GlShaderSource (int shader, string @string)
		{
			fixed (byte* p = Z (@string)) {
				byte* s = p;
				glShaderSource (shader, 1, &s, null);
			}
		}

		/// <summary>
		/// Only offset is checked here; Android throws IllegalArgumentException when fewer than
		/// count*16 floats follow offset.
		/// </summary>
		public static void GlUniformMatrix4fv (int location, int count, bool transpose, float [] value, int offset)
		{
			fixed (float* p = &value [offset]) glUniformMatrix4fv (location, count, (byte) (transpose ? 1 : 0), p);
		}

		public static void GlVertexAttribPointer (int indx, int size, int type, bool normalized, int stride, Java.Nio.Buffer ptr)
		{
			glVertexAttribPointer (indx, size, type, (byte) (normalized ? 1 : 0), stride, ptr.Address);
		}

		public static void GlTexImage2D (int target, int level, int internalformat, int width, int height, int border, int format, int type, Java.Nio.Buffer pixels)
		{
			glTexImage2D (target, level, internalformat, width, height, border, format, type, pixels?.Address ?? IntPtr.Zero);
		}

		internal static void TexImage2D (int target, int level, int width, int height, int border, IntPtr rgba)
		{
			glTexImage2D (target, level, GlRgba, width, height, border, GlRgba, GlUnsignedByte, rgba);
		}

		public static void GlReadPixels (int x, int y, int width, int height, int format, int type, Java.Nio.Buffer pixels)
		{
			glReadPixels (x, y, width, height, format, type, pixels.Address);
		}

		internal static void ReadPixels (int width, int height, byte [] rgba)
		{
			fixed (byte* p = rgba) glReadPixels (0, 0, width, height, GlRgba, GlUnsignedByte, (IntPtr) p);
		}
	}

	public static class GLES11Ext
	{
		public const int GlTextureExternalOes = 0x8D65;
	}
}
