/*
 * Shows a looping video as a textured quad. The constructor builds a two-triangle index buffer and
 * a four-vertex buffer with position, colour and texture coordinates, then a matching vertex
 * declaration, a looping DirectShow player and a state block. Render holds the player's mutex
 * while it draws the player's texture through every effect pass, and restores device state
 * afterwards. InCount, OnTransitionIn and OnTransitionOut keep a count of active uses: playback
 * restarts from the beginning when the count leaves zero and stops when it returns there.
 */
namespace EvraLix.FlipShow
{
	using System;
	using Microsoft.DirectX;
	using Microsoft.DirectX.Direct3D;
	using System.Threading;

	/// <summary>
	/// A background displaying a Video
	/// </summary>
	public class VideoBackground : IBackground
	{
		#region Member Data
		private Presentation	mPresentation;
		private DirectShow		mDirectShow;
		private VertexBuffer	mVBuffer;
		private StateBlock		mSB;
		private string			mFilename = "";
		private int				mRunCount = 0;
		#endregion
		#region PrivateData
		/// <summary>
		/// With 2 vertices per edge the grid has 2 × 2 = 4 vertices and one cell, and that cell's
		/// two triangles need 6 indices.
		/// </summary>
		private const int VerticesPerEdge = 2;
		private const int NumberVertices = VerticesPerEdge * VerticesPerEdge;
		private const int NumberIndices = 6;

		private IndexBuffer mIBuffer = null;
		private VertexDeclaration mVertexDecl = null;
		#endregion
		#region Constructor
		/// <summary>
		/// Create a Video Background for the given presentation
		/// </summary>
		/// <param name="vPresentation">the presentation</param>
		public VideoBackground(Presentation vPresentation)
		{
			mPresentation = vPresentation;
			PresentationStyle lStyle = vPresentation.Style;

			mIBuffer = new IndexBuffer(typeof(short), NumberIndices, vPresentation.D3DDevice, 0, Pool.Default);

			GraphicsStream lStream = mIBuffer.Lock(0, 0, LockFlags.None);
			// With VerticesPerEdge 2 this loop runs once, for x = y = 1. It writes 0, 2, 1, 1, 2,
			// 3, which are the triangles (0, 2, 1) and (1, 2, 3). Vertex index is y × 2 + x, so
			// vertex 0 is the top-left corner and vertex 3 is the bottom-right corner.
			for (int y = 1; y < VerticesPerEdge; ++y)
				for (int x = 1; x < VerticesPerEdge; ++x)
				{
					lStream.Write((short) ((y-1)*VerticesPerEdge + (x-1)));
					lStream.Write((short) (y*VerticesPerEdge + (x-1)));
					lStream.Write((short) ((y-1)*VerticesPerEdge + x));
					lStream.Write((short) ((y-1)*VerticesPerEdge + x));
					lStream.Write((short) (y*VerticesPerEdge +(x-1)));
					lStream.Write((short) (y*VerticesPerEdge + x));

				}

			mIBuffer.Unlock();

			mVBuffer = new VertexBuffer(typeof(VData), NumberVertices, vPresentation.D3DDevice, 0,
										VertexFormats.None, Pool.Default);
			
			lStream = mVBuffer.Lock(0, 0, LockFlags.None);
			for (int y = 0; y < VerticesPerEdge; ++y)
				for (int x = 0; x < VerticesPerEdge; ++x)
				{
					// Positions run from -0.5 to 0.5, a unit quad centred on the origin. The
					// colour is opaque white, and texture coordinates run from 0 to 1 across the
					// whole texture. The write order (8 + 16 + 8 bytes) matches the offsets 0, 8
					// and 24 in the declaration below.
					lStream.Write(new Vector2(x/1.0f-0.5f, y/1.0f-0.5f));
					lStream.Write(new Vector4(1.0f, 1.0f, 1.0f, 1.0f));
					lStream.Write(new Vector2(x/1.0f, y/1.0f));
				}

			mVBuffer.Unlock();

			VertexElement[] lVertexElems = new VertexElement[]
			{
				new VertexElement(0, 0, DeclarationType.Float2, DeclarationMethod.Default, DeclarationUsage.Position, 0),
				new VertexElement(0, 8, DeclarationType.Float4, DeclarationMethod.Default, DeclarationUsage.Color, 0),
				new VertexElement(0, 24, DeclarationType.Float2, DeclarationMethod.Default, DeclarationUsage.TextureCoordinate, 0),
				VertexElement.VertexDeclarationEnd
			}; 

			mVertexDecl = new VertexDeclaration(mPresentation.D3DDevice, lVertexElems);

			mDirectShow = new DirectShow(mPresentation.D3DDevice);
			mDirectShow.Loop = true;

			// Captures the full device state, so Render can put back everything it changes.
			mSB = new StateBlock(mPresentation.D3DDevice, StateBlockType.All);
		}
		#endregion
		#region Cloning
		/// <summary>Clone this VideoBackground</summary>
		/// <returns>a clone of this VideoBackground</returns>
		public Object Clone()
		{
			// The clone gets its own buffers and player, and setting Filename loads the file into
			// that player. The run count is not copied, so the clone starts stopped.
			VideoBackground lVideoBackground = new VideoBackground(mPresentation);
			lVideoBackground.Filename = Filename;

			return lVideoBackground;
		}
		#endregion
		#region Updating
		/// <summary>Update the VideoBackground</summary>
		public void Update()
		{
		}
		#endregion
		#region Rendering
		/// <summary>Render this VideoBackground</summary>
		/// <param name="vEffect">the FSEffect to use</param>
		public void Render(FSEffect vEffect)
		{
			// The player's mutex is held for as long as its texture is in use, and the finally
			// block releases it even if drawing throws. Update is called only after the release.
			mDirectShow.Mutex.WaitOne();
			try
			{

				Device lDevice = mPresentation.D3DDevice;

				mSB.Capture();

				// The state block does not cover the bound texture here, so the previous stage-0
				// texture is saved and put back by hand.
				BaseTexture lTexture = lDevice.GetTexture(0);
				lDevice.SetTexture(0, mDirectShow.DSTexture);

				lDevice.VertexDeclaration = mVertexDecl;
				lDevice.SetStreamSource(0, mVBuffer, 0);
				lDevice.Indices = mIBuffer;
				vEffect.Update();
			
				int lNumPasses = vEffect.Begin();
				for (int lPass = 0; lPass < lNumPasses; ++lPass)
				{
					vEffect.BeginPass(lPass);

					// Draws all 4 vertices as 6 / 3 = 2 triangles.
					lDevice.DrawIndexedPrimitives(PrimitiveType.TriangleList, 0, 0,
													NumberVertices, 0, NumberIndices / 3);
	
					vEffect.EndPass();
				}
				vEffect.End();

				lDevice.SetTexture(0, lTexture);

				mSB.Apply();
			}
			finally
			{
				mDirectShow.Mutex.ReleaseMutex();
			}
			mDirectShow.Update();
		}
		#endregion
		#region In Transition
		/// <summary>Get or set the in count</summary>
		public int InCount
		{
			get { return mRunCount; }
			set
			{
				// The player is touched only when the count crosses zero. For example, 0→3 rewinds
				// and plays, 3→1 only stores the new value, and 1→0 stops playback.
				if (value > 0 && mRunCount <= 0)
				{
					mDirectShow.SetPosition(0);
					mDirectShow.Run();
				}
				else if (value <= 0 && mRunCount > 0)
				{
					mDirectShow.Stop();
				}
				mRunCount = value;
			}
		}

		/// <summary>Transition In</summary>
		public void OnTransitionIn()
		{
			if (mRunCount == 0)
			{
				mDirectShow.SetPosition(0);
				mDirectShow.Run(); 
			}

			mRunCount++;
		}

		/// <summary>Transition Out</summary>
		public void OnTransitionOut()
		{
			// Playback stops only when the count lands exactly on zero.
			mRunCount--;
			if (mRunCount == 0) 
			{
				mDirectShow.Stop();
			}
		}
		#endregion
		#region Properties
		/// <summary>Get or set the Filename</summary>
		public String Filename
		{
			get { return mFilename; }
			set 
			{ 	
				// The file goes to the player first, and mFilename changes only if SetFile
				// succeeds. Any exception sets mFilename to null, which the getter then returns.
				try
				{
					mDirectShow.SetFile(value);

					mFilename = string.Copy(value);
				}
				catch
				{
					mFilename = null;
				}
			}
		}
		#endregion
	}
}
