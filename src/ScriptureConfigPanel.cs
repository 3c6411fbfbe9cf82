// /////////////////////////////////////////////////////////////////
//! @file	ScriptureConfigPanel.cs
//! @brief	Configuration panel for bible verse slides.
// /////////////////////////////////////////////////////////////////

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

//! @namespace EvraLix::FlipShow
namespace EvraLix.FlipShow
{
	/// <summary>
	/// Configuration panel for bible verse slides.
	/// </summary>
	public class ScriptureConfigPanel : System.Windows.Forms.UserControl, IConfigurationPanel
	{
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		/// <summary>
		/// Each swatch panel holds one slide colour in its BackColor and opens a colour dialog when
		/// clicked.
		/// </summary>
		private System.Windows.Forms.Panel mOutlinePanel;
		private System.Windows.Forms.Panel mCopyrightPanel;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Panel mScripturePanel;
		private System.Windows.Forms.Panel mTitlePanel;
		/// <summary>
		/// Selector for the slide background; it is given the presentation through Init before
		/// Reset hands it a background.
		/// </summary>
		private BackgroundSelCtrl mBackgroundSel;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Panel mFooterPanel;
		/// <summary>
		/// Module that created this panel, kept as passed.
		/// </summary>
		private ScriptureModule mScriptureModule;
		/// <summary>
		/// Presentation handed to the background selector and to Util.ReadBackground when settings
		/// are loaded.
		/// </summary>
		private Presentation mPresentation;

		public ScriptureConfigPanel(ScriptureModule vScriptureModule, Presentation vPresentation)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			mScriptureModule = vScriptureModule;
			mPresentation = vPresentation;
			// Init must come before Reset, which passes the stored background to the selector.
			mBackgroundSel.Init(mPresentation, true);
			
			// Fills the swatches and selector from the current static BibleVerseSlide settings.
			Reset();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.mFooterPanel = new System.Windows.Forms.Panel();
			this.mBackgroundSel = new EvraLix.FlipShow.BackgroundSelCtrl();
			this.mTitlePanel = new System.Windows.Forms.Panel();
			this.mScripturePanel = new System.Windows.Forms.Panel();
			this.label7 = new System.Windows.Forms.Label();
			this.mCopyrightPanel = new System.Windows.Forms.Panel();
			this.mOutlinePanel = new System.Windows.Forms.Panel();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// mFooterPanel
			// 
			this.mFooterPanel.Location = new System.Drawing.Point(72, 148);
			this.mFooterPanel.Name = "mFooterPanel";
			this.mFooterPanel.Size = new System.Drawing.Size(32, 24);
			this.mFooterPanel.TabIndex = 7;
			this.mFooterPanel.Click += new System.EventHandler(this.mFooterPanel_Click);
			// 
			// mBackgroundSel
			// 
			this.mBackgroundSel.Location = new System.Drawing.Point(80, 224);
			this.mBackgroundSel.Name = "mBackgroundSel";
			this.mBackgroundSel.Size = new System.Drawing.Size(240, 32);
			this.mBackgroundSel.TabIndex = 8;
			// 
			// mTitlePanel
			// 
			this.mTitlePanel.Location = new System.Drawing.Point(72, 36);
			this.mTitlePanel.Name = "mTitlePanel";
			this.mTitlePanel.Size = new System.Drawing.Size(32, 24);
			this.mTitlePanel.TabIndex = 5;
			this.mTitlePanel.Click += new System.EventHandler(this.mTitlePanel_Click);
			// 
			// mScripturePanel
			// 
			this.mScripturePanel.Location = new System.Drawing.Point(72, 112);
			this.mScripturePanel.Name = "mScripturePanel";
			this.mScripturePanel.Size = new System.Drawing.Size(32, 24);
			this.mScripturePanel.TabIndex = 7;
			this.mScripturePanel.Click += new System.EventHandler(this.mScripturePanel_Click);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(16, 188);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(40, 16);
			this.label7.TabIndex = 10;
			this.label7.Text = "Outline:";
			// 
			// mCopyrightPanel
			// 
			this.mCopyrightPanel.Location = new System.Drawing.Point(72, 72);
			this.mCopyrightPanel.Name = "mCopyrightPanel";
			this.mCopyrightPanel.Size = new System.Drawing.Size(32, 24);
			this.mCopyrightPanel.TabIndex = 6;
			this.mCopyrightPanel.Click += new System.EventHandler(this.mCopyrightPanel_Click);
			// 
			// mOutlinePanel
			// 
			this.mOutlinePanel.Location = new System.Drawing.Point(72, 184);
			this.mOutlinePanel.Name = "mOutlinePanel";
			this.mOutlinePanel.Size = new System.Drawing.Size(32, 24);
			this.mOutlinePanel.TabIndex = 7;
			this.mOutlinePanel.Click += new System.EventHandler(this.mOutlinePanel_Click);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 116);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(56, 16);
			this.label4.TabIndex = 3;
			this.label4.Text = "Scripture:";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 152);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(40, 16);
			this.label5.TabIndex = 4;
			this.label5.Text = "Footer:";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(16, 232);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(72, 16);
			this.label6.TabIndex = 9;
			this.label6.Text = "Background:";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(96, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(152, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Scripture Configuration Panel";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(32, 16);
			this.label2.TabIndex = 1;
			this.label2.Text = "Title:";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 76);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(56, 16);
			this.label3.TabIndex = 2;
			this.label3.Text = "Copyright:";
			// 
			// ScriptureConfigPanel
			// 
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.mBackgroundSel);
			this.Controls.Add(this.mTitlePanel);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.mCopyrightPanel);
			this.Controls.Add(this.mScripturePanel);
			this.Controls.Add(this.mFooterPanel);
			this.Controls.Add(this.mOutlinePanel);
			this.Name = "ScriptureConfigPanel";
			this.Size = new System.Drawing.Size(328, 328);
			this.Load += new System.EventHandler(this.ScriptureConfigPanel_Load);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Show the current settings
		/// </summary>
		public void Reset()
		{
			// Each colour is held in the BackColor of its swatch panel; the panels are the only
			// store between Reset and UpdateSettings.
			mTitlePanel.BackColor = BibleVerseSlide.TitleColor;
			mCopyrightPanel.BackColor = BibleVerseSlide.CopyrightColor;
			mScripturePanel.BackColor = BibleVerseSlide.ScriptureColor;
			mFooterPanel.BackColor = BibleVerseSlide.FooterColor;
			mOutlinePanel.BackColor = BibleVerseSlide.OutlineColor;
			// The background goes through the selector in the same way, and its current choice is
			// read back in UpdateSettings.
			mBackgroundSel.SetBackground(BibleVerseSlide.SBackground);
		}

		/// <summary>
		/// Apply the settings chosen by the user
		/// </summary>
		public void UpdateSettings()
		{
			// Copies the swatches back to the static settings; edits made in the panel reach
			// BibleVerseSlide only here.
			BibleVerseSlide.TitleColor = mTitlePanel.BackColor;
			BibleVerseSlide.CopyrightColor = mCopyrightPanel.BackColor;
			BibleVerseSlide.ScriptureColor = mScripturePanel.BackColor;
			BibleVerseSlide.FooterColor = mFooterPanel.BackColor;
			BibleVerseSlide.OutlineColor = mOutlinePanel.BackColor;
			BibleVerseSlide.SBackground = mBackgroundSel.Background;
		}

		/// <summary>
		/// Write out our settings. 
		/// </summary>
		/// <param name="vWriter">The writer that we write to.</param>
		public void WriteSettings(XmlWriter vWriter)
		{
			// Writes the static BibleVerseSlide values, not the swatches, so edits not yet applied
			// through UpdateSettings are not saved. Each colour becomes an attribute of one
			// BibleVerseSlide element, and Util.WriteBackground writes the background inside it.
			vWriter.WriteStartElement("BibleVerseSlide");
			
			// colors
			vWriter.WriteAttributeString("TitleColor", Util.SerializeColor(BibleVerseSlide.TitleColor));
			vWriter.WriteAttributeString("CopyrightColor", Util.SerializeColor(BibleVerseSlide.CopyrightColor));
			vWriter.WriteAttributeString("ScriptureColor", Util.SerializeColor(BibleVerseSlide.ScriptureColor));
			vWriter.WriteAttributeString("FooterColor", Util.SerializeColor(BibleVerseSlide.FooterColor));
			vWriter.WriteAttributeString("OutlineColor", Util.SerializeColor(BibleVerseSlide.OutlineColor));

			Util.WriteBackground(vWriter, "Background", BibleVerseSlide.SBackground);
			vWriter.WriteEndElement();
		}
		
		/// <summary>
		/// Read in our settings.
		/// </summary>
		/// <param name="vRoot">The XmlElement containing our settings.</param>
		public void ReadSettings(XmlElement vRoot)
		{
			// GetElementsByTagName searches all descendants of vRoot and only the first match is
			// used; with no match the static settings stay as they were.
			XmlNodeList nodes = vRoot.GetElementsByTagName("BibleVerseSlide");
			if(nodes.Count >= 1)
			{
				XmlElement elem = nodes[0] as XmlElement;
				// The background is read before the colours, each taken from its attribute on the
				// same element.
				BibleVerseSlide.SBackground = Util.ReadBackground(mPresentation, elem, "Background");
				BibleVerseSlide.TitleColor = Util.DeserializeColor(elem.GetAttribute("TitleColor"));
				BibleVerseSlide.CopyrightColor = Util.DeserializeColor(elem.GetAttribute("CopyrightColor"));
				BibleVerseSlide.ScriptureColor = Util.DeserializeColor(elem.GetAttribute("ScriptureColor"));
				BibleVerseSlide.FooterColor = Util.DeserializeColor(elem.GetAttribute("FooterColor"));
				BibleVerseSlide.OutlineColor = Util.DeserializeColor(elem.GetAttribute("OutlineColor"));
			}
			
			// Refreshes the swatches from the static settings whether or not an element was found,
			// dropping any edits not yet applied.
			Reset();
		}

		private void ScriptureConfigPanel_Load(object sender, System.EventArgs e)
		{
		
		}

		private void mTitlePanel_Click(object sender, System.EventArgs e)
		{
			// The dialog opens on the swatch's current colour and only OK changes it; the static
			// settings stay untouched until UpdateSettings. The other swatch handlers below work
			// the same way.
			ColorDialog dlg = new ColorDialog();
			dlg.Color = mTitlePanel.BackColor;
			if(dlg.ShowDialog(this) == DialogResult.OK)
			{
				mTitlePanel.BackColor = dlg.Color;
			}
			// Disposed on both paths, since the dialog is created anew for each click.
			dlg.Dispose();
		}

		private void mCopyrightPanel_Click(object sender, System.EventArgs e)
		{
			ColorDialog dlg = new ColorDialog();
			dlg.Color = mCopyrightPanel.BackColor;
			if(dlg.ShowDialog(this) == DialogResult.OK)
			{
				mCopyrightPanel.BackColor = dlg.Color;
			}
			dlg.Dispose();
		}

		private void mScripturePanel_Click(object sender, System.EventArgs e)
		{
			ColorDialog dlg = new ColorDialog();
			dlg.Color = mScripturePanel.BackColor;
			if(dlg.ShowDialog(this) == DialogResult.OK)
			{
				mScripturePanel.BackColor = dlg.Color;
			}
			dlg.Dispose();
		}

		private void mFooterPanel_Click(object sender, System.EventArgs e)
		{
			ColorDialog dlg = new ColorDialog();
			dlg.Color = mFooterPanel.BackColor;
			if(dlg.ShowDialog(this) == DialogResult.OK)
			{
				mFooterPanel.BackColor = dlg.Color;
			}
			dlg.Dispose();
		}

		private void mOutlinePanel_Click(object sender, System.EventArgs e)
		{
			ColorDialog dlg = new ColorDialog();
			dlg.Color = mOutlinePanel.BackColor;
			if(dlg.ShowDialog(this) == DialogResult.OK)
			{
				mOutlinePanel.BackColor = dlg.Color;
			}
			dlg.Dispose();
		}
	}
}
