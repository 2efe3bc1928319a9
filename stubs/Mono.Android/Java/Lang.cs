// Stand-in of Mono.Android's Java.Lang.Object: every Java-visible object has a handle that the
// JNI bridge (Runtime/JNIEnv.cs) maps back to its managed peer.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Java.Lang
{
	public class Object : IJavaObject, IDisposable
	{
		IntPtr handle;

		public Object ()
		{
			SetHandle (JniPeers.NewHandle (this), JniHandleOwnership.TransferLocalRef);
		}

		public Object (IntPtr javaReference, JniHandleOwnership transfer)
		{
			if (javaReference != IntPtr.Zero)
				SetHandle (javaReference, transfer);
		}

		public IntPtr Handle {
			get { return handle; }
		}

		protected virtual IntPtr ThresholdClass {
			get { return IntPtr.Zero; }
		}

		protected virtual Type ThresholdType {
			get { return GetType (); }
		}

		protected void SetHandle (IntPtr value, JniHandleOwnership transfer)
		{
			handle = value;
			if (value != IntPtr.Zero)
				JniPeers.Bind (value, this);
		}

		public static T GetObject<T> (IntPtr handle, JniHandleOwnership transfer) where T : class
		{
			return JniPeers.GetObject (handle, typeof (T)) as T;
		}

		public static T GetObject<T> (IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class
		{
			return GetObject<T> (handle, transfer);
		}

		public void Dispose ()
		{
			Dispose (true);
		}

		protected virtual void Dispose (bool disposing)
		{
		}

		public override string ToString ()
		{
			return base.ToString ();
		}
	}

	public interface IRunnable : IJavaObject
	{
		[Register ("run", "()V", "")]
		void Run ();
	}

	public class Runnable : Object, IRunnable
	{
		readonly Action action;

		public Runnable (Action action)
		{
			this.action = action;
		}

		public void Run ()
		{
			action ();
		}
	}
}

namespace Android.Runtime
{
	public interface IJavaObject : IDisposable
	{
		IntPtr Handle { get; }
	}

	public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }

	[AttributeUsage (AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
	public class RegisterAttribute : Attribute
	{
		public RegisterAttribute (string name) { Name = name; }
		public RegisterAttribute (string name, string signature, string connector) { Name = name; Signature = signature; Connector = connector; }
		public string Name { get; }
		public string Signature { get; }
		public string Connector { get; }
		public bool DoNotGenerateAcw { get; set; }
	}

	/// <summary>Handle table shared by Java.Lang.Object and the JNI bridge (Runtime/Bridge.cs): a handle stands for
	/// its Java-side object and maps to its managed peer. A replacement object (and its peer, which Java keeps alive)
	/// is held strongly; a managed object that stands for itself is held weakly, as only its own references keep it.</summary>
	public static class JniPeers
	{
		static readonly object gate = new object ();
		static long next = 0x1000;
		static readonly Dictionary<IntPtr, (object target, object peer)> strong = new Dictionary<IntPtr, (object, object)> ();
		static readonly Dictionary<IntPtr, WeakReference> weak = new Dictionary<IntPtr, WeakReference> ();
		static int sweepAt = 4096;

		/// <summary>Makes a handle for a new object (a managed peer, or a Java-side replacement object).</summary>
		public static IntPtr NewHandle (object target)
		{
			lock (gate) {
				next += 8;
				var h = new IntPtr (next);
				if (target is Java.Lang.Object)
					Weak (h, target);
				else if (target != null)
					strong [h] = (target, null);
				return h;
			}
		}

		/// <summary>Binds a managed peer to a handle; a handle without a Java-side object stands for the peer itself.</summary>
		public static void Bind (IntPtr handle, object target)
		{
			lock (gate) {
				if (strong.TryGetValue (handle, out var e))
					strong [handle] = (e.target, e.peer ?? target);
				else if (!weak.TryGetValue (handle, out var w) || w.Target == null)
					Weak (handle, target);
			}
		}

		static void Weak (IntPtr handle, object target)
		{
			weak [handle] = new WeakReference (target);
			if (weak.Count < sweepAt)
				return;
			foreach (var k in new List<IntPtr> (weak.Keys))
				if (weak [k].Target == null)
					weak.Remove (k);
			sweepAt = Math.Max (4096, weak.Count * 2);
		}

		public static void Forget (IntPtr handle)
		{
			lock (gate) {
				strong.Remove (handle);
				weak.Remove (handle);
			}
		}

		/// <summary>The object a handle stands for, or null.</summary>
		public static object Target (IntPtr handle)
		{
			lock (gate)
				return strong.TryGetValue (handle, out var e) ? e.target : weak.TryGetValue (handle, out var w) ? w.Target : null;
		}

		/// <summary>The managed peer bound to a handle, or null.</summary>
		public static object Peer (IntPtr handle)
		{
			lock (gate)
				return strong.TryGetValue (handle, out var e) ? e.peer : weak.TryGetValue (handle, out var w) ? w.Target : null;
		}

		/// <summary>Hook the JNI bridge sets to make a managed peer of the wanted type for a handle whose target is not one.</summary>
		public static Func<IntPtr, Type, object> MakePeer;

		public static object GetObject (IntPtr handle, Type wanted)
		{
			var p = Peer (handle);
			if (p != null && wanted.IsInstanceOfType (p))
				return p;
			var o = Target (handle);
			if (o == null || wanted.IsInstanceOfType (o))
				return o;
			return MakePeer != null ? MakePeer (handle, wanted) : null;
		}
	}

	public static class ResourceIdManager
	{
		static bool done;

		/// <summary>Calls the app's Resource.UpdateIdValues once, as Android's runtime does.</summary>
		public static void UpdateIdValues ()
		{
			if (done)
				return;
			done = true;
			var resource = Android.Host.Device.ResourceType;
			resource?.GetMethod ("UpdateIdValues")?.Invoke (null, null);
		}
	}
}
