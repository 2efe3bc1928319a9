/*
 * Exposes the static helpers of a Java class to C# through JNI, along with a nested Java-side job
 * type that C# code can subclass. Every wrapper follows the same path. It resolves the Java class
 * through class_ref, looks up and caches the method ID on first use, packs the arguments into a
 * stack-allocated JValue array, makes the call, and wraps any returned object reference as a
 * managed peer. The class handle and method IDs are static and shared by all callers. No setup
 * call is needed first, because each wrapper resolves what it needs lazily.
 */
using System;
using Android.OS;
using Android.App;
using Android.Runtime;
using Java.IO;
using Java.Lang;
using Android.Views;
using Android.Graphics;

namespace SimpleCropImage
{
    /// <summary>
    /// DoNotGenerateAcw=true means no Android callable wrapper is produced for this type, so the
    /// named Java class must already exist in the app for FindClass to succeed.
    /// </summary>
    [global::Android.Runtime.Register("eu/elvetra/android/simplecropimage/Util", DoNotGenerateAcw=true)]
    public class Util : Java.Lang.Object {

        /// <summary>
        /// Zero until class_ref is first read; after that it holds the class handle that FindClass
        /// stores through the ref parameter.
        /// </summary>
        internal static IntPtr java_class_handle;
        /// <summary>
        /// Each method ID stays IntPtr.Zero until its wrapper first runs, so zero is the marker for
        /// "not yet looked up".
        /// </summary>
        static IntPtr id_closeSilently_Ljava_io_Closeable_;
        static IntPtr id_createNativeAllocOptions;
        static IntPtr id_getOrientationInDegree_Landroid_app_Activity_;
        static IntPtr id_rotateImage_Landroid_graphics_Bitmap_F;
        static IntPtr id_startBackgroundJob_Leu_elvetra_android_simplecropimage_MonitoredActivity_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Runnable_Landroid_os_Handler_;
        static IntPtr id_transform_Landroid_graphics_Matrix_Landroid_graphics_Bitmap_IIZ;

        /// <summary>
        /// Passing java_class_handle by ref lets FindClass do the lookup once and return the stored
        /// handle on later reads.
        /// </summary>
        internal static IntPtr class_ref {
            get {
                return JNIEnv.FindClass ("eu/elvetra/android/simplecropimage/Util", ref java_class_handle);
            }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType tell the base Java.Lang.Object which Java class and
        /// managed type this binding stands for; Run below compares against them to choose between
        /// virtual and nonvirtual dispatch.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType {
            get { return typeof (Util); }
        }

        /// <summary>
        /// Used by the runtime to wrap an existing Java reference; transfer says whether the peer
        /// takes ownership of it, and there is no public constructor on Util.
        /// </summary>
        protected Util (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        [Register("closeSilently", "(Ljava/io/Closeable;)V", "")]
        public static unsafe void CloseSilently (Java.IO.ICloseable p0)
        {
            if (id_closeSilently_Ljava_io_Closeable_ == IntPtr.Zero)
                id_closeSilently_Ljava_io_Closeable_ = JNIEnv.GetStaticMethodID (class_ref, "closeSilently", "(Ljava/io/Closeable;)V");
            // The argument array lives on the stack only for this call, which is enough because
            // JNI reads it before CallStaticVoidMethod returns.
            JValue* args = stackalloc JValue [1];
            args [0] = new JValue (p0);
            JNIEnv.CallStaticVoidMethod (class_ref, id_closeSilently_Ljava_io_Closeable_, args);
        }

        [Register("createNativeAllocOptions", "()Landroid/graphics/BitmapFactory$Options;", "")]
        public static Android.Graphics.BitmapFactory.Options CreateNativeAllocOptions ()
        {
            if (id_createNativeAllocOptions == IntPtr.Zero)
                id_createNativeAllocOptions = JNIEnv.GetStaticMethodID (class_ref, "createNativeAllocOptions", "()Landroid/graphics/BitmapFactory$Options;");
            // TransferLocalRef hands the local reference returned by JNI to the managed wrapper,
            // so no separate DeleteLocalRef is needed here.
            return Java.Lang.Object.GetObject<Android.Graphics.BitmapFactory.Options> (JNIEnv.CallStaticObjectMethod (class_ref, id_createNativeAllocOptions), JniHandleOwnership.TransferLocalRef);
        }

        [Register("getOrientationInDegree", "(Landroid/app/Activity;)I", "")]
        public static unsafe int GetOrientationInDegree (Android.App.Activity p0)
        {
            if (id_getOrientationInDegree_Landroid_app_Activity_ == IntPtr.Zero)
                id_getOrientationInDegree_Landroid_app_Activity_ = JNIEnv.GetStaticMethodID (class_ref, "getOrientationInDegree", "(Landroid/app/Activity;)I");
            JValue* args = stackalloc JValue [1];
            args [0] = new JValue (p0);
            // A JNI int maps directly to a C# int, so the result needs no wrapping or reference
            // cleanup.
            int result = JNIEnv.CallStaticIntMethod (class_ref, id_getOrientationInDegree_Landroid_app_Activity_, args);
            return result;
        }


        [Register("rotateImage", "(Landroid/graphics/Bitmap;F)Landroid/graphics/Bitmap;", "")]
        public static unsafe Android.Graphics.Bitmap RotateImage (Android.Graphics.Bitmap p0, float p1)
        {
            if (id_rotateImage_Landroid_graphics_Bitmap_F == IntPtr.Zero)
                id_rotateImage_Landroid_graphics_Bitmap_F = JNIEnv.GetStaticMethodID (class_ref, "rotateImage", "(Landroid/graphics/Bitmap;F)Landroid/graphics/Bitmap;");
            JValue* args = stackalloc JValue [2];
            args [0] = new JValue (p0);
            // The float goes in as a JNI float, matching the F in the method signature.
            args [1] = new JValue (p1);
            Android.Graphics.Bitmap result = Java.Lang.Object.GetObject<Android.Graphics.Bitmap> (JNIEnv.CallStaticObjectMethod (class_ref, id_rotateImage_Landroid_graphics_Bitmap_F, args), JniHandleOwnership.TransferLocalRef);
            return result;
        }


        [Register("startBackgroundJob", "(Leu/elvetra/android/simplecropimage/MonitoredActivity;Ljava/lang/String;Ljava/lang/String;Ljava/lang/Runnable;Landroid/os/Handler;)V", "")]
        public static unsafe void StartBackgroundJob (MonitoredActivity p0, string p1, string p2, Java.Lang.IRunnable p3, Android.OS.Handler p4)
        {
            if (id_startBackgroundJob_Leu_elvetra_android_simplecropimage_MonitoredActivity_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Runnable_Landroid_os_Handler_ == IntPtr.Zero)
                id_startBackgroundJob_Leu_elvetra_android_simplecropimage_MonitoredActivity_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Runnable_Landroid_os_Handler_ = JNIEnv.GetStaticMethodID (class_ref, "startBackgroundJob", "(Leu/elvetra/android/simplecropimage/MonitoredActivity;Ljava/lang/String;Ljava/lang/String;Ljava/lang/Runnable;Landroid/os/Handler;)V");
            // Managed strings are not Java objects, so each is copied into a new Java string local
            // reference before the call.
            IntPtr native_p1 = JNIEnv.NewString (p1);
            IntPtr native_p2 = JNIEnv.NewString (p2);
            try {
                JValue* args = stackalloc JValue [5];
                args [0] = new JValue (p0);
                args [1] = new JValue (native_p1);
                args [2] = new JValue (native_p2);
                args [3] = new JValue (p3);
                args [4] = new JValue (p4);
                JNIEnv.CallStaticVoidMethod (class_ref, id_startBackgroundJob_Leu_elvetra_android_simplecropimage_MonitoredActivity_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Runnable_Landroid_os_Handler_, args);
            } finally {
                // These run even if the Java call throws, so the two string references never
                // outlive the method; JNI local reference tables are limited.
                JNIEnv.DeleteLocalRef (native_p1);
                JNIEnv.DeleteLocalRef (native_p2);
            }
        }

        [Register("transform", "(Landroid/graphics/Matrix;Landroid/graphics/Bitmap;IIZ)Landroid/graphics/Bitmap;", "")]
        public static unsafe Android.Graphics.Bitmap Transform (Android.Graphics.Matrix p0, Android.Graphics.Bitmap p1, int p2, int p3, bool p4)
        {
            if (id_transform_Landroid_graphics_Matrix_Landroid_graphics_Bitmap_IIZ == IntPtr.Zero)
                id_transform_Landroid_graphics_Matrix_Landroid_graphics_Bitmap_IIZ = JNIEnv.GetStaticMethodID (class_ref, "transform", "(Landroid/graphics/Matrix;Landroid/graphics/Bitmap;IIZ)Landroid/graphics/Bitmap;");
            JValue* args = stackalloc JValue [5];
            args [0] = new JValue (p0);
            args [1] = new JValue (p1);
            args [2] = new JValue (p2);
            args [3] = new JValue (p3);
            args [4] = new JValue (p4);
            Android.Graphics.Bitmap result = Java.Lang.Object.GetObject<Android.Graphics.Bitmap> (JNIEnv.CallStaticObjectMethod (class_ref, id_transform_Landroid_graphics_Matrix_Landroid_graphics_Bitmap_IIZ, args), JniHandleOwnership.TransferLocalRef);
            return result;
        }

        /// <summary>
        /// Binds a nested Java class that extends the lifecycle adapter and implements Runnable; C#
        /// subclasses can override Run and receive the Java run call.
        /// </summary>
        [global::Android.Runtime.Register("eu/elvetra/android/simplecropimage/Util$BackgroundJob", DoNotGenerateAcw=true)]
        public class BackgroundJob : MonitoredActivity.LifeCycleAdapter, Java.Lang.IRunnable {

            /// <summary>
            /// new hides Util's members of the same name, so this type resolves its own nested Java
            /// class rather than Util.
            /// </summary>
            internal static new IntPtr java_class_handle;
            static IntPtr id_ctor_Leu_elvetra_android_simplecropimage_MonitoredActivity_Ljava_lang_Runnable_Landroid_app_ProgressDialog_Landroid_os_Handler_;
            /// <summary>
            /// Holds the callback delegate Java uses to reach n_Run; keeping it in a static field
            /// means it is made once and stays alive.
            /// </summary>
            static Delegate cb_run;
            static IntPtr id_run;

            internal static new IntPtr class_ref {
                get {
                    return JNIEnv.FindClass ("eu/elvetra/android/simplecropimage/Util$BackgroundJob", ref java_class_handle);
                }
            }

            protected override IntPtr ThresholdClass {
                get { return class_ref; }
            }

            protected override global::System.Type ThresholdType {
                get { return typeof (BackgroundJob); }
            }

            protected BackgroundJob (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
            {
            }

            [Register(".ctor", "(Leu/elvetra/android/simplecropimage/MonitoredActivity;Ljava/lang/Runnable;Landroid/app/ProgressDialog;Landroid/os/Handler;)V", "")]
            public unsafe BackgroundJob (MonitoredActivity p0, Java.Lang.IRunnable p1, Android.App.ProgressDialog p2, Android.OS.Handler p3) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // A non-zero Handle means the object is being built around an existing Java
                // instance, so no second Java object may be created.
                if (Handle != IntPtr.Zero)
                    return;

                JValue* args = stackalloc JValue [4];
                args [0] = new JValue (p0);
                args [1] = new JValue (p1);
                args [2] = new JValue (p2);
                args [3] = new JValue (p3);
                // For a C# subclass, the Java object is created from the subclass's own Java peer
                // class, found from its managed type, so Java calls to run reach the override; the
                // plain BackgroundJob path below uses the cached constructor ID instead.
                if (GetType () != typeof (BackgroundJob)) {
                    SetHandle (
                        JNIEnv.StartCreateInstance (GetType (), "(Leu/elvetra/android/simplecropimage/MonitoredActivity;Ljava/lang/Runnable;Landroid/app/ProgressDialog;Landroid/os/Handler;)V", args),
                        JniHandleOwnership.TransferLocalRef);
                    // Creation is split into start and finish so the handle is set on this managed
                    // object before the Java constructor runs, letting callbacks during
                    // construction find it.
                    JNIEnv.FinishCreateInstance (Handle, "(Leu/elvetra/android/simplecropimage/MonitoredActivity;Ljava/lang/Runnable;Landroid/app/ProgressDialog;Landroid/os/Handler;)V", args);
                    return;
                }

                if (id_ctor_Leu_elvetra_android_simplecropimage_MonitoredActivity_Ljava_lang_Runnable_Landroid_app_ProgressDialog_Landroid_os_Handler_ == IntPtr.Zero)
                    id_ctor_Leu_elvetra_android_simplecropimage_MonitoredActivity_Ljava_lang_Runnable_Landroid_app_ProgressDialog_Landroid_os_Handler_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Leu/elvetra/android/simplecropimage/MonitoredActivity;Ljava/lang/Runnable;Landroid/app/ProgressDialog;Landroid/os/Handler;)V");
                SetHandle (
                    JNIEnv.StartCreateInstance (class_ref, id_ctor_Leu_elvetra_android_simplecropimage_MonitoredActivity_Ljava_lang_Runnable_Landroid_app_ProgressDialog_Landroid_os_Handler_, args),
                    JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Leu_elvetra_android_simplecropimage_MonitoredActivity_Ljava_lang_Runnable_Landroid_app_ProgressDialog_Landroid_os_Handler_, args);
            }

            static Delegate GetRunHandler ()
            {
                if (cb_run == null)
                    cb_run = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr> (n_Run));
                return cb_run;
            }

            /// <summary>
            /// Java calls this for run(): it finds the managed BackgroundJob for native__this
            /// without taking ownership, since the reference belongs to the caller, then dispatches
            /// to the virtual Run so a C# override executes.
            /// </summary>
            static void n_Run (IntPtr jnienv, IntPtr native__this)
            {
                BackgroundJob job = Java.Lang.Object.GetObject<BackgroundJob> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                job.Run ();
            }

            /// <summary>
            /// The third Register argument names GetRunHandler, which the runtime uses to build the
            /// native callback for overriding types.
            /// </summary>
            [Register("run", "()V", "GetRunHandler")]
            public virtual void Run ()
            {
                if (id_run == IntPtr.Zero)
                    id_run = JNIEnv.GetMethodID (class_ref, "run", "()V");

                // For a plain BackgroundJob, a normal virtual call lets Java pick run. For a
                // subclass, a virtual call would come back through n_Run into the C# override and
                // recurse. So base.Run() from an override calls the Java run nonvirtually on
                // ThresholdClass, which runs the base Java code once.
                if (GetType () == ThresholdType)
                    JNIEnv.CallVoidMethod (Handle, id_run);
                else
                    JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "run", "()V"));
            }
        }

    }
}
