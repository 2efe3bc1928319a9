// Stand-in of Java.Nio: direct buffers kept in unmanaged memory, so a GL call gets a pointer to
// the element at the buffer's position.
using System;
using System.Runtime.InteropServices;

namespace Java.Nio
{
	public abstract class Buffer : Java.Lang.Object
	{
		/// <summary>The unmanaged block that every view of one AllocateDirect shares; freed when the last view goes.</summary>
		internal sealed class Block
		{
			public readonly IntPtr Pointer;
			public Block (int bytes) { Pointer = Marshal.AllocHGlobal (Math.Max (1, bytes)); unsafe { new Span<byte> ((void*) Pointer, bytes).Clear (); } }
			~Block () { Marshal.FreeHGlobal (Pointer); }
		}

		internal readonly Block block;
		internal readonly int offset, elementSize, capacity;
		int position;

		internal Buffer (Block block, int offset, int elementSize, int capacity)
		{
			this.block = block;
			this.offset = offset;
			this.elementSize = elementSize;
			this.capacity = capacity;
		}

		/// <summary>The address of the element at the position, as JNI's GetDirectBufferAddress plus the position.</summary>
		internal IntPtr Address {
			get { return block.Pointer + offset + position * elementSize; }
		}

		public int Position () { return position; }
		public int Remaining () { return capacity - position; }

		public Buffer Position (int newPosition)
		{
			if (newPosition < 0 || newPosition > capacity)
				throw new ArgumentOutOfRangeException (nameof (newPosition));
			position = newPosition;
			return this;
		}

		/// <summary>Copies count elements between the buffer at its position and span, and advances the position.</summary>
		protected unsafe void Move<T> (Span<T> span, bool put) where T : unmanaged
		{
			if (span.Length > Remaining ())
				throw new BufferOverflowException ();
			var native = new Span<T> ((void*) Address, span.Length);
			if (put)
				span.CopyTo (native);
			else
				native.CopyTo (span);
			position += span.Length;
		}
	}

	public class BufferOverflowException : Exception
	{
	}

	public sealed class ByteOrder : Java.Lang.Object
	{
		public static readonly ByteOrder BigEndian = new ByteOrder (), LittleEndian = new ByteOrder ();

		public static ByteOrder NativeOrder ()
		{
			return BitConverter.IsLittleEndian ? LittleEndian : BigEndian;
		}
	}

	public class ByteBuffer : Buffer
	{
		ByteBuffer (Block block, int capacity) : base (block, 0, 1, capacity)
		{
		}

		public static ByteBuffer AllocateDirect (int capacity)
		{
			return new ByteBuffer (new Block (capacity), capacity);
		}

		/// <summary>Only the machine's order is kept: views read and write native values.</summary>
		public ByteBuffer Order (ByteOrder order)
		{
			if (order != ByteOrder.NativeOrder ())
				throw new NotSupportedException ("only the native byte order");
			return this;
		}

		public FloatBuffer AsFloatBuffer () { return new FloatBuffer (block, offset + Position (), Remaining () / 4); }
		public ShortBuffer AsShortBuffer () { return new ShortBuffer (block, offset + Position (), Remaining () / 2); }

		public ByteBuffer Put (byte [] src) { Move<byte> (src, true); return this; }
		public ByteBuffer Get (byte [] dst) { Move<byte> (dst, false); return this; }
	}

	public class FloatBuffer : Buffer
	{
		internal FloatBuffer (Block block, int offset, int capacity) : base (block, offset, 4, capacity) { }
		public FloatBuffer Put (float [] src) { Move<float> (src, true); return this; }
	}

	public class ShortBuffer : Buffer
	{
		internal ShortBuffer (Block block, int offset, int capacity) : base (block, offset, 2, capacity) { }
		public ShortBuffer Put (short [] src) { Move<short> (src, true); return this; }
	}
}
