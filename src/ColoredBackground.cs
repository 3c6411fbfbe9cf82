using System;
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace EvraLix.FlipShow
{
	/// <summary>
	/// Summary description for ColoredBackground.
	/// </summary>
	public class ColoredBackground : IBackground, ICloneable, IDisposable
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
		const int NumberIndices = (VerticesPerEdge - 1) * (VerticesPerEdge - 1) * 6;
	
		#endregion
		
		#region Private Data
		
		/// <summary>
		/// The presentation this background is associated with.
		/// </summary>
		private Presentation mPresentation;

		/// <summary>
		/// Top left color.
		/// </summary>
		private Color mTL;

		/// <summary>
		/// Top right color.
		/// </summary>
		private Color mTR;

		/// <summary>
		/// Bottom left color.
		/// </summary>
		private Color mBL;

		/// <summary>
		/// Bottom right color.
		/// </summary>
		private Color mBR;

		/// <summary>
		/// Vertex Buffer
		/// </summary>
		private VertexBuffer mVBuffer;
		
		/// <summary>
		/// How many pieces of this background is currently displayed.
		/// </summary>
		private int mInCount = 0;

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
		/// Creates a new ColoredBackground.
		/// </summary>
		public ColoredBackground(Presentation vPresentation)
		{
			// Set the presentation.
			mPresentation = vPresentation;
			
			// Square holding background.
			PresentationStyle style = vPresentation.Style;
		
			// Create the Index Buffer
			mIBuffer = new IndexBuffer(typeof(short), NumberIndices, vPresentation.D3DDevice, 0, Pool.Default);
			
			// Fill the index buffer.
			GraphicsStream stm = mIBuffer.Lock(0,0, LockFlags.None);
			// Two triangles per grid cell, where a vertex's index is row * VerticesPerEdge +
			// column. With VerticesPerEdge = 2 there is one cell, and its six indices are 0,2,1
			// and 1,2,3.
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
			
			// Set the colors.
			SetColors(Color.Red,Color.White,Color.Red,Color.White);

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
			// Offsets must match the order SetColors writes each vertex: an 8-byte Vector2
			// position at 0, a 16-byte Vector4 colour at 8, and a Vector2 texture coordinate at
			// 24.
			mVertexDecl = new VertexDeclaration(mPresentation.D3DDevice, elements);
		}
		#endregion

		/// <summary>
		/// Frees the buffers and the declaration; the one that drops the background calls it.
		/// </summary>
		public void Dispose()
		{
			mIBuffer.Dispose();
			mVBuffer.Dispose();
			mVertexDecl.Dispose();
		}
				
		#region IBackground Members
		/// <summary>
		/// Clones this background.
		/// </summary>
		/// <returns></returns>
		public object Clone()
		{
			// The copy gets its own buffers on the same device and starts with InCount at 0. Only
			// the corner colours carry over.
			ColoredBackground bg = new ColoredBackground(mPresentation);
			bg.SetColors(mTL, mTR, mBL, mBR);
			return bg; 
		}

		/// <summary>
		/// Updates the state of the background.
		/// </summary>
		public void Update()
		{
			// No need to update color background
		}

		/// <summary>
		/// Renders this background.
		/// </summary>
		/// <param name="vEffect"></param>
		public void Render(FSEffect vEffect)
		{
			// Setup the stream and vertex declarations.
			Device device = mPresentation.D3DDevice;
			// All three bindings must be in place before the draw. Unlike ImageBackground.Render,
			// nothing is saved or restored here.
			device.VertexDeclaration = mVertexDecl;
			device.SetStreamSource(0, mVBuffer, 0);
			device.Indices = mIBuffer;
	
			// Render!
			vEffect.Update();
			int passes = vEffect.Begin();
			for(int i=0;i<passes;i++)
			{
				vEffect.BeginPass(i);
				// Draws NumberIndices / 3 = 2 triangles over vertices 0..3, once per effect pass.
				device.DrawIndexedPrimitives(PrimitiveType.TriangleList,0,0,NumberVertices,0,NumberIndices/3);
				vEffect.EndPass();
			}
			vEffect.End();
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
		/// Sets the colors of the four corners.
		/// </summary>
		/// <param name="vTLColor">Color for top left corner.</param>
		/// <param name="vTRColor">Color for top right corner.</param>
		/// <param name="vBLColor">Color for bottom left corner.</param>
		/// <param name="vBRColor">Color for bottom right corner.</param>
		public void SetColors(Color vTLColor, Color vTRColor, Color vBLColor, Color vBRColor)
		{
			// Save the colors...
			mTL = vTLColor;
			mTR = vTRColor;
			mBL = vBLColor;
			mBR = vBRColor;
		
			// Square holding background.
			PresentationStyle style = mPresentation.Style;
			
			// Fill the vertex buffer
			GraphicsStream stm = mVBuffer.Lock(0,0, LockFlags.None);
			// Rewrites every vertex on each call, so the vertex buffer must already exist; the
			// constructor creates it before the first call.
			for(int i=0;i<VerticesPerEdge;i++)
			{
				for(int j=0;j<VerticesPerEdge;j++)
				{
					// Positions span -0.5..0.5, a unit square centred on the origin. For example,
					// j=1 gives x = 1/1 - 0.5 = 0.5, and row i=0 is y = -0.5, the bottom edge.
					stm.Write(new Vector2((float)j/(float)(VerticesPerEdge-1)-0.5f, (float)i/(float)(VerticesPerEdge-1)-0.5f));
					if(j==0 && i==0)
					{
						// Bottom row, left column. Channels are scaled to 0..1 (R=128 gives about
						// 0.502), and the Color's alpha is ignored, always written as 1.
						stm.Write(new Vector4(vBLColor.R/255.0f, vBLColor.G/255.0f, vBLColor.B/255.0f, 1));
					}
					else if(j==0 && i==VerticesPerEdge-1)
					{
						stm.Write(new Vector4(vTLColor.R/255.0f, vTLColor.G/255.0f, vTLColor.B/255.0f, 1));
					}
					else if(j==VerticesPerEdge-1 && i==0)
					{
						stm.Write(new Vector4(vBRColor.R/255.0f, vBRColor.G/255.0f, vBRColor.B/255.0f, 1));
					}
					else if(j==VerticesPerEdge-1 && i==VerticesPerEdge-1)
					{
						stm.Write(new Vector4(vTRColor.R/255.0f, vTRColor.G/255.0f, vTRColor.B/255.0f, 1));
					}
					else
					{
						// Reached only for interior vertices, which exist when VerticesPerEdge >
						// 2. They get white, not a blend of the corners.
						stm.Write(new Vector4(1,1,1,1));
					}
					// V is flipped, so the bottom row (i=0) maps to v=1 and the top row to v=0.
					stm.Write(new Vector2((float)j/(float)(VerticesPerEdge-1), 1.0f-(float)i/(float)(VerticesPerEdge-1)));
				}
			}
			mVBuffer.Unlock();
		}
		
		/// <summary>
		/// Top left color.
		/// </summary>
		public Color TL
		{
			get
			{
				return mTL;
			}
		}
		
		/// <summary>
		/// Top right color.
		/// </summary>
		public Color TR
		{
			get
			{
				return mTR;
			}
		}
		
		/// <summary>
		/// Bottom left color.
		/// </summary>
		public Color BL
		{
			get
			{
				return mBL;
			}
		}
		
		/// <summary>
		/// Bottom right color.
		/// </summary>
		public Color BR
		{
			get
			{
				return mBR;
			}
		}
		#endregion
	}
}
