// Stand-in of Android.Util.Log: log lines go to standard error, as logcat lines.
using System;

namespace Android.Util
{
	public static class Log
	{
		public static void Info (string tag, string msg) { Write ('I', tag, msg); }
		public static void Error (string tag, string msg) { Write ('E', tag, msg); }

		static void Write (char level, string tag, string msg)
		{
			Console.Error.WriteLine (level + "/" + tag + ": " + msg);
		}
	}
}
