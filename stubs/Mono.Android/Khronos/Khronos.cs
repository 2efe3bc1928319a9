// Stand-in of the javax.microedition.khronos types that GLSurfaceView.IRenderer's callbacks carry.
namespace Javax.Microedition.Khronos.Egl
{
	/// <summary>The EGL configuration the GL thread chose (RGBA 8888, ES 2, pbuffer).</summary>
	public class EGLConfig : Java.Lang.Object
	{
		internal readonly System.IntPtr Native;

		internal EGLConfig (System.IntPtr native)
		{
			Native = native;
		}
	}
}

namespace Javax.Microedition.Khronos.Opengles
{
	/// <summary>The GL 1.0 interface handed to renderers; ES 2 renderers call GLES20 instead.</summary>
	public interface IGL10 : Android.Runtime.IJavaObject
	{
	}

	class GL10 : Java.Lang.Object, IGL10
	{
	}
}
