// The device: starts the app's MainLauncher activity on the Android stand-in and reads the
// user's actions from standard input, one a line, printing what each changed.
using System;
using Android.Host;

static class Program
{
	static int Main ()
	{
		Device.Boot (typeof (ELRONIA.Resource).Assembly, Environment.GetEnvironmentVariable ("DEVICE_ROOT") ?? "device");
		Device.Launch ();
		Print (Device.Execute (""));
		string line;
		while ((line = Console.ReadLine ()) != null && line.Trim () != "quit") {
			Console.WriteLine ("> " + line.Trim ());
			Print (Device.Execute (line));
		}
		return 0;
	}

	static void Print (System.Collections.Generic.List<string> lines)
	{
		foreach (var l in lines)
			Console.WriteLine ("  " + l);
	}
}
