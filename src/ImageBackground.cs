using System;
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace EvraLix.FlipShow
{
	/// <summary>
	/// Summary description for ImageBackground.
	/// </summary>
	public class ImageBackground : IBackground, ICloneable
	{
		#region Private Constants
		
		/// <summary>
		/// The number of vertices on each edge of the grid.
		/// </summary>
		const int VerticesPerEdge = 2;

		/// <summary>
		/// The number of vertices in the grid.
		/// </summary>
		const int NumberVertices = VerticesPerEdge * VerticesPerEdge;

		/// <summary>
		/// The number of indices to make up the grid.
		/// </summary>
		const int NumberIndices = (VerticesPerEdge - 1)*(VerticesPerEdge - 1) * 6;
	
		#endregion
		
		#region Private Data
		
		/// <summary>
		/// The presentation this background is associated with.
		/// </summary>
		private Presentation mPresentation;
		
		/// <summary>
		/// The state block.  Holds the initial states.
		/// </summary>
		private StateBlock mSB;
		
		/// <summary>
		/// Vertex Buffer
		/// </summary>
		private VertexBuffer mVBuffer;
		
		/// <summary>
		/// How many pieces of this background is currently displayed.
		/// </summary>
		private int mInCount = 0;
		
		/// <summary>
		/// The image to use for the background.
		/// </summary>
		private Texture mTexture = null;

		/// <summary>
		/// Holds the file name for the texture.
		/// </summary>
		private string mFilename = "";

		/// <summary>
		/// Index Buffer
		/// </summary>
		private IndexBuffer mIBuffer = null;
		
		/// <summary>
		/// Vertex declaration.
		/// </summary>
		private VertexDeclaration mVertexDecl = null;
		
		#endregion

		#region Constructors
		/// <summary>
		/// Creates a new ImageBackground.
		/// </summary>
		public ImageBackground(Presentation vPresentation)
		{
			// Set the presentation.
			mPresentation = vPresentation;
			
			// Square holding background.
			PresentationStyle style = vPresentation.Style;
			
			// Create the Index Buffer
			mIBuffer = new IndexBuffer(typeof(short), NumberIndices, vPresentation.D3DDevice, 0, Pool.Default);
			
			// Fill the index buffer.
			GraphicsStream stm = mIBuffer.Lock(0,0, LockFlags.None);
			// Same single cell as ColoredBackground, with indices 0,2,1 and 1,2,3.
			for(int i=1;i<VerticesPerEdge;i++)
			{
				for(int j=1;j<VerticesPerEdge;j++)
				{
					stm.Write((short)((i-1)*VerticesPerEdge+(j-1)));
					stm.Write((short)(i*VerticesPerEdge+(j-1)));
					stm.Write((short)((i-1)*VerticesPerEdge+j));
	
					stm.Write((short)((i-1)*VerticesPerEdge+j));
					stm.Write((short)(i*VerticesPerEdge+(j-1)));
					stm.Write((short)(i*VerticesPerEdge+j));
				}
			}
			mIBuffer.Unlock();

			// Create the vertex buffer.
			mVBuffer = new VertexBuffer(typeof(VData), NumberVertices, vPresentation.D3DDevice, 0, 0, Pool.Default);

			// Fill the vertex buffer
			stm = mVBuffer.Lock(0,0, LockFlags.None);
			for(int i=0;i<VerticesPerEdge;i++)
			{
				for(int j=0;j<VerticesPerEdge;j++)
				{
					stm.Write(new Vector2((float)j/(float)(VerticesPerEdge-1)-0.5f, (float)i/(float)(VerticesPerEdge-1)-0.5f));
					// Vertex colour is fixed white here; only ColoredBackground varies it per
					// corner.
					stm.Write(new Vector4(1,1,1,1));
					stm.Write(new Vector2((float)j/(float)(VerticesPerEdge-1), 1.0f-(float)i/(float)(VerticesPerEdge-1)));
				}
			}
			mVBuffer.Unlock();
	
			// Setup the vertex declaration.
			VertexElement[] elements =
				new VertexElement[]
				{
					new VertexElement(0, 0, DeclarationType.Float2,
						DeclarationMethod.Default, DeclarationUsage.Position, 0),
					new VertexElement(0, 8, DeclarationType.Float4,
						DeclarationMethod.Default, DeclarationUsage.Color, 0),
					new VertexElement(0, 24, DeclarationType.Float2,
						DeclarationMethod.Default, DeclarationUsage.TextureCoordinate, 0),
					VertexElement.VertexDeclarationEnd,
				};
			// Offsets match the writes above: an 8-byte position, a 16-byte colour at 8, and a
			// texture coordinate at 24.
			mVertexDecl = new VertexDeclaration(mPresentation.D3DDevice, elements);

			// Create a capture state block.
			mSB = new StateBlock(mPresentation.D3DDevice, StateBlockType.All);
		}
		#endregion
		
		#region IBackground Members
		/// <summary>
		/// Clones this background.
		/// </summary>
		/// <returns></returns>
		public object Clone()
		{
			// The copy reloads the file through the Filename setter rather than sharing mTexture.
			// If loading fails, the copy has no texture and a null Filename. InCount starts at 0.
			ImageBackground bg = new ImageBackground(mPresentation);
			bg.Filename = Filename;
			return bg; 
		}

		/// <summary>
		/// Updates the state of the background.
		/// </summary>
		public void Update()
		{
			// No need to update image background
		}

		/// <summary>
		/// Renders this background.
		/// </summary>
		/// <param name="vEffect"></param>
		public void Render(FSEffect vEffect)
		{
			// No need to render if there is no image
			if(mTexture == null)
				return;

			// States changed below are recorded first and restored after drawing, so later
			// rendering sees the device as it was.
			Device device = mPresentation.D3DDevice;
	
			// Record original states.
			mSB.Capture();
			// Texture stage 0 and Wrap0 are also saved by hand and put back before the state block
			// is applied.
			BaseTexture oldTexture = device.GetTexture(0);
			WrapCoordinates oldWrap = device.RenderState.Wrap0;

			// Modify states
			device.RenderState.Lighting = false;
			// Lighting off keeps vertex colours from being replaced by lighting, and culling off
			// draws the quad whichever way its triangles wind.
			device.RenderState.CullMode = Cull.None;
			device.SetTexture(0, mTexture);
			
			// Setup the stream and vertex declarations.
			device.VertexDeclaration = mVertexDecl;
			device.SetStreamSource(0, mVBuffer, 0);
			device.Indices = mIBuffer;
	
			// Render!
			vEffect.Update();
			int passes = vEffect.Begin();
			for(int i=0;i<passes;i++)
			{
				vEffect.BeginPass(i);
				device.DrawIndexedPrimitives(PrimitiveType.TriangleList,0,0,NumberVertices,0,NumberIndices/3);
				vEffect.EndPass();
			}
			vEffect.End();
	
			// Restore states.
			device.SetTexture(0, oldTexture);
			device.RenderState.Wrap0 = oldWrap;
			mSB.Apply();
		}

		/// <summary>
		/// How many pieces of this background is currently displayed.
		/// </summary>
		public int InCount
		{
			get
			{
				return mInCount;
			}
			set
			{
				mInCount = value;
			}
		}

		/// <summary>
		/// Called to signal this background is being transitioned into.
		/// </summary>
		public void OnTransitionIn()
		{
			// Not clamped, so every call must be matched by OnTransitionOut.
			mInCount++;
		}

		/// <summary>
		/// Called to signal this background is being transitioned out of.
		/// </summary>
		public void OnTransitionOut()
		{
			// Goes below zero if called more often than OnTransitionIn.
			mInCount--;
		}
		#endregion
		
		#region Public Properties
		/// <summary>
		/// Get/Sets the filename of the image
		/// </summary>
		public string Filename
		{
			get
			{
				return mFilename;
			}
			set
			{
				// Load the texture
				try
				{
					// On any load failure both fields are cleared, so Render draws nothing. The
					// texture of the file before is freed first.
					if (mTexture != null)
					{
						mTexture.Dispose();
						mTexture = null;
					}
					mTexture = TextureLoader.FromFile(mPresentation.D3DDevice, value);
					mFilename = String.Copy(value);
				}
				catch
				{
					// Image did not load.  Don't use one.
					mTexture = null;
					// This is null, not the initial empty string, so Filename can return null
					// after a failed load.
					mFilename = null;
				}
			}
		}
		#endregion
	}
}
