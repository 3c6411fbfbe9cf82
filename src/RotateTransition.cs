/*
 * Flips from one slide to the next by spinning a textured quad half a turn in 3D. Reset needs both
 * slides and starts the turn. Each Render captures the old and new slide, each with its background
 * unless shared, into two off-screen textures. It draws both onto the same rotated quad, the old
 * one on its front and the new one on its back through reversed culling, and advances the angle by
 * elapsed wall-clock time. When the angle reaches pi the old slide is notified and the transition
 * goes inactive. The constructor's Direction fixes the rotation axis, its sign and the new slide's
 * texture mapping.
 */
using System;
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
namespace EvraLix.FlipShow
{
	public class RotateTransition : ITransition
	{
		private Presentation	mPresentation = null;
		private bool			mDisposed = false;
		
		/// <summary>
		/// Camera and perspective matrices built once in the constructor; they are set on the
		/// device only during an active Render.
		/// </summary>
		private Matrix			mView;
		private Matrix			mProjection;
		private Direction		mDirection;
		
		private long			mLastTime;
		/// <summary>
		/// Quad angle in radians: 0 after Reset, and the turn finishes at pi.
		/// </summary>
		private float			mRotation = 0;
		private bool			mActive = false;
		
		private Texture			mTransitioninTexture = null;
		private Texture			mTransitionoutTexture = null;
		/// <summary>
		/// mVBuffer holds the old slide's quad with plain texture coordinates; mVBuffer2 holds the
		/// same corners with coordinates mirrored for the direction.
		/// </summary>
		private VertexBuffer	mVBuffer;
		private VertexBuffer	mVBuffer2;
		private ISlide			mOldSlide = null;
		private ISlide			mNewSlide = null;
		private Device			mDevice = null;

		public RotateTransition (Presentation vPresentation, Direction vDirection)
		{
			mDevice = vPresentation.D3DDevice;
			mPresentation = vPresentation;
			mDirection = vDirection;
			PresentationStyle style = vPresentation.Style;
			mTransitioninTexture = new Texture( mDevice, style.Width, style.Height, 1, Usage.RenderTarget, Microsoft.DirectX.Direct3D.Format.A8R8G8B8, Pool.Default);
			mTransitionoutTexture = new Texture( mDevice, style.Width, style.Height, 1, Usage.RenderTarget, Microsoft.DirectX.Direct3D.Format.A8R8G8B8, Pool.Default);
				
			// Both buffers use untransformed positions, so the view, projection and world matrices
			// set in Render place them.
			mVBuffer = new VertexBuffer(typeof(CustomVertex.PositionTextured), 4, vPresentation.D3DDevice, 0, CustomVertex.PositionTextured.Format, Pool.Default);
			mVBuffer2 = new VertexBuffer(typeof(CustomVertex.PositionTextured), 4, vPresentation.D3DDevice, 0, CustomVertex.PositionTextured.Format, Pool.Default);
			
			// A 2.5 by 2.5 square in the z=0 plane, with corners ordered for a two-triangle strip.
			CustomVertex.PositionTextured[] verts = (CustomVertex.PositionTextured[])mVBuffer.Lock(0,0);
			verts[0].X = 0;
			verts[0].Y = 0;
			verts[0].Z = 0;
			verts[0].Tu = 0;
			verts[0].Tv = 0;
			
			verts[1].X = 2.5f;
			verts[1].Y = 0;
			verts[1].Z = 0;
			verts[1].Tu = 1;
			verts[1].Tv = 0;
			
			verts[2].X = 0;
			verts[2].Y = 2.5f;
			verts[2].Z = 0;
			verts[2].Tu = 0;
			verts[2].Tv = 1;
			
			verts[3].X = 2.5f;
			verts[3].Y = 2.5f;
			verts[3].Z = 0;
			verts[3].Tu = 1;
			verts[3].Tv = 1;
			mVBuffer.Unlock();
			
			// The back-face quad gets mirrored coordinates: U is swapped for Left and Right, which
			// turn about Y, and V for Up and Down, which turn about X. After a half turn the back
			// face is seen reversed along that axis, and the swap makes the new slide read the
			// right way round. A Direction outside these four leaves mVBuffer2 unwritten.
			switch(mDirection)
			{
				case Direction.Left:
					verts = (CustomVertex.PositionTextured[])mVBuffer2.Lock(0,0);
					verts[0].X = 0;
					verts[0].Y = 0;
					verts[0].Z = 0;
					verts[0].Tu = 1;
					verts[0].Tv = 0;
					
					verts[1].X = 2.5f;
					verts[1].Y = 0;
					verts[1].Z = 0;
					verts[1].Tu = 0;
					verts[1].Tv = 0;
					
					verts[2].X = 0;
					verts[2].Y = 2.5f;
					verts[2].Z = 0;
					verts[2].Tu = 1;
					verts[2].Tv = 1;
					
					verts[3].X = 2.5f;
					verts[3].Y = 2.5f;
					verts[3].Z = 0;
					verts[3].Tu = 0;
					verts[3].Tv = 1;
					mVBuffer2.Unlock();
					break;
				case Direction.Right:
					verts = (CustomVertex.PositionTextured[])mVBuffer2.Lock(0,0);
					verts[0].X = 0;
					verts[0].Y = 0;
					verts[0].Z = 0;
					verts[0].Tu = 1;
					verts[0].Tv = 0;
					
					verts[1].X = 2.5f;
					verts[1].Y = 0;
					verts[1].Z = 0;
					verts[1].Tu = 0;
					verts[1].Tv = 0;
					
					verts[2].X = 0;
					verts[2].Y = 2.5f;
					verts[2].Z = 0;
					verts[2].Tu = 1;
					verts[2].Tv = 1;
					
					verts[3].X = 2.5f;
					verts[3].Y = 2.5f;
					verts[3].Z = 0;
					verts[3].Tu = 0;
					verts[3].Tv = 1;
					mVBuffer2.Unlock();
					break;
				case Direction.Up:
					verts = (CustomVertex.PositionTextured[])mVBuffer2.Lock(0,0);
					verts[0].X = 0;
					verts[0].Y = 0;
					verts[0].Z = 0;
					verts[0].Tu = 0;
					verts[0].Tv = 1;
					
					verts[1].X = 2.5f;
					verts[1].Y = 0;
					verts[1].Z = 0;
					verts[1].Tu = 1;
					verts[1].Tv = 1;
					
					verts[2].X = 0;
					verts[2].Y = 2.5f;
					verts[2].Z = 0;
					verts[2].Tu = 0;
					verts[2].Tv = 0;
					
					verts[3].X = 2.5f;
					verts[3].Y = 2.5f;
					verts[3].Z = 0;
					verts[3].Tu = 1;
					verts[3].Tv = 0;
					mVBuffer2.Unlock();
					break;
				case Direction.Down:
					verts = (CustomVertex.PositionTextured[])mVBuffer2.Lock(0,0);
					verts[0].X = 0;
					verts[0].Y = 0;
					verts[0].Z = 0;
					verts[0].Tu = 0;
					verts[0].Tv = 1;
					
					verts[1].X = 2.5f;
					verts[1].Y = 0;
					verts[1].Z = 0;
					verts[1].Tu = 1;
					verts[1].Tv = 1;
					
					verts[2].X = 0;
					verts[2].Y = 2.5f;
					verts[2].Z = 0;
					verts[2].Tu = 0;
					verts[2].Tv = 0;
					
					verts[3].X = 2.5f;
					verts[3].Y = 2.5f;
					verts[3].Z = 0;
					verts[3].Tu = 1;
					verts[3].Tv = 0;
					mVBuffer2.Unlock();
					break;
			}
			// The eye sits at z=5 looking at the origin. The off-center frustum is 1 unit wide and
			// tall at near plane 1, so 2.5 units from the eye, where Render places the quad, it
			// spans 2.5 units and the unrotated quad fills the view. Rotated corners stay
			// 1.25..3.75 units from the eye, inside the 1..5 depth range.
			mView = Matrix.LookAtLH(new Vector3(0,0,5), new Vector3(0,0,0), new Vector3(0,1,0));
			mProjection = Matrix.PerspectiveOffCenterLH(0,-1,1,0,1,5);
			mRotation = 0;
		}
		~RotateTransition()
		{
			Dispose(false);
		}
		
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		
		/// <summary>
		/// Only the explicit Dispose path frees the two textures and both vertex buffers; the
		/// finalizer path only sets the flag.
		/// </summary>
		private void Dispose(bool vDisposing)
		{
			if(!mDisposed)
			{
				if(vDisposing)
				{
					mTransitioninTexture.Dispose();
					mTransitionoutTexture.Dispose();
					mVBuffer.Dispose();
					mVBuffer2.Dispose();
				}
			}
			mDisposed = true;
		}
		
		public void Update()
		{
			if(Active)
			{
				bool separateBackgrounds = true;
				// No null checks here: Reset ensures both slides are set while active. A shared
				// background is updated once; otherwise each slide's own background is updated
				// before its slide.
				if(mOldSlide.Background == mNewSlide.Background)
				{
					mOldSlide.Background.Update();
					separateBackgrounds = false;
				}
				if(separateBackgrounds)
					mOldSlide.Background.Update();
				
				mOldSlide.Update();
				
				if(separateBackgrounds)
					mNewSlide.Background.Update();
				
				mNewSlide.Update();
			}

		}
		public void Render()
		{
			if(Active)
			{	
				bool separateBackgrounds = true;
				// A shared background is drawn once straight into the frame behind the quad. With
				// separate backgrounds, the presentation's default background fills the frame and
				// each slide's own background is captured inside its texture.
				if(mOldSlide.Background == mNewSlide.Background)
				{
					mOldSlide.Background.Render(mPresentation.BGEffect);
					separateBackgrounds = false;
				}
				else
				{
					mPresentation.DefaultBackground.Render(mPresentation.BGEffect);
				}
				
				long nowTime = DateTime.Now.Ticks;
				
				mDevice.Transform.View = mView;
				
				mDevice.Transform.Projection = mProjection;

				// The world matrix shifts the quad by half its 2.5 side so its centre line sits on
				// the axis, rotates it, shifts it back and pushes it 2.5 units along z. Right and
				// Down use the negated angle, so they turn the opposite way to Left and Up.
				switch(mDirection)
				{
					case Direction.Left:
						mDevice.Transform.World = Matrix.Translation(-1.25f, 0 , 0);
						mDevice.Transform.World *= Matrix.RotationY(mRotation);
						mDevice.Transform.World *= Matrix.Translation(1.25f, 0, 2.5f);
						break;
					case Direction.Right:
						mDevice.Transform.World = Matrix.Translation(-1.25f, 0, 0);
						mDevice.Transform.World *= Matrix.RotationY(-mRotation); 
						mDevice.Transform.World *= Matrix.Translation(1.25f, 0 , 2.5f);
						break;
					case Direction.Up:
						mDevice.Transform.World = Matrix.Translation(0, -1.25f,0);
						mDevice.Transform.World *= Matrix.RotationX(mRotation); 
						mDevice.Transform.World *= Matrix.Translation(0, 1.25f,2.5f);
						break;
					case Direction.Down:
						mDevice.Transform.World = Matrix.Translation(0, -1.25f,0);
						mDevice.Transform.World *= Matrix.RotationX(-mRotation); 
						mDevice.Transform.World *= Matrix.Translation(0, 1.25f, 2.5f);
						break;
				}
				
				// Alpha comes from the captured texture, so areas left at the cleared zero alpha
				// let the background drawn above show through.
				mDevice.RenderState.AlphaBlendEnable = true;
				mDevice.RenderState.BlendOperation = BlendOperation.Add;
				mDevice.RenderState.SourceBlend = Blend.SourceAlpha;
				mDevice.RenderState.DestinationBlend = Blend.InvSourceAlpha;
				mDevice.TextureState [0].ColorOperation = TextureOperation.SelectArg1;
				mDevice.TextureState [0].ColorArgument0 = TextureArgument.TextureColor;
				mDevice.TextureState [0].AlphaOperation =  TextureOperation.SelectArg1;
				mDevice.TextureState [0].AlphaArgument0 = TextureArgument.TextureColor;

				// Each slide is rendered into its own texture, with the current target saved and
				// restored around it; the surface references are released right after.
				Surface surface = mDevice.GetRenderTarget(0);
				Surface outLevel = mTransitionoutTexture.GetSurfaceLevel(0);
				mDevice.SetRenderTarget(0, outLevel);
				mDevice.Clear(ClearFlags.Target, Color.FromArgb(0,0,0,0), 1.0f, 0);
				
				if(separateBackgrounds)
					mOldSlide.Background.Render(mPresentation.BGEffect);
				
				mOldSlide.Render();
				
				mDevice.SetRenderTarget(0, surface);
				outLevel.Dispose();
				surface.Dispose();
				
				mDevice.SetStreamSource (0, mVBuffer, 0);
				mDevice.VertexFormat = CustomVertex.PositionTextured.Format;
				mDevice.SetTexture(0,mTransitionoutTexture);
				mDevice.DrawPrimitives(PrimitiveType.TriangleStrip, 0, 2);
				mDevice.SetTexture(0, null);

				Surface surface2 = mDevice.GetRenderTarget(0);
				Surface inLevel = mTransitioninTexture.GetSurfaceLevel(0);
				mDevice.SetRenderTarget(0, inLevel);
				mDevice.Clear(ClearFlags.Target, Color.FromArgb(0,0,0,0), 1.0f, 0);
				
				
				if(separateBackgrounds)
					mNewSlide.Background.Render(mPresentation.BGEffect);
				
				mNewSlide.Render();
				
				mDevice.SetRenderTarget(0, surface2);
				inLevel.Dispose();
				surface2.Dispose();
				
				// Clockwise culling keeps the faces that counter-clockwise culling, restored
				// below, removes. So this quad shows where the first is turned away: the old slide
				// before the half-way point, the new one after it.
				mDevice.RenderState.CullMode = Cull.Clockwise;
				
				mDevice.SetStreamSource (0, mVBuffer2, 0);
				mDevice.VertexFormat = CustomVertex.PositionTextured.Format;
				mDevice.SetTexture(0,mTransitioninTexture);
				mDevice.DrawPrimitives(PrimitiveType.TriangleStrip, 0, 2);
				
				
				mDevice.SetTexture(0, null);
				
				mDevice.RenderState.CullMode = Cull.CounterClockwise;

				// 2/5000000 radians per 100 ns tick is 4 radians per second, so the half turn to
				// pi takes about 7.85 million ticks, roughly 0.785 s.
				mRotation += (nowTime - mLastTime) * (2.0f / 5000000);
				
				// On finishing, the old slide is notified and both references are dropped; the
				// frame just drawn used the angle from before this last step.
				if(mRotation >= Math.PI)
				{
					mActive = false;
					mOldSlide.OnTransitionOut();
					mOldSlide = null;
					mNewSlide = null;
				}
				mLastTime = nowTime;
				// Transforms return to identity so that later drawing is not placed by this
				// camera.
				mDevice.Transform.View = Matrix.Identity;
				mDevice.Transform.Projection = Matrix.Identity;
				mDevice.Transform.World = Matrix.Identity;
			}
		}
		
		/// <summary>
		/// mLastTime is set before the check, so a rejected call still moves it. Both slides are
		/// required; unlike the fade, there is no one-slide form.
		/// </summary>
		public void Reset(ISlide vOldSlide, ISlide vNewSlide)
		{
			mLastTime = DateTime.Now.Ticks;
			
			if(vNewSlide == null || vOldSlide == null)
				throw new ApplicationException("Transitions using only one slide are depreciated");
			
			mRotation = 0;
			mActive = true;
			mOldSlide = vOldSlide;
			mNewSlide = vNewSlide;
			mNewSlide.OnTransitionIn();
		}
		
		/// <summary>
		/// Stops the turn where it is. A new slide still held gets OnTransitionIn again, the old
		/// slide gets no OnTransitionOut, and both references stay set.
		/// </summary>
		public void Stop ()
		{
			
			if(mNewSlide != null)
			{
				mNewSlide.OnTransitionIn();
			}
			
			mActive = false;
		}
		public bool Active
		{
			get
			{
				return mActive;
			}
		}
		
		public Direction Direction
		{
			get
			{
				return mDirection;
			}
		}
	}
}
