/*
 * Drives the full-screen slide show and its preview window, and provides the panel that edits and
 * saves the show's general settings. Presentation holds the current main slide, the current
 * preview slide and the transitions between slides. A render loop is expected to call Render
 * repeatedly, which updates and draws both views at separate frame rates. Slide changes arrive
 * through ChangeSlide, Blackout and the quick variants, possibly from other threads. One Mutex
 * guards the shared slide, transition and background state. PresentationConfigPanel copies
 * settings between its controls, the Presentation and XML.
 */
using System;
using System.Drawing;
using System.Threading;

using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using System.Windows.Forms;
using System.Xml;

using D3D = Microsoft.DirectX.Direct3D;

using D3DDevice = Microsoft.DirectX.Direct3D.Device;

namespace EvraLix.FlipShow
{
	/// <summary>
	/// This class manages the slide displaying by holding the current
	/// slide and transitions to adjacent slides.  It also acts as
	/// a control for the PresentationFrm
	/// </summary>
	public class Presentation
	{
		/// <summary>
		/// Raised after the main slide changes, from ChangeMainSlide and BlackoutQuick, while the
		/// mutex is still held; preview changes do not raise it.
		/// </summary>
		public event EventHandler ChangeSlideEvent;
		/// <summary>
		/// The field initializer has already created mPresFrm, so its device and style can be used
		/// here. The fade transition becomes the default, and the preview starts on the blackout
		/// slide.
		/// </summary>
		public Presentation()
		{
			mTransition = new FadeTransition(this);
            mBlackoutSlide = new BlackoutSlide(this);
            mDefaultBackground = new ColoredBackground(this);
            (mDefaultBackground as ColoredBackground).SetColors(Color.Red,
                                            Color.White, Color.White, Color.Red);
            mCurTransition = mTransition;
            // Both effects are built on the presentation form's device; the blackout slide draws
            // with the first, and slide backgrounds draw with the second.
            mBlackoutEffect = new FSEffect("Blackout", mPresFrm.D3DDevice);
            mBGEffect = new FSEffect("Background", mPresFrm.D3DDevice);

            // The preview control shares the main device and is sized to the presentation style,
            // so the preview is a scaled copy of the full-screen output.
            mPreviewControl 
                = new PreviewFrm(mPresFrm.D3DDevice, mPresFrm.Style.Width, mPresFrm.Style.Height);
            mPreviewSlide = mBlackoutSlide;
		}
        /// <summary>
        /// Called to create a new TreeNode for configuring this presentation
        /// It includes a UserControl that can be used to config the presentation
        /// </summary>
        public TreeNode GetConfigTreeNode()
        {
           TreeNode vOut = new TreeNode("General");
           // The config panel travels in the node's Tag, where the configuration UI can pick it
           // up.
           vOut.Tag = new PresentationConfigPanel(this);
           return vOut;
        }
        public void SetDefaultConfig()
        {
            // Gives the blackout slide its background; BlackoutSlide.OnTransitionIn uses that
            // background, so this or BlackoutBackground must run before the blackout slide is
            // first shown.
            mBlackoutSlide.SetDefaultConfig();
        }
		public void Show()
		{
           mPresFrm.Show();
		}
		/// <summary>
		/// Renders one frame of each view under the mutex. The preview is redrawn at most every 180
		/// ms, and the main view at most every 30 ms. Calls that are too early return without
		/// drawing.
		/// </summary>
		public void Render()
		{
            mMutex.WaitOne(); // Protect against race conds
            try
            {

				D3DDevice vDevice = mPresFrm.D3DDevice;

				// DateTime ticks are 100 ns each, so 1800000 ticks is 180 ms and 300000 ticks is
				// 30 ms.
				long vNewTicks = System.DateTime.Now.Ticks;
                // The preview slide and its background are updated on every call, even when the
                // preview is not redrawn.
                if (mPreviewSlide != null)
                {
                    mPreviewSlide.Background.Update();
                    mPreviewSlide.Update();
                }

                // A dynamic slide that reports it is finished is replaced by the blackout slide.
                // The Mutex is reentrant for the thread that holds it, so ChangePreviewSlide can
                // take it again here.
                if (mPreviewSlide != null && mPreviewSlide is IDynamicSlide)
                {
                    IDynamicSlide vDS = mPreviewSlide as IDynamicSlide;
                    if (vDS.IsFinished)
                        ChangePreviewSlide(mBlackoutSlide);
                }

                // With the preview enabled, the preview is drawn into the preview control's back
                // buffer at most once per 180 ms (about 5.5 frames per second).
                if (mPreviewEnabled 
                    && (vNewTicks - mOldPreviewTicks) >= 1800000L)
                {
                    // The main render target is saved before the preview buffer is bound, and it
                    // is restored and released after the preview is presented.
                    Surface vSurf = vDevice.GetRenderTarget(0);
                    vDevice.SetRenderTarget(0, mPreviewControl.BackBuffer);

                    vDevice.BeginScene();
                    {
                        vDevice.Clear(ClearFlags.Target, Color.FromArgb(0x00, 0, 0, 0), 1.0f, 0);

                        if (mPreviewSlide != null)
                        {
                            mPreviewSlide.Background.Render(mBGEffect);
                            mPreviewSlide.Render();
                        }
                    }
                    vDevice.EndScene();
                    mPreviewControl.Present();
                    vDevice.SetRenderTarget(0, vSurf);
                    vSurf.Dispose();

                    mOldPreviewTicks = vNewTicks;
                }


                // Do fps based limit on rendering
                if ((vNewTicks - mOldTicks) < 300000L)
                {
                    return;
                }
                // Reached only when at least 30 ms have passed since the last main frame, which
                // limits the main view to about 33 frames per second.
                mOldTicks = vNewTicks;


                if (vDevice == null)
                {
                    return;
                }
                // While a transition is running, it updates and draws both slides; otherwise the
                // current slide and its background are handled directly.
                if (mCurTransition.Active)
				{
                    mCurTransition.Update();
				}
				else if (mCurSlide != null)
				{
                    mCurSlide.Background.Update();
                    mCurSlide.Update();
				}

                // As with the preview, a finished dynamic main slide is replaced by the blackout
                // slide through ChangeMainSlide, which starts a transition.
                if (mCurSlide != null && mCurSlide is IDynamicSlide)
                {
                    IDynamicSlide vDS = mCurSlide as IDynamicSlide;
                    if (vDS.IsFinished)
                        ChangeMainSlide(mBlackoutSlide);
                }            
			
				vDevice.BeginScene();
                vDevice.Clear(ClearFlags.Target | ClearFlags.ZBuffer,
                    Color.Black, 1.0f, 0);

				// Slides are drawn as flat layers in painter's order, so depth testing and depth
				// writes are turned off.
				vDevice.RenderState.ZBufferEnable = false;
				vDevice.RenderState.ZBufferFunction = Compare.Less;
				vDevice.RenderState.ZBufferWriteEnable = false;

				if (mCurTransition.Active)
				{
                    mCurTransition.Render();
				}
				else if (mCurSlide != null)
				{
                    mCurSlide.Background.Render(mBGEffect);
                    mCurSlide.Render();
				}
				vDevice.EndScene();
				vDevice.Present();
            }
            finally
            {
                // Every frame frees the mutex, a failed one too, so the other threads are not left
                // waiting.
                mMutex.ReleaseMutex();
            }
		}

		/// <summary>
		/// Goes through ChangeSlide, so it targets the preview when the preview is enabled, and it
		/// uses a transition otherwise.
		/// </summary>
		public void Blackout()
		{
			ChangeSlide(mBlackoutSlide);
		}
        /// <summary>
        /// Switches the preview to blackout at once, without a transition, and calls the leave and
        /// enter hooks in that order.
        /// </summary>
        public void BlackoutPreviewQuick()
        {
            mMutex.WaitOne();
            if (mPreviewSlide != null)
            {
                mPreviewSlide.OnTransitionOut();
            }
            mPreviewSlide = mBlackoutSlide;
            mPreviewSlide.OnTransitionIn();
            mMutex.ReleaseMutex();
        }
		/// <summary>
		/// Stops any running transition and puts the blackout slide on the main view at once, then
		/// notifies listeners.
		/// </summary>
		public void BlackoutQuick()
		{
            mMutex.WaitOne();
			mCurTransition.Stop();
			if (mCurSlide != null)
			{
				mCurSlide.OnTransitionOut();
			}
			mCurSlide = mBlackoutSlide;
			mBlackoutSlide.OnTransitionIn();
            if (ChangeSlideEvent != null)
            {
                ChangeSlideEvent(this, new EventArgs());
            }
            mMutex.ReleaseMutex();
		}
		/// <summary>
        /// Sets the current transition to start between the old slide and vSlide
		/// </summary>
        public Boolean ChangeSlide(ISlide vSlide)
		{
            // While the preview is enabled, slide changes go only to the preview; the main view
            // changes only when the preview is disabled.
            if (mPreviewEnabled)
            {
                return ChangePreviewSlide(vSlide);
            }
            else
            {
                return ChangeMainSlide(vSlide);
            }
        }
        /// <summary>
        /// Accepts null, which leaves the preview empty; Render then skips slide work for it.
        /// </summary>
        private Boolean ChangePreviewSlide(ISlide vSlide)
		{
            mMutex.WaitOne();
            if (mPreviewSlide != null)
            {
                mPreviewSlide.OnTransitionOut();
            }
            mPreviewSlide = vSlide;
            if (mPreviewSlide != null)
            {
                mPreviewSlide.OnTransitionIn();
            }
            mMutex.ReleaseMutex();
            return true;
        }
        private Boolean ChangeMainSlide(ISlide vSlide)
		{
            mMutex.WaitOne();
            // Selecting the slide that is already shown is a no-op, so its enter and leave counts
            // are not disturbed.
            if (mCurSlide == vSlide)
            {
                mMutex.ReleaseMutex();
                return true;
            }
			if (mCurTransition.Active)
			{
				mCurTransition.Stop();
			}
			// A transition other than the default one is used for a single change, so it is
			// disposed once that change is replaced.
			if (mCurTransition != mTransition)
			{
				mCurTransition.Dispose();
			}

			// A pending TempTransition is used for this change only and then cleared; later
			// changes fall back to the default transition.
			if (mTempTransition == null)
			{
                 mCurTransition = mTransition;
			}
			else
			{
				mCurTransition = mTempTransition;
				mTempTransition = null;
			}
			// The transition receives the old and new slides before mCurSlide moves on. The old
			// slide may be null on the first change.
			mCurTransition.Reset(mCurSlide, vSlide);
            mCurSlide = vSlide;
            if (ChangeSlideEvent != null)
            {
                ChangeSlideEvent(this, new EventArgs());
            }
            mMutex.ReleaseMutex();
            return true;
		}
        public PresentationStyle Style
        {
            get { return mPresFrm.Style; }
        }
		public D3DDevice D3DDevice
		{
			get { return mPresFrm.D3DDevice; }
		}
		public IBackground BlackoutBackground
		{
			get 
			{
                return mBlackoutSlide.Background;
			}
			set
			{
                mMutex.WaitOne();
                // The new background takes over the old one's enter count, so slides already shown
                // keep balanced in and out calls. The old count is zeroed before it is disposed.
                value.InCount = mBlackoutSlide.Background.InCount;
                mBlackoutSlide.Background.InCount = 0;
                // The background replaced is no longer drawn, so its resources are freed.
                if (mBlackoutSlide.Background is IDisposable)
                {
                    (mBlackoutSlide.Background as IDisposable).Dispose();
                }
                mBlackoutSlide.Background = value;
                mMutex.ReleaseMutex();
			}
		}
		public IBackground DefaultBackground
		{
			get { return mDefaultBackground; }
			set
			{
                mMutex.WaitOne();
                // Same hand-over as BlackoutBackground: the use count moves to the new background,
                // and the old one is disposed.
                value.InCount = mDefaultBackground.InCount;
                mDefaultBackground.InCount = 0;
                if (mDefaultBackground is IDisposable)
                {
                    (mDefaultBackground as IDisposable).Dispose();
                }
                mDefaultBackground = value;
                mMutex.ReleaseMutex();
			}
		}
		/// <summary>
		/// The transition used for main slide changes when no TempTransition is pending.
		/// ChangeMainSlide never disposes this one.
		/// </summary>
		public ITransition Transition
		{
			get 
			{
				return mTransition;
			}
			set
			{
				mTransition = value;
			}
		}
		/// <summary>
		/// Sets the transition for the next main slide change only. A previous pending transition
		/// that was never used is disposed first.
		/// </summary>
		public ITransition TempTransition
		{
			set
			{
                mMutex.WaitOne();
				if (mTempTransition != null)
				{
					mTempTransition.Dispose();
				}
				mTempTransition = value;
                mMutex.ReleaseMutex();
			}
		}
		public FSEffect BlackoutEffect
		{
			get { return mBlackoutEffect; }
		}
		public FSEffect BGEffect
		{
			get { return mBGEffect; }
		}
        /// <summary>
        /// While true, ChangeSlide and Blackout act on the preview instead of the main view.
        /// </summary>
        public Boolean PreviewEnabled
        {
            set { mPreviewEnabled = value; }
        }
        public PreviewFrm PreviewControl
        {
            get { return mPreviewControl; }
        }

        private IBackground mDefaultBackground;
        private FSEffect mBlackoutEffect;
        private FSEffect mBGEffect;
        /// <summary>
        /// Created in a field initializer so that the constructor can read its device and style.
        /// </summary>
        private PresentationFrm mPresFrm = new PresentationFrm();
        private PreviewFrm mPreviewControl = null;
        private Boolean mPreviewEnabled = false;
        private ITransition mTransition = null;
        private ITransition mTempTransition = null;
        /// <summary>
        /// Either mTransition or a one-shot transition taken from mTempTransition.
        /// </summary>
        private ITransition mCurTransition = null;
        private ISlide mCurSlide = null;
        private ISlide mPreviewSlide = null;
        private BlackoutSlide mBlackoutSlide = null;
        /// <summary>
        /// Guards the slides, transitions and backgrounds shared between Render and the
        /// slide-change calls.
        /// </summary>
        private Mutex mMutex = new Mutex();
        /// <summary>
        /// Tick time of the last main frame; mOldPreviewTicks holds the same for the preview.
        /// </summary>
        private long mOldTicks = 0;
        private long mOldPreviewTicks = 0;
	}


    /// <summary>
    /// Settings panel for the blackout background, the default background and the default
    /// transition. Reset fills the controls from the Presentation, UpdateSettings pushes the
    /// controls back, and the XML methods save and load the same three settings.
    /// </summary>
    public class PresentationConfigPanel : System.Windows.Forms.UserControl,
                                    IConfigurationPanel
    {
        private System.Windows.Forms.Label label1;
        private BackgroundSelCtrl mBlackoutBackgroundCtrl;
        private Presentation mPresentation;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private BackgroundSelCtrl mDefaultBackgroundCtrl;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox mTransitionListCtrl;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public PresentationConfigPanel(Presentation vPresentation)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            mPresentation = vPresentation;
            mBlackoutBackgroundCtrl.Init(mPresentation, false);
            mBlackoutBackgroundCtrl.SetBackground(mPresentation.BlackoutBackground);
            mDefaultBackgroundCtrl.Init(mPresentation, false);
            mDefaultBackgroundCtrl.SetBackground(mPresentation.DefaultBackground);
            // The combo box lists transitions by name, and those names are later passed to
            // Util.CreateTransition.
            foreach (TransitionInfo vInfo in Util.TransitionList)
            {
                mTransitionListCtrl.Items.Add(vInfo.Name);
            }
            // Starts on "Fade", which matches the FadeTransition the Presentation creates by
            // default.
            mTransitionListCtrl.SelectedItem = "Fade";
            
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public void Reset()
        {
            mBlackoutBackgroundCtrl.SetBackground(mPresentation.BlackoutBackground);
            mDefaultBackgroundCtrl.SetBackground(mPresentation.DefaultBackground);
            mTransitionListCtrl.SelectedItem 
                = Util.TransitionToString(mPresentation.Transition);
        }
        /// <summary>
        /// Applies the controls to the Presentation. CreateTransition is called twice, so the
        /// Presentation and Playlist.STransition each get their own transition object.
        /// </summary>
        public void UpdateSettings()
        {
            mPresentation.BlackoutBackground = mBlackoutBackgroundCtrl.Background;
            mPresentation.DefaultBackground = mDefaultBackgroundCtrl.Background;
            mPresentation.Transition =
                Util.CreateTransition(mTransitionListCtrl.SelectedItem as string, mPresentation);
            Playlist.STransition = Util.CreateTransition(mTransitionListCtrl.SelectedItem as string,
                                                         mPresentation);
        }
        /// <summary>
        /// Writes two background elements and a DefaultTransition element whose Type attribute
        /// holds the transition name; ReadSettings reads the same layout.
        /// </summary>
        public void WriteSettings(XmlWriter vWriter)
        {
            Util.WriteBackground(vWriter, "BlackoutBackground", mPresentation.BlackoutBackground);
            Util.WriteBackground(vWriter, "DefaultBackground", mPresentation.DefaultBackground);
            vWriter.WriteStartElement("DefaultTransition");
            vWriter.WriteAttributeString("Type", Util.TransitionToString(mPresentation.Transition));
            vWriter.WriteEndElement();
        }
        /// <summary>
        /// Loads the backgrounds and transition into the Presentation, then calls Reset so the
        /// controls show what was loaded.
        /// </summary>
        public void ReadSettings(XmlElement vRoot)
        {
            mPresentation.BlackoutBackground 
                    = Util.ReadBackground(mPresentation, vRoot, "BlackoutBackground");
            mPresentation.DefaultBackground 
                    = Util.ReadBackground(mPresentation, vRoot, "DefaultBackground");
            XmlNodeList vList = vRoot.GetElementsByTagName("DefaultTransition");
            // If no DefaultTransition element is present, the current transition is left as it is.
            if (vList.Count >= 1)
            {
                XmlElement vTransElem = vList[0] as XmlElement;
                String vTransName = vTransElem.GetAttribute("Type");
                mPresentation.Transition 
                    = Util.CreateTransition(vTransName, mPresentation);
                Playlist.STransition = Util.CreateTransition(vTransName,
                                                             mPresentation);
            }
            Reset();
        }

        #region Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.mBlackoutBackgroundCtrl = new EvraLix.FlipShow.BackgroundSelCtrl();
            this.mDefaultBackgroundCtrl = new EvraLix.FlipShow.BackgroundSelCtrl();
            this.mTransitionListCtrl = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(96, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(136, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Presentation Config Panel";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 16);
            this.label2.TabIndex = 1;
            this.label2.Text = "Blackout:";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 88);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 16);
            this.label3.TabIndex = 2;
            this.label3.Text = "Background:";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 136);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(64, 16);
            this.label4.TabIndex = 4;
            this.label4.Text = "Transition:";
            // 
            // mBlackoutBackgroundCtrl
            // 
            this.mBlackoutBackgroundCtrl.Location = new System.Drawing.Point(88, 28);
            this.mBlackoutBackgroundCtrl.Name = "mBlackoutBackgroundCtrl";
            this.mBlackoutBackgroundCtrl.Size = new System.Drawing.Size(240, 40);
            this.mBlackoutBackgroundCtrl.TabIndex = 0;
            this.mBlackoutBackgroundCtrl.Load += new System.EventHandler(this.mBlackoutBackgroundCtrl_Load);
            // 
            // mDefaultBackgroundCtrl
            // 
            this.mDefaultBackgroundCtrl.Location = new System.Drawing.Point(88, 76);
            this.mDefaultBackgroundCtrl.Name = "mDefaultBackgroundCtrl";
            this.mDefaultBackgroundCtrl.Size = new System.Drawing.Size(240, 40);
            this.mDefaultBackgroundCtrl.TabIndex = 3;
            // 
            // mTransitionListCtrl
            // 
            this.mTransitionListCtrl.Location = new System.Drawing.Point(96, 128);
            this.mTransitionListCtrl.Name = "mTransitionListCtrl";
            this.mTransitionListCtrl.Size = new System.Drawing.Size(144, 21);
            this.mTransitionListCtrl.TabIndex = 5;
            // 
            // PresentationConfigPanel
            // 
            this.Controls.Add(this.mTransitionListCtrl);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.mDefaultBackgroundCtrl);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.mBlackoutBackgroundCtrl);
            this.Name = "PresentationConfigPanel";
            this.Size = new System.Drawing.Size(352, 328);
            this.ResumeLayout(false);

        }
        #endregion

        private void mBlackoutBackgroundCtrl_Load(object sender, System.EventArgs e)
        {
        
        }


    }

}
