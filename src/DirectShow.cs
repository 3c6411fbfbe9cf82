using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using System.Threading;

namespace EvraLix.FlipShow
{
	/// <summary>
	/// A wrapper for the simple DirectShow wrapper.
	/// </summary>
	public class DirectShow : IDisposable
	{
		/// <summary>
		/// Mirrors the native locked-rect layout field for field: the row pitch in bytes, then the
		/// pointer to the first texel.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		struct D3DLOCKED_RECT
		{
			public int Pitch;
			public IntPtr Bits;
		}

		delegate void MessageCallbackDelegate ( string vMsg );
		// NOTE: LockTexture and other delegates without any params seem to truncate 
		// the return value to a byte.  However some methods that return nothing 
		// or structs seem to work just fine.
		// HACK! Wrapping the delegate in a struct seems to fix the problem.
		delegate void CreateTextureDelegate ( int vWidth, int vHeight );
		delegate D3DLOCKED_RECT LockTextureDelegate ();
		delegate void UnlockTextureDelegate ();
		delegate void SimpleCallbackDelegate ();

		[DllImport( "DSModule.dll" )]
		static extern void dsSetMessageCB ( [MarshalAs( UnmanagedType.FunctionPtr )] MessageCallbackDelegate vCallback );
		[DllImport( "DSModule.dll" )]
		static extern IntPtr dsCreateDirectShow (
			[MarshalAs( UnmanagedType.FunctionPtr )] CreateTextureDelegate vCreateTexture,
			[MarshalAs( UnmanagedType.FunctionPtr )] LockTextureDelegate vLockTexture, 
			[MarshalAs( UnmanagedType.FunctionPtr )] UnlockTextureDelegate vUnlockTexture,
			[MarshalAs( UnmanagedType.FunctionPtr )] SimpleCallbackDelegate vOnFinishedPlaying
			);
		[DllImport( "DSModule.dll" )]
		static extern void dsDestroyDirectShow ( IntPtr vDirectShow );
		[DllImport( "DSModule.dll", CharSet=CharSet.Ansi )]
		static extern bool dsSetFile( IntPtr vDirectShow, [MarshalAs( UnmanagedType.LPStr)] string vFilename );
		[DllImport( "DSModule.dll" )]
		static extern void dsSetLoop( IntPtr vDirectShow, bool vLoop );
		[DllImport( "DSModule.dll" )]
		static extern void dsUpdate( IntPtr vDirectShow );
		[DllImport( "DSModule.dll" )]
		static extern void dsRun( IntPtr vDirectShow );
		[DllImport( "DSModule.dll" )]
		static extern void dsStop( IntPtr vDirectShow );
		[DllImport( "DSModule.dll" )]
		static extern void dsSetPosition( IntPtr vDirectShow, int vPos );
		[DllImport( "DSModule.dll" )]
		static extern void ceCreate();
		[DllImport( "DSModule.dll" )]
		static extern void ceDestroy();
		[DllImport( "DSModule.dll" )]
		static extern bool dsSetDeviceHash( IntPtr vDirectShow, uint vHash );
		[DllImport( "DSModule.dll", CharSet=CharSet.Ansi )]
		static extern bool ceGetNext( StringBuilder vFriendlyName, int vBuffSize, out uint vHash );

		int mWidth = 0;
		int mHeight = 0;
		bool mDisposed = false;
		bool mLoop = false;
		bool mIsFinished = false;

		// We need a device ref for calling CreateTexture()
		Device mDevice = null;

		// The texture that the video is rendered to
		Texture mTexture = null;

		// A pointer to the C/C++ DirectShow wrapper class
		IntPtr mDirectShow = IntPtr.Zero;

		// A Mutex used for thread syncronization
		Mutex mMutex = new Mutex();

		// The delegates that are passed to the dll's constructor
		MessageCallbackDelegate mMessageCallback;
		/// <summary>
		/// Held in fields so the delegates stay reachable while the native side keeps their
		/// function pointers. A collected delegate would leave the DLL calling a freed thunk.
		/// </summary>
		CreateTextureDelegate mCreateTexture;
		LockTextureDelegate mLockTexture;
		UnlockTextureDelegate mUnlockTexture;
		SimpleCallbackDelegate mOnFinishedPlaying;

		/// <summary>
		/// Create a DirectShow resource.
		/// </summary>
		/// <param name="vDevice">The device to use to create the texture.</param>
		public DirectShow ( Device vDevice )
		{
			// Set the delegates
			mMessageCallback = new MessageCallbackDelegate( MessageCallback );
			mCreateTexture = new CreateTextureDelegate( CreateTexture );
			mLockTexture = new LockTextureDelegate( LockTexture );
			mUnlockTexture = new UnlockTextureDelegate( UnlockTexture );
			mOnFinishedPlaying = new SimpleCallbackDelegate( OnFinishedPlaying );

			mDevice = vDevice;
			dsSetMessageCB( mMessageCallback );
			mDirectShow = dsCreateDirectShow( mCreateTexture, mLockTexture, mUnlockTexture, mOnFinishedPlaying );
		}

		~DirectShow ()
		{
			Dispose (false);
		}

		/// <summary>
		/// Clean up.
		/// </summary>
		public void Dispose ()
		{
			Dispose( true );
			GC.SuppressFinalize( this );
		}

		void Dispose ( bool vDisposing )
		{
			if( !mDisposed )
			{
				// The texture may already have been finalized when this runs from the finalizer,
				// so it is only disposed on an explicit Dispose. The native object is destroyed on
				// either path, and only once.
				if( vDisposing && mTexture != null )
				{
					mTexture.Dispose();
				}

				dsDestroyDirectShow( mDirectShow );
			}
			mDisposed = true;
		}

		/// <summary>
		/// Specify a new media file to play.
		/// </summary>
		/// <param name="vFilename">The file to play.</param>
		public void SetFile ( string vFilename )
		{
			// A false return from the DLL surfaces here as an exception.
			if( !dsSetFile( mDirectShow, vFilename ) )
			{
				throw new ApplicationException( "Unable to load video file!" );
			}
		}

		/// <summary>
		/// Specify a digital capture device.
		/// </summary>
		/// <param name="vHash">The hash number of the device.</param>
		public void SetDeviceHash ( uint vHash )
		{
			if( !dsSetDeviceHash( mDirectShow, vHash ) )
			{
				throw new ApplicationException( "Unable to set capture device!" );
			}
		}

		/// <summary>
		/// Check to see if there is an update and re render if needed.
		/// </summary>
		public void Update ()
		{
			dsUpdate( mDirectShow );
		}

		/// <summary>
		/// Start playing the video.
		/// </summary>
		public void Run ()
		{
			// Cleared before running so a finish from earlier playback is not reported for the new
			// run.
			mIsFinished = false;
			dsRun( mDirectShow );
		}

		/// <summary>
		/// Stop playing the video.
		/// </summary>
		public void Stop ()
		{
			dsStop( mDirectShow );
		}

		/// <summary>
		/// Set time to play video at in seconds.
		/// </summary>
		public void SetPosition ( int vPos )
		{
			dsSetPosition( mDirectShow, vPos );
		}

		public bool Loop
		{
			get		{	return( mLoop );		}
			set		
			{	
				mLoop = value;
				// Also kept locally so the getter needs no native call.
				dsSetLoop( mDirectShow, value );
			}
		}

		public bool IsFinished
		{
			get
			{
				return( mIsFinished );
			}
		}

		// Call back functions to be called from within dll

		private void MessageCallback ( string vMsg )
		{
			MessageBox.Show( vMsg );
		}

		private void CreateTexture ( int vWidth, int vHeight )
		{
			mMutex.WaitOne();
			// Dynamic usage in the default pool is what allows the Discard lock below. X8R8G8B8
			// takes 4 bytes per texel, so a 320-wide frame needs at least 1280 bytes per row, and
			// Pitch may be larger.
			mTexture = new Texture( mDevice, vWidth, vHeight, 1, Usage.Dynamic, Format.X8R8G8B8, Pool.Default );

			// Width and Height stay 0 until the DLL first asks for a texture.
			mWidth = vWidth;
			mHeight = vHeight;

			// Check that it is as expected
			if( mTexture.GetLevelDescription( 0 ).Format != Format.X8R8G8B8 )
			{
				MessageBox.Show( "Error creating texture for DirectShow\nTODO: Do failture handling." );
			}
			mMutex.ReleaseMutex();
		}

		private D3DLOCKED_RECT LockTexture ()
		{
			// Taken here and released only in UnlockTexture, so the mutex stays held while the DLL
			// writes pixels. Holding Mutex while drawing DSTexture keeps a frame from being drawn
			// mid-write.
			mMutex.WaitOne();
			D3DLOCKED_RECT vLocked = new D3DLOCKED_RECT();

			GraphicsStream vStream  = mTexture.LockRectangle(
				0, LockFlags.Discard, out vLocked.Pitch );

			vLocked.Bits = vStream.InternalData;

			return( vLocked );
		}

		private void UnlockTexture ()
		{
			mTexture.UnlockRectangle( 0 );
			mMutex.ReleaseMutex();
		}

		private void OnFinishedPlaying ()
		{
			mIsFinished = true;
		}

		public Texture DSTexture
		{
			get		{	return( mTexture );		}
		}

		public int Width
		{
			get		{	return( mWidth );		}
		}

		public int Height
		{
			get		{	return( mHeight );		}
		}

		public Mutex Mutex
		{
			get		{	return( mMutex );	}
		}
	}
}
