// The device's side of dialogs: the dialogs shown, bottom to top, and the shell command `dialog TEXT`.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;

namespace Android.Host
{
	public static partial class Device
	{
		static readonly List<Dialog> dialogs = new List<Dialog> ();

		static partial void RegisterAppCommands ()
		{
			Command ("dialog", PressDialogButton);
		}

		/// <summary>The dialogs shown, bottom to top: title, message and button labels.</summary>
		public static (string Title, string Message, string [] Buttons) [] Dialogs {
			get { return ShownDialogs ().Select (d => (d.Title, d.Message, d.Buttons)).ToArray (); }
		}

		/// <summary>A dialog's window goes with its activity's (Android drops a leaked window).</summary>
		static List<Dialog> ShownDialogs ()
		{
			lock (dialogs) {
				dialogs.RemoveAll (d => d.Context is Activity a && !Activities.Contains (a));
				return new List<Dialog> (dialogs);
			}
		}

		internal static void AddDialog (Dialog dialog)
		{
			lock (dialogs)
				dialogs.Add (dialog);
			Report (dialog.ShownLine);
		}

		internal static void RemoveDialog (Dialog dialog)
		{
			lock (dialogs)
				dialogs.Remove (dialog);
			Report (dialog.DismissedLine);
		}

		/// <summary>Presses the button labelled text on the top dialog.</summary>
		static void PressDialogButton (string text)
		{
			text = text.Trim ();
			Looper.MainLooper.Run (() => {
				var top = ShownDialogs ().LastOrDefault ();
				if (top == null)
					throw new InvalidOperationException ("no dialog is shown");
				if (!top.Buttons.Contains (text))
					throw new InvalidOperationException ("the dialog has no button " + text + ": " + top.ShownLine);
				// The press runs as a posted step, so a fault in its handler is the app's crash.
				new Handler ().Post (() => top.Press (text));
			});
		}
	}
}
