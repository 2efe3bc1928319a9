// Stand-in of Mono.Android's JNI layer (JNIEnv, JValue, JNINativeWrapper, Java.Interop.TypeManager):
// the bindings' JNI calls go to the replacement classes of the Java side (Runtime/Bridge.cs).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Android.Runtime
{
	[StructLayout (LayoutKind.Explicit)]
	public struct JValue
	{
		[FieldOffset (0)] internal bool z;
		[FieldOffset (0)] internal int i;
		[FieldOffset (0)] internal long j;
		[FieldOffset (0)] internal float f;
		[FieldOffset (0)] internal double d;
		[FieldOffset (0)] internal IntPtr l;

		public JValue (bool value) : this () { z = value; }
		public JValue (int value) : this () { i = value; }
		public JValue (long value) : this () { j = value; }
		public JValue (float value) : this () { f = value; }
		public JValue (double value) : this () { d = value; }
		public JValue (IntPtr value) : this () { l = value; }
		public JValue (IJavaObject value) : this () { l = value == null ? IntPtr.Zero : value.Handle; }

		/// <summary>The value as the Java type of a signature's letter says (references as their handles).</summary>
		internal object Read (char kind)
		{
			switch (kind) {
			case 'Z': return z;
			case 'I': case 'S': case 'B': case 'C': return i;
			case 'J': return j;
			case 'F': return f;
			case 'D': return d;
			default: return l;
			}
		}
	}

	public static class JNINativeWrapper
	{
		public static Delegate CreateDelegate (Delegate dlg)
		{
			// The delegate is returned as given. Mono.Android wraps it so that a managed exception
			// escaping to Java goes to the runtime's unhandled-exception handling.
			return dlg;
		}
	}

	public static unsafe class JNIEnv
	{
		public static IntPtr FindClass (string classname)
		{
			return Bridge.Class (classname).Handle;
		}

		public static IntPtr FindClass (string classname, ref IntPtr cachedJniClassHandle)
		{
			if (cachedJniClassHandle == IntPtr.Zero)
				cachedJniClassHandle = FindClass (classname);
			return cachedJniClassHandle;
		}

		public static IntPtr GetMethodID (IntPtr kls, string name, string signature)
		{
			return Bridge.Method (kls, name, signature, false);
		}

		public static IntPtr GetStaticMethodID (IntPtr kls, string name, string signature)
		{
			return Bridge.Method (kls, name, signature, true);
		}

		public static IntPtr GetObjectClass (IntPtr jobject)
		{
			return Bridge.ClassOf (jobject).Handle;
		}

		public static bool IsInstanceOf (IntPtr obj, IntPtr clazz)
		{
			// A null or unknown handle gives false here, whereas JNI reports a null object as an
			// instance of every class.
			return Bridge.IsInstance (obj, (JavaClass) JniPeers.Target (clazz));
		}

		public static string GetClassNameFromInstance (IntPtr jobject)
		{
			return Bridge.ClassOf (jobject).Name.Replace ('/', '.');
		}

		public static IntPtr NewString (string text)
		{
			return text == null ? IntPtr.Zero : JniPeers.NewHandle (text);
		}

		public static void DeleteLocalRef (IntPtr jobject)
		{
			// Only a string's handle is dropped, and any other handle stays valid after this call.
			// JNI deletes every local reference it is given.
			if (JniPeers.Target (jobject) is string)
				JniPeers.Forget (jobject);
		}

		// A handle is the object's identity here, so a global reference is the handle itself.
		public static IntPtr NewGlobalRef (IntPtr jobject)
		{
			return jobject;
		}

		/// <summary>
		/// Nothing is freed, so a handle stays valid after its global reference is deleted, unlike
		/// JNI.
		/// </summary>
		public static void DeleteGlobalRef (IntPtr jobject)
		{
		}

		// Creation is split as Java's is: Start allocates the replacement object and its handle, so the
		// managed peer can be bound before Finish runs the constructor.
		public static IntPtr StartCreateInstance (IntPtr jclass, IntPtr constructorId, JValue* constructorParameters)
		{
			return Bridge.Allocate ((JavaClass) JniPeers.Target (jclass));
		}

		public static IntPtr StartCreateInstance (IntPtr jclass, IntPtr constructorId)
		{
			return StartCreateInstance (jclass, constructorId, null);
		}

		public static IntPtr StartCreateInstance (Type type, string jniCtorSignature, JValue* constructorParameters)
		{
			return Bridge.Allocate (Bridge.ClassFor (type));
		}

		public static IntPtr StartCreateInstance (Type type, string jniCtorSignature)
		{
			return StartCreateInstance (type, jniCtorSignature, null);
		}

		public static IntPtr StartCreateInstance (string jniClassName, string jniCtorSignature)
		{
			return Bridge.Allocate (Bridge.Class (jniClassName));
		}

		public static void FinishCreateInstance (IntPtr instance, IntPtr jclass, IntPtr constructorId, JValue* constructorParameters)
		{
			Bridge.Invoke (instance, (JavaMethod) JniPeers.Target (constructorId), constructorParameters, true);
		}

		public static void FinishCreateInstance (IntPtr instance, IntPtr jclass, IntPtr constructorId)
		{
			FinishCreateInstance (instance, jclass, constructorId, null);
		}

		public static void FinishCreateInstance (IntPtr instance, string jniCtorSignature, JValue* constructorParameters)
		{
			// An object with no replacement class gets no constructor call here, where JNI always
			// runs the Java constructor that the signature names.
			if (JniPeers.Target (instance) is JavaReplacement)
				Bridge.Invoke (instance, (JavaMethod) JniPeers.Target (GetMethodID (GetObjectClass (instance), "<init>", jniCtorSignature)), constructorParameters, true);
		}

		public static void FinishCreateInstance (IntPtr instance, string jniCtorSignature)
		{
			FinishCreateInstance (instance, jniCtorSignature, null);
		}

		static object Call (IntPtr jobject, IntPtr jmethod, JValue* parms, bool nonvirtual)
		{
			return Bridge.Invoke (jobject, (JavaMethod) JniPeers.Target (jmethod), parms, nonvirtual);
		}

		public static void CallVoidMethod (IntPtr jobject, IntPtr jmethod, JValue* parms)
		{
			Call (jobject, jmethod, parms, false);
		}

		public static void CallVoidMethod (IntPtr jobject, IntPtr jmethod)
		{
			Call (jobject, jmethod, null, false);
		}

		public static void CallNonvirtualVoidMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms)
		{
			Call (jobject, jmethod, parms, true);
		}

		public static void CallNonvirtualVoidMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod)
		{
			Call (jobject, jmethod, null, true);
		}

		public static void CallStaticVoidMethod (IntPtr jclass, IntPtr jmethod, JValue* parms)
		{
			Call (IntPtr.Zero, jmethod, parms, true);
		}

		public static IntPtr CallStaticObjectMethod (IntPtr jclass, IntPtr jmethod, JValue* parms)
		{
			return Bridge.HandleOf (Call (IntPtr.Zero, jmethod, parms, true));
		}

		public static IntPtr CallStaticObjectMethod (IntPtr jclass, IntPtr jmethod)
		{
			return CallStaticObjectMethod (jclass, jmethod, null);
		}

		public static int CallStaticIntMethod (IntPtr jclass, IntPtr jmethod, JValue* parms)
		{
			return (int) Call (IntPtr.Zero, jmethod, parms, true);
		}
	}
}

namespace Java.Interop
{
	/// <summary>Java names of the bindings' classes to their managed types, as the parts register them (__TypeRegistrations).</summary>
	public static class TypeManager
	{
		static readonly List<(string package, Converter<string, Type> lookup)> packages = new List<(string, Converter<string, Type>)> ();
		static readonly HashSet<Assembly> registered = new HashSet<Assembly> ();

		public static void RegisterPackages (string [] packages, Converter<string, Type> [] lookups)
		{
			lock (TypeManager.packages)
				for (int i = 0; i < packages.Length; i++)
					TypeManager.packages.Add ((packages [i], lookups [i]));
		}

		/// <summary>The managed type name that mappings ("java/Name:Managed.Name") give for a Java name, or null.</summary>
		public static string LookupTypeMapping (string [] mappings, string javaType)
		{
			foreach (var m in mappings) {
				int colon = m.IndexOf (':');
				if (string.CompareOrdinal (m, 0, javaType, 0, colon) == 0 && javaType.Length == colon)
					return m.Substring (colon + 1).Replace ('/', '+');
			}
			return null;
		}

		/// <summary>The managed type bound to a Java name; the parts' registrations are read on first use, as the runtime does.</summary>
		internal static Type GetJavaToManagedType (string javaName)
		{
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies ()) {
				lock (registered)
					if (!registered.Add (asm))
						continue;
				asm.GetType ("Java.Interop.__TypeRegistrations")?.GetMethod ("RegisterPackages")?.Invoke (null, null);
			}
			int slash = javaName.LastIndexOf ('/');
			lock (packages)
				foreach (var p in packages)
					if (slash >= 0 && string.CompareOrdinal (p.package, 0, javaName, 0, slash) == 0 && p.package.Length == slash)
						return p.lookup (javaName);
			return null;
		}
	}
}
