/*
 * Crossfades from one slide to the next on a Direct3D device. Reset starts a fade-out of the old
 * slide and a fade-in of the new one. Each Render call then draws each slide still fading, with
 * its background, into its own off-screen texture. It blends that texture over the frame as a
 * full-screen quad whose vertex alpha moves with elapsed wall-clock time. Update passes per-frame
 * updates to the fading slides and their backgrounds. Each fade ends on its own and drops its
 * slide, and Active stays true until both have ended.
 */
using System;
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace EvraLix.FlipShow
{
	public class FadeTransition : ITransition
	{
		private Presentation		mPresentation = null;
		private bool				mDisposed = false;
		
		/// <summary>
		/// Tick count of the previous active Render, or of Reset; the gap between it and the
		/// current time sets each frame's alpha step.
		/// </summary>
		private long 				mLastTime;
		/// <summary>
		/// The two directions run independently, so either can run alone when Reset gets only one
		/// slide.
		/// </summary>
		private bool 				mFadein = false;
		private bool 				mFadeout = false;
		private float 				mFadeoutAlpha = 255;
		private float 				mFadeinAlpha = 0;
		
		/// <summary>
		/// Screen-sized render-target textures that receive the new and old slide each frame; only
		/// Dispose releases them.
		/// </summary>
		private Texture 			mFadeinTexture = null;
		private Texture 			mFadeoutTexture = null;
		private VertexBuffer 		mVBuffer;
		private ISlide 				mOldSlide = null;
		private ISlide 				mNewSlide = null;
		private Device 				mDevice = null;
		
		public FadeTransition (Presentation vPresentation)
		{
			mDevice = vPresentation.D3DDevice;
			mPresentation = vPresentation;
			PresentationStyle style = vPresentation.Style;
			mFadeinTexture = new Texture( mDevice, style.Width, style.Height, 1, Usage.RenderTarget, Microsoft.DirectX.Direct3D.Format.A8R8G8B8, Pool.Default);
			mFadeoutTexture = new Texture( mDevice, style.Width, style.Height, 1, Usage.RenderTarget, Microsoft.DirectX.Direct3D.Format.A8R8G8B8, Pool.Default);
			
			mVBuffer = new VertexBuffer(typeof(CustomVertex.TransformedColoredTextured), 4, vPresentation.D3DDevice, 0, CustomVertex.TransformedColoredTextured.Format, Pool.Default);
			
			// Builds one screen-space quad covering 0..Width by 0..Height, with texture
			// coordinates 0..1 at the corners, ordered for a two-triangle strip. The colour is
			// white with zero alpha, and Render rewrites only the alpha byte.
			CustomVertex.TransformedColoredTextured[] verts = (CustomVertex.TransformedColoredTextured[])mVBuffer.Lock(0,0);
			verts[0].X = 0;
			verts[0].Y = 0;
			verts[0].Z = 0.0f;
			verts[0].Rhw = 1.0f;
			verts[0].Color = Color.FromArgb(0,255,255,255).ToArgb();
			verts[0].Tu = 0;
			verts[0].Tv = 0;
			
			verts[1].X = style.Width;
			verts[1].Y = 0;
			verts[1].Z = 0.0f;
			verts[1].Rhw = 1.0f;
			verts[1].Color = Color.FromArgb(0,255,255,255).ToArgb();
			verts[1].Tu = 1;
			verts[1].Tv = 0;
			
			verts[2].X = 0;
			verts[2].Y = style.Height;
			verts[2].Z = 0.0f;
			verts[2].Rhw = 1.0f;
			verts[2].Color = Color.FromArgb(0,255,255,255).ToArgb();
			verts[2].Tu = 0;
			verts[2].Tv = 1;
			
			verts[3].X = style.Width;
			verts[3].Y = style.Height;
			verts[3].Z = 0.0f;
			verts[3].Rhw = 1.0f;
			verts[3].Color = Color.FromArgb(0,255,255,255).ToArgb();
			verts[3].Tu = 1;
			verts[3].Tv = 1;
			
			mVBuffer.Unlock();
			
		}
		~FadeTransition()
		{
			Dispose(false);
		}
		
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		
		/// <summary>
		/// Only the explicit Dispose path releases the textures and vertex buffer. The finalizer
		/// path just sets the flag, and later calls release nothing again.
		/// </summary>
		private void Dispose(bool vDisposing)
		{
			if(!mDisposed)
			{
				if(vDisposing)
				{
					mFadeinTexture.Dispose();
					mFadeoutTexture.Dispose();
					mVBuffer.Dispose();
				}
			}
			mDisposed = true;
		}
		
		public void Update()
		{
			if(Active)
			{
				bool separateBackgrounds = true;
				// When both slides share one background it is updated once here, not once per
				// slide. With only one slide present, that slide's own background is updated
				// below.
				if(mOldSlide != null && mNewSlide != null && mOldSlide.Background == mNewSlide.Background)
				{
					mOldSlide.Background.Update();
					separateBackgrounds = false;
				}
				if(mFadeout)
				{
					if(separateBackgrounds)
						mOldSlide.Background.Update();
					
					mOldSlide.Update();
				}
				if(mFadein)
				{
					if(separateBackgrounds)
					mNewSlide.Background.Update();
					
					mNewSlide.Update();
				}
			}
		}
		public void Render()
		{
			// Transforms are set to identity before anything draws, including the slides rendered
			// into the textures below.
			mDevice.Transform.Projection = Matrix.Identity;
			mDevice.Transform.View = Matrix.Identity;
			mDevice.Transform.World = Matrix.Identity;
			if(Active)
			{
				bool separateBackgrounds = true;
				if(mOldSlide != null && mNewSlide != null && mOldSlide.Background == mNewSlide.Background)
				{
					mOldSlide.Background.Render(mPresentation.BGEffect);
					separateBackgrounds = false;
				}

				// Source-alpha blending lets the alpha written into the quad's vertices decide how
				// much of each captured slide covers what is already in the frame.
				mDevice.RenderState.AlphaBlendEnable = true;
				mDevice.RenderState.BlendOperation = BlendOperation.Add;
				mDevice.RenderState.SourceBlend = Blend.SourceAlpha;
				mDevice.RenderState.DestinationBlend = Blend.InvSourceAlpha;
				mDevice.TextureState [0].ColorOperation = TextureOperation.SelectArg1;
				mDevice.TextureState [0].ColorArgument0 = TextureArgument.TextureColor;
				mDevice.TextureState [0].AlphaOperation =  TextureOperation.Modulate;
				mDevice.TextureState [0].AlphaArgument0 = TextureArgument.Diffuse;
				mDevice.TextureState [0].AlphaArgument1 = TextureArgument.TextureColor;
				
				long nowTime = DateTime.Now.Ticks;
				
				// DateTime ticks are 100 ns, so the alpha step is half the elapsed milliseconds:
				// 25.5 ms moves alpha by about 12.75, and a full fade from 255 to 0 takes
				// 5100000 ticks, about half a second.
				float fadeMod = (nowTime - mLastTime) * (1.0f/20000.0f);
				
				if(mFadeout)
				{
					// The current target is saved, the old slide (and its background if not
					// shared) is drawn into the fade-out texture cleared to transparent black, and
					// the saved target is restored. Both surface references are released every
					// frame.
					Surface surface = mDevice.GetRenderTarget(0);
					Surface outLevel = mFadeoutTexture.GetSurfaceLevel(0);
					mDevice.SetRenderTarget(0, outLevel);
					mDevice.Clear (ClearFlags.Target, Color.FromArgb(0,0,0,0),1.0f, 0);
					
					
					if(separateBackgrounds)
						mOldSlide.Background.Render(mPresentation.BGEffect);

					mOldSlide.Render();
					
					mDevice.SetRenderTarget (0, surface);
					outLevel.Dispose();
					surface.Dispose();
					
					// Only the top alpha byte of each vertex colour is replaced and the white RGB
					// is kept: alpha 127.6 truncates to 127 and gives 0x7FFFFFFF.
					CustomVertex.TransformedColoredTextured [] verts = (CustomVertex.TransformedColoredTextured [])mVBuffer.Lock(0,0);
					UInt32 alphaval = (UInt32)mFadeoutAlpha;
					for(int i = 0; i < 4; i++)
					{
						
						UInt32 color = (UInt32)verts[i].Color;
						color &= 0x00ffffff;
						color |= (alphaval << 24);
						verts[i].Color = (int)color;
					}
					mVBuffer.Unlock();
					
					mDevice.SetStreamSource (0, mVBuffer, 0);
					mDevice.VertexFormat = CustomVertex.TransformedColoredTextured.Format;
					mDevice.SetTexture(0, mFadeoutTexture);
					mDevice.DrawPrimitives(PrimitiveType.TriangleStrip, 0, 2);
					mDevice.SetTexture(0, null);
					
					// When alpha reaches zero the fade-out ends and the old slide is notified and
					// dropped. From the next frame separateBackgrounds stays true, so the new
					// slide's own background is drawn into its texture.
					mFadeoutAlpha -= fadeMod;
					if(mFadeoutAlpha <= 0)
					{
						mFadeout = false;
						mOldSlide.OnTransitionOut();
						mOldSlide = null;
					}
				}
				// The fade-in quad is drawn after the fade-out quad, so the new slide blends on
				// top of the old one.
				if(mFadein)
				{
					Surface surface = mDevice.GetRenderTarget(0);
					Surface inLevel = mFadeinTexture.GetSurfaceLevel(0);
					mDevice.SetRenderTarget(0, inLevel);
					mDevice.Clear (ClearFlags.Target, Color.FromArgb(0,0,0,0),1.0f, 0);

					if(separateBackgrounds)
						mNewSlide.Background.Render(mPresentation.BGEffect);

					mNewSlide.Render();

					mDevice.SetRenderTarget (0, surface);
					inLevel.Dispose();
					surface.Dispose();
					
					CustomVertex.TransformedColoredTextured [] verts = (CustomVertex.TransformedColoredTextured [])mVBuffer.Lock(0,0);
					UInt32 alphaval = (UInt32)mFadeinAlpha;
					for(int i = 0; i < 4; i++)
					{
						
						UInt32 color = (UInt32)verts[i].Color;
						color &= 0x00ffffff;
						color |= (alphaval << 24);
						verts[i].Color = (int)color;
					}
					mVBuffer.Unlock();
					
					mDevice.SetStreamSource (0, mVBuffer, 0);
					mDevice.VertexFormat = CustomVertex.TransformedColoredTextured.Format;
					mDevice.SetTexture(0, mFadeinTexture);
					mDevice.DrawPrimitives(PrimitiveType.TriangleStrip, 0, 2);
					mDevice.SetTexture(0, null);
					
					// Fade-in ends at 255 and drops the new slide reference; Active turns false
					// once both directions are done.
					mFadeinAlpha += fadeMod;
					
					if(mFadeinAlpha >= 255)
					{
						mFadein = false;
						mNewSlide = null;
					}
				}
				// Stored only while active, so the first frame after Reset measures from Reset's
				// time.
				mLastTime = nowTime;
			}
		}
		
		public void Reset(ISlide vOldSlide, ISlide vNewSlide)
		{
			// Only non-null slides start a direction: a new slide alone fades in, an old slide
			// alone only fades out, and two nulls start nothing. The new slide gets OnTransitionIn
			// at once, but the old slide gets OnTransitionOut only when its fade finishes in
			// Render.
			mLastTime = DateTime.Now.Ticks;
			if(vNewSlide != null)
			{
				mFadein = true;
				mFadeinAlpha = 0;
				mNewSlide = vNewSlide;
				vNewSlide.OnTransitionIn();
			}
			if(vOldSlide != null)
			{
				mFadeout = true;
				mFadeoutAlpha = 255;
				mOldSlide = vOldSlide;
			}
		}
		
		/// <summary>
		/// Ends both fades at once. A new slide still held gets OnTransitionIn a second time, the
		/// old slide gets no OnTransitionOut, and both references stay set.
		/// </summary>
		public void Stop()
		{
			if(mNewSlide != null)
			{
				mNewSlide.OnTransitionIn();
			}
			
			mFadein = false;
			mFadeout = false;
		}
		
		public bool Active
		{
			get
			{
				if(mFadein || mFadeout)
				{
					return true;	
				}
				return false;
			}	
		}
	}
}
