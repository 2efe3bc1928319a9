// Stand-in of Android.Hardware.Camera: two cameras whose lens sees the picture named with the shell's `lens FILE`;
// the sensor image (preview frames, JPEG bytes) is that picture turned counter-clockwise by the camera's orientation.
using System;
using System.Collections.Generic;
using System.IO;
using Android.Graphics;
using Android.OS;

namespace Android.Hardware
{
	public enum CameraFacing { Back = 0, Front = 1 }

	public class Camera : Java.Lang.Object
	{
		public interface IShutterCallback : Android.Runtime.IJavaObject
		{
			void OnShutter ();
		}

		public interface IPictureCallback : Android.Runtime.IJavaObject
		{
			void OnPictureTaken (byte[] data, Camera camera);
		}

		public class CameraInfo : Java.Lang.Object
		{
			public CameraFacing Facing { get; set; }
			public int Orientation { get; set; }
		}

		public class Size : Java.Lang.Object
		{
			public Size (int width, int height)
			{
				Width = width;
				Height = height;
			}

			public int Width { get; set; }
			public int Height { get; set; }
		}

		public class Parameters : Java.Lang.Object
		{
			public const string FlashModeOff = "off";
			public const string FlashModeOn = "on";
			public const string FlashModeAuto = "auto";
			public const string FlashModeTorch = "torch";

			public string FlashMode { get; set; }
			public IList<string> SupportedFlashModes { get; internal set; }
			public Size PreviewSize { get; internal set; }
			public Size PictureSize { get; internal set; }
		}

		static readonly object gate = new object ();
		static readonly Camera[] open = new Camera [2];
		static readonly string[] backFlashModes = { Parameters.FlashModeOff, Parameters.FlashModeAuto, Parameters.FlashModeOn, Parameters.FlashModeTorch };
		static Bitmap lens = Bitmap.CreateBitmap (1280, 960, Bitmap.Config.Rgb565);
		static readonly Bitmap[] sensor = new Bitmap [2];

		readonly int id;
		bool released, previewing;
		string flashMode;
		SurfaceTexture texture;

		Camera (int id)
		{
			this.id = id;
			if (id == 0)
				flashMode = Parameters.FlashModeOff;
		}

		/// <summary>
		/// Always two cameras, back then front, unlike Android, where the count depends on the
		/// device and may be zero.
		/// </summary>
		public static int NumberOfCameras {
			get { return 2; }
		}

		public static void GetCameraInfo (int cameraId, CameraInfo cameraInfo)
		{
			CheckId (cameraId);
			cameraInfo.Facing = (CameraFacing) cameraId;
			// The facing follows the id, and the orientation is fixed at 90 for the back and 270
			// for the front, where Android reports how the device's sensors are actually mounted.
			cameraInfo.Orientation = cameraId == 0 ? 90 : 270;
		}

		public static Camera Open ()
		{
			return Open (0);
		}

		public static Camera Open (int cameraId)
		{
			CheckId (cameraId);
			lock (gate) {
				if (open [cameraId] != null)
					throw new InvalidOperationException ("Fail to connect to camera service");
				return open [cameraId] = new Camera (cameraId);
			}
		}

		static void CheckId (int cameraId)
		{
			if (cameraId < 0 || cameraId >= NumberOfCameras)
				throw new InvalidOperationException ("Unknown camera ID");
		}

		/// <summary>A new device: no camera is open and the lens sees black.</summary>
		internal static void Reset ()
		{
			lock (gate) {
				lens = Bitmap.CreateBitmap (1280, 960, Bitmap.Config.Rgb565);
				sensor [0] = sensor [1] = null;
				open [0] = open [1] = null;
			}
		}

		/// <summary>The shell's `lens FILE`: every camera now sees that picture; previewing cameras show it.</summary>
		internal static void SetLens (string path)
		{
			var picture = BitmapFactory.DecodeFile (path);
			if (picture == null)
				throw new ArgumentException ("not a picture: " + path);
			Camera[] cameras;
			lock (gate) {
				lens = picture;
				sensor [0] = sensor [1] = null;
				cameras = (Camera[]) open.Clone ();
			}
			foreach (var camera in cameras)
				camera?.PostFrame ();
		}

		/// <summary>What the sensor holds: the lens picture turned counter-clockwise by the camera's orientation.</summary>
		Bitmap Sensor ()
		{
			lock (gate) {
				if (sensor [id] == null) {
					var info = new CameraInfo ();
					GetCameraInfo (id, info);
					var turn = new Matrix ();
					turn.SetRotate (-info.Orientation);
					sensor [id] = Bitmap.CreateBitmap (lens, 0, 0, lens.Width, lens.Height, turn, false);
				}
				return sensor [id];
			}
		}

		void Check ()
		{
			if (released)
				throw new InvalidOperationException ("Camera is being used after Camera.release() was called");
		}

		public Parameters GetParameters ()
		{
			Check ();
			var frame = Sensor ();
			// Preview and picture sizes are both the rotated sensor image's size and cannot be
			// changed, unlike Android, which offers lists of supported sizes to choose from.
			var size = new Size (frame.Width, frame.Height);
			return new Parameters {
				FlashMode = flashMode,
				SupportedFlashModes = id == 0 ? new List<string> (backFlashModes) : null,
				PreviewSize = size,
				PictureSize = size,
			};
		}

		public void SetParameters (Parameters parameters)
		{
			Check ();
			// The front camera has no flash: it takes no mode but off.
			var mode = parameters.FlashMode;
			if (mode != null && mode != Parameters.FlashModeOff && (id != 0 || Array.IndexOf (backFlashModes, mode) < 0))
				throw new InvalidOperationException ("setParameters failed");
			flashMode = mode;
		}

		public void SetPreviewTexture (SurfaceTexture surfaceTexture)
		{
			Check ();
			texture = surfaceTexture;
		}

		public void StartPreview ()
		{
			Check ();
			previewing = true;
			PostFrame ();
		}

		public void StopPreview ()
		{
			Check ();
			previewing = false;
		}

		void PostFrame ()
		{
			var target = texture;
			if (previewing && target != null)
				target.PostFrame (Sensor ());
		}

		/// <summary>Takes a JPEG of the sensor image; the callbacks come on the main looper and the preview stops, as on Android.</summary>
		public void TakePicture (IShutterCallback shutter, IPictureCallback raw, IPictureCallback jpeg)
		{
			Check ();
			if (!previewing)
				throw new InvalidOperationException ("takePicture failed");
			previewing = false;
			byte[] bytes;
			using (var stream = new MemoryStream ()) {
				Sensor ().Compress (Bitmap.CompressFormat.Jpeg, 95, stream);
				bytes = stream.ToArray ();
			}
			var main = new Handler (Looper.MainLooper);
			main.Post (() => {
				shutter?.OnShutter ();
				raw?.OnPictureTaken (null, this);
				jpeg?.OnPictureTaken (bytes, this);
			});
		}

		public void Release ()
		{
			lock (gate) {
				if (released)
					return;
				released = true;
				previewing = false;
				texture = null;
				open [id] = null;
			}
		}
	}
}
