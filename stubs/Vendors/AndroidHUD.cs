// Stand-in of the AndroidHUD component (AndHUD, MaskType and its resource table): a progress HUD
// that the device shows with its status text and hides again.
using System;
using Android.Content;
using Android.Host;
using Android.OS;

namespace AndroidHUD
{
	public enum MaskType { None = 1, Clear = 2, Black = 3 }

	public class AndHUD
	{
		public static readonly AndHUD Shared = new AndHUD ();

		readonly object gate = new object ();
		bool shown;
		int generation;

		/// <summary>
		/// maskType, clickCallback, centered and cancelCallback are ignored here; AndroidHUD uses
		/// them for its mask, taps and cancelling.
		/// </summary>
		public void Show (Context context, string status = null, int progress = -1, MaskType maskType = MaskType.Black, TimeSpan? timeout = null, Action clickCallback = null, bool centered = true, Action cancelCallback = null)
		{
			int mine;
			lock (gate) {
				shown = true;
				mine = ++generation;
			}
			Device.Report (status == null ? "hud shown" : "hud: " + status + (progress >= 0 ? " " + progress + "%" : ""));
			// A timeout hides this HUD unless another one replaced it meanwhile.
			if (timeout.HasValue)
				new Handler ().PostDelayed (() => {
					lock (gate)
						if (mine != generation)
							return;
					Dismiss (context);
				}, (long) timeout.Value.TotalMilliseconds);
		}

		public void Dismiss (Context context = null)
		{
			lock (gate) {
				if (!shown)
					return;
				shown = false;
				generation++;
			}
			Device.Report ("hud dismissed");
		}
	}

	public partial class Resource
	{
		public class Attribute
		{
			public static int ahBarColor, ahBarLength, ahBarWidth, ahCircleColor, ahDelayMillis, ahRadius,
				ahRimColor, ahRimWidth, ahSpinSpeed, ahText, ahTextColor, ahTextSize;
		}

		public class Drawable
		{
			public static int ic_errorstatus, ic_successstatus, roundedbg, roundedbgdark;
		}

		public class Id
		{
			public static int loadingImage, loadingProgressBar, loadingProgressWheel, textViewStatus;
		}

		public class Layout
		{
			public static int loading, loadingimage, loadingprogress;
		}

		public class String
		{
			public static int library_name;
		}

		public class Styleable
		{
			/// <summary>
			/// Left null here; the real table holds the attribute ids.
			/// </summary>
			public static int[] ProgressWheel;
			public static int ProgressWheel_ahBarColor, ProgressWheel_ahBarLength, ProgressWheel_ahBarWidth,
				ProgressWheel_ahCircleColor, ProgressWheel_ahDelayMillis, ProgressWheel_ahRadius, ProgressWheel_ahRimColor,
				ProgressWheel_ahRimWidth, ProgressWheel_ahSpinSpeed, ProgressWheel_ahText, ProgressWheel_ahTextColor,
				ProgressWheel_ahTextSize;
		}
	}
}
