// STAND-IN for Managed DirectX 9 Direct3D (namespace Microsoft.DirectX.Direct3D), which is
// Windows-only. It is not a renderer: the device's back buffer and every texture and surface are
// GDI+ bitmaps, and only this is drawn, so that a person can see a slide:
// - Clear fills the current target; Present shows the back buffer in the window.
// - Font.DrawText draws the string with GDI+.
// - DrawPrimitives of a pretransformed strip draws the stage-0 texture into the vertices'
//   bounding box, with the vertex alpha as opacity.
// - DrawIndexedPrimitives with a vertex declaration fills the target with the stage-0 texture
//   stretched, or else with the vertex colours.
// Everything else (states, transforms, 3-D vertex formats, effects) is accepted and does nothing.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Microsoft.DirectX.Direct3D
{
	public enum DeviceType { Hardware = 1 }
	[Flags] public enum CreateFlags { HardwareVertexProcessing = 0x40 }
	public enum SwapEffect { Discard = 1 }
	public enum PresentInterval { One = 1 }
	public enum DepthFormat { D16 = 80 }
	public enum BackBufferType { Mono = 0 }
	[Flags] public enum Usage { None = 0, RenderTarget = 1, Dynamic = 0x200 }
	public enum Pool { Default = 0, Managed = 1 }
	public enum Format { A8R8G8B8 = 21, X8R8G8B8 = 22 }
	[Flags] public enum LockFlags { None = 0, Discard = 0x2000 }
	[Flags] public enum ClearFlags { Target = 1, ZBuffer = 2 }
	public enum PrimitiveType { TriangleList = 4, TriangleStrip = 5 }
	public enum TextureOperation { SelectArg1 = 2, SelectArg2 = 3, Modulate = 4 }
	public enum TextureArgument { Diffuse = 0, Current = 1, TextureColor = 2, TFactor = 3 }
	public enum Blend { One = 2, SourceAlpha = 5, InvSourceAlpha = 6 }
	public enum BlendOperation { Add = 1 }
	public enum Cull { None = 1, Clockwise = 2, CounterClockwise = 3 }
	public enum Compare { Less = 2, LessEqual = 4 }
	[Flags] public enum WrapCoordinates { None = 0 }
	public enum StateBlockType { All = 1 }
	[Flags] public enum ShaderFlags { None = 0 }
	[Flags] public enum FX { None = 0 }
	[Flags] public enum VertexFormats { None = 0, Position = 2, Transformed = 4, Diffuse = 0x40, Texture1 = 0x100 }
	public enum DeclarationType { Float2 = 1, Float4 = 3, Unused = 17 }
	public enum DeclarationMethod { Default = 0 }
	public enum DeclarationUsage { Position = 0, TextureCoordinate = 5, Color = 10 }
	[Flags] public enum DrawTextFormat { Center = 1, WordBreak = 0x10, NoClip = 0x100 }

	public class AdapterInformation
	{
	}

	public class AdapterListCollection
	{
		/// <summary>
		/// This stub always reports one adapter, whereas Managed DirectX counts each adapter
		/// installed on the machine.
		/// </summary>
		public int Count { get { return 1; } }
		public AdapterInformation this[int index]
		{
			get
			{
				if (index != 0) throw new ArgumentOutOfRangeException("index");
				return new AdapterInformation();
			}
		}
	}

	public static class Manager
	{
		public static AdapterListCollection Adapters { get { return new AdapterListCollection(); } }
	}

	public class PresentParameters
	{
		public bool Windowed;
		public SwapEffect SwapEffect;
		public PresentInterval PresentationInterval;
		public bool EnableAutoDepthStencil;
		public DepthFormat AutoDepthStencilFormat;
		public Control DeviceWindow;
		public int BackBufferWidth;
		public int BackBufferHeight;
	}

	/// <summary>A GDI+ bitmap that is drawn to or shown.</summary>
	public class Surface
	{
		internal Bitmap mBitmap;
		private Graphics mGraphics;

		internal Surface(Bitmap vBitmap) { mBitmap = vBitmap; }

		public Graphics GetGraphics()
		{
			mGraphics = Graphics.FromImage(mBitmap);
			return mGraphics;
		}

		public void ReleaseGraphics()
		{
			if (mGraphics != null) mGraphics.Dispose();
			mGraphics = null;
		}

		/// <summary>Releases this reference; the bitmap stays with the device or texture that owns it.</summary>
		public void Dispose() {}
	}

	/// <summary>Shows a back buffer in a window, painted on the window's own thread.</summary>
	internal class WindowPresenter
	{
		private Control mWindow;
		private Bitmap mFrame;
		private bool mPending;
		private readonly object mLock = new object();

		public WindowPresenter(Control vWindow)
		{
			mWindow = vWindow;
			mWindow.Paint += delegate(object s, PaintEventArgs e) { Draw(e.Graphics); };
		}

		public Size WindowSize { get { return mWindow.ClientSize; } }

		public void Present(Bitmap vBackBuffer)
		{
			lock (mLock)
			{
				if (mFrame != null) mFrame.Dispose();
				mFrame = (Bitmap)vBackBuffer.Clone();
				if (mPending || !mWindow.IsHandleCreated) return;
				mPending = true;
			}
			try
			{
				mWindow.BeginInvoke(new MethodInvoker(delegate
				{
					using (Graphics lGfx = mWindow.CreateGraphics()) Draw(lGfx);
				}));
			}
			catch (InvalidOperationException)
			{
				lock (mLock) mPending = false;
			}
		}

		private void Draw(Graphics vGfx)
		{
			lock (mLock)
			{
				mPending = false;
				if (mFrame != null) vGfx.DrawImage(mFrame, new Rectangle(Point.Empty, mWindow.ClientSize));
			}
		}
	}

	public class Device
	{
		private WindowPresenter mPresenter;
		private Surface mBackBuffer;
		private Surface mTarget;
		private BaseTexture[] mTextures = new BaseTexture[8];
		private VertexBuffer mStream;

		/// <summary>
		/// This stub ignores the present parameters, adapter, device type and flags and sizes the
		/// back buffer to the window's client area, whereas Direct3D takes the size from
		/// BackBufferWidth and BackBufferHeight when they are nonzero.
		/// </summary>
		public Device(int adapter, DeviceType deviceType, Control renderWindow, CreateFlags behaviorFlags, params PresentParameters[] presentationParameters)
		{
			mPresenter = new WindowPresenter(renderWindow);
			mBackBuffer = new Surface(NewBitmap(renderWindow.ClientSize));
			mTarget = mBackBuffer;
			RenderState = new RenderStateManager();
			TextureState = new TextureStateManager();
			Transform = new Transforms();
		}

		internal static Bitmap NewBitmap(Size vSize)
		{
			return new Bitmap(Math.Max(1, vSize.Width), Math.Max(1, vSize.Height), PixelFormat.Format32bppArgb);
		}

		public RenderStateManager RenderState { get; private set; }
		public TextureStateManager TextureState { get; private set; }
		public Transforms Transform { get; private set; }
		public VertexFormats VertexFormat { get; set; }
		public VertexDeclaration VertexDeclaration { get; set; }
		public IndexBuffer Indices { get; set; }

		/// <summary>The back buffer follows the window's client size, as a reset would.</summary>
		public void BeginScene()
		{
			Size lSize = mPresenter.WindowSize;
			if (lSize.Width > 0 && lSize.Height > 0 && lSize != mBackBuffer.mBitmap.Size)
			{
				Surface lOld = mBackBuffer;
				mBackBuffer = new Surface(NewBitmap(lSize));
				if (mTarget == lOld) mTarget = mBackBuffer;
				lOld.mBitmap.Dispose();
			}
		}

		public void EndScene() {}

		public void Clear(ClearFlags flags, Color color, float zdepth, int stencil)
		{
			// Only the Target flag acts here, with no viewport or depth buffer, whereas Direct3D
			// also clears the depth buffer to zdepth when ZBuffer is given.
			if ((flags & ClearFlags.Target) == 0) return;
			using (Graphics lGfx = Graphics.FromImage(mTarget.mBitmap))
			{
				lGfx.CompositingMode = CompositingMode.SourceCopy;
				lGfx.Clear(color);
			}
		}

		public void Present()
		{
			mPresenter.Present(mBackBuffer.mBitmap);
		}

		/// <summary>
		/// The index is ignored here, so one target serves every slot, whereas Direct3D keeps a
		/// separate target per index.
		/// </summary>
		public Surface GetRenderTarget(int renderTargetIndex) { return mTarget; }
		public void SetRenderTarget(int renderTargetIndex, Surface renderTarget) { mTarget = renderTarget; }
		internal Surface Target { get { return mTarget; } }

		public BaseTexture GetTexture(int stage) { return mTextures[stage]; }
		public void SetTexture(int stage, BaseTexture texture) { mTextures[stage] = texture; }

		public void SetStreamSource(int streamNumber, VertexBuffer streamData, int offsetInBytes)
		{
			// Only stream 0 is kept and the byte offset is ignored, so drawing reads from the
			// buffer's first vertex plus startVertex, unlike Direct3D, which honours the offset
			// and every stream.
			if (streamNumber == 0) mStream = streamData;
		}

		/// <summary>A pretransformed strip draws the stage-0 texture into its bounding box.</summary>
		public void DrawPrimitives(PrimitiveType primitiveType, int startVertex, int primitiveCount)
		{
			Texture lTexture = mTextures[0] as Texture;
			if (mStream == null || lTexture == null || (VertexFormat & VertexFormats.Transformed) == 0) return;
			float lMinX = float.MaxValue, lMinY = float.MaxValue, lMaxX = float.MinValue, lMaxY = float.MinValue;
			// Unlike Direct3D, this ignores the primitive type, blend states and texture stages,
			// and the opacity comes from the last colored vertex's alpha, so 0x80 gives 128/255.
			int lAlpha = 255;
			Array lVerts = mStream.ReadVertices();
			for (int i = startVertex; i < startVertex + primitiveCount + 2 && i < lVerts.Length; i++)
			{
				object lVert = lVerts.GetValue(i);
				float lX, lY;
				if (lVert is CustomVertex.TransformedColoredTextured)
				{
					CustomVertex.TransformedColoredTextured lV = (CustomVertex.TransformedColoredTextured)lVert;
					lX = lV.X; lY = lV.Y;
					lAlpha = (lV.Color >> 24) & 0xff;
				}
				else
				{
					CustomVertex.TransformedTextured lV = (CustomVertex.TransformedTextured)lVert;
					lX = lV.X; lY = lV.Y;
				}
				lMinX = Math.Min(lMinX, lX); lMinY = Math.Min(lMinY, lY);
				lMaxX = Math.Max(lMaxX, lX); lMaxY = Math.Max(lMaxY, lY);
			}
			if (lAlpha == 0 || lMaxX <= lMinX || lMaxY <= lMinY) return;
			using (Graphics lGfx = Graphics.FromImage(mTarget.mBitmap))
			using (ImageAttributes lAttr = Attributes(lTexture, lAlpha / 255f))
			{
				Bitmap lBitmap = lTexture.Bitmap;
				lGfx.DrawImage(lBitmap, Rectangle.Round(RectangleF.FromLTRB(lMinX, lMinY, lMaxX, lMaxY)),
					0, 0, lBitmap.Width, lBitmap.Height, GraphicsUnit.Pixel, lAttr);
			}
		}

		/// <summary>The backgrounds' quad: the stage-0 texture stretched, or else the vertex colours.</summary>
		public void DrawIndexedPrimitives(PrimitiveType primitiveType, int baseVertex, int minVertexIndex, int numVertices, int startIndex, int primCount)
		{
			// The index buffer, primitive type, startIndex and primCount are ignored and the whole
			// target is filled, whereas Direct3D draws only the indexed triangles.
			if (mStream == null || VertexDeclaration == null) return;
			Bitmap lTarget = mTarget.mBitmap;
			Rectangle lRect = new Rectangle(Point.Empty, lTarget.Size);
			Texture lTexture = mTextures[0] as Texture;
			using (Graphics lGfx = Graphics.FromImage(lTarget))
			using (ImageAttributes lAttr = Attributes(lTexture, 1f))
			{
				if (lTexture != null)
				{
					Bitmap lBitmap = lTexture.Bitmap;
					lGfx.DrawImage(lBitmap, lRect, 0, 0, lBitmap.Width, lBitmap.Height, GraphicsUnit.Pixel, lAttr);
					return;
				}
				// The corner colours go into a 2x2 bitmap that is stretched bilinearly.
				using (Bitmap lCorners = new Bitmap(2, 2, PixelFormat.Format32bppArgb))
				{
					for (int i = 0; i < numVertices; i++)
					{
						Vector2 lPos = (Vector2)mStream.ReadElement(baseVertex + i, VertexDeclaration, DeclarationUsage.Position, typeof(Vector2));
						Vector4 lCol = (Vector4)mStream.ReadElement(baseVertex + i, VertexDeclaration, DeclarationUsage.Color, typeof(Vector4));
						lCorners.SetPixel(lPos.X > 0 ? 1 : 0, lPos.Y > 0 ? 0 : 1, Color.FromArgb(
							ToByte(lCol.W), ToByte(lCol.X), ToByte(lCol.Y), ToByte(lCol.Z)));
					}
					lGfx.InterpolationMode = InterpolationMode.Bilinear;
					lGfx.PixelOffsetMode = PixelOffsetMode.Half;
					lGfx.DrawImage(lCorners, lRect, 0.5f, 0.5f, 1, 1, GraphicsUnit.Pixel, lAttr);
				}
			}
		}

		/// <summary>Draws with the opacity given; an X8R8G8B8 texture's own alpha byte is ignored.</summary>
		private static ImageAttributes Attributes(Texture vTexture, float vAlpha)
		{
			ImageAttributes lAttr = new ImageAttributes();
			ColorMatrix lMatrix = new ColorMatrix();
			bool lOpaque = vTexture != null && vTexture.GetLevelDescription(0).Format == Format.X8R8G8B8;
			lMatrix.Matrix33 = lOpaque ? 0 : vAlpha;
			lMatrix.Matrix43 = lOpaque ? vAlpha : 0;
			lAttr.SetColorMatrix(lMatrix);
			lAttr.SetWrapMode(WrapMode.TileFlipXY);
			return lAttr;
		}

		private static int ToByte(float vValue)
		{
			return (int)Math.Round(Math.Max(0f, Math.Min(1f, vValue)) * 255);
		}
	}

	/// <summary>A second back buffer shown in its own window.</summary>
	public class SwapChain
	{
		private WindowPresenter mPresenter;
		private Surface mBackBuffer;

		public SwapChain(Device device, PresentParameters presentationParameters)
		{
			mPresenter = new WindowPresenter(presentationParameters.DeviceWindow);
			mBackBuffer = new Surface(Device.NewBitmap(new Size(presentationParameters.BackBufferWidth,
				presentationParameters.BackBufferHeight)));
		}

		public Surface GetBackBuffer(int backBuffer, BackBufferType backBufferType) { return mBackBuffer; }
		public void Present() { mPresenter.Present(mBackBuffer.mBitmap); }
	}

	public class RenderStateManager
	{
		public bool ZBufferEnable { get; set; }
		public Compare ZBufferFunction { get; set; }
		public bool ZBufferWriteEnable { get; set; }
		public bool AlphaBlendEnable { get; set; }
		public BlendOperation BlendOperation { get; set; }
		public Blend SourceBlend { get; set; }
		public Blend DestinationBlend { get; set; }
		public Cull CullMode { get; set; }
		public bool Lighting { get; set; }
		public WrapCoordinates Wrap0 { get; set; }
	}

	public class TextureState
	{
		public TextureOperation ColorOperation { get; set; }
		public TextureArgument ColorArgument0 { get; set; }
		public TextureArgument ColorArgument1 { get; set; }
		public TextureArgument ColorArgument2 { get; set; }
		public TextureOperation AlphaOperation { get; set; }
		public TextureArgument AlphaArgument0 { get; set; }
		public TextureArgument AlphaArgument1 { get; set; }
	}

	public class TextureStateManager
	{
		private TextureState[] mStages = { new TextureState(), new TextureState(), new TextureState(), new TextureState() };
		public TextureState this[int index] { get { return mStages[index]; } }
	}

	public class Transforms
	{
		public Matrix World { get; set; }
		public Matrix View { get; set; }
		public Matrix Projection { get; set; }
	}

	public class StateBlock : IDisposable
	{
		public StateBlock(Device device, StateBlockType type) {}
		/// <summary>
		/// Capture and Apply do nothing in this stub, whereas in Direct3D they record and restore
		/// device state, so code relying on a restore gets none here.
		/// </summary>
		public void Capture() {}
		public void Apply() {}
		public void Dispose() {}
	}

	public abstract class BaseTexture : IDisposable
	{
		public abstract void Dispose();
	}

	public struct SurfaceDescription
	{
		public Format Format;
	}

	/// <summary>A texture is a 32-bit bitmap over its own pixels.</summary>
	public class Texture : BaseTexture
	{
		private IntPtr mPixels;
		private int mPitch;
		private Format mFormat;
		private Surface mSurface;

		public Texture(Device device, int width, int height, int numLevels, Usage usage, Format format, Pool pool)
		{
			mFormat = format;
			// Here the pitch is always width times four and one level is kept whatever numLevels
			// asks, whereas Direct3D may pad the pitch and builds the requested mip levels.
			mPitch = Math.Max(1, width) * 4;
			mPixels = Marshal.AllocHGlobal(mPitch * Math.Max(1, height));
			Bitmap lBitmap = new Bitmap(Math.Max(1, width), Math.Max(1, height), mPitch,
				format == Format.X8R8G8B8 ? PixelFormat.Format32bppRgb : PixelFormat.Format32bppArgb, mPixels);
			using (Graphics lGfx = Graphics.FromImage(lBitmap)) lGfx.Clear(Color.Transparent);
			mSurface = new Surface(lBitmap);
		}

		internal Bitmap Bitmap { get { return mSurface.mBitmap; } }

		public static Texture FromBitmap(Device device, Bitmap image, Usage usage, Pool pool)
		{
			Texture lTexture = new Texture(device, image.Width, image.Height, 1, usage, Format.A8R8G8B8, pool);
			using (Graphics lGfx = Graphics.FromImage(lTexture.Bitmap))
			{
				lGfx.CompositingMode = CompositingMode.SourceCopy;
				lGfx.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height));
			}
			return lTexture;
		}

		public Surface GetSurfaceLevel(int level) { return mSurface; }

		public SurfaceDescription GetLevelDescription(int level)
		{
			SurfaceDescription lDesc = new SurfaceDescription();
			lDesc.Format = mFormat;
			return lDesc;
		}

		public GraphicsStream LockRectangle(int level, LockFlags flags, out int pitch)
		{
			pitch = mPitch;
			return new GraphicsStream(mPixels, (long)mPitch * Bitmap.Height);
		}

		public void UnlockRectangle(int level) {}

		public override void Dispose()
		{
			if (mPixels == IntPtr.Zero) return;
			mSurface.mBitmap.Dispose();
			Marshal.FreeHGlobal(mPixels);
			mPixels = IntPtr.Zero;
		}
	}

	public static class TextureLoader
	{
		public static Texture FromFile(Device device, string srcFile)
		{
			using (Bitmap lBitmap = new Bitmap(srcFile))
			{
				return Texture.FromBitmap(device, lBitmap, Usage.None, Pool.Managed);
			}
		}
	}

	public static class CustomVertex
	{
		public struct TransformedTextured
		{
			public float X, Y, Z, Rhw, Tu, Tv;
			public const VertexFormats Format = VertexFormats.Transformed | VertexFormats.Texture1;
		}

		public struct TransformedColoredTextured
		{
			public float X, Y, Z, Rhw;
			public int Color;
			public float Tu, Tv;
			public const VertexFormats Format = VertexFormats.Transformed | VertexFormats.Diffuse | VertexFormats.Texture1;
		}

		public struct PositionTextured
		{
			public float X, Y, Z, Tu, Tv;
			public const VertexFormats Format = VertexFormats.Position | VertexFormats.Texture1;
		}
	}

	/// <summary>Keeps what the code writes, in unmanaged memory.</summary>
	public class VertexBuffer : IDisposable
	{
		private Type mType;
		private int mCount;
		private int mStride;
		private IntPtr mData;
		private Array mLocked;

		public VertexBuffer(Type typeVertexType, int numVerts, Device device, Usage usage, VertexFormats vertexFormat, Pool pool)
		{
			mType = typeVertexType;
			mCount = numVerts;
			mStride = Marshal.SizeOf(typeVertexType);
			mData = Marshal.AllocHGlobal(mStride * numVerts);
			for (int i = 0; i < mStride * numVerts; i++) Marshal.WriteByte(mData, i, 0);
		}

		public Array Lock(int offsetToLock, LockFlags flags)
		{
			mLocked = ReadVertices();
			return mLocked;
		}

		public GraphicsStream Lock(int offsetToLock, int sizeToLock, LockFlags flags)
		{
			return new GraphicsStream(new IntPtr(mData.ToInt64() + offsetToLock), mStride * mCount - offsetToLock);
		}

		public void Unlock()
		{
			if (mLocked == null) return;
			for (int i = 0; i < mCount; i++)
				Marshal.StructureToPtr(mLocked.GetValue(i), new IntPtr(mData.ToInt64() + i * mStride), false);
			mLocked = null;
		}

		internal Array ReadVertices()
		{
			Array lVerts = Array.CreateInstance(mType, mCount);
			for (int i = 0; i < mCount; i++)
				lVerts.SetValue(Marshal.PtrToStructure(new IntPtr(mData.ToInt64() + i * mStride), mType), i);
			return lVerts;
		}

		internal object ReadElement(int vIndex, VertexDeclaration vDecl, DeclarationUsage vUsage, Type vType)
		{
			foreach (VertexElement lElem in vDecl.Elements)
				if (lElem.DeclarationUsage == vUsage && lElem.DeclarationType != DeclarationType.Unused)
					return Marshal.PtrToStructure(new IntPtr(mData.ToInt64() + vIndex * mStride + lElem.Offset), vType);
			return Activator.CreateInstance(vType);
		}

		public void Dispose()
		{
			if (mData != IntPtr.Zero) Marshal.FreeHGlobal(mData);
			mData = IntPtr.Zero;
		}
	}

	public class IndexBuffer : IDisposable
	{
		private IntPtr mData;
		private int mSize;

		public IndexBuffer(Type typeIndexType, int numberIndices, Device device, Usage usage, Pool pool)
		{
			mSize = Marshal.SizeOf(typeIndexType) * numberIndices;
			mData = Marshal.AllocHGlobal(mSize);
		}

		public GraphicsStream Lock(int offsetToLock, int sizeToLock, LockFlags flags)
		{
			return new GraphicsStream(new IntPtr(mData.ToInt64() + offsetToLock), mSize - offsetToLock);
		}

		public void Unlock() {}

		public void Dispose()
		{
			if (mData != IntPtr.Zero) Marshal.FreeHGlobal(mData);
			mData = IntPtr.Zero;
		}
	}

	public struct VertexElement
	{
		public short Stream;
		public short Offset;
		public DeclarationType DeclarationType;
		public DeclarationMethod DeclarationMethod;
		public DeclarationUsage DeclarationUsage;
		public byte UsageIndex;

		public VertexElement(short stream, short offset, DeclarationType declType, DeclarationMethod declMethod, DeclarationUsage declUsage, byte usageIndex)
		{
			Stream = stream;
			Offset = offset;
			DeclarationType = declType;
			DeclarationMethod = declMethod;
			DeclarationUsage = declUsage;
			UsageIndex = usageIndex;
		}

		public static readonly VertexElement VertexDeclarationEnd =
			new VertexElement(255, 0, DeclarationType.Unused, DeclarationMethod.Default, DeclarationUsage.Position, 0);
	}

	public class VertexDeclaration
	{
		internal VertexElement[] Elements;
		public VertexDeclaration(Device device, VertexElement[] elements) { Elements = elements; }
		public void Dispose() {}
	}

	public struct Macro {}
	public class Include {}
	public class EffectPool {}

	/// <summary>An effect file must exist; it has one pass and its parameters are accepted.</summary>
	public class Effect
	{
		public static Effect FromFile(Device device, string sourceDataFile, Macro[] preprocessorDefines, Include includeFile, ShaderFlags flags, EffectPool pool)
		{
			// Only the file's existence is checked here, whereas Direct3D compiles the effect and
			// throws on errors.
			if (!File.Exists(sourceDataFile)) throw new DirectXException("Error in the application: " + sourceDataFile);
			return new Effect();
		}

		public string Technique { get; set; }
		public void SetValue(string parameter, Matrix value) {}
		public void SetValue(string parameter, float value) {}
		/// <summary>
		/// This stub always reports one pass, whereas Direct3D returns the number of passes of the
		/// current technique.
		/// </summary>
		public int Begin(FX flags) { return 1; }
		public void BeginPass(int pass) {}
		public void EndPass() {}
		public void End() {}
	}

	public class Sprite {}

	public struct FontDescription
	{
		public int Height;
		public string FaceName;
	}

	/// <summary>Draws text with GDI+ into the device's current target.</summary>
	public class Font : IDisposable
	{
		private Device mDevice;
		private System.Drawing.Font mFont;
		private FontDescription mDescription;

		public Font(Device device, FontDescription description)
		{
			mDevice = device;
			mDescription = description;
			mFont = new System.Drawing.Font(description.FaceName ?? "Arial", Math.Max(1, description.Height), GraphicsUnit.Pixel);
		}

		public Font(Device device, System.Drawing.Font font)
		{
			mDevice = device;
			mFont = (System.Drawing.Font)font.Clone();
			mDescription.FaceName = font.Name;
			mDescription.Height = font.Height;
		}

		public FontDescription Description { get { return mDescription; } }

		public int DrawText(Sprite sprite, string text, Rectangle rect, DrawTextFormat format, Color color)
		{
			if (text == null) return 0;
			using (Graphics lGfx = Graphics.FromImage(mDevice.Target.mBitmap))
			using (StringFormat lFormat = new StringFormat())
			using (SolidBrush lBrush = new SolidBrush(color))
			{
				lGfx.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
				if ((format & DrawTextFormat.Center) != 0) lFormat.Alignment = StringAlignment.Center;
				if ((format & DrawTextFormat.WordBreak) == 0) lFormat.FormatFlags |= StringFormatFlags.NoWrap;
				RectangleF lLayout = rect;
				if ((format & DrawTextFormat.NoClip) != 0)
				{
					lFormat.FormatFlags |= StringFormatFlags.NoClip;
					lLayout.Height = Math.Max(lLayout.Height, lGfx.MeasureString(text, mFont, rect.Width, lFormat).Height);
				}
				lGfx.DrawString(text, mFont, lBrush, lLayout, lFormat);
				// This stub returns the layout rectangle's height, grown to the measured height
				// only with NoClip, whereas Direct3D returns the height of the drawn text.
				return (int)lLayout.Height;
			}
		}

		public void Dispose() { mFont.Dispose(); }
	}
}
