// Stand-in of the Java side of an activity class that a binding stands for: its lifecycle steps reach
// the replacement object of the Java class (Runtime/Bridge.cs), as Java's super.onCreate() and the like do.
using System;
using Android.Runtime;

namespace Android.App
{
	public partial class Activity
	{
		partial void JavaLifecycle (string method)
		{
			if (!(JniPeers.Target (Handle) is JavaReplacement))
				return;
			var cls = JNIEnv.GetObjectClass (Handle);
			var id = JNIEnv.GetMethodID (cls, method, method == "onCreate" ? "(Landroid/os/Bundle;)V" : "()V");
			unsafe {
				JValue* args = stackalloc JValue [1];
				args [0] = new JValue (IntPtr.Zero);
				JNIEnv.CallNonvirtualVoidMethod (Handle, cls, id, args);
			}
		}
	}
}
