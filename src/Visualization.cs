/*
 * Draws a music visualization from live microphone input onto a full-screen textured quad. The
 * constructor creates a native visualization through Visualizations.dll, a 640x480 texture, a
 * screen-sized quad and a looping 8-bit mono 22050 Hz capture buffer. Each Render reads whole
 * notification-sized chunks of new audio and runs a 1024-point FFT. It fills the waveform and
 * spectrum bytes of a TimedLevel and has the native renderer paint the shared bitmap through its
 * device context. The bitmap is copied into the texture, and the texture is drawn with device
 * state saved and restored. When too little audio has arrived, the previous texture is redrawn
 * unchanged.
 */
using System;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using System.Runtime.InteropServices;
using Microsoft.DirectX.DirectSound;
using Device = Microsoft.DirectX.Direct3D.Device;
using System.Windows.Forms;
using System.Drawing;
using Exocortex.DSP;

namespace EvraLix.FlipShow
{
	public class Visualization : IDisposable
	{
        [DllImport("Visualizations.dll")]
        static extern UInt32 visCreate(Guid vId);
		
        [DllImport("Visualizations.dll")]
        static extern void visRelease( UInt32 vVis);
		
        [DllImport("Visualizations.dll")]
        static extern bool visRender(UInt32 vVis, [In, MarshalAs(UnmanagedType.LPStruct)] TimedLevel pLevels, [In] IntPtr hdc, [In, MarshalAs(UnmanagedType.LPStruct)] Rect prc);
		
        [DllImport("Visualizations.dll")]
        static extern bool visSetCurrentPreset(UInt32 vVis, [In] Int32 nPreset); 
		
        [DllImport("Visualizations.dll")]
        static extern bool visMediaInfo(UInt32 vVis, [In] Int32 lChannelCount, [In] Int32 lSampleRate, [In, MarshalAs(UnmanagedType.BStr)] String bstrTitle); 		
		
		/// <summary>
		/// A single bitmap and Graphics shared by all instances; the native renderer paints here
		/// before the copy to each texture.
		/// </summary>
		public static Bitmap sBitmap = new Bitmap(640, 480, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
		public static Graphics sBGraphics = Graphics.FromImage(sBitmap);
		private bool mDisposed = false;
        private Device mDevice;
        private VertexBuffer mVBuffer;
        private StateBlock mSB;
        /// <summary>
        /// Handle from visCreate, passed to every native call and released by visRelease.
        /// </summary>
        private UInt32 mVis;
        /// <summary>
        /// The capture buffer is split into this many chunks of mNotifySize bytes: 16 x 2048 =
        /// 32768 bytes.
        /// </summary>
        private const int NumberRecordNotifications = 16;
        private const int FFTSize = 1024;
		private int mPreset;
        private Microsoft.DirectX.Direct3D.Texture mTexture;
		private Rect mRect;
		private TimedLevel mTimedLevel;
		private ComplexF[] mArray;
		private float[] mMag;

        private Capture mCapture;
        private WaveFormat mInputFormat;
        private int mNotifySize;
        private CaptureBuffer mBuffer;
        private int mBufferSize;
        /// <summary>
        /// Byte offset in the circular capture buffer where the next read starts; kept below
        /// mBufferSize.
        /// </summary>
        private int mNextCaptureOffset;
		
		public Visualization(Device vDevice, Guid vClassId, int vPreset)
		{
			mDevice = vDevice;
			mPreset = vPreset;
			mVis = visCreate(vClassId);
			visSetCurrentPreset(mVis, vPreset);
			// Tells the renderer the audio is one channel at 22050 Hz, matching the capture format
			// below.
			visMediaInfo(mVis, 1, 22050, "FlipShow");

			mTexture = new Microsoft.DirectX.Direct3D.Texture(vDevice, sBitmap.Width, sBitmap.Height, 1,
				Usage.None, Format.X8R8G8B8, Pool.Managed);

			// A pretransformed quad over the whole presentation.
			PresentationStyle lStyle = FlipShow.SPresentation.Style;
			mVBuffer = new VertexBuffer(typeof(CustomVertex.TransformedTextured), 4, vDevice,
				Usage.None, CustomVertex.TransformedTextured.Format, Pool.Default);
			CustomVertex.TransformedTextured[] lVerts =
				(CustomVertex.TransformedTextured[])mVBuffer.Lock(0, LockFlags.None);
			for (int i = 0; i < 4; i++)
			{
				// For i = 0..3 this gives (0,0), (W,0), (0,H), (W,H) with texture coordinates
				// (0,0), (1,0), (0,1), (1,1): the top-left, top-right, bottom-left, bottom-right
				// strip over the whole presentation.
				lVerts[i].X = (i % 2) * lStyle.Width;
				lVerts[i].Y = (i / 2) * lStyle.Height;
				lVerts[i].Z = 0.5f;
				lVerts[i].Rhw = 1.0f;
				lVerts[i].Tu = i % 2;
				lVerts[i].Tv = i / 2;
			}
			mVBuffer.Unlock();
			mSB = new StateBlock(vDevice, StateBlockType.All);

			mRect.right = sBitmap.Width;
			mRect.bottom = sBitmap.Height;
			mTimedLevel = new TimedLevel();
			mArray = new ComplexF[FFTSize];
			mMag = new float[FFTSize];

			// 8-bit mono capture, so each byte is one sample of the waveform.
			mCapture = new Capture();
			mInputFormat = new WaveFormat();
			mInputFormat.FormatTag = WaveFormatTag.Pcm;
			mInputFormat.Channels = 1;
			mInputFormat.BitsPerSample = 8;
			mInputFormat.SamplesPerSecond = 22050;
			mInputFormat.BlockAlign = 1;
			mInputFormat.AverageBytesPerSecond = 22050;
			// Two FFT windows' worth of bytes per chunk: 2 x 1024 = 2048.
			mNotifySize = FFTSize * 2;
			mBufferSize = mNotifySize * NumberRecordNotifications;
			CaptureBufferDescription lDesc = new CaptureBufferDescription();
			lDesc.Format = mInputFormat;
			lDesc.BufferBytes = mBufferSize;
			mBuffer = new CaptureBuffer(lDesc, mCapture);
			mNextCaptureOffset = 0;
		}

		~Visualization()
		{
			Dispose(false);
		}
		
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		
		private void Dispose( bool vDisposing)
		{
			if( !mDisposed)
			{
				if( vDisposing)
				{
                    mTexture.Dispose();
                    mBuffer.Dispose();
                    mCapture.Dispose();
                    mSB.Dispose();
                    mVBuffer.Dispose();
				}
				// The native handle is released on both the Dispose and the finalizer path, while
				// the DirectX objects are disposed only on Dispose.
				visRelease(mVis);
			}
			mDisposed = true;
		}
		
        public unsafe void Render()
        {
            Device lDevice = mDevice;

            mTimedLevel.timestamp = System.DateTime.Now.Ticks;
            byte[] lBytes = null;

            //Get capture buffer and read from it
            mBuffer.Start(true);
            int lCaptureCursor;
            int lReadCursor;
            mBuffer.GetCurrentPosition(out lCaptureCursor, out lReadCursor);

            //Get the number of bytes that are available to read, adjusted to align with the notifications from the non-locking calls.
            int lLockSize = lReadCursor - mNextCaptureOffset;
            if (lLockSize < 0)
                lLockSize += mBufferSize;
            lLockSize -= (lLockSize % mNotifySize);
            
            // At least one full 2048-byte chunk is needed, so lBytes always holds at least FFTSize
            // samples.
            if( lLockSize != 0 && lLockSize >= FFTSize*2)
            {
                /////////////////////////////////////
                //Do FFT
                Surface lSurface = mTexture.GetSurfaceLevel(0);
                Graphics lSurfaceGraphics = lSurface.GetGraphics();
                lSurfaceGraphics.Clear(Color.Black);
                // Reads half the available bytes, and the next offset advances by that same count.
                lBytes = (byte[])mBuffer.Read(mNextCaptureOffset, typeof(byte), LockFlag.None, lLockSize / 2);
                for( int i=0; i<FFTSize; i++)
                {
                    // Only the first 1024 unsigned samples feed the FFT, as real values with zero
                    // imaginary parts.
                    mArray[i].Re = lBytes[i];
                    mArray[i].Im = 0;
                }
                Fourier.FFT(mArray, FFTSize, FourierDirection.Forward);
                mNextCaptureOffset += lBytes.Length;
                mNextCaptureOffset %= mBufferSize;
                for( int j=0; j<FFTSize; j++)
                    mMag[j] = (float)Math.Sqrt(mArray[j].Re*mArray[j].Re + mArray[j].Im*mArray[j].Im);

                /////////////////////////////////////
                //Prepare TimedLevel
                fixed(byte* lF0 = &mTimedLevel.frequency0)
                fixed(byte* lF1 = &mTimedLevel.frequency1)
                fixed(byte* lW0 = &mTimedLevel.waveform0)
                fixed(byte* lW1 = &mTimedLevel.waveform1)
                {
                    byte* lFP0 = lF0;
                    byte* lFP1 = lF1;
                    byte* lWP0 = lW0;
                    byte* lWP1 = lW1;

                    // Writes FFTSize bytes from each of the four TimedLevel fields onward. The two
                    // waveform channels get identical samples, and each spectrum magnitude
                    // mMag[i/2] is written twice (i = 0,1 use bin 0; i = 2,3 use bin 1), so bins 0
                    // to 511 cover all 1024 entries.
                    for( int i=0; i<FFTSize; i++)
                    {
                        *lWP0 = lBytes[i];
                        *lWP1 = lBytes[i];
                        // Magnitudes above a byte's range are held at 255 rather than wrapped.
                        *lFP0 = (byte)Math.Min(mMag[i/2], 255f);
                        *lFP1 = (byte)Math.Min(mMag[i/2], 255f);
                        lFP0++;
                        lFP1++;
                        lWP0++;
                        lWP1++;
                    }
                }
                
                /////////////////////////////////////
                //Perform Rendering
                try
                {
                    // ReleaseHdc must follow before GDI+ uses sBGraphics again, even when the
                    // visualization fails.
                    IntPtr lHDC = sBGraphics.GetHdc();
                    try
                    {
                        visRender(mVis, mTimedLevel, lHDC, mRect);
                    }
                    finally
                    {
                        sBGraphics.ReleaseHdc(lHDC);
                    }
                }
                catch(Exception lException)
                {
                    // On a native render failure the surface is released before the exception is
                    // rethrown wrapped.
                    lSurface.ReleaseGraphics();
                    lSurface.Dispose();
                    throw new ApplicationException(lException.Message, lException);
                }

                // The freshly painted shared bitmap is copied into this instance's texture
                // surface.
                lSurfaceGraphics.DrawImage(sBitmap, 0, 0);
                lSurface.ReleaseGraphics();
                lSurface.Dispose();
            }

            /////////////////////////////////////
            //Copy texture to back buffer
            Microsoft.DirectX.Direct3D.BaseTexture lTexture = lDevice.GetTexture(0);
            mSB.Capture();
            Microsoft.DirectX.Direct3D.WrapCoordinates lWrapCoord = lDevice.RenderState.Wrap0;
            lDevice.SetTexture(0, mTexture);
            lDevice.TextureState[0].ColorOperation = Microsoft.DirectX.Direct3D.TextureOperation.SelectArg1;
            lDevice.TextureState[0].ColorArgument1 = Microsoft.DirectX.Direct3D.TextureArgument.TextureColor;
            lDevice.TextureState[0].ColorArgument2 = Microsoft.DirectX.Direct3D.TextureArgument.Diffuse;
            lDevice.TextureState[0].AlphaOperation = Microsoft.DirectX.Direct3D.TextureOperation.SelectArg2;
            lDevice.TextureState[0].AlphaArgument1 = Microsoft.DirectX.Direct3D.TextureArgument.Diffuse;
            lDevice.SetStreamSource(0, mVBuffer, 0);
            lDevice.VertexFormat = Microsoft.DirectX.Direct3D.CustomVertex.TransformedTextured.Format;
            lDevice.DrawPrimitives(Microsoft.DirectX.Direct3D.PrimitiveType.TriangleStrip, 0, 2);
            lDevice.SetTexture(0, lTexture);
            mSB.Apply();
            lDevice.RenderState.Wrap0 = lWrapCoord;
        }
	}
}
