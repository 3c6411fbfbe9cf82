// STAND-IN for Managed DirectX 9 DirectSound capture (namespace Microsoft.DirectX.DirectSound),
// which is Windows-only: a capture device with no input, whose capture position never advances.
using System;

namespace Microsoft.DirectX.DirectSound
{
	public enum WaveFormatTag { Pcm = 1 }
	[Flags] public enum LockFlag { None = 0 }

	public struct WaveFormat
	{
		public WaveFormatTag FormatTag;
		public short Channels;
		public int SamplesPerSecond;
		public short BitsPerSample;
		public short BlockAlign;
		public int AverageBytesPerSecond;
	}

	public class CaptureBufferDescription
	{
		public WaveFormat Format;
		public int BufferBytes;
	}

	public class Capture : IDisposable
	{
		public void Dispose() {}
	}

	public class CaptureBuffer : IDisposable
	{
		private byte[] mData;

		public CaptureBuffer(CaptureBufferDescription desc, Capture parent)
		{
			mData = new byte[desc.BufferBytes];
		}

		public void Start(bool looping) {}

		public void GetCurrentPosition(out int capturePosition, out int readPosition)
		{
			capturePosition = 0;
			readPosition = 0;
		}

		public Array Read(int bufferStartingLocation, Type returnedDataType, LockFlag flag, params int[] ranks)
		{
			byte[] lOut = new byte[ranks[0]];
			// Nothing in this stub writes mData, so Read returns only zero bytes and wraps past
			// the buffer's end, where DirectSound returns the captured sound.
			for (int i = 0; i < lOut.Length; i++) lOut[i] = mData[(bufferStartingLocation + i) % mData.Length];
			return lOut;
		}

		public void Dispose() {}
	}
}
