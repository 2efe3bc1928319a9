// The device shell's view commands (tap, touch, seek, screen) and the layout pass of a screen that
// comes to the front, on the views stand-in (Views/, Widget/).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.Host
{
	public static partial class Device
	{
		static int screenCount;

		static partial void RegisterViewCommands ()
		{
			Command ("tap", Tap);
			Command ("touch", Touch);
			Command ("seek", Seek);
			Command ("screen", _ => Screen ());
		}

		static partial void LayoutScreen (Activity activity)
		{
			activity.Window.PerformLayout ();
		}

		/// <summary>The name of a view's id in the app's Resource.Id, or null.</summary>
		public static string IdName (View view)
		{
			return view.Id == View.NoId ? null : Res.Name ("Id", view.Id);
		}

		/// <summary>The top screen's views that show (they and their parents visible), in tree order.</summary>
		public static List<View> VisibleViews ()
		{
			var list = new List<View> ();
			void Walk (View v)
			{
				if (v.Visibility != ViewStates.Visible)
					return;
				list.Add (v);
				if (v is ViewGroup g)
					foreach (var c in g.Children)
						Walk (c);
			}
			var root = Top?.ContentView ?? throw new InvalidOperationException ("no screen of the app is on top");
			Walk (root);
			return list;
		}

		/// <summary>The visible view with id name name (or, when classToo, of that class and without id).</summary>
		static View Find (string name, bool classToo = false)
		{
			View found = null;
			Looper.MainLooper.Run (() => found = VisibleViews ().FirstOrDefault (v => IdName (v) == name || classToo && v.Id == View.NoId && v.GetType ().Name == name));
			return found ?? throw new ArgumentException ("no visible view " + name + " on " + Top?.GetType ().Name);
		}

		/// <summary>Runs a user's action on the main looper, where a fault of the app is a crash.</summary>
		static void OnUi (View view, string name, Action action)
		{
			new Handler ().Post (() => {
				if (view.Enabled)
					action ();
				else
					Report ("ignored: " + name + " is disabled");
			});
		}

		static void Tap (string id)
		{
			var view = Find (id.Trim ());
			OnUi (view, id, () => {
				view.Pressed = true;
				view.PerformClick ();
				view.Pressed = false;
			});
		}

		static void Touch (string args)
		{
			var parts = args.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length != 3)
				throw new ArgumentException ("usage: touch VIEW X Y");
			var view = Find (parts [0], true);
			float x = float.Parse (parts [1], CultureInfo.InvariantCulture), y = float.Parse (parts [2], CultureInfo.InvariantCulture);
			OnUi (view, parts [0], () => {
				view.DispatchTouchEvent (new MotionEvent (MotionEventActions.Down, x, y));
				view.DispatchTouchEvent (new MotionEvent (MotionEventActions.Up, x, y));
			});
		}

		static void Seek (string args)
		{
			var parts = args.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length != 2)
				throw new ArgumentException ("usage: seek ID N");
			var bar = Find (parts [0]) as SeekBar ?? throw new ArgumentException (parts [0] + " is not a SeekBar");
			int n = int.Parse (parts [1], CultureInfo.InvariantCulture);
			OnUi (bar, parts [0], () => bar.SetProgressFromUser (n));
		}

		/// <summary>Reports the top screen's visible views, one a line, and writes each GL surface's last frame.</summary>
		static void Screen ()
		{
			var gl = new List<Android.Opengl.GLSurfaceView> ();
			Looper.MainLooper.Run (() => {
				var external = TopExternal;
				if (external != null) {
					Report ("screen: " + external.Name + " (device app)");
					return;
				}
				Report ("screen: " + Top?.GetType ().Name);
				foreach (var v in VisibleViews ()) {
					Report (Describe (v));
					if (v is Android.Opengl.GLSurfaceView surface)
						gl.Add (surface);
				}
			});
			foreach (var v in gl) {
				var path = Path.Combine (Dir ("screens").Path, "screen-" + ++screenCount + ".png");
				Report ("frame: " + (v.WriteLastFrame (path) ?? "none"));
			}
		}

		static string Describe (View v)
		{
			int depth = 0;
			for (var p = v.Parent; p != null; p = p.Parent)
				depth++;
			var loc = new int [2];
			v.GetLocationInWindow (loc);
			var line = new string (' ', 2 * depth) + (IdName (v) ?? "-") + " " + v.GetType ().Name + " @" + loc [0] + "," + loc [1] + " " + v.Width + "x" + v.Height;
			if (v is TextView tv)
				line += " text=\"" + tv.Text + "\"";
			if (v.GetType ().GetProperty ("Toggled")?.GetValue (v) is bool toggled)
				line += " toggled=" + toggled.ToString ().ToLowerInvariant ();
			if (v is ImageView iv && iv.ImageResource != 0)
				line += " image=" + Res.Name ("Drawable", iv.ImageResource);
			else if (v is ImageView bv && bv.ImageBitmap != null)
				line += " image=bitmap " + bv.ImageBitmap.Width + "x" + bv.ImageBitmap.Height;
			if (v is SeekBar sb)
				line += " progress=" + sb.Progress + "/" + sb.Max;
			if (!v.Enabled)
				line += " enabled=false";
			if (v.Alpha != 1f)
				line += " alpha=" + v.Alpha.ToString (CultureInfo.InvariantCulture);
			return line;
		}
	}
}
