// Stand-in of Android.App.Dialog, AlertDialog (with its Builder) and ProgressDialog: a dialog shows on
// the main looper over its activity, is listed by the device (Host/Device.App.cs) and reported.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Host;
using Android.OS;

namespace Android.App
{
	public class Dialog : Java.Lang.Object
	{
		public Dialog (Context context)
		{
			Context = context;
		}

		public Context Context { get; }

		public bool IsShowing { get; private set; }

		/// <summary>Shows the dialog; off the main looper it is shown there (posted), as a view change must be.</summary>
		public virtual void Show ()
		{
			OnMain (() => {
				if (IsShowing)
					return;
				IsShowing = true;
				Device.AddDialog (this);
			});
		}

		public virtual void Dismiss ()
		{
			OnMain (() => {
				if (!IsShowing)
					return;
				IsShowing = false;
				Device.RemoveDialog (this);
			});
		}

		static void OnMain (Action action)
		{
			if (Looper.MainLooper.IsCurrent)
				action ();
			else
				new Handler ().Post (action);
		}

		internal virtual string Title => null;
		internal virtual string Message => null;
		internal virtual string [] Buttons => new string [0];
		internal virtual void Press (string button) { }
		internal virtual string ShownLine => "dialog: " + Text + string.Concat (Array.ConvertAll (Buttons, b => " [" + b + "]"));
		internal virtual string DismissedLine => "dialog dismissed: " + Text;

		string Text => ((Title ?? "") + " | " + (Message ?? "")).Trim ();
	}

	public class AlertDialog : Dialog
	{
		internal string title, message;
		internal readonly List<(string text, int which, EventHandler<DialogClickEventArgs> handler)> buttons = new List<(string, int, EventHandler<DialogClickEventArgs>)> ();

		protected AlertDialog (Context context) : base (context)
		{
		}

		internal override string Title => title;
		internal override string Message => message;
		internal override string [] Buttons => buttons.ConvertAll (b => b.text).ToArray ();

		/// <summary>A button runs its handler, then the dialog goes, as Android's dialog buttons do.</summary>
		internal override void Press (string button)
		{
			var b = buttons.Find (x => x.text == button);
			b.handler?.Invoke (this, new DialogClickEventArgs (b.which));
			Dismiss ();
		}

		public class Builder : Java.Lang.Object
		{
			readonly AlertDialog dialog;

			public Builder (Context context)
			{
				dialog = new AlertDialog (context);
			}

			public Builder SetTitle (string title)
			{
				dialog.title = title;
				return this;
			}

			public Builder SetMessage (string message)
			{
				dialog.message = message;
				return this;
			}

			public Builder SetNeutralButton (string text, EventHandler<DialogClickEventArgs> handler)
			{
				// Each call adds one more button here, while Android keeps a single neutral button
				// that a second call replaces.
				dialog.buttons.Add ((text, -3, handler));
				return this;
			}

			/// <summary>
			/// A second Show returns the same dialog; Android's builder creates a new AlertDialog
			/// on each call.
			/// </summary>
			public AlertDialog Show ()
			{
				dialog.Show ();
				return dialog;
			}
		}
	}

	public class ProgressDialog : AlertDialog
	{
		public ProgressDialog (Context context) : base (context)
		{
		}

		public static ProgressDialog Show (Context context, string title, string message, bool indeterminate, bool cancelable)
		{
			// The indeterminate and cancelable arguments are ignored, unlike Android's
			// ProgressDialog.Show, which applies both to the dialog.
			var dialog = new ProgressDialog (context) { title = title, message = message };
			dialog.Show ();
			return dialog;
		}

		internal override string ShownLine => "progress: " + message;
		internal override string DismissedLine => "progress dismissed";
	}
}

namespace Android.Content
{
	public class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs (int which)
		{
			Which = which;
		}

		public int Which { get; }
	}
}
