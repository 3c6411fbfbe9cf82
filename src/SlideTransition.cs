/*
 * Animates a change between two slides by drawing each into its own off-screen texture and moving
 * a screen-sized quad of it along one axis, the old slide leaving and the new one arriving from
 * the opposite edge. Reset stores the slides and start offsets; Update and Render are then called
 * each frame. Render both draws and advances the offsets from wall-clock time, ending each half as
 * it arrives. Active stays true while either half runs.
 */
using System;
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace EvraLix.FlipShow
{
	public class SlideTransition : ITransition
	{
		private bool							mDisposed						= false;
		/// <summary>
		/// Quad offsets in screen widths or heights: the old one runs from 0 out to -1 or +1, the
		/// new one from -1 or +1 in to 0. Reset sets both from the direction before each run.
		/// </summary>
		private float							mTransitionoutPos				= 0;
		private float							mTransitioninPos				= -1;
		private bool							mTransitionin					= false,
												mTransitionout					= false;
		private Matrix							mView,
												mProjection;
		private Texture							mTransitioninTexture			= null,
												mTransitionoutTexture			= null;
		private ISlide							mOldSlide						= null,
												mNewSlide						= null;
		private Device							mDevice							= null;
		private Direction						mDirection;
		private Presentation					mPresentation					= null;
		private long							mLastTime;
		private VertexBuffer					mVBuffer;

		public SlideTransition( Presentation vPresentation, Direction vDirection )
		{
			mDevice						= vPresentation.D3DDevice;
			mPresentation				= vPresentation;
			mDirection					= vDirection;
			PresentationStyle style		= vPresentation.Style;
			mTransitioninTexture		= new Texture( mDevice, style.Width, style.Height, 1,
								Usage.RenderTarget,
								Format.A8R8G8B8, Pool.Default );
			mTransitionoutTexture		= new Texture( mDevice, style.Width, style.Height, 1,
								Usage.RenderTarget,
								Format.A8R8G8B8, Pool.Default );

			mVBuffer					= new VertexBuffer( typeof(CustomVertex.PositionTextured), 4, vPresentation.D3DDevice, 0,
																CustomVertex.PositionTextured.Format, Pool.Default );
			CustomVertex.PositionTextured[] vPos = (CustomVertex.PositionTextured[]) mVBuffer.Lock(0, 0);

			// A single quad over 0..1 in X and Y whose texture coordinates equal its positions,
			// drawn as a two-triangle strip.
			vPos[0].X= 0f; vPos[0].Y= 0f;	vPos[0].Z= 0f; vPos[0].Tu= 0f; vPos[0].Tv= 0f;
			vPos[1].X= 1f; vPos[1].Y= 0f;	vPos[1].Z= 0f; vPos[1].Tu= 1f; vPos[1].Tv= 0f;
			vPos[2].X= 0f; vPos[2].Y= 1f;	vPos[2].Z= 0f; vPos[2].Tu= 0f; vPos[2].Tv= 1f;
			vPos[3].X= 1f; vPos[3].Y= 1f;	vPos[3].Z= 0f; vPos[3].Tu= 1f; vPos[3].Tv= 1f;

			mVBuffer.Unlock();

			// The camera at z=1 looking at the origin negates world x, and the projection's left
			// 0, right -1 negates it back. So world x 0..1 runs left to right and y 0..1 runs top
			// to bottom, matching Tv; translating by +x moves the quad right, and +y moves it
			// down.
			mView						= Matrix.LookAtLH(new Vector3(0.0f,0.0f,1.0f),
							new Vector3(0.0f,0.0f,0.0f), new Vector3(0.0f,1.0f,0.0f));
			mProjection					= Matrix.OrthoOffCenterLH( 0.0f, -1.0f, 1.0f, 0.0f, 1.0f, 100.0f);
			mTransitionoutPos			= 0.0f;
			if ( mDirection == Direction.Left || mDirection == Direction.Down )
			{
				mTransitioninPos		= -1.0f;
			}
			else if ( mDirection == Direction.Right || mDirection == Direction.Up )
			{
				mTransitioninPos		= 1.0f;
			}
		}
		~SlideTransition()
		{
			Dispose( false );
		}
		public void Dispose()
		{
			Dispose( true );
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// The Direct3D objects are released only on an explicit Dispose; from the finalizer the
		/// object is just marked disposed.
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
		/// Offsets move only in Render. A background shared by both slides is updated once;
		/// otherwise each running slide updates its own.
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
				// A shared background is drawn once, straight to the current target and unmoved,
				// and is left out of both textures. Otherwise each texture holds its own slide's
				// background, which then moves with it.
				bool separateBackgrounds = true;
				if ( mOldSlide != null && mNewSlide != null && mOldSlide.Background == mNewSlide.Background )
				{
					mOldSlide.Background.Render(mPresentation.BGEffect);
					separateBackgrounds = false;
				}
				long now					= DateTime.Now.Ticks;
				mDevice.Transform.View		= mView;
				mDevice.Transform.Projection = mProjection;

				mDevice.RenderState.AlphaBlendEnable = true;
				mDevice.RenderState.BlendOperation = BlendOperation.Add;
				// Source One with InvSourceAlpha blends as premultiplied color, so the transparent
				// black each texture is cleared to lets lower layers show through.
				mDevice.RenderState.SourceBlend = Blend.One;
				mDevice.RenderState.DestinationBlend = Blend.InvSourceAlpha;
				mDevice.TextureState[0].ColorOperation = TextureOperation.SelectArg2;
				mDevice.TextureState[0].ColorArgument0 = TextureArgument.TFactor;
				mDevice.TextureState[0].AlphaOperation = TextureOperation.SelectArg2;
				mDevice.TextureState[0].AlphaArgument0 = TextureArgument.TFactor;

				if ( mTransitionout )
				{
					// The saved target is restored after the slide is drawn into its texture, and
					// the Surface objects fetched here are disposed.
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

					// Left and Right move along X, Up and Down along Y; old is drawn before new,
					// so the new quad lands on top.
					if ( mDirection == Direction.Left || mDirection == Direction.Right )
					{
						mDevice.Transform.World		= Matrix.Translation( mTransitionoutPos, 0.0f, 0.0f);
					}
					else
					{
						mDevice.Transform.World		= Matrix.Translation( 0.0f, mTransitionoutPos, 0.0f);
					}
					mDevice.DrawPrimitives( PrimitiveType.TriangleStrip, 0, 2 );
					mDevice.SetTexture( 0, null );

					if ( mDirection == Direction.Left || mDirection == Direction.Up )
					{
						// The step is elapsed ticks times 1e-7, which is one screen per second at
						// 10,000,000 DateTime ticks per second: a 20 ms frame (200,000 ticks)
						// moves 0.02. The step comes after drawing, so this frame showed the
						// earlier offset.
						mTransitionoutPos		-= (now - mLastTime) * 0.0000001f;
						if ( mTransitionoutPos <= -1.0f )
						{
							// Once fully off screen the old slide is told via OnTransitionOut and
							// released, after which backgrounds count as separate.
							mTransitionout		= false;
							mOldSlide.OnTransitionOut();
							mOldSlide			= null;
						}
					}
					else if ( mDirection == Direction.Right || mDirection == Direction.Down )
					{
						mTransitionoutPos		+= (now - mLastTime) * 0.0000001f;
						if ( mTransitionoutPos >= 1.0f )
						{
							mTransitionout		= false;
							mOldSlide.OnTransitionOut();
							mOldSlide			= null;
						}
					}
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

					if ( mDirection == Direction.Left || mDirection == Direction.Right )
					{
						mDevice.Transform.World		= Matrix.Translation( mTransitioninPos, 0.0f, 0.0f);
					}
					else
					{
						mDevice.Transform.World		= Matrix.Translation( 0.0f, mTransitioninPos, 0.0f);
					}
					mDevice.DrawPrimitives( PrimitiveType.TriangleStrip, 0, 2 );
					mDevice.SetTexture( 0, null );

					if ( mDirection == Direction.Left || mDirection == Direction.Up )
					{
						mTransitioninPos		-= (now - mLastTime) * 0.0000001f;
						// No callback here: the new slide was already sent OnTransitionIn by
						// Reset.
						if ( mTransitioninPos <= 0.0f )
						{
							mTransitionin		= false;
							mNewSlide			= null;
						}
					}
					else if ( mDirection == Direction.Right || mDirection == Direction.Down )
					{
						mTransitioninPos		+= (now - mLastTime) * 0.0000001f;
						if ( mTransitioninPos >= 0.0f )
						{
							mTransitionin		= false;
							mNewSlide			= null;
						}
					}
				}
				mLastTime					= now;
			}
		}
		public void Reset( ISlide vOldSlide, ISlide vNewSlide )
		{
			mLastTime			= DateTime.Now.Ticks;
			if ( vNewSlide != null )
			{
				mTransitionin		= true;
				// For Left or Up the new slide starts at +1, right of or below the screen, and
				// decreases to 0; for Right or Down it starts at -1 and increases.
				if ( mDirection == Direction.Left || mDirection == Direction.Up )
				{
					mTransitioninPos	= 1.0f;
				}
				else if ( mDirection == Direction.Right || mDirection == Direction.Down )
				{
					mTransitioninPos	= -1.0f;
				}
				mNewSlide			= vNewSlide;
				mNewSlide.OnTransitionIn();
			}
			// The old slide starts fully on screen; a null slide leaves that half's flag as it
			// was.
			if ( vOldSlide != null )
			{
				mTransitionout		= true;
				mTransitionoutPos	= 0;
				mOldSlide			= vOldSlide;
			}
		}
		/// <summary>
		/// Ends both halves at once: a held new slide gets OnTransitionIn again, while the old
		/// slide gets no OnTransitionOut and stays referenced.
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
		public Direction			Direction
		{
			get
			{
				return mDirection;
			}
		}
	}
}
