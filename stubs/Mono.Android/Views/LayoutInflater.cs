// Stand-in of Android.Views.LayoutInflater and Android.Util.IAttributeSet: builds views from the
// app's Resources/layout/NAME.axml, resolving @id, @drawable and @string names through the app's
// Resource class, as aapt and Android's inflater do.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using Android.Content;
using Android.Host;
using Android.Runtime;
using Android.Util;

namespace Android.Util
{
	public interface IAttributeSet : IJavaObject
	{
		int AttributeCount { get; }
		string GetAttributeName (int index);
		string GetAttributeValue (int index);
		string GetAttributeValue (string namespaceURI, string name);
	}
}

namespace Android.Views
{
	public class InflateException : Exception
	{
		public InflateException (string message, Exception inner = null) : base (message, inner)
		{
		}
	}

	public class LayoutInflater : Java.Lang.Object
	{
		readonly Context context;

		public LayoutInflater (Context context)
		{
			this.context = context;
		}

		public static LayoutInflater From (Context context)
		{
			return new LayoutInflater (context);
		}

		public Context Context {
			get { return context; }
		}

		public View Inflate (int resource, ViewGroup root)
		{
			return Inflate (resource, root, root != null);
		}

		public View Inflate (int resource, ViewGroup root, bool attachToRoot)
		{
			var el = Res.Layout (resource);
			if (el.Name.LocalName == "merge") {
				if (root == null || !attachToRoot)
					throw new InflateException ("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
				InflateChildren (el, root);
				return root;
			}
			var attrs = new XmlAttributeSet (el);
			var view = CreateView (el, attrs);
			ViewGroup.LayoutParams p = null;
			if (root != null) {
				p = root.GenerateLayoutParams (attrs);
				if (!attachToRoot)
					view.SetLayoutParamsQuiet (p);
			}
			InflateChildren (el, view);
			if (root != null && attachToRoot) {
				root.AddView (view, p);
				return root;
			}
			return view;
		}

		void InflateChildren (XElement el, View parent)
		{
			foreach (var child in el.Elements ()) {
				if (!(parent is ViewGroup group))
					throw new InflateException (Where (child) + "<" + child.Name.LocalName + "> inside " + parent.GetType ().Name + ", which is not a ViewGroup");
				var attrs = new XmlAttributeSet (child);
				if (child.Name.LocalName == "include") {
					// Only the include tag's layout attribute is read. An android:id, visibility
					// or layout_ attribute on the tag is not applied to the included root, as
					// Android applies it.
					Inflate (Res.Value (attrs.GetAttributeValue (null, "layout")), group, true);
					continue;
				}
				var view = CreateView (child, attrs);
				var p = group.GenerateLayoutParams (attrs);
				InflateChildren (child, view);
				group.AddView (view, p);
			}
		}

		View CreateView (XElement el, XmlAttributeSet attrs)
		{
			var name = el.Name.LocalName;
			var type = Res.ViewType (name) ?? throw new InflateException (Where (el) + "Error inflating class " + name + ": class not found");
			var ctor = type.GetConstructors ().FirstOrDefault (c => {
				var ps = c.GetParameters ();
				return ps.Length == 2 && ps [0].ParameterType.IsInstanceOfType (context) && ps [1].ParameterType == typeof (IAttributeSet);
			}) ?? throw new InflateException (Where (el) + "Error inflating class " + name + ": no (Context, IAttributeSet) constructor");
			try {
				return (View) ctor.Invoke (new object [] { context, attrs });
			} catch (TargetInvocationException e) {
				throw new InflateException (Where (el) + "Error inflating class " + name + ": " + e.InnerException.Message, e.InnerException);
			}
		}

		static string Where (XElement el)
		{
			var info = (IXmlLineInfo) el;
			return "Binary XML file line #" + info.LineNumber + ": ";
		}
	}

	class XmlAttributeSet : Java.Lang.Object, IAttributeSet
	{
		readonly XAttribute[] attributes;

		public XmlAttributeSet (XElement el)
		{
			// Values stay the file's raw text, so a reference reads as @+id/name. Android's
			// compiled attribute set gives @ followed by the resource's number.
			attributes = el.Attributes ().Where (a => !a.IsNamespaceDeclaration).ToArray ();
		}

		public int AttributeCount { get { return attributes.Length; } }
		public string GetAttributeName (int index) { return attributes [index].Name.LocalName; }
		public string GetAttributeValue (int index) { return attributes [index].Value; }

		public string GetAttributeValue (string namespaceURI, string name)
		{
			return attributes.FirstOrDefault (a => a.Name.LocalName == name && a.Name.NamespaceName == (namespaceURI ?? ""))?.Value;
		}
	}

	/// <summary>The app's resources: the Resource class's fields by name and value, and the files under Resources/.</summary>
	static class Res
	{
		internal const string AndroidNs = "http://schemas.android.com/apk/res/android";
		static readonly Dictionary<string, XElement> layouts = new Dictionary<string, XElement> ();
		static Dictionary<string, string> strings;
		static readonly Dictionary<string, Type> viewTypes = new Dictionary<string, Type> ();

		internal static string Android (this IAttributeSet attrs, string name)
		{
			return attrs.GetAttributeValue (AndroidNs, name);
		}

		static Type Class (string cls)
		{
			var type = Device.ResourceType?.GetNestedType (cls) ?? throw new InvalidOperationException ("the app has no Resource." + cls);
			return type;
		}

		internal static int Field (string cls, string name)
		{
			var f = Class (cls).GetField (name) ?? throw new InvalidOperationException ("No resource found that matches the given name '" + cls + "." + name + "'");
			return (int) f.GetValue (null);
		}

		internal static string Name (string cls, int value)
		{
			foreach (var f in Class (cls).GetFields (BindingFlags.Public | BindingFlags.Static))
				if (f.FieldType == typeof (int) && (int) f.GetValue (null) == value)
					return f.Name;
			return null;
		}

		/// <summary>The value of a reference such as @drawable/back or @+id/backButton.</summary>
		internal static int Value (string reference)
		{
			if (reference == null || !reference.StartsWith ("@") || reference.IndexOf ('/') < 0)
				throw new InvalidOperationException ("not a resource reference: " + reference);
			var slash = reference.IndexOf ('/');
			var type = reference.Substring (1, slash - 1).TrimStart ('+');
			return Field (char.ToUpperInvariant (type [0]) + type.Substring (1), reference.Substring (slash + 1));
		}

		internal static int IdValue (string reference)
		{
			if (reference == null || reference.StartsWith ("@android:"))
				return View.NoId;
			return Value (reference);
		}

		internal static XElement Layout (int resource)
		{
			var name = Name ("Layout", resource) ?? throw new InvalidOperationException ("Resource ID #0x" + resource.ToString ("x") + " is not a layout");
			lock (layouts) {
				if (!layouts.TryGetValue (name, out var el)) {
					var path = Path.Combine (Device.AppDirectory, "Resources", "layout", name + ".axml");
					if (!File.Exists (path))
						path = Path.ChangeExtension (path, ".xml");
					el = XDocument.Load (path, LoadOptions.SetLineInfo).Root;
					layouts [name] = el;
				}
				return el;
			}
		}

		/// <summary>The drawable's name; throws when the app ships no file for it.</summary>
		internal static string Drawable (int resid)
		{
			var name = Name ("Drawable", resid);
			var dir = Path.Combine (Device.AppDirectory, "Resources");
			if (name == null || !Directory.Exists (dir) || !Directory.EnumerateDirectories (dir, "drawable*")
				.Any (d => Directory.EnumerateFiles (d, name + ".*").Any ()))
				throw new InvalidOperationException ("Resource ID #0x" + resid.ToString ("x") + (name != null ? " (drawable " + name + ")" : "") + " not found");
			return name;
		}

		/// <summary>A text attribute: a literal or an @string/ name from Resources/values.</summary>
		internal static string Text (string value)
		{
			if (value == null || !value.StartsWith ("@string/"))
				return value?.Replace ("\\n", "\n").Replace ("\\'", "'");
			lock (layouts) {
				if (strings == null) {
					strings = new Dictionary<string, string> ();
					foreach (var file in Directory.GetFiles (Path.Combine (Device.AppDirectory, "Resources", "values"), "*.xml"))
						foreach (var s in XDocument.Load (file).Root.Elements ("string"))
							strings [(string) s.Attribute ("name")] = s.Value;
				}
			}
			var key = value.Substring (8);
			return strings.TryGetValue (key, out var text) ? Text (text) : throw new InvalidOperationException ("No resource found that matches the given name '" + value + "'");
		}

		/// <summary>A size in pixels: match_parent -1, wrap_content -2, Ndp/Nsp at the device's density, Npx.</summary>
		internal static int Dimension (IAttributeSet attrs, string name, int? fallback = null)
		{
			var v = attrs.Android (name);
			if (v == null)
				return fallback ?? throw new InvalidOperationException ("You must supply a " + name + " attribute.");
			if (v == "match_parent" || v == "fill_parent")
				return ViewGroup.LayoutParams.MatchParent;
			if (v == "wrap_content")
				return ViewGroup.LayoutParams.WrapContent;
			int units = v.Length;
			while (units > 0 && char.IsLetter (v [units - 1]))
				units--;
			float n = float.Parse (v.Substring (0, units), System.Globalization.CultureInfo.InvariantCulture);
			switch (v.Substring (units)) {
			case "dp":
			case "dip":
			case "sp":
				// Sp scales by density alone, which matches Android only at a font scale of 1. For
				// example, 10dp at density 1.5 gives 15.5, truncated to 15.
				return (int) (n * Device.Density + 0.5f);
			case "px":
			// A bare number is taken as pixels here, where aapt rejects a dimension without a
			// unit.
			case "":
				return (int) n;
			}
			throw new InvalidOperationException ("bad dimension " + name + "=\"" + v + "\"");
		}

		internal static GravityFlags Gravity (IAttributeSet attrs, string name)
		{
			var v = attrs.Android (name);
			if (v == null)
				return GravityFlags.NoGravity;
			GravityFlags g = 0;
			// Start and end map to left and right, which matches Android only for left-to-right
			// layouts. Fill and clip values, which Android accepts, throw here.
			foreach (var part in v.Split ('|'))
				g |= part.Trim () switch {
					"center" => GravityFlags.Center,
					"center_horizontal" => GravityFlags.CenterHorizontal,
					"center_vertical" => GravityFlags.CenterVertical,
					"left" or "start" => GravityFlags.Left,
					"right" or "end" => GravityFlags.Right,
					"top" => GravityFlags.Top,
					"bottom" => GravityFlags.Bottom,
					_ => throw new InvalidOperationException ("bad gravity \"" + v + "\""),
				};
			return g;
		}

		/// <summary>Offset of a child of size size in space, by the axis bits of gravity (shift 0 horizontal, 4 vertical).</summary>
		internal static int Place (GravityFlags gravity, int shift, int space, int size, int startMargin, int endMargin)
		{
			switch (((int) gravity >> shift) & 7) {
			case 1:
				return (space - size) / 2 + startMargin - endMargin;
			case 5:
				return space - size - endMargin;
			default:
				return startMargin;
			}
		}

		/// <summary>A view class by tag: Android's widgets by short name, others by full name (namespace in any case).</summary>
		internal static Type ViewType (string name)
		{
			lock (viewTypes) {
				if (viewTypes.TryGetValue (name, out var t))
					return t;
				var platform = typeof (View).Assembly;
				if (name.IndexOf ('.') < 0) {
					t = platform.GetType ("Android.Widget." + name) ?? platform.GetType ("Android.Views." + name);
				} else {
					int dot = name.LastIndexOf ('.');
					string ns = name.Substring (0, dot), cls = name.Substring (dot + 1);
					var assemblies = new [] { Device.App, platform }.Concat (AppDomain.CurrentDomain.GetAssemblies ()).Where (a => a != null).Distinct ();
					t = assemblies.SelectMany (a => {
						try {
							return a.GetTypes ();
						} catch (ReflectionTypeLoadException e) {
							return e.Types.Where (x => x != null).ToArray ();
						}
					}).FirstOrDefault (x => x.Name == cls && string.Equals (x.Namespace, ns, StringComparison.OrdinalIgnoreCase) && typeof (View).IsAssignableFrom (x));
				}
				return viewTypes [name] = t;
			}
		}
	}
}
