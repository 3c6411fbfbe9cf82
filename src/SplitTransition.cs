/*
 * Animates a slide change as a split: each slide is drawn into its own off-screen texture and
 * shown as a left and a right half that can move horizontally. When built with vIn true, the new
 * slide's halves come in from the two edges and meet over the unmoved old slide. Otherwise the old
 * slide's halves part toward the edges while the new slide is drawn in place. Reset starts a run,
 * Update and Render are then called each frame, and Render advances one pair of offsets from
 * wall-clock time and ends both halves together.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using EvraLix.FlipShow;

namespace EvraLix.FlipShow
{
	public class SplitTransition : ITransition
	{
		private bool							mDisposed			= false;
		/// <summary>
		/// The left offset runs from 0 down to -0.5 and the right one from 0 up to +0.5 by equal
		/// steps; the run ends when the left one reaches -0.5.
		/// </summary>
		private float							mTransitionoutLX	= 0,
												mTransitionoutRX	= 0;
		private bool							mTransitionin		= false,
												mTransitionout		= false,
												mIn					= false;
		private Matrix							mView,
												mProjection;
		private Texture							mTransitioninTexture			= null,
												mTransitionoutTexture			= null;
		private ISlide							mOldSlide						= null,
												mNewSlide						= null;
		private Device							mDevice							= null;
		private Presentation					mPresentation					= null;
		private long							mLastTime;
		private VertexBuffer					mVBuffer;

		public SplitTransition( Presentation vPresentation, bool vIn )
		{
			mDevice						= vPresentation.D3DDevice;
			mPresentation				= vPresentation;
			mIn							= vIn;
			PresentationStyle style		= vPresentation.Style;
			mTransitioninTexture		= new Texture( mDevice, style.Width, style.Height, 1,
								Usage.RenderTarget,
								Format.A8R8G8B8, Pool.Default );
			mTransitionoutTexture		= new Texture( mDevice, style.Width, style.Height, 1,
								Usage.RenderTarget,
								Format.A8R8G8B8, Pool.Default );
			mVBuffer					= new VertexBuffer( typeof(CustomVertex.PositionTextured), 8, vPresentation.D3DDevice, 0,
															CustomVertex.PositionTextured.Format, Pool.Default );
			CustomVertex.PositionTextured[] vPos = (CustomVertex.PositionTextured[]) mVBuffer.Lock(0, 0);

			// Vertices 0-3 make a quad over x 0..0.5 and 4-7 one over x 0.5..1, each with texture
			// coordinates equal to its positions, so each shows its own half of a full-slide
			// texture. They are drawn as two-triangle strips from start vertex 0 or 4.
			vPos[0].X= 0f;		vPos[0].Y= 0f;	vPos[0].Z= 0f; vPos[0].Tu= 0f; vPos[0].Tv= 0f;
			vPos[1].X= 0.5f;	vPos[1].Y= 0f;	vPos[1].Z= 0f; vPos[1].Tu= 0.5f; vPos[1].Tv= 0f;
			vPos[2].X= 0f;		vPos[2].Y= 1f;	vPos[2].Z= 0f; vPos[2].Tu= 0f; vPos[2].Tv= 1f;
			vPos[3].X= 0.5f;	vPos[3].Y= 1f;	vPos[3].Z= 0f; vPos[3].Tu= 0.5f; vPos[3].Tv= 1f;

			vPos[4].X= 0.5f;	vPos[4].Y= 0f;	vPos[4].Z= 0f; vPos[4].Tu= 0.5f; vPos[4].Tv= 0f;
			vPos[5].X= 1f;		vPos[5].Y= 0f;	vPos[5].Z= 0f; vPos[5].Tu= 1f; vPos[5].Tv= 0f;
			vPos[6].X= 0.5f;	vPos[6].Y= 1f;	vPos[6].Z= 0f; vPos[6].Tu= 0.5f; vPos[6].Tv= 1f;
			vPos[7].X= 1f;		vPos[7].Y= 1f;	vPos[7].Z= 0f; vPos[7].Tu= 1f; vPos[7].Tv= 1f;

			mVBuffer.Unlock();

			// The camera at z=1 looking at the origin negates world x, and the projection's left
			// 0, right -1 negates it back. So world x 0..1 runs left to right and y 0..1 runs top
			// to bottom, and a +x translation moves a half right.
			mView		= Matrix.LookAtLH(new Vector3(0.0f,0.0f,1.0f),
				new Vector3(0.0f,0.0f,0.0f), new Vector3(0.0f,1.0f,0.0f));
			mProjection = Matrix.OrthoOffCenterLH( 0.0f, -1.0f, 1.0f, 0.0f, 1.0f, 100.0f);
		}
		~SplitTransition()
		{
			Dispose( false );
		}
		public void Dispose()
		{
			Dispose( true );
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// Only an explicit Dispose releases the Direct3D objects; a finalizer call just marks the
		/// object disposed.
		/// </summary>
		private void Dispose( bool vDisposing )
		{
			if( !mDisposed )
			{
				if( vDisposing ) // if not garbage collected
				{
					mTransitioninTexture.Dispose();
					mTransitionoutTexture.Dispose();
					mVBuffer.Dispose();
				}
			}
			mDisposed	= true;
		}
		/// <summary>
		/// Offsets do not move here. A background shared by both slides is updated once; otherwise
		/// each running slide updates its own.
		/// </summary>
		public void Update()
		{
			if ( Active )
			{
				bool separateBackgrounds = true;
				if ( mOldSlide != null && mNewSlide != null && mOldSlide.Background == mNewSlide.Background )
				{
					mOldSlide.Background.Update();
					separateBackgrounds = false;
				}
				if ( mTransitionout )
				{
					if ( separateBackgrounds )
					{
						mOldSlide.Background.Update();
					}
					mOldSlide.Update();
				}
				if ( mTransitionin )
				{
					if ( separateBackgrounds )
					{
						mNewSlide.Background.Update();
					}
					mNewSlide.Update();
				}
			}
		}
		public void Render()
		{
			if ( Active )
			{
				bool separateBackgrounds = true;
				// A shared background is drawn once, straight to the current target and unmoved,
				// and is left out of the textures where the code checks for it. Otherwise each
				// texture holds its own slide's background, which moves with that slide.
				if ( mOldSlide != null && mNewSlide != null && mOldSlide.Background == mNewSlide.Background )
				{
					mOldSlide.Background.Render(mPresentation.BGEffect);
					separateBackgrounds = false;
				}
				long now					= DateTime.Now.Ticks;
				mDevice.Transform.View		= mView;
				mDevice.Transform.Projection = mProjection;

				// Source One with InvSourceAlpha blends as premultiplied color over the
				// transparent-black clears. Depth testing is on with writes off; writes go on only
				// for the old halves in the out mode, and all depth state is switched off at the
				// end of every Render.
				mDevice.RenderState.AlphaBlendEnable = true;
				mDevice.RenderState.BlendOperation	= BlendOperation.Add;
				mDevice.RenderState.SourceBlend		= Blend.One;
				mDevice.RenderState.DestinationBlend = Blend.InvSourceAlpha;
				mDevice.RenderState.ZBufferEnable	= true;
				mDevice.RenderState.ZBufferFunction	= Compare.LessEqual;
				mDevice.RenderState.ZBufferWriteEnable = false;
				mDevice.TextureState[0].ColorOperation = TextureOperation.SelectArg2;
				mDevice.TextureState[0].ColorArgument0 = TextureArgument.TFactor;
				mDevice.TextureState[0].AlphaOperation = TextureOperation.SelectArg2;
				mDevice.TextureState[0].AlphaArgument0 = TextureArgument.TFactor;

				if ( mIn )
				{
					Microsoft.DirectX.Direct3D.Surface OldTarget;
					// With no old slide, as for the first slide shown, only the new halves are drawn.
					if ( mTransitionout )
					{
						// The old slide is drawn into its texture and then shown unmoved, both
						// halves together filling the screen.
						OldTarget = mDevice.GetRenderTarget(0);
						Microsoft.DirectX.Direct3D.Surface OutLevel = mTransitionoutTexture.GetSurfaceLevel(0);
						mDevice.SetRenderTarget( 0, OutLevel );
						mDevice.Clear( ClearFlags.Target, Color.FromArgb(0), 0, 0 );
						if ( separateBackgrounds )
						{
							mOldSlide.Background.Render( mPresentation.BGEffect );
						}
						mOldSlide.Render();
						mDevice.SetRenderTarget( 0, OldTarget );
						OutLevel.Dispose();
						OldTarget.Dispose();

						mDevice.SetStreamSource( 0,	mVBuffer, 0 );
						mDevice.VertexFormat	= CustomVertex.PositionTextured.Format;
						mDevice.SetTexture( 0, mTransitionoutTexture );

						mDevice.Transform.World		= Matrix.Translation( 0.0f, 0.0f, 0.0f);
						mDevice.DrawPrimitives( PrimitiveType.TriangleStrip, 0, 2 );
						mDevice.DrawPrimitives( PrimitiveType.TriangleStrip, 4, 2 );
						mDevice.SetTexture( 0, null );
					}

					// The new texture always gets its own background here, shared or not; drawn
					// after the old image, the moving halves land on top of it.
					OldTarget = mDevice.GetRenderTarget(0);
					Microsoft.DirectX.Direct3D.Surface InLevel = mTransitioninTexture.GetSurfaceLevel(0);
					mDevice.SetRenderTarget( 0, InLevel );
					mDevice.Clear( ClearFlags.Target, Color.FromArgb(0), 0, 0 );
					mNewSlide.Background.Render( mPresentation.BGEffect );
					mNewSlide.Render();
					mDevice.SetRenderTarget( 0, OldTarget );
					InLevel.Dispose();
					OldTarget.Dispose();

					mDevice.SetStreamSource( 0, mVBuffer, 0		);
					mDevice.VertexFormat					= CustomVertex.PositionTextured.Format;
					mDevice.SetTexture( 0, mTransitioninTexture );

					// The left half sits at -0.5 minus the left offset: at -0.5, fully off the
					// left edge, at the start, and at 0 once the offset is -0.5. The right half
					// mirrors it from +0.5. At offsets -0.2 and +0.2 the halves sit at -0.3 and
					// +0.3, leaving the middle 0.6 of the width open.
					mDevice.Transform.World		= Matrix.Translation( -0.5f - mTransitionoutLX, 0.0f, 0.0f);
					mDevice.DrawPrimitives( PrimitiveType.TriangleStrip, 0, 2 );
					mDevice.Transform.World		= Matrix.Translation( 0.5f - mTransitionoutRX, 0.0f, 0.0f);
					mDevice.DrawPrimitives( PrimitiveType.TriangleStrip, 4, 2 );
					mDevice.SetTexture( 0, null );

					mDevice.Transform.World		= Matrix.Translation( 0.0f, 0.0f, 0.0f);

					// Each tick adds 6e-8, which at 10,000,000 DateTime ticks per second is 0.6 of
					// the width per second, so a run takes about 0.83 s; a 50 ms frame (500,000
					// ticks) moves each offset by 0.03.
					mTransitionoutLX			-= (now - mLastTime) * 0.00000006f;
					mTransitionoutRX			+= (now - mLastTime) * 0.00000006f;
					// Both halves end together: the old slide, if any, gets OnTransitionOut, and
					// both references are dropped. The new slide already had OnTransitionIn from
					// Reset.
					if ( mTransitionoutLX <= -0.5 )
					{
						mTransitionout		= false;
						if ( mOldSlide != null )
						{
							mOldSlide.OnTransitionOut();
						}
						mOldSlide			= null;
						mTransitionin		= false;
						mNewSlide			= null;
					}
				}
				else
				{
					if ( mTransitionout )
					{
						Microsoft.DirectX.Direct3D.Surface OldTarget = mDevice.GetRenderTarget(0);
						Microsoft.DirectX.Direct3D.Surface OutLevel = mTransitionoutTexture.GetSurfaceLevel(0);
						mDevice.SetRenderTarget( 0, OutLevel );
						mDevice.Clear( ClearFlags.Target, Color.FromArgb(0), 0, 0 );
						if ( separateBackgrounds )
						{
							mOldSlide.Background.Render( mPresentation.BGEffect );
						}
						mOldSlide.Render();
						mDevice.SetRenderTarget( 0, OldTarget );
						OutLevel.Dispose();
						OldTarget.Dispose();

						mDevice.SetStreamSource( 0,	mVBuffer, 0 );
						mDevice.VertexFormat	= CustomVertex.PositionTextured.Format;
						mDevice.SetTexture( 0, mTransitionoutTexture );

						// The old halves move apart from 0 toward -0.5 and +0.5, with depth writes
						// on just while they are drawn.
						mDevice.RenderState.ZBufferWriteEnable = true;
						mDevice.Transform.World		= Matrix.Translation( mTransitionoutLX, 0.0f, 0.0f);
						mDevice.DrawPrimitives( PrimitiveType.TriangleStrip, 0, 2 );
						mDevice.Transform.World		= Matrix.Translation( mTransitionoutRX, 0.0f, 0.0f);
						mDevice.DrawPrimitives( PrimitiveType.TriangleStrip, 4, 2 );
						mDevice.RenderState.ZBufferWriteEnable = false;
						mDevice.SetTexture( 0, null );
					}
					if ( mTransitionin )
					{
						Microsoft.DirectX.Direct3D.Surface OldTarget = mDevice.GetRenderTarget(0);
						Microsoft.DirectX.Direct3D.Surface InLevel = mTransitioninTexture.GetSurfaceLevel(0);
						mDevice.SetRenderTarget( 0, InLevel );
						mDevice.Clear( ClearFlags.Target, Color.FromArgb(0), 0, 0 );
						if ( separateBackgrounds )
						{
							mNewSlide.Background.Render( mPresentation.BGEffect );
						}
						mNewSlide.Render();
						mDevice.SetRenderTarget( 0, OldTarget );
						InLevel.Dispose();
						OldTarget.Dispose();

						mDevice.SetStreamSource( 0, mVBuffer, 0		);
						mDevice.VertexFormat					= CustomVertex.PositionTextured.Format;
						mDevice.SetTexture( 0, mTransitioninTexture );

						// The new slide is drawn at rest as both halves, its full image, after the
						// old halves.
						mDevice.Transform.World		= Matrix.Translation( 0.0f, 0.0f, 0.0f);
						mDevice.DrawPrimitives( PrimitiveType.TriangleStrip, 0, 2 );
						mDevice.DrawPrimitives( PrimitiveType.TriangleStrip, 4, 2 );
						mDevice.SetTexture( 0, null );
					}
					mTransitionoutLX			-= (now - mLastTime) * 0.00000006f;
					mTransitionoutRX			+= (now - mLastTime) * 0.00000006f;
					if ( mTransitionoutLX <= -0.5 )
					{
						mTransitionout		= false;
						if ( mOldSlide != null )
						{
							mOldSlide.OnTransitionOut();
						}
						mOldSlide			= null;
						mTransitionin		= false;
						mNewSlide			= null;
					}
				}
				mLastTime					= now;
			}
			// Runs on every call, active or not, leaving depth testing and writing off for other
			// drawing.
			mDevice.RenderState.ZBufferEnable		= false;
			mDevice.RenderState.ZBufferFunction	= Compare.LessEqual;
			mDevice.RenderState.ZBufferWriteEnable = false;
		}
		public void Reset( ISlide vOldSlide, ISlide vNewSlide )
		{
			// The first frame's elapsed time is measured from here; the new slide is sent
			// OnTransitionIn at once.
			mLastTime			= DateTime.Now.Ticks;
			if ( vNewSlide != null )
			{
				mTransitionin		= true;
				mNewSlide			= vNewSlide;
				mNewSlide.OnTransitionIn();
			}
			// The offsets go back to 0 only when an old slide is given; otherwise they keep their
			// previous values.
			if ( vOldSlide != null )
			{
				mTransitionout		= true;
				mTransitionoutLX	= 0;
				mTransitionoutRX	= 0;
				mOldSlide			= vOldSlide;
			}
		}
		/// <summary>
		/// Ends both halves at once: a held new slide gets OnTransitionIn again, while the old
		/// slide gets no OnTransitionOut.
		/// </summary>
		public void Stop()
		{
			if ( mNewSlide != null )
			{
				mNewSlide.OnTransitionIn();
			}
			mTransitionin		= false;
			mTransitionout		= false;
		}

        public bool Active
        {
            get
            {
				if ( mTransitionin || mTransitionout )
				{
					return true;
				}
				return false;
            }
        }
        public bool In
        {
            get
            {
				return mIn;
			}
		}
	}
}
