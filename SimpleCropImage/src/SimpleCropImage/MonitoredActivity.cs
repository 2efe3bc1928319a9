/*
 * Exposes a Java activity class and its nested lifecycle-listener interface to C# through JNI, in
 * both directions. Calls from C# look up a Java method ID once, pack the single argument into a
 * stack-allocated JValue array and invoke the Java method. Calls from Java arrive at static n_
 * methods, reached through delegates that the Get...Handler methods named in each Register
 * attribute build; these turn the raw handles back into managed objects and call the virtual
 * member. The adapter, the invoker and the implementor each carry the same six notifications:
 * created, destroyed, paused, resumed, started and stopped. The six C# events on MonitoredActivity
 * share one implementor, held through a weak reference and registered with AddLifeCycleListener
 * when it is created.
 */
using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;

namespace SimpleCropImage
{
	/// <summary>
	/// Binds this type to an existing Java class under the given JNI name. DoNotGenerateAcw stops
	/// the build from emitting a Java callable wrapper, so the Java side must already contain this
	/// class.
	/// </summary>
	[Register("eu/elvetra/android/simplecropimage/MonitoredActivity", DoNotGenerateAcw=true)]
	public class MonitoredActivity : Activity
	{
		/// <summary>
		/// Java adapter class for the listener interface, bound to an existing Java type like its
		/// outer class. Subclass it in C# and override only the notifications you need; each
		/// override is then reachable from Java through the handlers below.
		/// </summary>
		[Register ("eu/elvetra/android/simplecropimage/MonitoredActivity$LifeCycleAdapter", DoNotGenerateAcw=true)]
		public class LifeCycleAdapter : Java.Lang.Object, MonitoredActivity.ILifeCycleListener
		{
			/// <summary>
			/// Cache for the adapter's Java class reference. It is zero until the first read of
			/// class_ref, and FindClass fills it in through the ref argument.
			/// </summary>
			internal static IntPtr java_class_handle;
			/// <summary>
			/// Resolves the adapter's Java class by JNI name, with each read after the first served
			/// from java_class_handle. Constructors and method-ID lookups use it, and it is also
			/// the ThresholdClass for non-virtual calls.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("eu/elvetra/android/simplecropimage/MonitoredActivity$LifeCycleAdapter", ref java_class_handle);
				}
			}

			/// <summary>
			/// Paired with ThresholdType below. The dispatching methods compare the runtime type
			/// with ThresholdType to decide whether the Java method may be called virtually, or
			/// whether the call must go non-virtually to this class.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			/// <summary>
			/// Exact managed type that the bindings in this class describe. Any other runtime type
			/// means a C# subclass has overridden some of the members.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return typeof (MonitoredActivity.LifeCycleAdapter); }
			}

			/// <summary>
			/// Activation constructor, used when an adapter instance created in Java first reaches
			/// C#. The transfer value says whether this wrapper takes over the JNI reference or
			/// only borrows it.
			/// </summary>
			protected LifeCycleAdapter (IntPtr javaReference, JniHandleOwnership transfer)
				: base (javaReference, transfer)
			{
			}

			/// <summary>
			/// Method ID of the Java no-argument constructor, looked up on first use and kept for
			/// every later instance.
			/// </summary>
			static IntPtr id_ctor;
			[Register (".ctor", "()V", "")]
			public LifeCycleAdapter ()
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A non-zero handle means the Java object already exists and this wrapper is being
				// attached to it, so creating a second Java instance would orphan one of the two.
				if (Handle != IntPtr.Zero)
					return;
		
				// A C# subclass has its own Java type. That type is created by the managed type's
				// name, so that Java calls reach the subclass's overrides rather than the plain
				// adapter.
				if (GetType () != typeof (LifeCycleAdapter)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "()V"),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}
		
				// Only the exact adapter type reaches this point, so the cached constructor ID for
				// class_ref is the right one to use.
				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				// TransferLocalRef hands the new local reference to the wrapper, which then
				// manages its lifetime; FinishCreateInstance runs the Java constructor on the
				// allocated object.
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			}
		
			/// <summary>
			/// Cached delegate for the Java-to-C# created callback. It is built once per process
			/// and shared by every adapter instance.
			/// </summary>
			static Delegate cb_onActivityCreated_Leu_elvetra_android_simplecropimage_MonitoredActivity_;
			/// <summary>
			/// The Register attribute on OnActivityCreated names this method, so the runtime calls
			/// it to obtain the delegate it binds to the Java method when a C# subclass overrides
			/// it.
			/// </summary>
			static Delegate GetOnActivityCreated_Leu_elvetra_android_simplecropimage_MonitoredActivity_Handler ()
			{
				if (cb_onActivityCreated_Leu_elvetra_android_simplecropimage_MonitoredActivity_ == null)
					cb_onActivityCreated_Leu_elvetra_android_simplecropimage_MonitoredActivity_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnActivityCreated_Leu_elvetra_android_simplecropimage_MonitoredActivity_);
				return cb_onActivityCreated_Leu_elvetra_android_simplecropimage_MonitoredActivity_;
			}
		
			/// <summary>
			/// Entry point for Java calls. Both handles are only borrowed from the JNI call frame,
			/// hence DoNotTransfer, and the wrappers found for them are used for the virtual call
			/// below.
			/// </summary>
			static void n_OnActivityCreated_Leu_elvetra_android_simplecropimage_MonitoredActivity_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				LifeCycleAdapter __this = Java.Lang.Object.GetObject<LifeCycleAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				MonitoredActivity p0 = Java.Lang.Object.GetObject<MonitoredActivity> (native_p0, JniHandleOwnership.DoNotTransfer);
				// Virtual dispatch, so a C# override of OnActivityCreated runs; without an
				// override the base method forwards back to Java.
				__this.OnActivityCreated (p0);
			}
		
			static IntPtr id_onActivityCreated_Leu_elvetra_android_simplecropimage_MonitoredActivity_;
			/// <summary>
			/// Maps this member to the Java method name and JNI signature, and names the handler
			/// getter that wires Java calls to a C# override.
			/// </summary>
			[Register ("onActivityCreated", "(Leu/elvetra/android/simplecropimage/MonitoredActivity;)V", "GetOnActivityCreated_Leu_elvetra_android_simplecropimage_MonitoredActivity_Handler")]
			public virtual unsafe void OnActivityCreated (MonitoredActivity p0)
			{
				// The method ID is looked up once on the adapter's own class and reused
				// afterwards; it is only valid for calls whose receiver is an instance of that
				// class.
				if (id_onActivityCreated_Leu_elvetra_android_simplecropimage_MonitoredActivity_ == IntPtr.Zero)
					id_onActivityCreated_Leu_elvetra_android_simplecropimage_MonitoredActivity_ = JNIEnv.GetMethodID (class_ref, "onActivityCreated", "(Leu/elvetra/android/simplecropimage/MonitoredActivity;)V");
				// One JValue slot for the single argument; the stack memory is released when the
				// method returns.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);

				// For the exact type, a virtual Java call is correct. For a C# subclass, a virtual
				// call could be routed back into the subclass's override and recurse, so the Java
				// base implementation on ThresholdClass is called non-virtually instead, looking
				// up its ID on every call.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_onActivityCreated_Leu_elvetra_android_simplecropimage_MonitoredActivity_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onActivityCreated", "(Leu/elvetra/android/simplecropimage/MonitoredActivity;)V"), __args);
			}
		
			/// <summary>
			/// Delegate cache for the destroyed callback, created lazily like the created callback
			/// and shared by all instances.
			/// </summary>
			static Delegate cb_onActivityDestroyed_Leu_elvetra_android_simplecropimage_MonitoredActivity_;
			static Delegate GetOnActivityDestroyed_Leu_elvetra_android_simplecropimage_MonitoredActivity_Handler ()
			{
				if (cb_onActivityDestroyed_Leu_elvetra_android_simplecropimage_MonitoredActivity_ == null)
					cb_onActivityDestroyed_Leu_elvetra_android_simplecropimage_MonitoredActivity_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnActivityDestroyed_Leu_elvetra_android_simplecropimage_MonitoredActivity_);
				return cb_onActivityDestroyed_Leu_elvetra_android_simplecropimage_MonitoredActivity_;
			}
		
			/// <summary>
			/// Borrows the receiver and argument handles from Java and forwards to the virtual
			/// OnActivityDestroyed, so a C# override receives the call.
			/// </summary>
			static void n_OnActivityDestroyed_Leu_elvetra_android_simplecropimage_MonitoredActivity_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				LifeCycleAdapter __this = Java.Lang.Object.GetObject<LifeCycleAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				MonitoredActivity p0 = Java.Lang.Object.GetObject<MonitoredActivity> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnActivityDestroyed (p0);
			}
		
			static IntPtr id_onActivityDestroyed_Leu_elvetra_android_simplecropimage_MonitoredActivity_;
			/// <summary>
			/// Binds OnActivityDestroyed to the Java method and names the handler getter above, so
			/// an override is reachable from Java.
			/// </summary>
			[Register ("onActivityDestroyed", "(Leu/elvetra/android/simplecropimage/MonitoredActivity;)V", "GetOnActivityDestroyed_Leu_elvetra_android_simplecropimage_MonitoredActivity_Handler")]
			public virtual unsafe void OnActivityDestroyed (MonitoredActivity p0)
			{
				if (id_onActivityDestroyed_Leu_elvetra_android_simplecropimage_MonitoredActivity_ == IntPtr.Zero)
					id_onActivityDestroyed_Leu_elvetra_android_simplecropimage_MonitoredActivity_ = JNIEnv.GetMethodID (class_ref, "onActivityDestroyed", "(Leu/elvetra/android/simplecropimage/MonitoredActivity;)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);

				// The subclass check repeats here because each method is dispatched on its own: a
				// subclass that overrides only some notifications still gets the Java base
				// behaviour for the rest.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_onActivityDestroyed_Leu_elvetra_android_simplecropimage_MonitoredActivity_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onActivityDestroyed", "(Leu/elvetra/android/simplecropimage/MonitoredActivity;)V"), __args);
			}
		
			/// <summary>
			/// Delegate cache for the paused callback; a null value means no handler has been
			/// requested for this process yet.
			/// </summary>
			static Delegate cb_onActivityPaused_Leu_elvetra_android_simplecropimage_MonitoredActivity_;
			static Delegate GetOnActivityPaused_Leu_elvetra_android_simplecropimage_MonitoredActivity_Handler ()
			{
				if (cb_onActivityPaused_Leu_elvetra_android_simplecropimage_MonitoredActivity_ == null)
					cb_onActivityPaused_Leu_elvetra_android_simplecropimage_MonitoredActivity_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnActivityPaused_Leu_elvetra_android_simplecropimage_MonitoredActivity_);
				return cb_onActivityPaused_Leu_elvetra_android_simplecropimage_MonitoredActivity_;
			}
		
			/// <summary>
			/// Java-side entry for paused; it resolves the existing managed wrappers without taking
			/// ownership of either handle.
			/// </summary>
			static void n_OnActivityPaused_Leu_elvetra_android_simplecropimage_MonitoredActivity_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				LifeCycleAdapter __this = Java.Lang.Object.GetObject<LifeCycleAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				MonitoredActivity p0 = Java.Lang.Object.GetObject<MonitoredActivity> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnActivityPaused (p0);
			}
		
			static IntPtr id_onActivityPaused_Leu_elvetra_android_simplecropimage_MonitoredActivity_;
			/// <summary>
			/// Binds OnActivityPaused to the Java method with the same one-argument void signature
			/// as the other notifications.
			/// </summary>
			[Register ("onActivityPaused", "(Leu/elvetra/android/simplecropimage/MonitoredActivity;)V", "GetOnActivityPaused_Leu_elvetra_android_simplecropimage_MonitoredActivity_Handler")]
			public virtual unsafe void OnActivityPaused (MonitoredActivity p0)
			{
				if (id_onActivityPaused_Leu_elvetra_android_simplecropimage_MonitoredActivity_ == IntPtr.Zero)
					id_onActivityPaused_Leu_elvetra_android_simplecropimage_MonitoredActivity_ = JNIEnv.GetMethodID (class_ref, "onActivityPaused", "(Leu/elvetra/android/simplecropimage/MonitoredActivity;)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);

				// Same threshold rule as the other notifications: a virtual call for the exact
				// adapter type, and a non-virtual call to the Java base for subclasses.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_onActivityPaused_Leu_elvetra_android_simplecropimage_MonitoredActivity_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onActivityPaused", "(Leu/elvetra/android/simplecropimage/MonitoredActivity;)V"), __args);
			}
		
			/// <summary>
			/// Delegate cache for the resumed callback, filled on first request from the runtime.
			/// </summary>
			static Delegate cb_onActivityResumed_Leu_elvetra_android_simplecropimage_MonitoredActivity_;
			static Delegate GetOnActivityResumed_Leu_elvetra_android_simplecropimage_MonitoredActivity_Handler ()
			{
				if (cb_onActivityResumed_Leu_elvetra_android_simplecropimage_MonitoredActivity_ == null)
					cb_onActivityResumed_Leu_elvetra_android_simplecropimage_MonitoredActivity_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnActivityResumed_Leu_elvetra_android_simplecropimage_MonitoredActivity_);
				return cb_onActivityResumed_Leu_elvetra_android_simplecropimage_MonitoredActivity_;
			}
		
			/// <summary>
			/// Forwards a Java resumed call to the managed adapter, passing the activity wrapper
			/// found for native_p0.
			/// </summary>
			static void n_OnActivityResumed_Leu_elvetra_android_simplecropimage_MonitoredActivity_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				LifeCycleAdapter __this = Java.Lang.Object.GetObject<LifeCycleAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				MonitoredActivity p0 = Java.Lang.Object.GetObject<MonitoredActivity> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnActivityResumed (p0);
			}
		
			static IntPtr id_onActivityResumed_Leu_elvetra_android_simplecropimage_MonitoredActivity_;
			/// <summary>
			/// Binds OnActivityResumed; the handler getter name in the attribute must match the
			/// static method above exactly, since it is resolved by name.
			/// </summary>
			[Register ("onActivityResumed", "(Leu/elvetra/android/simplecropimage/MonitoredActivity;)V", "GetOnActivityResumed_Leu_elvetra_android_simplecropimage_MonitoredActivity_Handler")]
			public virtual unsafe void OnActivityResumed (MonitoredActivity p0)
			{
				if (id_onActivityResumed_Leu_elvetra_android_simplecropimage_MonitoredActivity_ == IntPtr.Zero)
					id_onActivityResumed_Leu_elvetra_android_simplecropimage_MonitoredActivity_ = JNIEnv.GetMethodID (class_ref, "onActivityResumed", "(Leu/elvetra/android/simplecropimage/MonitoredActivity;)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);

				// The non-virtual branch looks up the method ID on ThresholdClass each time rather
				// than using the cached ID.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_onActivityResumed_Leu_elvetra_android_simplecropimage_MonitoredActivity_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onActivityResumed", "(Leu/elvetra/android/simplecropimage/MonitoredActivity;)V"), __args);
			}
		
			/// <summary>
			/// Delegate cache for the started callback.
			/// </summary>
			static Delegate cb_onActivityStarted_Leu_elvetra_android_simplecropimage_MonitoredActivity_;
			static Delegate GetOnActivityStarted_Leu_elvetra_android_simplecropimage_MonitoredActivity_Handler ()
			{
				if (cb_onActivityStarted_Leu_elvetra_android_simplecropimage_MonitoredActivity_ == null)
					cb_onActivityStarted_Leu_elvetra_android_simplecropimage_MonitoredActivity_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnActivityStarted_Leu_elvetra_android_simplecropimage_MonitoredActivity_);
				return cb_onActivityStarted_Leu_elvetra_android_simplecropimage_MonitoredActivity_;
			}
		
			/// <summary>
			/// Java entry for started; GetObject returns the managed peer that is already tied to
			/// each handle.
			/// </summary>
			static void n_OnActivityStarted_Leu_elvetra_android_simplecropimage_MonitoredActivity_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				LifeCycleAdapter __this = Java.Lang.Object.GetObject<LifeCycleAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				MonitoredActivity p0 = Java.Lang.Object.GetObject<MonitoredActivity> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnActivityStarted (p0);
			}
		
			static IntPtr id_onActivityStarted_Leu_elvetra_android_simplecropimage_MonitoredActivity_;
			/// <summary>
			/// Binds OnActivityStarted to its Java counterpart.
			/// </summary>
			[Register ("onActivityStarted", "(Leu/elvetra/android/simplecropimage/MonitoredActivity;)V", "GetOnActivityStarted_Leu_elvetra_android_simplecropimage_MonitoredActivity_Handler")]
			public virtual unsafe void OnActivityStarted (MonitoredActivity p0)
			{
				if (id_onActivityStarted_Leu_elvetra_android_simplecropimage_MonitoredActivity_ == IntPtr.Zero)
					id_onActivityStarted_Leu_elvetra_android_simplecropimage_MonitoredActivity_ = JNIEnv.GetMethodID (class_ref, "onActivityStarted", "(Leu/elvetra/android/simplecropimage/MonitoredActivity;)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);

				// For the exact type, the call is virtual, using the cached method ID taken from
				// class_ref.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_onActivityStarted_Leu_elvetra_android_simplecropimage_MonitoredActivity_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onActivityStarted", "(Leu/elvetra/android/simplecropimage/MonitoredActivity;)V"), __args);
			}
		
			/// <summary>
			/// Delegate cache for the stopped callback, the last of the six notifications.
			/// </summary>
			static Delegate cb_onActivityStopped_Leu_elvetra_android_simplecropimage_MonitoredActivity_;
			static Delegate GetOnActivityStopped_Leu_elvetra_android_simplecropimage_MonitoredActivity_Handler ()
			{
				if (cb_onActivityStopped_Leu_elvetra_android_simplecropimage_MonitoredActivity_ == null)
					cb_onActivityStopped_Leu_elvetra_android_simplecropimage_MonitoredActivity_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnActivityStopped_Leu_elvetra_android_simplecropimage_MonitoredActivity_);
				return cb_onActivityStopped_Leu_elvetra_android_simplecropimage_MonitoredActivity_;
			}
		
			/// <summary>
			/// Java entry for stopped, forwarded to the virtual managed method.
			/// </summary>
			static void n_OnActivityStopped_Leu_elvetra_android_simplecropimage_MonitoredActivity_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				LifeCycleAdapter __this = Java.Lang.Object.GetObject<LifeCycleAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				MonitoredActivity p0 = Java.Lang.Object.GetObject<MonitoredActivity> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnActivityStopped (p0);
			}
		
			static IntPtr id_onActivityStopped_Leu_elvetra_android_simplecropimage_MonitoredActivity_;
			/// <summary>
			/// Binds OnActivityStopped to its Java counterpart and handler.
			/// </summary>
			[Register ("onActivityStopped", "(Leu/elvetra/android/simplecropimage/MonitoredActivity;)V", "GetOnActivityStopped_Leu_elvetra_android_simplecropimage_MonitoredActivity_Handler")]
			public virtual unsafe void OnActivityStopped (MonitoredActivity p0)
			{
				if (id_onActivityStopped_Leu_elvetra_android_simplecropimage_MonitoredActivity_ == IntPtr.Zero)
					id_onActivityStopped_Leu_elvetra_android_simplecropimage_MonitoredActivity_ = JNIEnv.GetMethodID (class_ref, "onActivityStopped", "(Leu/elvetra/android/simplecropimage/MonitoredActivity;)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);

				// Threshold dispatch for stopped, the same rule as the five methods above.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_onActivityStopped_Leu_elvetra_android_simplecropimage_MonitoredActivity_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onActivityStopped", "(Leu/elvetra/android/simplecropimage/MonitoredActivity;)V"), __args);
			}
		}
		
		/// <summary>
		/// Binds the Java listener interface. The third argument names ILifeCycleListenerInvoker,
		/// the type used to wrap Java objects that implement the interface but have no managed peer
		/// of their own.
		/// </summary>
		[Register ("eu/elvetra/android/simplecropimage/MonitoredActivity$LifeCycleListener", "", "SimpleCropImage.MonitoredActivity/ILifeCycleListenerInvoker")]
		public interface ILifeCycleListener : IJavaObject {
		
			/// <summary>
			/// The connector string names both the handler getter and the invoker type with its
			/// assembly, so a C# class implementing this interface can receive Java calls through
			/// the invoker's static handlers.
			/// </summary>
			[Register ("onActivityCreated", "(Leu/elvetra/android/simplecropimage/MonitoredActivity;)V", "GetOnActivityCreated_Leu_elvetra_android_simplecropimage_MonitoredActivity_Handler:SimpleCropImage.MonitoredActivity/ILifeCycleListenerInvoker, SimpleCropImage")]
			void OnActivityCreated (MonitoredActivity p0);
		
			[Register ("onActivityDestroyed", "(Leu/elvetra/android/simplecropimage/MonitoredActivity;)V", "GetOnActivityDestroyed_Leu_elvetra_android_simplecropimage_MonitoredActivity_Handler:SimpleCropImage.MonitoredActivity/ILifeCycleListenerInvoker, SimpleCropImage")]
			void OnActivityDestroyed (MonitoredActivity p0);
		
			[Register ("onActivityPaused", "(Leu/elvetra/android/simplecropimage/MonitoredActivity;)V", "GetOnActivityPaused_Leu_elvetra_android_simplecropimage_MonitoredActivity_Handler:SimpleCropImage.MonitoredActivity/ILifeCycleListenerInvoker, SimpleCropImage")]
			void OnActivityPaused (MonitoredActivity p0);
		
			[Register ("onActivityResumed", "(Leu/elvetra/android/simplecropimage/MonitoredActivity;)V", "GetOnActivityResumed_Leu_elvetra_android_simplecropimage_MonitoredActivity_Handler:SimpleCropImage.MonitoredActivity/ILifeCycleListenerInvoker, SimpleCropImage")]
			void OnActivityResumed (MonitoredActivity p0);
		
			[Register ("onActivityStarted", "(Leu/elvetra/android/simplecropimage/MonitoredActivity;)V", "GetOnActivityStarted_Leu_elvetra_android_simplecropimage_MonitoredActivity_Handler:SimpleCropImage.MonitoredActivity/ILifeCycleListenerInvoker, SimpleCropImage")]
			void OnActivityStarted (MonitoredActivity p0);
		
			[Register ("onActivityStopped", "(Leu/elvetra/android/simplecropimage/MonitoredActivity;)V", "GetOnActivityStopped_Leu_elvetra_android_simplecropimage_MonitoredActivity_Handler:SimpleCropImage.MonitoredActivity/ILifeCycleListenerInvoker, SimpleCropImage")]
			void OnActivityStopped (MonitoredActivity p0);
		
		}
		
		/// <summary>
		/// Wraps an arbitrary Java object that implements the listener interface, so C# code can
		/// call it through ILifeCycleListener.
		/// </summary>
		[global::Android.Runtime.Register ("eu/elvetra/android/simplecropimage/MonitoredActivity$LifeCycleListener", DoNotGenerateAcw=true)]
		internal class ILifeCycleListenerInvoker : global::Java.Lang.Object, MonitoredActivity.ILifeCycleListener {
		
			/// <summary>
			/// Class reference for the interface itself, resolved once when the type initializes;
			/// Validate uses it for instance checks.
			/// </summary>
			static readonly IntPtr java_class_ref = JNIEnv.FindClass ("eu/elvetra/android/simplecropimage/MonitoredActivity$LifeCycleListener");
		
			/// <summary>
			/// Global reference to the runtime class of the wrapped object, owned by this instance
			/// and released in Dispose.
			/// </summary>
			IntPtr class_ref;
		
			/// <summary>
			/// Returns the managed peer for a handle typed as the interface; transfer decides who
			/// owns the reference afterwards.
			/// </summary>
			public static MonitoredActivity.ILifeCycleListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<MonitoredActivity.ILifeCycleListener> (handle, transfer);
			}
		
			/// <summary>
			/// Runs before the base constructor takes the handle, so an object that does not
			/// implement the interface is rejected with InvalidCastException instead of failing
			/// later at a method call.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
								JNIEnv.GetClassNameFromInstance (handle), "eu.elvetra.android.simplecropimage.MonitoredActivity.LifeCycleListener"));
				return handle;
			}
		
			/// <summary>
			/// Releases the class reference before the base releases the object handle, and resets
			/// it to zero so that a second Dispose does not delete it twice.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}
		
			/// <summary>
			/// Local references die when the current native frame ends, so the object's class is
			/// promoted to a global reference for the life of the wrapper, and the local one is
			/// freed at once.
			/// </summary>
			public ILifeCycleListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}
		
			/// <summary>
			/// For the invoker, the threshold class is the wrapped object's concrete class and not
			/// the interface, since method IDs are taken from it.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return this.class_ref; }
			}
		
			/// <summary>
			/// The invoker is only created internally for foreign Java objects, so its threshold
			/// type is the invoker type itself.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return typeof (ILifeCycleListenerInvoker); }
			}
		
			/// <summary>
			/// Delegate cache used when a C# implementation of the interface is called from Java
			/// through the created notification.
			/// </summary>
			static Delegate cb_onActivityCreated_Leu_elvetra_android_simplecropimage_MonitoredActivity_;
			static Delegate GetOnActivityCreated_Leu_elvetra_android_simplecropimage_MonitoredActivity_Handler ()
			{
				if (cb_onActivityCreated_Leu_elvetra_android_simplecropimage_MonitoredActivity_ == null)
					cb_onActivityCreated_Leu_elvetra_android_simplecropimage_MonitoredActivity_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnActivityCreated_Leu_elvetra_android_simplecropimage_MonitoredActivity_);
				return cb_onActivityCreated_Leu_elvetra_android_simplecropimage_MonitoredActivity_;
			}
		
			/// <summary>
			/// Resolves the receiver as the interface, which may be any managed implementation, and
			/// calls its OnActivityCreated.
			/// </summary>
			static void n_OnActivityCreated_Leu_elvetra_android_simplecropimage_MonitoredActivity_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				MonitoredActivity.ILifeCycleListener __this = global::Java.Lang.Object.GetObject<MonitoredActivity.ILifeCycleListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				MonitoredActivity p0 = global::Java.Lang.Object.GetObject<MonitoredActivity> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnActivityCreated (p0);
			}
		
			/// <summary>
			/// Per-instance rather than static, because each invoker's class_ref may be a different
			/// concrete Java class, and a method ID is only valid for the class it was looked up
			/// on.
			/// </summary>
			IntPtr id_onActivityCreated_Leu_elvetra_android_simplecropimage_MonitoredActivity_;
			public unsafe void OnActivityCreated (MonitoredActivity p0)
			{
				if (id_onActivityCreated_Leu_elvetra_android_simplecropimage_MonitoredActivity_ == IntPtr.Zero)
					id_onActivityCreated_Leu_elvetra_android_simplecropimage_MonitoredActivity_ = JNIEnv.GetMethodID (class_ref, "onActivityCreated", "(Leu/elvetra/android/simplecropimage/MonitoredActivity;)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// Always a virtual call: the invoker only forwards to whatever the wrapped Java
				// object implements.
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onActivityCreated_Leu_elvetra_android_simplecropimage_MonitoredActivity_, __args);
			}
		
			/// <summary>
			/// Delegate cache for destroyed calls arriving from Java for C# implementations.
			/// </summary>
			static Delegate cb_onActivityDestroyed_Leu_elvetra_android_simplecropimage_MonitoredActivity_;
			static Delegate GetOnActivityDestroyed_Leu_elvetra_android_simplecropimage_MonitoredActivity_Handler ()
			{
				if (cb_onActivityDestroyed_Leu_elvetra_android_simplecropimage_MonitoredActivity_ == null)
					cb_onActivityDestroyed_Leu_elvetra_android_simplecropimage_MonitoredActivity_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnActivityDestroyed_Leu_elvetra_android_simplecropimage_MonitoredActivity_);
				return cb_onActivityDestroyed_Leu_elvetra_android_simplecropimage_MonitoredActivity_;
			}
		
			/// <summary>
			/// Forwards a Java destroyed call to the managed interface implementation.
			/// </summary>
			static void n_OnActivityDestroyed_Leu_elvetra_android_simplecropimage_MonitoredActivity_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				MonitoredActivity.ILifeCycleListener __this = global::Java.Lang.Object.GetObject<MonitoredActivity.ILifeCycleListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				MonitoredActivity p0 = global::Java.Lang.Object.GetObject<MonitoredActivity> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnActivityDestroyed (p0);
			}
		
			/// <summary>
			/// Destroyed method ID, looked up lazily on this instance's concrete class.
			/// </summary>
			IntPtr id_onActivityDestroyed_Leu_elvetra_android_simplecropimage_MonitoredActivity_;
			public unsafe void OnActivityDestroyed (MonitoredActivity p0)
			{
				if (id_onActivityDestroyed_Leu_elvetra_android_simplecropimage_MonitoredActivity_ == IntPtr.Zero)
					id_onActivityDestroyed_Leu_elvetra_android_simplecropimage_MonitoredActivity_ = JNIEnv.GetMethodID (class_ref, "onActivityDestroyed", "(Leu/elvetra/android/simplecropimage/MonitoredActivity;)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onActivityDestroyed_Leu_elvetra_android_simplecropimage_MonitoredActivity_, __args);
			}
		
			/// <summary>
			/// Delegate cache for paused calls into C# implementations.
			/// </summary>
			static Delegate cb_onActivityPaused_Leu_elvetra_android_simplecropimage_MonitoredActivity_;
			static Delegate GetOnActivityPaused_Leu_elvetra_android_simplecropimage_MonitoredActivity_Handler ()
			{
				if (cb_onActivityPaused_Leu_elvetra_android_simplecropimage_MonitoredActivity_ == null)
					cb_onActivityPaused_Leu_elvetra_android_simplecropimage_MonitoredActivity_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnActivityPaused_Leu_elvetra_android_simplecropimage_MonitoredActivity_);
				return cb_onActivityPaused_Leu_elvetra_android_simplecropimage_MonitoredActivity_;
			}
		
			/// <summary>
			/// Forwards a Java paused call to the managed interface implementation.
			/// </summary>
			static void n_OnActivityPaused_Leu_elvetra_android_simplecropimage_MonitoredActivity_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				MonitoredActivity.ILifeCycleListener __this = global::Java.Lang.Object.GetObject<MonitoredActivity.ILifeCycleListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				MonitoredActivity p0 = global::Java.Lang.Object.GetObject<MonitoredActivity> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnActivityPaused (p0);
			}
		
			/// <summary>
			/// Paused method ID, kept per instance for the same reason as the created one.
			/// </summary>
			IntPtr id_onActivityPaused_Leu_elvetra_android_simplecropimage_MonitoredActivity_;
			public unsafe void OnActivityPaused (MonitoredActivity p0)
			{
				if (id_onActivityPaused_Leu_elvetra_android_simplecropimage_MonitoredActivity_ == IntPtr.Zero)
					id_onActivityPaused_Leu_elvetra_android_simplecropimage_MonitoredActivity_ = JNIEnv.GetMethodID (class_ref, "onActivityPaused", "(Leu/elvetra/android/simplecropimage/MonitoredActivity;)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onActivityPaused_Leu_elvetra_android_simplecropimage_MonitoredActivity_, __args);
			}
		
			/// <summary>
			/// Delegate cache for resumed calls into C# implementations.
			/// </summary>
			static Delegate cb_onActivityResumed_Leu_elvetra_android_simplecropimage_MonitoredActivity_;
			static Delegate GetOnActivityResumed_Leu_elvetra_android_simplecropimage_MonitoredActivity_Handler ()
			{
				if (cb_onActivityResumed_Leu_elvetra_android_simplecropimage_MonitoredActivity_ == null)
					cb_onActivityResumed_Leu_elvetra_android_simplecropimage_MonitoredActivity_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnActivityResumed_Leu_elvetra_android_simplecropimage_MonitoredActivity_);
				return cb_onActivityResumed_Leu_elvetra_android_simplecropimage_MonitoredActivity_;
			}
		
			/// <summary>
			/// Forwards a Java resumed call to the managed interface implementation.
			/// </summary>
			static void n_OnActivityResumed_Leu_elvetra_android_simplecropimage_MonitoredActivity_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				MonitoredActivity.ILifeCycleListener __this = global::Java.Lang.Object.GetObject<MonitoredActivity.ILifeCycleListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				MonitoredActivity p0 = global::Java.Lang.Object.GetObject<MonitoredActivity> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnActivityResumed (p0);
			}
		
			/// <summary>
			/// Resumed method ID for this instance's class.
			/// </summary>
			IntPtr id_onActivityResumed_Leu_elvetra_android_simplecropimage_MonitoredActivity_;
			public unsafe void OnActivityResumed (MonitoredActivity p0)
			{
				if (id_onActivityResumed_Leu_elvetra_android_simplecropimage_MonitoredActivity_ == IntPtr.Zero)
					id_onActivityResumed_Leu_elvetra_android_simplecropimage_MonitoredActivity_ = JNIEnv.GetMethodID (class_ref, "onActivityResumed", "(Leu/elvetra/android/simplecropimage/MonitoredActivity;)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onActivityResumed_Leu_elvetra_android_simplecropimage_MonitoredActivity_, __args);
			}
		
			/// <summary>
			/// Delegate cache for started calls into C# implementations.
			/// </summary>
			static Delegate cb_onActivityStarted_Leu_elvetra_android_simplecropimage_MonitoredActivity_;
			static Delegate GetOnActivityStarted_Leu_elvetra_android_simplecropimage_MonitoredActivity_Handler ()
			{
				if (cb_onActivityStarted_Leu_elvetra_android_simplecropimage_MonitoredActivity_ == null)
					cb_onActivityStarted_Leu_elvetra_android_simplecropimage_MonitoredActivity_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnActivityStarted_Leu_elvetra_android_simplecropimage_MonitoredActivity_);
				return cb_onActivityStarted_Leu_elvetra_android_simplecropimage_MonitoredActivity_;
			}
		
			/// <summary>
			/// Forwards a Java started call to the managed interface implementation.
			/// </summary>
			static void n_OnActivityStarted_Leu_elvetra_android_simplecropimage_MonitoredActivity_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				MonitoredActivity.ILifeCycleListener __this = global::Java.Lang.Object.GetObject<MonitoredActivity.ILifeCycleListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				MonitoredActivity p0 = global::Java.Lang.Object.GetObject<MonitoredActivity> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnActivityStarted (p0);
			}
		
			/// <summary>
			/// Started method ID for this instance's class.
			/// </summary>
			IntPtr id_onActivityStarted_Leu_elvetra_android_simplecropimage_MonitoredActivity_;
			public unsafe void OnActivityStarted (MonitoredActivity p0)
			{
				if (id_onActivityStarted_Leu_elvetra_android_simplecropimage_MonitoredActivity_ == IntPtr.Zero)
					id_onActivityStarted_Leu_elvetra_android_simplecropimage_MonitoredActivity_ = JNIEnv.GetMethodID (class_ref, "onActivityStarted", "(Leu/elvetra/android/simplecropimage/MonitoredActivity;)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onActivityStarted_Leu_elvetra_android_simplecropimage_MonitoredActivity_, __args);
			}
		
			/// <summary>
			/// Delegate cache for stopped calls into C# implementations.
			/// </summary>
			static Delegate cb_onActivityStopped_Leu_elvetra_android_simplecropimage_MonitoredActivity_;
			static Delegate GetOnActivityStopped_Leu_elvetra_android_simplecropimage_MonitoredActivity_Handler ()
			{
				if (cb_onActivityStopped_Leu_elvetra_android_simplecropimage_MonitoredActivity_ == null)
					cb_onActivityStopped_Leu_elvetra_android_simplecropimage_MonitoredActivity_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnActivityStopped_Leu_elvetra_android_simplecropimage_MonitoredActivity_);
				return cb_onActivityStopped_Leu_elvetra_android_simplecropimage_MonitoredActivity_;
			}
		
			/// <summary>
			/// Forwards a Java stopped call to the managed interface implementation.
			/// </summary>
			static void n_OnActivityStopped_Leu_elvetra_android_simplecropimage_MonitoredActivity_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				MonitoredActivity.ILifeCycleListener __this = global::Java.Lang.Object.GetObject<MonitoredActivity.ILifeCycleListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				MonitoredActivity p0 = global::Java.Lang.Object.GetObject<MonitoredActivity> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnActivityStopped (p0);
			}
		
			/// <summary>
			/// Stopped method ID for this instance's class.
			/// </summary>
			IntPtr id_onActivityStopped_Leu_elvetra_android_simplecropimage_MonitoredActivity_;
			public unsafe void OnActivityStopped (MonitoredActivity p0)
			{
				if (id_onActivityStopped_Leu_elvetra_android_simplecropimage_MonitoredActivity_ == IntPtr.Zero)
					id_onActivityStopped_Leu_elvetra_android_simplecropimage_MonitoredActivity_ = JNIEnv.GetMethodID (class_ref, "onActivityStopped", "(Leu/elvetra/android/simplecropimage/MonitoredActivity;)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onActivityStopped_Leu_elvetra_android_simplecropimage_MonitoredActivity_, __args);
			}
		
		}
		/// <summary>
		/// Event data for ActivityCreated: the activity that the listener was told about. The five
		/// classes below hold the same data for the other notifications.
		/// </summary>
		public class ActivityCreatedEventArgs : global::System.EventArgs
		{
			public ActivityCreatedEventArgs (MonitoredActivity p0)
			{
				this.p0 = p0;
			}
		
			
			/// <summary>
			/// Set once in the constructor and only exposed read-only through P0.
			/// </summary>
			MonitoredActivity p0;
			public MonitoredActivity P0 {
				get { return p0; }
			}
		}

		/// <summary>
		/// Event data for ActivityDestroyed, carrying the reported activity.
		/// </summary>
		public class ActivityDestroyedEventArgs : global::System.EventArgs
		{
			public ActivityDestroyedEventArgs (MonitoredActivity p0)
			{
				this.p0 = p0;
			}
		
			
			MonitoredActivity p0;
			public MonitoredActivity P0 {
				get { return p0; }
			}
		}

		/// <summary>
		/// Event data for ActivityPaused, carrying the reported activity.
		/// </summary>
		public class ActivityPausedEventArgs : global::System.EventArgs
		{
			public ActivityPausedEventArgs (MonitoredActivity p0)
			{
				this.p0 = p0;
			}
		
			
			MonitoredActivity p0;
			public MonitoredActivity P0 {
				get { return p0; }
			}
		}

		/// <summary>
		/// Event data for ActivityResumed, carrying the reported activity.
		/// </summary>
		public class ActivityResumedEventArgs : global::System.EventArgs
		{
			public ActivityResumedEventArgs (MonitoredActivity p0)
			{
				this.p0 = p0;
			}
		
			
			MonitoredActivity p0;
			public MonitoredActivity P0 {
				get { return p0; }
			}
		}

		/// <summary>
		/// Event data for ActivityStarted, carrying the reported activity.
		/// </summary>
		public class ActivityStartedEventArgs : global::System.EventArgs
		{
			public ActivityStartedEventArgs (MonitoredActivity p0)
			{
				this.p0 = p0;
			}
		
			
			MonitoredActivity p0;
			public MonitoredActivity P0 {
				get { return p0; }
			}
		}

		/// <summary>
		/// Event data for ActivityStopped, carrying the reported activity.
		/// </summary>
		public class ActivityStoppedEventArgs : global::System.EventArgs
		{
			public ActivityStoppedEventArgs (MonitoredActivity p0)
			{
				this.p0 = p0;
			}
		
			
			MonitoredActivity p0;
			public MonitoredActivity P0 {
				get { return p0; }
			}
		}

		/// <summary>
		/// Listener registered with Java on behalf of the C# events. This Register has no
		/// DoNotGenerateAcw, so a Java type under this name is built for it, and its calls come
		/// back to the six methods here, which raise the stored handlers.
		/// </summary>
		[global::Android.Runtime.Register ("mono/eu/elvetra/android/simplecropimage/MonitoredActivity_LifeCycleListenerImplementor")]
		internal sealed class ILifeCycleListenerImplementor : global::Java.Lang.Object, IJavaObject, MonitoredActivity.ILifeCycleListener {
		
			/// <summary>
			/// Object passed as sender to every handler; the owning activity supplies itself when
			/// it creates the implementor.
			/// </summary>
			object sender;
		
			/// <summary>
			/// Creates the Java peer by class name before the body runs, then finishes construction
			/// and remembers the sender.
			/// </summary>
			public ILifeCycleListenerImplementor (object sender) : base (
					global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/eu/elvetra/android/simplecropimage/MonitoredActivity_LifeCycleListenerImplementor", "()V"),
					JniHandleOwnership.TransferLocalRef)
			{
				global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
				this.sender = sender;
			}
		
			public void OnActivityCreated (MonitoredActivity p0)
			{
				// The handler is copied to a local first, so a removal between the null test and
				// the call cannot turn it into a null invocation.
				var __h = OnActivityCreatedHandler;
				if (__h != null)
					__h (sender, new MonitoredActivity.ActivityCreatedEventArgs (p0));
			}
		
			/// <summary>
			/// Public field rather than an event, so the add and remove lambdas in
			/// MonitoredActivity can combine delegates on it directly.
			/// </summary>
			public EventHandler<MonitoredActivity.ActivityCreatedEventArgs> OnActivityCreatedHandler;

			public void OnActivityDestroyed (MonitoredActivity p0)
			{
				// Raises ActivityDestroyed handlers, if any, with fresh event data for each
				// notification.
				var __h = OnActivityDestroyedHandler;
				if (__h != null)
					__h (sender, new MonitoredActivity.ActivityDestroyedEventArgs (p0));
			}
		
			public EventHandler<MonitoredActivity.ActivityDestroyedEventArgs> OnActivityDestroyedHandler;

			public void OnActivityPaused (MonitoredActivity p0)
			{
				// Raises ActivityPaused handlers, if any.
				var __h = OnActivityPausedHandler;
				if (__h != null)
					__h (sender, new MonitoredActivity.ActivityPausedEventArgs (p0));
			}
		
			public EventHandler<MonitoredActivity.ActivityPausedEventArgs> OnActivityPausedHandler;

			public void OnActivityResumed (MonitoredActivity p0)
			{
				// Raises ActivityResumed handlers, if any.
				var __h = OnActivityResumedHandler;
				if (__h != null)
					__h (sender, new MonitoredActivity.ActivityResumedEventArgs (p0));
			}
		
			public EventHandler<MonitoredActivity.ActivityResumedEventArgs> OnActivityResumedHandler;

			public void OnActivityStarted (MonitoredActivity p0)
			{
				// Raises ActivityStarted handlers, if any.
				var __h = OnActivityStartedHandler;
				if (__h != null)
					__h (sender, new MonitoredActivity.ActivityStartedEventArgs (p0));
			}
		
			public EventHandler<MonitoredActivity.ActivityStartedEventArgs> OnActivityStartedHandler;

			public void OnActivityStopped (MonitoredActivity p0)
			{
				// Raises ActivityStopped handlers, if any.
				var __h = OnActivityStoppedHandler;
				if (__h != null)
					__h (sender, new MonitoredActivity.ActivityStoppedEventArgs (p0));
			}
			
			public EventHandler<MonitoredActivity.ActivityStoppedEventArgs> OnActivityStoppedHandler;

			/// <summary>
			/// True only when all six handler fields are null; the event removers pass it in so
			/// that the shared listener can be dropped once no C# handler is left.
			/// </summary>
			internal static bool __IsEmpty (MonitoredActivity.ILifeCycleListenerImplementor value)
			{
				return value.OnActivityCreatedHandler == null && value.OnActivityDestroyedHandler == null && value.OnActivityPausedHandler == null && value.OnActivityResumedHandler == null && value.OnActivityStartedHandler == null && value.OnActivityStoppedHandler == null;
			}
	
		}

		/// <summary>
		/// Activation constructor for an activity object created on the Java side and wrapped in C#
		/// afterwards.
		/// </summary>
		protected MonitoredActivity (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}
		
		/// <summary>
		/// Method ID of the activity's Java no-argument constructor, cached across instances.
		/// </summary>
		static IntPtr id_ctor;
		[Register (".ctor", "()V", "")]
		public MonitoredActivity ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The Android runtime may already have attached a Java object while activating this
			// activity, and in that case nothing may be created.
			if (Handle != IntPtr.Zero)
				return;
	
			// Subclasses are created through their own Java type, so Android and Java calls reach
			// their overrides.
			if (GetType () != typeof (MonitoredActivity)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "()V"),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "()V");
				return;
			}
	
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			// The exact type uses the cached constructor ID on the activity's class and takes
			// ownership of the new local reference.
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
		}

		/// <summary>
		/// Delegate cache for Java calls to addLifeCycleListener that are overridden in C#.
		/// </summary>
		static Delegate cb_addLifeCycleListener_Leu_elvetra_android_simplecropimage_MonitoredActivity_LifeCycleListener_;
		static Delegate GetAddLifeCycleListener_Leu_elvetra_android_simplecropimage_MonitoredActivity_LifeCycleListener_Handler ()
		{
			if (cb_addLifeCycleListener_Leu_elvetra_android_simplecropimage_MonitoredActivity_LifeCycleListener_ == null)
				cb_addLifeCycleListener_Leu_elvetra_android_simplecropimage_MonitoredActivity_LifeCycleListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddLifeCycleListener_Leu_elvetra_android_simplecropimage_MonitoredActivity_LifeCycleListener_);
			return cb_addLifeCycleListener_Leu_elvetra_android_simplecropimage_MonitoredActivity_LifeCycleListener_;
		}

		/// <summary>
		/// Converts the Java listener handle to its managed form, which may be an invoker for a
		/// foreign Java object, before calling the virtual method.
		/// </summary>
		static void n_AddLifeCycleListener_Leu_elvetra_android_simplecropimage_MonitoredActivity_LifeCycleListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			MonitoredActivity __this = global::Java.Lang.Object.GetObject<MonitoredActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			MonitoredActivity.ILifeCycleListener p0 = global::Java.Lang.Object.GetObject<MonitoredActivity.ILifeCycleListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.AddLifeCycleListener (p0);
		}

		static IntPtr id_addLifeCycleListener_Leu_elvetra_android_simplecropimage_MonitoredActivity_LifeCycleListener_;
		/// <summary>
		/// Binds AddLifeCycleListener to the Java method that takes the nested listener type.
		/// </summary>
		[Register ("addLifeCycleListener", "(Leu/elvetra/android/simplecropimage/MonitoredActivity$LifeCycleListener;)V", "GetAddLifeCycleListener_Leu_elvetra_android_simplecropimage_MonitoredActivity_LifeCycleListener_Handler")]
		public virtual unsafe void AddLifeCycleListener (MonitoredActivity.ILifeCycleListener p0)
		{
			if (id_addLifeCycleListener_Leu_elvetra_android_simplecropimage_MonitoredActivity_LifeCycleListener_ == IntPtr.Zero)
				id_addLifeCycleListener_Leu_elvetra_android_simplecropimage_MonitoredActivity_LifeCycleListener_ = JNIEnv.GetMethodID (class_ref, "addLifeCycleListener", "(Leu/elvetra/android/simplecropimage/MonitoredActivity$LifeCycleListener;)V");
			JValue* __args = stackalloc JValue [1];
			// The listener is passed as a Java reference; a C# implementation passes the handle of
			// its Java peer.
			__args [0] = new JValue (p0);

			// Same threshold rule: a subclass of the activity gets the Java base implementation
			// through a non-virtual call, so its own override cannot loop back into itself.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_addLifeCycleListener_Leu_elvetra_android_simplecropimage_MonitoredActivity_LifeCycleListener_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "addLifeCycleListener", "(Leu/elvetra/android/simplecropimage/MonitoredActivity$LifeCycleListener;)V"), __args);
		}

		/// <summary>
		/// Delegate cache for Java calls to removeLifeCycleListener that are overridden in C#.
		/// </summary>
		static Delegate cb_removeLifeCycleListener_Leu_elvetra_android_simplecropimage_MonitoredActivity_LifeCycleListener_;
		static Delegate GetRemoveLifeCycleListener_Leu_elvetra_android_simplecropimage_MonitoredActivity_LifeCycleListener_Handler ()
		{
			if (cb_removeLifeCycleListener_Leu_elvetra_android_simplecropimage_MonitoredActivity_LifeCycleListener_ == null)
				cb_removeLifeCycleListener_Leu_elvetra_android_simplecropimage_MonitoredActivity_LifeCycleListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RemoveLifeCycleListener_Leu_elvetra_android_simplecropimage_MonitoredActivity_LifeCycleListener_);
			return cb_removeLifeCycleListener_Leu_elvetra_android_simplecropimage_MonitoredActivity_LifeCycleListener_;
		}

		/// <summary>
		/// Managed entry for Java calls to removeLifeCycleListener.
		/// </summary>
		static void n_RemoveLifeCycleListener_Leu_elvetra_android_simplecropimage_MonitoredActivity_LifeCycleListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			MonitoredActivity __this = global::Java.Lang.Object.GetObject<MonitoredActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			MonitoredActivity.ILifeCycleListener p0 = global::Java.Lang.Object.GetObject<MonitoredActivity.ILifeCycleListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RemoveLifeCycleListener (p0);
		}

		static IntPtr id_removeLifeCycleListener_Leu_elvetra_android_simplecropimage_MonitoredActivity_LifeCycleListener_;
		/// <summary>
		/// Binds RemoveLifeCycleListener; to detach a listener, pass the same listener object that
		/// was added.
		/// </summary>
		[Register ("removeLifeCycleListener", "(Leu/elvetra/android/simplecropimage/MonitoredActivity$LifeCycleListener;)V", "GetRemoveLifeCycleListener_Leu_elvetra_android_simplecropimage_MonitoredActivity_LifeCycleListener_Handler")]
		public virtual unsafe void RemoveLifeCycleListener (MonitoredActivity.ILifeCycleListener p0)
		{
			if (id_removeLifeCycleListener_Leu_elvetra_android_simplecropimage_MonitoredActivity_LifeCycleListener_ == IntPtr.Zero)
				id_removeLifeCycleListener_Leu_elvetra_android_simplecropimage_MonitoredActivity_LifeCycleListener_ = JNIEnv.GetMethodID (class_ref, "removeLifeCycleListener", "(Leu/elvetra/android/simplecropimage/MonitoredActivity$LifeCycleListener;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);

			// Threshold dispatch for removal, matching AddLifeCycleListener.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_removeLifeCycleListener_Leu_elvetra_android_simplecropimage_MonitoredActivity_LifeCycleListener_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "removeLifeCycleListener", "(Leu/elvetra/android/simplecropimage/MonitoredActivity$LifeCycleListener;)V"), __args);
		}
		/// <summary>
		/// Shared by all six events, so every handler added to any of them lands on one implementor
		/// and one Java listener. The reference is weak, so this field alone does not keep the
		/// implementor alive.
		/// </summary>
		WeakReference weak_implementor_AddLifeCycleListener;
		/// <summary>
		/// Factory that EventHelper calls when no live implementor exists; the activity passes
		/// itself as the sender for every event raised.
		/// </summary>
		MonitoredActivity.ILifeCycleListenerImplementor __CreateILifeCycleListenerImplementor ()
		{
			return new MonitoredActivity.ILifeCycleListenerImplementor (this);
		}

		/// <summary>
		/// Adding a handler reuses the live implementor or creates one and registers it through
		/// AddLifeCycleListener, then appends the handler to OnActivityCreatedHandler.
		/// </summary>
		public event EventHandler<MonitoredActivity.ActivityCreatedEventArgs> ActivityCreated {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<MonitoredActivity.ILifeCycleListener, MonitoredActivity.ILifeCycleListenerImplementor>(
						ref weak_implementor_AddLifeCycleListener, __CreateILifeCycleListenerImplementor,
						AddLifeCycleListener,
						(__h) => __h.OnActivityCreatedHandler += value);
			}
			// Removing detaches the handler from the implementor; __IsEmpty lets EventHelper
			// unregister the listener through RemoveLifeCycleListener once all six handler fields
			// are null.
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<MonitoredActivity.ILifeCycleListener, MonitoredActivity.ILifeCycleListenerImplementor>(
						ref weak_implementor_AddLifeCycleListener, MonitoredActivity.ILifeCycleListenerImplementor.__IsEmpty,
						RemoveLifeCycleListener,
						(__h) => __h.OnActivityCreatedHandler -= value);
			}
		}

		/// <summary>
		/// Same shared-implementor pattern for ActivityDestroyed, with only the handler field
		/// differing.
		/// </summary>
		public event EventHandler<MonitoredActivity.ActivityDestroyedEventArgs> ActivityDestroyed {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<MonitoredActivity.ILifeCycleListener, MonitoredActivity.ILifeCycleListenerImplementor>(
						ref weak_implementor_AddLifeCycleListener, __CreateILifeCycleListenerImplementor,
						AddLifeCycleListener,
						(__h) => __h.OnActivityDestroyedHandler += value);
			}
			// Removal for ActivityDestroyed; the listener stays registered while any of the other
			// five events still has a handler.
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<MonitoredActivity.ILifeCycleListener, MonitoredActivity.ILifeCycleListenerImplementor>(
						ref weak_implementor_AddLifeCycleListener, MonitoredActivity.ILifeCycleListenerImplementor.__IsEmpty,
						RemoveLifeCycleListener,
						(__h) => __h.OnActivityDestroyedHandler -= value);
			}
		}

		/// <summary>
		/// ActivityPaused is routed through the same single listener registration.
		/// </summary>
		public event EventHandler<MonitoredActivity.ActivityPausedEventArgs> ActivityPaused {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<MonitoredActivity.ILifeCycleListener, MonitoredActivity.ILifeCycleListenerImplementor>(
						ref weak_implementor_AddLifeCycleListener, __CreateILifeCycleListenerImplementor,
						AddLifeCycleListener,
						(__h) => __h.OnActivityPausedHandler += value);
			}
			// Removal for ActivityPaused under the same emptiness rule.
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<MonitoredActivity.ILifeCycleListener, MonitoredActivity.ILifeCycleListenerImplementor>(
						ref weak_implementor_AddLifeCycleListener, MonitoredActivity.ILifeCycleListenerImplementor.__IsEmpty,
						RemoveLifeCycleListener,
						(__h) => __h.OnActivityPausedHandler -= value);
			}
		}

		/// <summary>
		/// ActivityResumed is routed through the same single listener registration.
		/// </summary>
		public event EventHandler<MonitoredActivity.ActivityResumedEventArgs> ActivityResumed {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<MonitoredActivity.ILifeCycleListener, MonitoredActivity.ILifeCycleListenerImplementor>(
						ref weak_implementor_AddLifeCycleListener, __CreateILifeCycleListenerImplementor,
						AddLifeCycleListener,
						(__h) => __h.OnActivityResumedHandler += value);
			}
			// Removal for ActivityResumed under the same emptiness rule.
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<MonitoredActivity.ILifeCycleListener, MonitoredActivity.ILifeCycleListenerImplementor>(
						ref weak_implementor_AddLifeCycleListener, MonitoredActivity.ILifeCycleListenerImplementor.__IsEmpty,
						RemoveLifeCycleListener,
						(__h) => __h.OnActivityResumedHandler -= value);
			}
		}

		/// <summary>
		/// ActivityStarted is routed through the same single listener registration.
		/// </summary>
		public event EventHandler<MonitoredActivity.ActivityStartedEventArgs> ActivityStarted {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<MonitoredActivity.ILifeCycleListener, MonitoredActivity.ILifeCycleListenerImplementor>(
						ref weak_implementor_AddLifeCycleListener, __CreateILifeCycleListenerImplementor,
						AddLifeCycleListener,
						(__h) => __h.OnActivityStartedHandler += value);
			}
			// Removal for ActivityStarted under the same emptiness rule.
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<MonitoredActivity.ILifeCycleListener, MonitoredActivity.ILifeCycleListenerImplementor>(
						ref weak_implementor_AddLifeCycleListener, MonitoredActivity.ILifeCycleListenerImplementor.__IsEmpty,
						RemoveLifeCycleListener,
						(__h) => __h.OnActivityStartedHandler -= value);
			}
		}

		/// <summary>
		/// ActivityStopped is routed through the same single listener registration.
		/// </summary>
		public event EventHandler<MonitoredActivity.ActivityStoppedEventArgs> ActivityStopped {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<MonitoredActivity.ILifeCycleListener, MonitoredActivity.ILifeCycleListenerImplementor>(
						ref weak_implementor_AddLifeCycleListener, __CreateILifeCycleListenerImplementor,
						AddLifeCycleListener,
						(__h) => __h.OnActivityStoppedHandler += value);
			}
			// Removal for ActivityStopped under the same emptiness rule.
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<MonitoredActivity.ILifeCycleListener, MonitoredActivity.ILifeCycleListenerImplementor>(
						ref weak_implementor_AddLifeCycleListener, MonitoredActivity.ILifeCycleListenerImplementor.__IsEmpty,
						RemoveLifeCycleListener,
						(__h) => __h.OnActivityStoppedHandler -= value);
			}
		}

		/// <summary>
		/// Cache for the activity's Java class reference; it stays zero until class_ref is first
		/// read.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Resolves the activity's Java class once and returns the cached value afterwards;
		/// constructors and method lookups in this class depend on it.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("eu/elvetra/android/simplecropimage/MonitoredActivity", ref java_class_handle);
			}
		}

		/// <summary>
		/// Class that non-virtual calls target when a C# subclass invokes one of the bound methods.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Runtime types equal to this use virtual Java calls, and any subclass uses the
		/// non-virtual path.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (MonitoredActivity); }
		}
	}
}
