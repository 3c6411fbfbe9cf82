/*
 * A presentation slide that plays a video file onto a letterboxed quad over a shared black
 * background. The constructor opens the file, scales the video to fit the presentation while
 * keeping its aspect ratio, and fills a four-vertex strip. Render draws the current frame under
 * the player's mutex and then lets the player update. Transitions in and out count active uses and
 * start, stop and rewind playback. Dispose is put off while the slide is still shown, and
 * single-use slides dispose themselves when the count drops to zero.
 */
using System;
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Device = Microsoft.DirectX.Direct3D.Device;
using Texture = Microsoft.DirectX.Direct3D.Texture;
using System.Threading;


namespace EvraLix.FlipShow
{
	public class VideoSlide : IDynamicSlide ,IDisposable
	{
		private Presentation mPresentation;

        /// <summary>
        /// Number of transitions in that have not yet been matched by a transition out; InUse is
        /// true while it is above zero.
        /// </summary>
        private int mInCount = 0;
		/// <summary>
		/// True keeps the slide alive after its last transition out; false disposes it then.
		/// </summary>
		private bool mMultiUse = false;
		/// <summary>
		/// Set when Dispose is called while the slide is shown, so disposal happens at the next
		/// transition out that brings the count to zero.
		/// </summary>
		private bool mDisposeOnOut = false;

		private bool mDisposed = false;

        private DirectShow mDirectShow;
        private VertexBuffer mVBuffer;
        /// <summary>
        /// Captures and restores all device state around the video draw.
        /// </summary>
        private StateBlock mSB;
		
		/// <summary>
		/// One all-black background, built by the first slide and shared by every video slide.
		/// </summary>
		private static ColoredBackground sBackground;

		public VideoSlide( Presentation vPresentation, string vVideoPath, bool vMultiUse)
		{
			if( sBackground == null)
			{
				sBackground = new ColoredBackground(vPresentation);
				sBackground.SetColors( Color.Black, Color.Black, Color.Black, Color.Black);
			}

			mPresentation = vPresentation;
			mMultiUse = vMultiUse;
			PresentationStyle lStyle = vPresentation.Style;
			this.mVBuffer = new VertexBuffer( typeof(CustomVertex.TransformedTextured), 4, vPresentation.D3DDevice, 0, CustomVertex.TransformedTextured.Format, Pool.Default);		
			mDirectShow = new DirectShow(mPresentation.D3DDevice);
            this.mDirectShow.SetFile(vVideoPath);
            this.mDirectShow.Loop = false;

			//Compute the resize ratio
			float lRatio = 0;
			int lXOffset = 0;
			int lYOffset = 0;
			// The side that limits the fit is chosen by comparing aspect ratios. Example: a
			// 1024x768 style (1.33) and a 640x360 video (1.78) take the else branch: ratio
			// 1024/640 = 1.6, scaled height 576, yOffset (768-576)/2 = 96, so there are black
			// bands top and bottom.
			if( ((float)lStyle.Width/lStyle.Height) > ((float)mDirectShow.Width/mDirectShow.Height))
			{
				lRatio = (float)lStyle.Height/mDirectShow.Height;
				lXOffset = ( lStyle.Width - (int)(lRatio*mDirectShow.Width))/2;
			}
			else
			{
				lRatio = (float)lStyle.Width/mDirectShow.Width;
				lYOffset = ( lStyle.Height - (int)(lRatio*mDirectShow.Height))/2;
			}

			//Populate mVBuffer
			CustomVertex.TransformedTextured[] lVertices = (CustomVertex.TransformedTextured[])this.mVBuffer.Lock(0, 0);
			// Strip order is top-left, top-right, bottom-left, bottom-right. Top vertices take Tv
			// 1 and bottom ones Tv 0, so the texture is sampled flipped vertically.
			lVertices[0].X = lXOffset;
			lVertices[0].Y = lYOffset;
			lVertices[0].Z = 0.5f;
			lVertices[0].Rhw = 1.0f;
			lVertices[0].Tu = 0.0f;
			lVertices[0].Tv = 1.0f;
			lVertices[1].X = lXOffset + this.mDirectShow.Width*lRatio;
			lVertices[1].Y = lYOffset;
			lVertices[1].Z = 0.5f;
			lVertices[1].Rhw = 1.0f;
			lVertices[1].Tu = 1.0f;
			lVertices[1].Tv = 1.0f;
			lVertices[2].X = lXOffset;
			lVertices[2].Y = lYOffset + this.mDirectShow.Height*lRatio;
			lVertices[2].Z = 0.5f;
			lVertices[2].Rhw = 1.0f;
			lVertices[2].Tu = 0.0f;
			lVertices[2].Tv = 0.0f;
			lVertices[3].X = lXOffset + mDirectShow.Width*lRatio;
			lVertices[3].Y = lYOffset + mDirectShow.Height*lRatio;
			lVertices[3].Z = 0.5f;
			lVertices[3].Rhw = 1.0f;
			lVertices[3].Tu = 1.0f;
			lVertices[3].Tv = 0.0f;
			this.mVBuffer.Unlock();

			this.mSB = new StateBlock(mPresentation.D3DDevice, StateBlockType.All);
		}

		~VideoSlide()
		{
			Dispose(false);
		}

		#region IDynamicSlide Members
		public bool InUse		
		{
			get
			{
				if( this.mInCount > 0)
					return true;
				return false;
			}
		}
		#endregion

		#region ISlide Members
		public IBackground Background
		{
			get
			{
				return sBackground;
			}
		}

		public void Update()
		{
		}

        public void Render()
        {
        	// The mutex is held while the texture is bound and drawn. It is released before
        	// Update, which takes it again.
        	this.mDirectShow.Mutex.WaitOne();
            Device lDevice = this.mPresentation.D3DDevice;

            // Texture stage 0 and Wrap0 are saved by hand as well as in the state block, and
            // restored after Apply.
            this.mSB.Capture();
            Microsoft.DirectX.Direct3D.BaseTexture lTexture = lDevice.GetTexture(0);
            Microsoft.DirectX.Direct3D.WrapCoordinates lWrapCoord = lDevice.RenderState.Wrap0;
    		lDevice.SetTexture(0, this.mDirectShow.DSTexture);
            lDevice.TextureState[0].ColorOperation = Microsoft.DirectX.Direct3D.TextureOperation.SelectArg1;
            lDevice.TextureState[0].ColorArgument1 = Microsoft.DirectX.Direct3D.TextureArgument.TextureColor;
            lDevice.TextureState[0].ColorArgument2 = Microsoft.DirectX.Direct3D.TextureArgument.Diffuse;
            lDevice.TextureState[0].AlphaOperation = Microsoft.DirectX.Direct3D.TextureOperation.SelectArg2;
            lDevice.TextureState[0].AlphaArgument1 = Microsoft.DirectX.Direct3D.TextureArgument.Diffuse;
    		lDevice.SetStreamSource(0, mVBuffer, 0);
    		lDevice.VertexFormat = CustomVertex.TransformedTextured.Format;
            lDevice.DrawPrimitives(PrimitiveType.TriangleStrip, 0, 2);
		    lDevice.SetTexture(0, lTexture);
		    this.mSB.Apply();
		    lDevice.RenderState.Wrap0 = lWrapCoord;
		    
		    this.mDirectShow.Mutex.ReleaseMutex();
		    this.mDirectShow.Update();
	   }

		public void OnTransitionIn()
		{
			this.mInCount++;
			mDirectShow.Run();
		}
		public void OnTransitionOut()
		{
			this.mInCount--;
			// Playback is stopped and rewound only when the last user leaves, so a slide shown in
			// two places keeps playing until both are gone.
			if(mInCount <= 0)
			{
				mDirectShow.Stop();
				mDirectShow.SetPosition(0);
				if( (!mMultiUse) || (mDisposeOnOut))
					Dispose();
			}
		}

		public bool IsFinished
		{
			get
			{
				return mDirectShow.IsFinished;
			}
		}
		#endregion

		#region IDisposable Members
		public void Dispose()
		{
			// Disposing a slide still shown only flags it; OnTransitionOut completes the disposal.
			if( this.mInCount > 0)
			{
				this.mDisposeOnOut = true;
				return;
			}
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The player, the vertex buffer and the state block are disposed only on the Dispose()
		/// path; the finalizer just sets the flag.
		/// </summary>
		private void Dispose( bool vDisposing)
		{
			if( ! mDisposed)
			{
				if( vDisposing)
				{
					mDirectShow.Dispose();
					mVBuffer.Dispose();
					mSB.Dispose();
				}
			}
			mDisposed = true;
		}
		#endregion
	}
}
