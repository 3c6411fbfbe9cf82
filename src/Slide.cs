/*
 * Defines the items of a show program and the slides they display. Program items write themselves
 * to XML, and LoadElement rebuilds them through reflection from each element's name. Image items
 * create an ImageSlide on demand, which scales a picture into a texture that fills the
 * presentation area. Slides count how often they are transitioned in and out. That count decides
 * when an image slide may free its Direct3D resources.
 */
using System;
using System.Drawing;

using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

using System.Windows.Forms;
using System.Xml;

namespace EvraLix.FlipShow
{
	/// <summary>
	/// Base for program entries. It holds a title and marks whether the entry is a parent that
	/// groups child items.
	/// </summary>
	public abstract class ProgramItem
	{
        public ProgramItem(String vTitle, Boolean vIsParent)
        {
            mTitle = String.Copy(vTitle);
            mIsParent = vIsParent;
        }
        public ProgramItem(Boolean vIsParent)
        {
            mIsParent = vIsParent;
        }
        public String Title
        {
            // Title returns a copy and stores a copy, and each set raises TitleChanged with null
            // event args.
            get { return String.Copy(mTitle); }
            set
            {
                mTitle = String.Copy(value);
                if (TitleChanged != null) TitleChanged(this, null);
            }
        }
        public Boolean IsParent
        {
            get { return mIsParent; }
        }
        public virtual System.Windows.Forms.Control OptionsControl
        {
            get { return null; }
        }
        public abstract void Write(XmlWriter vWriter);
        /// <summary>
        /// Rebuilds one item from an element whose name is the item's full type name, which is the
        /// name Write uses. Non-element nodes return null. Any exception is shown in a message box
        /// and gives null.
        /// </summary>
        public static ProgramItem LoadElement(XmlNode vNode, ParentProgramItem vParent)
        {
            if (!(vNode is XmlElement)) return null;
            try
            {
                Type vType = Type.GetType(vNode.Name);
                // Only a top-level element (vParent null) is built as a ParentProgramItem with
                // recursively loaded children; every other element goes through the constructor
                // search below.
                if (vParent == null && vType == typeof(ParentProgramItem))
                {
                    String vTitle = vNode.Attributes["Title"].Value;
                    ParentProgramItem vParentItem = new ParentProgramItem(vTitle);
                    foreach (XmlNode vChildNode in vNode.ChildNodes)
                    {
                        ProgramItem vChild = ProgramItem.LoadElement(vChildNode, vParentItem);
                        // Children that load as null or are not ChildProgramItem are added as
                        // null, because the as-cast yields null.
                        vParentItem.Children.Add(vChild as ChildProgramItem);
                    }
                    return vParentItem;
                }
                else
                {
                    // A loadable type needs a public constructor taking (Presentation,
                    // XmlElement). It is called with the global presentation; if there is none,
                    // the result is null.
                    System.Reflection.ConstructorInfo[] vConstructors = vType.GetConstructors();
                    foreach (System.Reflection.ConstructorInfo vConstructor in vConstructors)
                    {
                        System.Reflection.ParameterInfo[] vParams = vConstructor.GetParameters();
                        if (vParams.Length == 2
                            && vParams[0].ParameterType == typeof(Presentation)
                            && vParams[1].ParameterType == typeof(XmlElement))
                        {
                            Object[] vObjs = { FlipShow.SPresentation, vNode };
                            return (ProgramItem)vConstructor.Invoke(vObjs);
                        }
                    }
                    return null;
                }
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.ToString());
                return null;
            }
        }
        public event EventHandler TitleChanged;
        protected String mTitle;
        private Boolean mIsParent;
    }
    /// <summary>
    /// Leaf item that owns a slide; disposing the item also disposes that slide.
    /// </summary>
    public abstract class ChildProgramItem : ProgramItem, IDisposable, IHasSlide
    {
        public ChildProgramItem(String vTitle)
            : base(vTitle, false)
        {
        }
        public ChildProgramItem()
            : base(false)
        {
        }
        ~ChildProgramItem()
        {
            Dispose(false);
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Only an explicit Dispose touches the slide; the finalizer passes false and just sets the
        /// flag.
        /// </summary>
        private void Dispose(Boolean vDisposing)
        {
            if (!mDisposed)
            {
                if (vDisposing)
                {
                    // Dispose of any internal stuff
                    this.Slide.Dispose();
                }
            }
            mDisposed = true;
        }
        private Boolean mDisposed = false;
        public abstract void CreateSlide();
        public abstract ISlide Slide { get; }
    }

	public class ImageProgramItem : ChildProgramItem
	{
        public ImageProgramItem(Presentation vPresentation, String vTitle, String vFilePath)
		{
            mPresentation = vPresentation;
            mTitle = String.Copy(vTitle);
            mFilePath = String.Copy(vFilePath);
		}
        /// <summary>
        /// Expects the title text in the first child and the file path in the second, the order in
        /// which Write serializes them.
        /// </summary>
        public ImageProgramItem(Presentation vPresentation, XmlElement vElement)
        {
            mPresentation = vPresentation;
            mTitle = String.Copy(vElement.ChildNodes[0].InnerText);
            mFilePath = String.Copy(vElement.ChildNodes[1].InnerText);
        }
        /// <summary>
        /// XmlSerializer writes each string as its own string element, so the item element ends up
        /// with exactly two children.
        /// </summary>
        public override void Write(XmlWriter vWriter)
        {
            vWriter.WriteStartElement(this.GetType().ToString());
            System.Xml.Serialization.XmlSerializer vSer
                = new System.Xml.Serialization.XmlSerializer(typeof(String));
            vSer.Serialize(vWriter, mTitle);
            vSer.Serialize(vWriter, mFilePath);
            vWriter.WriteEndElement();
        }
		/// <summary>
		/// Builds the slide at most once and marks it multi-use, so it is not disposed after a
		/// single showing.
		/// </summary>
		public override void CreateSlide()
        {
            if (mSlide == null)
            {
                mSlide = new ImageSlide(mPresentation, mFilePath, true);
            }
        }
        public override ISlide Slide
        {
            get
            {
                if (mSlide == null) CreateSlide();
                return mSlide;
            }
        }
        private Presentation mPresentation;
        private ImageSlide mSlide;
        private String mFilePath;
	}

    /// <summary>
    /// Draws one image, scaled to fit the presentation area and centred, as a textured quad in
    /// screen coordinates. Resources are freed once no transition holds the slide and disposal is
    /// allowed.
    /// </summary>
    public class ImageSlide : ISlide, IDisposable
    {
        public ImageSlide(Presentation vPresentation, String vImagePath, Boolean vMultiUse)
        {
            // The shared black background is created once, by the first image slide, using that
            // slide's presentation.
            if (sBackground == null)
            {
                sBackground = new ColoredBackground(vPresentation);
                sBackground.SetColors(Color.Black, Color.Black, Color.Black, Color.Black);
            }
            mPresentation = vPresentation;
            mMultiUse = vMultiUse;

            PresentationStyle vStyle = vPresentation.Style;
            // Four pre-transformed vertices make up one quad, and they are filled in below.
            mVBuffer = new VertexBuffer(typeof(CustomVertex.TransformedTextured), 4,
                                    vPresentation.D3DDevice,
                                     Usage.None, 
                                     CustomVertex.TransformedTextured.Format,
                                     Pool.Default);

             Bitmap vB = new Bitmap(vImagePath);
             Bitmap vB2 = null;
             // Scales the bitmap so it fits inside the area. With a 1024x768 area and a 2000x1000
             // image, 1.333 > 2 is false, so the width ratio is 1024/2000 = 0.512, which gives a
             // 1024x512 bitmap.
             if ((float)vStyle.Width / vStyle.Height > 
                 (float)vB.Width / vB.Height)
             {
                 float vRatio = vStyle.Height / (float)vB.Height;
                 vB2 = new Bitmap(vB, (int)(vB.Width*vRatio), vStyle.Height);
             }
             else
             {
                 float vRatio = vStyle.Width / (float)vB.Width;
                 vB2 = new Bitmap(vB, vStyle.Width, (int)(vB.Height*vRatio));
             }
             vB.Dispose();
             mTexture = Texture.FromBitmap(mPresentation.D3DDevice,
                                          vB2,
                                          Usage.None,
                                          Pool.Managed);

            // Computes centring offsets for the scaled bitmap. For the 1024x512 example, the zoom
            // is 1024/1024 = 1 and the vertical offset is (768 - 512) / 2 = 128, while the
            // horizontal offset stays 0.
            float vZoom = 0;
            int vXO = 0;
            int vYO = 0;
            if ((float)vStyle.Width / vStyle.Height >
                 (float)vB2.Width / vB2.Height)
            {
                vZoom = vStyle.Height / (float)vB2.Height;
                vXO = (vStyle.Width - (int)(vZoom*vB2.Width)) / 2;
            }
            else
            {
                vZoom = vStyle.Width / (float)vB2.Width;
                vYO = (vStyle.Height - (int)(vZoom*vB2.Height)) / 2;
            }
            CustomVertex.TransformedTextured[] vVerts =
                (CustomVertex.TransformedTextured[])(mVBuffer.Lock(0,  LockFlags.None));
            // Vertices go top-left, top-right, bottom-left, bottom-right for a two-triangle strip;
            // in the example that is (0,128), (1024,128), (0,640), (1024,640), with Rhw 1 for
            // screen-space coordinates.
            vVerts[0].X = vXO;
            vVerts[0].Y = vYO;
            vVerts[0].Z = 0.5f;
            vVerts[0].Rhw = 1.0f;
            vVerts[0].Tu = 0f;
            vVerts[0].Tv = 0f;
            
            vVerts[1].X = vXO + vB2.Width * vZoom;
            vVerts[1].Y = vYO;
            vVerts[1].Z = 0.5f;
            vVerts[1].Rhw = 1.0f;
            vVerts[1].Tu = 1f;
            vVerts[1].Tv = 0f;
            
            vVerts[2].X = vXO;
            vVerts[2].Y = vYO + vB2.Height * vZoom;
            vVerts[2].Z = 0.5f;
            vVerts[2].Rhw = 1.0f;
            vVerts[2].Tu = 0f;
            vVerts[2].Tv = 1f;
            
            vVerts[3].X = vXO + vB2.Width * vZoom;
            vVerts[3].Y = vYO + vB2.Height * vZoom;
            vVerts[3].Z = 0.5f;
            vVerts[3].Rhw = 1.0f;
            vVerts[3].Tu = 1f;
            vVerts[3].Tv = 1f;
            
            mVBuffer.Unlock();
            // The texture holds its own copy of the pixels, so the scaled bitmap can be released
            // here.
            vB2.Dispose();

            // A state block for all device state, used by Render to restore the device after
            // drawing.
            mSB = new StateBlock(mPresentation.D3DDevice, StateBlockType.All);
        }
        ~ImageSlide()
        {
            Dispose(false);
        }
        /// <summary>
        /// True while more transitions have entered this slide than left it.
        /// </summary>
        public Boolean InUse
        {
            get
            {
                if (mInCount > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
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
        /// <summary>
        /// Saves the device state, draws the quad with colour and alpha taken only from the
        /// texture, then restores the previous texture, the state block and the wrap mode. Other
        /// drawing therefore sees an unchanged device.
        /// </summary>
        public void Render()
        {
            if (mTexture == null) return;
            Device vDevice = mPresentation.D3DDevice;

            mSB.Capture();
            BaseTexture vOldTexture = vDevice.GetTexture(0);
            WrapCoordinates vOldWrapState = vDevice.RenderState.Wrap0;

            vDevice.SetTexture(0, mTexture);
            vDevice.TextureState[0].ColorOperation = TextureOperation.SelectArg1;
            vDevice.TextureState[0].ColorArgument1 = TextureArgument.TextureColor;
            vDevice.TextureState[0].ColorArgument2 = TextureArgument.Current;
            vDevice.TextureState[0].AlphaOperation = TextureOperation.SelectArg1;
            vDevice.TextureState[0].AlphaArgument1 = TextureArgument.TextureColor;
            
            vDevice.SetStreamSource(0, mVBuffer, 0);
            vDevice.VertexFormat = CustomVertex.TransformedTextured.Format;
            vDevice.DrawPrimitives(PrimitiveType.TriangleStrip, 0, 2);

            vDevice.SetTexture(0, vOldTexture);
            mSB.Apply();
            vDevice.RenderState.Wrap0 = vOldWrapState;
        }

        /// <summary>
        /// Image slides draw on the shared black background, but the enter and leave hooks go to
        /// the presentation's default background.
        /// </summary>
        public void OnTransitionIn()
        {
            mPresentation.DefaultBackground.OnTransitionIn();
            mInCount++;
        }
        
        /// <summary>
        /// At zero uses, a single-use slide frees itself, and so does a slide whose Dispose call
        /// was deferred.
        /// </summary>
        public void OnTransitionOut()
        {
            mPresentation.DefaultBackground.OnTransitionOut();
            mInCount--;
            if (mInCount <= 0)
            {
                if (!mMultiUse || mDisposeOnOut)
                {
                    Dispose();
                }
            }
        }
        /// <summary>
        /// While the slide is still shown, disposal is only recorded and is carried out by the last
        /// OnTransitionOut.
        /// </summary>
        public void Dispose()
        {
            if (mInCount > 0)
            {
                mDisposeOnOut = true;
                return;
            }
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Frees the buffer, texture and state block once, and only on an explicit Dispose.
        /// </summary>
        private void Dispose(Boolean vDisposing)
        {
            if (!mDisposed && vDisposing)
            {
                mVBuffer.Dispose();
                mTexture.Dispose();
                mSB.Dispose();
            }
            mDisposed = true;
        }


        private Presentation mPresentation;

        private VertexBuffer mVBuffer;
        private StateBlock mSB;
        // One all-black background, shared by every image slide.
        private static ColoredBackground sBackground;

        private Int32 mInCount = 0;
        private Boolean mMultiUse = false;
        private Boolean mDisposeOnOut = false;
        private Boolean mDisposed = false;
        private Texture mTexture = null;
    }

    /// <summary>
    /// Slide shown during a blackout: it draws only its own background with the presentation's
    /// blackout effect.
    /// </summary>
    public class BlackoutSlide : ISlide, IDisposable
    {
        public BlackoutSlide(Presentation vPresentation)
        {
            mPresentation = vPresentation;
        }
        ~BlackoutSlide()
        {
            Dispose(false);
        }
        public void Update()
        {

        }
        /// <summary>
        /// With no background set, nothing is drawn, so the screen stays at the cleared colour.
        /// </summary>
        public void Render()
        {
            if (mBackground != null)
            {
                mBackground.Render(mPresentation.BlackoutEffect);
            }
        }
        /// <summary>
        /// The background gets the same enter and leave calls as the slide, so its own use count
        /// stays in step.
        /// </summary>
        public void OnTransitionIn()
        {
            mBackground.OnTransitionIn();
            mInCount++;
        }
        public void OnTransitionOut()
        {
            mBackground.OnTransitionOut();
            mInCount--;
        }
        public void SetDefaultConfig()
        {
            // Replaces any earlier background without disposing it.
            mBackground = new ColoredBackground(mPresentation);
            ColoredBackground vCB = mBackground as ColoredBackground;
            vCB.SetColors(Color.Green, Color.White, Color.White, Color.Green);
        }
        public Boolean InUse
        {
            get
            {
                if (mInCount > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// No resources are held, so disposal only sets the flag.
        /// </summary>
        private void Dispose(Boolean vDisposing)
        {
            if (!mDisposed)
            {
            }
            mDisposed = true;
        }
        public IBackground Background
        {
            get
            {
                return mBackground;
            }
            set
            {
                mBackground = value;
            }
        }
        private Int32 mInCount = 0;
        private Boolean mDisposed = false;
        private Presentation mPresentation = null;
        private IBackground mBackground = null;
    }
}
