// STAND-IN for Managed DirectX 9 (namespace Microsoft.DirectX), which is Windows-only.
// It is not a renderer: it holds only the types and members the program calls.
// Vectors keep their values; matrix math is accepted and does nothing.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Microsoft.DirectX
{
	public class DirectXException : Exception
	{
		public DirectXException(string vMessage) : base(vMessage) {}
	}

	public struct Vector2
	{
		public float X, Y;
		public Vector2(float x, float y) { X = x; Y = y; }
	}

	public struct Vector3
	{
		public float X, Y, Z;
		public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }
	}

	public struct Vector4
	{
		public float X, Y, Z, W;
		public Vector4(float x, float y, float z, float w) { X = x; Y = y; Z = z; W = w; }
	}

	/// <summary>Matrices are accepted and do nothing.</summary>
	public struct Matrix
	{
		/// <summary>
		/// Identity here is a struct with no fields and carries no values, unlike Managed DirectX,
		/// whose Identity is a matrix with ones on its diagonal.
		/// </summary>
		public static Matrix Identity { get { return new Matrix(); } }
		public static Matrix Translation(float x, float y, float z) { return Identity; }
		public static Matrix RotationX(float angle) { return Identity; }
		public static Matrix RotationY(float angle) { return Identity; }
		public static Matrix LookAtLH(Vector3 eye, Vector3 at, Vector3 up) { return Identity; }
		public static Matrix PerspectiveOffCenterLH(float l, float r, float b, float t, float zn, float zf) { return Identity; }
		public static Matrix OrthoOffCenterLH(float l, float r, float b, float t, float zn, float zf) { return Identity; }
		public static Matrix operator *(Matrix a, Matrix b) { return a; }
	}

	/// <summary>A stream over unmanaged memory; Write takes values and structs.</summary>
	public class GraphicsStream : Stream
	{
		private IntPtr mData;
		private long mLength;
		private long mPosition;

		public GraphicsStream(IntPtr vData, long vLength)
		{
			mData = vData;
			mLength = vLength;
		}

		public IntPtr InternalData { get { return mData; } }

		public void Write(object value)
		{
			int lSize = Marshal.SizeOf(value.GetType());
			byte[] lBytes = new byte[lSize];
			GCHandle lHandle = GCHandle.Alloc(value, GCHandleType.Pinned);
			Marshal.Copy(lHandle.AddrOfPinnedObject(), lBytes, 0, lSize);
			lHandle.Free();
			Write(lBytes, 0, lSize);
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			if (mPosition + count > mLength) throw new DirectXException("Write past the end of the locked data");
			Marshal.Copy(buffer, offset, new IntPtr(mData.ToInt64() + mPosition), count);
			mPosition += count;
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			count = (int)Math.Min(count, mLength - mPosition);
			Marshal.Copy(new IntPtr(mData.ToInt64() + mPosition), buffer, offset, count);
			mPosition += count;
			return count;
		}

		public override bool CanRead { get { return true; } }
		public override bool CanSeek { get { return true; } }
		public override bool CanWrite { get { return true; } }
		public override long Length { get { return mLength; } }
		public override long Position { get { return mPosition; } set { mPosition = value; } }
		public override void Flush() {}
		public override long Seek(long offset, SeekOrigin origin)
		{
			mPosition = (origin == SeekOrigin.Begin ? 0 : origin == SeekOrigin.End ? mLength : mPosition) + offset;
			return mPosition;
		}
		public override void SetLength(long value) { throw new NotSupportedException(); }
	}
}
