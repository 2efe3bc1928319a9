// The device shell's graphics command: `lens FILE`, the picture that the cameras see.
using System.IO;

namespace Android.Host
{
	public static partial class Device
	{
		static partial void RegisterGraphicsCommands ()
		{
			Command ("lens", file => {
				file = file.Trim ();
				Android.Hardware.Camera.SetLens (Path.GetFullPath (file));
				Report ("lens: " + file);
			});
		}
	}
}
