// Replacement of the crop library's Java class eu/elvetra/android/simplecropimage/CropImage: the crop
// screen, driving its managed peer (the binding SimpleCropImage.CropImage) for the layout, the result and finish.
using System;
using System.IO;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Host;
using Android.OS;
using Android.Widget;

namespace SimpleCropImageJava
{
	public class CropImage : MonitoredActivity
	{
		readonly Handler handler = new Handler ();
		string path;
		int aspectX, aspectY, outputX, outputY;
		bool scale, scaleUp, saving;
		Bitmap bitmap;
		ImageView image;

		/// <summary>A resource of the app (the library's resources are merged into it) by kind and name.</summary>
		static int Res (string kind, string name)
		{
			return (int) Device.ResourceType.GetNestedType (kind).GetField (name).GetValue (null);
		}

		public override void onCreate (Bundle savedInstanceState)
		{
			base.onCreate (savedInstanceState);
			var a = Activity;
			a.SetContentView (Res ("Layout", "cropimage"));
			image = a.FindViewById<ImageView> (Res ("Id", "image"));
			var intent = a.Intent;
			path = intent.GetStringExtra ("image-path");
			aspectX = intent.GetIntExtra ("aspectX", 0);
			aspectY = intent.GetIntExtra ("aspectY", 0);
			outputX = intent.GetIntExtra ("outputX", 0);
			outputY = intent.GetIntExtra ("outputY", 0);
			scale = intent.GetBooleanExtra ("scale", true);
			scaleUp = intent.GetBooleanExtra ("scaleUpIfNeeded", true);
			bitmap = path == null ? null : BitmapFactory.DecodeFile (path);
			if (bitmap == null) {
				a.Finish ();
				return;
			}
			image.SetImageBitmap (bitmap);
			OnClick ("discard", () => {
				a.SetResult (Result.Canceled);
				a.Finish ();
			});
			OnClick ("rotateLeft", () => Rotate (-90));
			OnClick ("rotateRight", () => Rotate (90));
			OnClick ("save", Save);
		}

		void OnClick (string id, Action action)
		{
			Activity.FindViewById (Res ("Id", id)).Click += (sender, e) => action ();
		}

		void Rotate (float degrees)
		{
			bitmap = Util.rotateImage (bitmap, degrees);
			image.SetImageBitmap (bitmap);
		}

		/// <summary>The largest centred rectangle of the asked aspect (the whole picture when none is asked).</summary>
		(int x, int y, int width, int height) CropRect ()
		{
			int w = bitmap.Width, h = bitmap.Height;
			if (aspectX > 0 && aspectY > 0) {
				if ((long) w * aspectY > (long) h * aspectX)
					w = (int) ((long) h * aspectX / aspectY);
				else
					h = (int) ((long) w * aspectY / aspectX);
			}
			return ((bitmap.Width - w) / 2, (bitmap.Height - h) / 2, w, h);
		}

		void Save ()
		{
			if (saving)
				return;
			saving = true;
			var source = bitmap;
			var rect = CropRect ();
			Util.startBackgroundJob (this, null, "Saving image...", new Java.Lang.Runnable (() => SaveOutput (source, rect)), handler);
		}

		/// <summary>Cuts the crop, brings it to outputX × outputY (scaled, or centred unscaled), writes it to image-path as JPEG.</summary>
		void SaveOutput (Bitmap source, (int x, int y, int width, int height) rect)
		{
			var crop = Bitmap.CreateBitmap (source, rect.x, rect.y, rect.width, rect.height);
			if (outputX > 0 && outputY > 0)
				crop = scale ? Util.transform (new Matrix (), crop, outputX, outputY, scaleUp) : Util.Centre (crop, outputX, outputY);
			using (var file = File.Create (path))
				crop.Compress (Bitmap.CompressFormat.Jpeg, 90, file);
			handler.Post (() => {
				var a = Activity;
				a.SetResult (Result.Ok, new Intent ().PutExtra ("image-path", path).PutExtra ("orientation_in_degrees", Util.getOrientationInDegree (a)));
				a.Finish ();
			});
		}
	}
}
