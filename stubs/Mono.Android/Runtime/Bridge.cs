// Stand-in of the Java VM behind Mono.Android's JNI layer: replacement classes stand for Java names,
// their objects have handles and managed peers, and calls go between the Java side and managed code.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using Java.Interop;

namespace Android.Runtime
{
	/// <summary>Base of a replacement of a Java class (a library's Java side): the object's handle and managed peer.</summary>
	public abstract class JavaReplacement
	{
		protected JavaReplacement ()
		{
			// The bridge sets the handle before it runs the constructor of an object made for a binding.
			if (Handle == IntPtr.Zero)
				Handle = JniPeers.NewHandle (this);
		}

		public IntPtr Handle { get; internal set; }

		/// <summary>The managed object bound to this object's handle (a binding or its subclass), or null.</summary>
		public object Peer => JniPeers.Peer (Handle);

		/// <summary>Makes type stand for the Java class javaName.</summary>
		public static void Register (string javaName, Type type)
		{
			Bridge.Register (javaName, type);
		}

		/// <summary>Calls a Java method of obj as Java code does: a managed override, or the method that a managed
		/// object (a listener, a Runnable) registers under that name, is reached.</summary>
		public static object Call (object obj, string name, string signature, params object [] args)
		{
			return Bridge.CallJava (obj, name, signature, args);
		}
	}

	sealed class JavaClass
	{
		public string Name;
		public Type Type;
		public IntPtr Handle;
	}

	sealed class JavaMethod
	{
		public string Name, Signature;
		public char [] Params;
		public MethodBase Method;
	}

	static class Bridge
	{
		const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
		static readonly ConcurrentDictionary<string, JavaClass> classes = new ConcurrentDictionary<string, JavaClass> ();
		static readonly ConcurrentDictionary<Type, string> names = new ConcurrentDictionary<Type, string> ();
		static readonly ConcurrentDictionary<(IntPtr, string, string, bool), IntPtr> ids = new ConcurrentDictionary<(IntPtr, string, string, bool), IntPtr> ();
		static readonly ConcurrentDictionary<(Type, string, string, bool), MethodBase> found = new ConcurrentDictionary<(Type, string, string, bool), MethodBase> ();

		static Bridge ()
		{
			JniPeers.MakePeer = MakePeer;
		}

		internal static void Register (string javaName, Type type)
		{
			names [type] = javaName;
			Class (javaName).Type = type;
		}

		internal static JavaClass Class (string name)
		{
			return classes.GetOrAdd (name, n => {
				var c = new JavaClass { Name = n };
				c.Handle = JniPeers.NewHandle (c);
				return c;
			});
		}

		/// <summary>The class a managed type's Java object is made from: the replacement of its nearest registered base.</summary>
		internal static JavaClass ClassFor (Type type)
		{
			for (var t = type; t != null; t = t.BaseType) {
				var reg = t.GetCustomAttribute<RegisterAttribute> (false);
				if (reg != null && classes.TryGetValue (reg.Name, out var c) && c.Type != null)
					return c;
			}
			return Class (type.GetCustomAttribute<RegisterAttribute> (false)?.Name ?? "java/lang/Object");
		}

		internal static JavaClass ClassOf (IntPtr handle)
		{
			var target = JniPeers.Target (handle);
			if (target is JavaReplacement)
				for (var t = target.GetType (); t != null; t = t.BaseType)
					if (names.TryGetValue (t, out var n))
						return Class (n);
			return ClassFor (target?.GetType () ?? typeof (object));
		}

		internal static IntPtr Allocate (JavaClass c)
		{
			if (c.Type == null || c.Type.IsAbstract)
				return JniPeers.NewHandle (null);
			var o = (JavaReplacement) RuntimeHelpers.GetUninitializedObject (c.Type);
			o.Handle = JniPeers.NewHandle (o);
			return o.Handle;
		}

		internal static bool IsInstance (IntPtr handle, JavaClass c)
		{
			var target = JniPeers.Target (handle);
			if (target == null)
				return false;
			if (c.Name == "java/lang/Object" || (c.Type != null && c.Type.IsInstanceOfType (target)))
				return true;
			foreach (var o in new [] { target, JniPeers.Peer (handle) })
				for (var t = o?.GetType (); t != null; t = t.BaseType)
					if (t.GetInterfaces ().Append (t).Any (i => i.GetCustomAttribute<RegisterAttribute> (false)?.Name == c.Name))
						return true;
			return false;
		}

		internal static IntPtr Method (IntPtr kls, string name, string signature, bool isStatic)
		{
			return ids.GetOrAdd ((kls, name, signature, isStatic), key => {
				var c = (JavaClass) JniPeers.Target (kls);
				var m = new JavaMethod { Name = name, Signature = signature, Params = Parse (signature) };
				if (c.Type == null && isStatic)
					throw new TypeLoadException ("no Java class " + c.Name);
				if (c.Type != null)
					m.Method = Find (c.Type, name, signature, isStatic) ?? throw new MissingMethodException (c.Name, name + signature);
				return JniPeers.NewHandle (m);
			});
		}

		/// <summary>The letters of a signature's parameters (L for any reference).</summary>
		static char [] Parse (string signature)
		{
			var kinds = new List<char> ();
			for (int i = 1; signature [i] != ')'; i++) {
				char k = signature [i];
				for (; signature [i] == '['; i++)
					k = 'L';
				if (signature [i] == 'L')
					i = signature.IndexOf (';', i);
				kinds.Add (k);
			}
			return kinds.ToArray ();
		}

		static Type Primitive (char kind)
		{
			switch (kind) {
			case 'Z': return typeof (bool);
			case 'I': return typeof (int);
			case 'J': return typeof (long);
			case 'F': return typeof (float);
			case 'D': return typeof (double);
			case 'S': return typeof (short);
			case 'B': return typeof (sbyte);
			case 'C': return typeof (char);
			}
			return null;
		}

		/// <summary>A replacement's method (or constructor, "&lt;init&gt;") by Java name and signature.</summary>
		static MethodBase Find (Type type, string name, string signature, bool isStatic)
		{
			return found.GetOrAdd ((type, name, signature, isStatic), key => {
				var kinds = Parse (signature);
				var flags = BindingFlags.Public | BindingFlags.NonPublic | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
				IEnumerable<MethodBase> all = name == "<init>"
					? type.GetConstructors (flags)
					: type.GetMethods (flags | BindingFlags.FlattenHierarchy).Where (m => m.Name == name);
				return all.FirstOrDefault (m => {
					var ps = m.GetParameters ();
					return ps.Length == kinds.Length && ps.Select ((p, i) => Primitive (kinds [i]) is Type t ? p.ParameterType == t : !p.ParameterType.IsPrimitive).All (ok => ok);
				});
			});
		}

		/// <summary>The managed method a type registers under a Java name and signature; with overrideOnly, only
		/// when the type overrides it (a binding's own method leads back to the Java side).</summary>
		static MethodBase Managed (Type type, string name, string signature, bool overrideOnly)
		{
			return found.GetOrAdd ((type, "managed:" + name, signature, overrideOnly), key => {
				for (var t = type; t != null; t = t.BaseType)
					foreach (var m in t.GetMethods (All)) {
						var reg = m.GetCustomAttribute<RegisterAttribute> (false);
						if (reg == null || reg.Name != name || reg.Signature != signature)
							continue;
						if (!overrideOnly)
							return m;
						var root = m.GetBaseDefinition ();
						for (var d = type; d != t; d = d.BaseType)
							if (d.GetMethods (All).Any (o => o.GetBaseDefinition () == root))
								return m;
						return null;
					}
				if (overrideOnly)
					return null;
				return type.GetInterfaces ().SelectMany (i => i.GetMethods ()).FirstOrDefault (m => {
					var reg = m.GetCustomAttribute<RegisterAttribute> (false);
					return reg != null && reg.Name == name && reg.Signature == signature;
				});
			});
		}

		/// <summary>A JNI call: the arguments are read as the signature says; a virtual call goes as a Java call does.</summary>
		internal static unsafe object Invoke (IntPtr self, JavaMethod m, JValue* args, bool nonvirtual)
		{
			var values = new object [m.Params.Length];
			for (int i = 0; i < values.Length; i++) {
				values [i] = args [i].Read (m.Params [i]);
				if (m.Params [i] == 'L')
					values [i] = JniPeers.Target ((IntPtr) values [i]);
			}
			if (self == IntPtr.Zero)
				return Run (m.Method, null, values);
			var target = JniPeers.Target (self) ?? throw new NullReferenceException ("no object for handle " + self);
			if (!nonvirtual || m.Method == null)
				return CallJava (target, m.Name, m.Signature, values);
			return Run (m.Method, target, values);
		}

		internal static object CallJava (object obj, string name, string signature, object [] args)
		{
			if (obj is IJavaObject jo && JniPeers.Target (jo.Handle) is JavaReplacement java)
				obj = java;
			if (obj is JavaReplacement r) {
				var peer = r.Peer;
				var over = peer == null ? null : Managed (peer.GetType (), name, signature, true);
				if (over != null)
					return Run (over, peer, args);
				return Run (Find (r.GetType (), name, signature, false) ?? throw new MissingMethodException (r.GetType ().Name, name + signature), r, args);
			}
			var managed = Managed (obj.GetType (), name, signature, false) ?? throw new MissingMethodException (obj.GetType ().FullName, name + signature);
			return Run (managed, obj, args);
		}

		static object Run (MethodBase m, object target, object [] values)
		{
			var ps = m.GetParameters ();
			var a = new object [ps.Length];
			for (int i = 0; i < a.Length; i++)
				a [i] = ToType (values [i], ps [i].ParameterType);
			try {
				return m is ConstructorInfo c ? c.Invoke (target, a) : m.Invoke (target, a);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
				throw;
			}
		}

		/// <summary>A Java value as a parameter wants it: a replacement object as its managed peer, a peer as its Java object.</summary>
		static object ToType (object value, Type type)
		{
			if (value == null || type.IsInstanceOfType (value))
				return value;
			if (type == typeof (IntPtr))
				return HandleOf (value);
			var h = value is JavaReplacement r ? r.Handle : value is IJavaObject jo ? jo.Handle : IntPtr.Zero;
			if (h != IntPtr.Zero)
				return JniPeers.GetObject (h, type) ?? throw new InvalidCastException (value.GetType () + " is no " + type);
			return Convert.ChangeType (value, type);
		}

		internal static IntPtr HandleOf (object value)
		{
			return value == null ? IntPtr.Zero : value is JavaReplacement r ? r.Handle : value is IJavaObject jo ? jo.Handle : JniPeers.NewHandle (value);
		}

		/// <summary>Makes the managed peer of a replacement object: the binding registered for its class (or the
		/// interface's Invoker), made with its (IntPtr, JniHandleOwnership) constructor.</summary>
		static object MakePeer (IntPtr handle, Type wanted)
		{
			var type = wanted;
			if (wanted.IsInterface) {
				var connector = wanted.GetCustomAttribute<RegisterAttribute> (false)?.Connector;
				type = string.IsNullOrEmpty (connector) ? null : wanted.Assembly.GetType (connector.Replace ('/', '+'));
			} else if (JniPeers.Target (handle) is JavaReplacement java) {
				for (var t = java.GetType (); t != null; t = t.BaseType)
					if (names.TryGetValue (t, out var n) && TypeManager.GetJavaToManagedType (n) is Type m && wanted.IsAssignableFrom (m)) {
						type = m;
						break;
					}
			} else {
				return null;
			}
			if (type == null || type.IsAbstract)
				return null;
			return Activator.CreateInstance (type, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null,
				new object [] { handle, JniHandleOwnership.DoNotTransfer }, null);
		}
	}
}
