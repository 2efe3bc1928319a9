using Android.Hardware;
using System;
using Java.Interop;
using Android.Runtime;

namespace ELRONIA {

	/// <summary>
	/// Camera shutter callback that only logs each shutter event; Java.Lang.Object lets Android
	/// call it.
	/// </summary>
	public class ShutterHandler : Java.Lang.Object, Android.Hardware.Camera.IShutterCallback {
	
		public void OnShutter() {
			System.Console.WriteLine("OnShutter");
		}

	}
}
