/*
 * Binds the Java class to a managed peer through JNI: class_ref finds the class once and caches
 * its handle in java_class_handle, and the Threshold members report that class and type to the
 * base. The handle constructor adopts an existing Java object, while the default one builds a new
 * one unless a handle is already set.
 */
using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.OS;

namespace SimpleCropImage
{
	// The crop screen: it reads image-path, aspectX/Y, outputX/Y, scale and scaleUpIfNeeded from its
	// intent, writes the crop back to image-path and returns it; its work is the Java class's.
	[Register("eu/elvetra/android/simplecropimage/CropImage", DoNotGenerateAcw=true)]
	public class CropImage : MonitoredActivity
	{
		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("eu/elvetra/android/simplecropimage/CropImage", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (CropImage); }
		}

		protected CropImage (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		static IntPtr id_ctor;
		[Register (".ctor", "()V", "")]
		public CropImage ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// For a managed subclass, the Java object is created from the subclass's own type, not
			// from this class's cached constructor ID.
			if (GetType () != typeof (CropImage)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "()V"),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "()V");
				return;
			}

			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
		}
	}
}
