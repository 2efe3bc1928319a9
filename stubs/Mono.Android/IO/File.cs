// Stand-in of Java.IO: files are plain files of this machine (the device's storage lies under DEVICE_ROOT).
using System;
using System.IO;

namespace Java.IO
{
	public interface ICloseable : Android.Runtime.IJavaObject
	{
		void Close ();
	}

	public class IOException : Exception
	{
		public IOException (string message) : base (message) { }
	}

	public class FileNotFoundException : IOException
	{
		public FileNotFoundException (string message) : base (message) { }
	}

	public class File : Java.Lang.Object
	{
		readonly string path;

		public File (string path)
		{
			this.path = path;
		}

		public File (File parent, string child)
		{
			path = System.IO.Path.Combine (parent.path, child);
		}

		public File (string parent, string child)
		{
			path = System.IO.Path.Combine (parent, child);
		}

		public string Path { get { return path; } }
		public string AbsolutePath { get { return System.IO.Path.GetFullPath (path); } }
		public string Name { get { return System.IO.Path.GetFileName (path); } }

		public bool Exists ()
		{
			return System.IO.File.Exists (path) || Directory.Exists (path);
		}

		public bool Delete ()
		{
			// Only files are deleted: an empty directory gives false here, where Java's delete
			// removes it too.
			if (System.IO.File.Exists (path)) {
				System.IO.File.Delete (path);
				return true;
			}
			return false;
		}

		public bool Mkdirs ()
		{
			if (Directory.Exists (path))
				return false;
			try {
				Directory.CreateDirectory (path);
			} catch (System.IO.IOException) {
				// As Java's, it answers false where a file stands in the way.
				return false;
			}
			return true;
		}

		public long Length ()
		{
			return System.IO.File.Exists (path) ? new FileInfo (path).Length : 0;
		}

		public static File CreateTempFile (string prefix, string suffix, File directory)
		{
			// Unlike Java, which throws when the prefix is shorter than three characters or the
			// directory does not exist, this creates the directory and takes any prefix.
			directory.Mkdirs ();
			var name = prefix + Guid.NewGuid ().ToString ("N").Substring (0, 12) + (suffix ?? ".tmp");
			var file = new File (directory, name);
			System.IO.File.WriteAllBytes (file.path, new byte [0]);
			return file;
		}

		public Java.Net.URI ToURI ()
		{
			return new Java.Net.URI ("file:" + AbsolutePath);
		}

		public override string ToString ()
		{
			return path;
		}
	}

	public abstract class OutputStream : Java.Lang.Object, ICloseable
	{
		public void Write (byte [] buffer)
		{
			Write (buffer, 0, buffer.Length);
		}

		public abstract void Write (byte [] buffer, int offset, int count);

		public virtual void Flush ()
		{
		}

		public virtual void Close ()
		{
		}
	}

	public class FileOutputStream : OutputStream
	{
		FileStream stream;

		public FileOutputStream (File file)
		{
			stream = new FileStream (file.Path, FileMode.Create, FileAccess.Write);
		}

		public FileOutputStream (string path) : this (new File (path))
		{
		}

		public override void Write (byte [] buffer, int offset, int count)
		{
			stream.Write (buffer, offset, count);
		}

		public override void Flush ()
		{
			stream?.Flush ();
		}

		public override void Close ()
		{
			stream?.Dispose ();
			stream = null;
		}
	}
}

namespace Java.Net
{
	public class URI : Java.Lang.Object
	{
		readonly string text;

		public URI (string text)
		{
			this.text = text;
		}

		public override string ToString ()
		{
			return text;
		}
	}
}
