/*
 * Lets the user view and change the song slide settings, which live in static members of
 * StanzaSlide (title, info, lyric and outline colours, and background) and SongModule (the song
 * folder path). Reset copies those statics into the colour swatches, the background selector and
 * the path box, and UpdateSettings copies the controls back. WriteSettings and ReadSettings move
 * the statics to and from a StanzaSlide XML element. WriteSettings writes the statics, not the
 * controls, so edits reach the XML only after UpdateSettings has run.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace EvraLix.FlipShow
{
    public class SongConfigPanel : System.Windows.Forms.UserControl, IConfigurationPanel
    {
        private Button mSSPBrowseBtn;
        private BackgroundSelCtrl mBackgroundSel;
        private Panel mInfoPanel;
        private Panel mOutlinePanel;
        private TextBox mSSPSongPath;
        private FolderBrowserDialog mSSPDirBrowser;
        private Panel mLyricPanel;
        private Label label3;
        private Label label2;
        private Label label1;
        private Panel panel1;
        private Label label6;
        private Label label5;
        private Label label4;
        private Panel mTitlePanel;
        private SongModule mSongModule;
        private Presentation mPresentation;
        private Label label8;
        private System.ComponentModel.Container components = null;

		public SongConfigPanel(SongModule vSongModule, Presentation vPresentation)
		{
            InitializeComponent();

            mPresentation = vPresentation;
            mSongModule = vSongModule;

            // The selector is given the presentation here, before Reset below hands it the current
            // background.
            mBackgroundSel.Init(mPresentation, true);

            // Fills the controls from the current static settings, so the panel opens showing the
            // values already in use.
            this.Reset();
		}

        override protected void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label8 = new System.Windows.Forms.Label();
            this.mTitlePanel = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.mLyricPanel = new System.Windows.Forms.Panel();
            this.mSSPDirBrowser = new System.Windows.Forms.FolderBrowserDialog();
            this.mSSPSongPath = new System.Windows.Forms.TextBox();
            this.mOutlinePanel = new System.Windows.Forms.Panel();
            this.mInfoPanel = new System.Windows.Forms.Panel();
            this.mBackgroundSel = new EvraLix.FlipShow.BackgroundSelCtrl();
            this.mSSPBrowseBtn = new System.Windows.Forms.Button();
            this.mLyricPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(16, 160);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(48, 16);
            this.label8.TabIndex = 19;
            this.label8.Text = "Outline:";
            // 
            // mTitlePanel
            // 
            this.mTitlePanel.Location = new System.Drawing.Point(72, 40);
            this.mTitlePanel.Name = "mTitlePanel";
            this.mTitlePanel.Size = new System.Drawing.Size(32, 24);
            this.mTitlePanel.TabIndex = 11;
            this.mTitlePanel.Click += new System.EventHandler(this.mTitlePanel_Click);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(16, 120);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(40, 16);
            this.label4.TabIndex = 10;
            this.label4.Text = "Lyrics:";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(16, 200);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(72, 16);
            this.label5.TabIndex = 14;
            this.label5.Text = "Background: ";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(16, 240);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(64, 48);
            this.label6.TabIndex = 16;
            this.label6.Text = "Song Show Plus Songs:";
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(20, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(32, 24);
            this.panel1.TabIndex = 15;
            this.panel1.Click += new System.EventHandler(this.mLyricPanel_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(104, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(136, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Song Configuration Panel";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 16);
            this.label2.TabIndex = 8;
            this.label2.Text = "Title:";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(16, 84);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(32, 16);
            this.label3.TabIndex = 9;
            this.label3.Text = "Info:";
            // 
            // mLyricPanel
            // 
            this.mLyricPanel.Controls.Add(this.panel1);
            this.mLyricPanel.Location = new System.Drawing.Point(72, 116);
            this.mLyricPanel.Name = "mLyricPanel";
            this.mLyricPanel.Size = new System.Drawing.Size(32, 24);
            this.mLyricPanel.TabIndex = 13;
            this.mLyricPanel.Click += new System.EventHandler(this.mLyricPanel_Click);
            // 
            // mSSPDirBrowser
            // 
            this.mSSPDirBrowser.Description = "Select Directory";
            this.mSSPDirBrowser.ShowNewFolderButton = false;
            this.mSSPDirBrowser.HelpRequest += new System.EventHandler(this.mSSPDirBrowser_HelpRequest);
            // 
            // mSSPSongPath
            // 
            this.mSSPSongPath.Location = new System.Drawing.Point(96, 240);
            this.mSSPSongPath.Name = "mSSPSongPath";
            this.mSSPSongPath.Size = new System.Drawing.Size(144, 20);
            this.mSSPSongPath.TabIndex = 17;
            this.mSSPSongPath.Text = "";
            this.mSSPSongPath.TextChanged += new System.EventHandler(this.mSSPSongPath_TextChanged);
            // 
            // mOutlinePanel
            // 
            this.mOutlinePanel.Location = new System.Drawing.Point(72, 152);
            this.mOutlinePanel.Name = "mOutlinePanel";
            this.mOutlinePanel.Size = new System.Drawing.Size(32, 24);
            this.mOutlinePanel.TabIndex = 13;
            this.mOutlinePanel.Click += new System.EventHandler(this.mOutlinePanel_Click);
            // 
            // mInfoPanel
            // 
            this.mInfoPanel.Location = new System.Drawing.Point(72, 80);
            this.mInfoPanel.Name = "mInfoPanel";
            this.mInfoPanel.Size = new System.Drawing.Size(32, 24);
            this.mInfoPanel.TabIndex = 12;
            this.mInfoPanel.Click += new System.EventHandler(this.mInfoPanel_Click);
            // 
            // mBackgroundSel
            // 
            this.mBackgroundSel.Location = new System.Drawing.Point(88, 192);
            this.mBackgroundSel.Name = "mBackgroundSel";
            this.mBackgroundSel.Size = new System.Drawing.Size(240, 40);
            this.mBackgroundSel.TabIndex = 15;
            // 
            // mSSPBrowseBtn
            // 
            this.mSSPBrowseBtn.Location = new System.Drawing.Point(248, 240);
            this.mSSPBrowseBtn.Name = "mSSPBrowseBtn";
            this.mSSPBrowseBtn.TabIndex = 18;
            this.mSSPBrowseBtn.Text = "Browse...";
            this.mSSPBrowseBtn.Click += new System.EventHandler(this.mSSPBrowseBtn_Click);
            // 
            // SongConfigPanel
            // 
            this.Controls.Add(this.label8);
            this.Controls.Add(this.mSSPBrowseBtn);
            this.Controls.Add(this.mSSPSongPath);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.mTitlePanel);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.mInfoPanel);
            this.Controls.Add(this.mLyricPanel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.mBackgroundSel);
            this.Controls.Add(this.mOutlinePanel);
            this.Name = "SongConfigPanel";
            this.Size = new System.Drawing.Size(336, 328);
            this.Load += new System.EventHandler(this.SongConfigPanel_Load);
            this.mLyricPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Each swatch shows its colour through BackColor, so the panels themselves hold the
        /// pending values until UpdateSettings reads them back.
        /// </summary>
        public void Reset()
        {
            this.mTitlePanel.BackColor = StanzaSlide.TitleColor;
            this.mInfoPanel.BackColor = StanzaSlide.InfoColor;
            this.mLyricPanel.BackColor = StanzaSlide.LyricColor;
            this.mOutlinePanel.BackColor = StanzaSlide.OutlineColor;
            this.mBackgroundSel.SetBackground(StanzaSlide.SBackground);

            this.mSSPSongPath.Text = SongModule.SSPSongPath;
           
        }

        public void UpdateSettings()
        {
            StanzaSlide.TitleColor = this.mTitlePanel.BackColor;
            StanzaSlide.InfoColor = this.mInfoPanel.BackColor;
            StanzaSlide.LyricColor = this.mLyricPanel.BackColor;
            StanzaSlide.OutlineColor = this.mOutlinePanel.BackColor;

            StanzaSlide.SBackground = mBackgroundSel.Background;


            // String.Compare is case-sensitive, so changing only the case, as in "C:\Songs" to
            // "c:\songs", still counts as a change and reloads the songs. An identical path skips
            // the reload.
            if (String.Compare(SongModule.SSPSongPath, mSSPSongPath.Text) != 0)
            {
                SongModule.SSPSongPath = mSSPSongPath.Text;
                mSongModule.ReloadSongs();
            }

        }

        /// <summary>
        /// Writes the static values, so a maintainer must call UpdateSettings first for control
        /// edits to be saved.
        /// </summary>
        public void WriteSettings(XmlWriter vWriter)
        {
            vWriter.WriteStartElement("StanzaSlide");
            vWriter.WriteAttributeString("SSPSongPath", SongModule.SSPSongPath);
            vWriter.WriteAttributeString("TitleColor", Util.SerializeColor(StanzaSlide.TitleColor));   
            vWriter.WriteAttributeString("InfoColor", Util.SerializeColor(StanzaSlide.InfoColor));
            vWriter.WriteAttributeString("LyricColor", Util.SerializeColor(StanzaSlide.LyricColor));
            vWriter.WriteAttributeString("OutlineColor", Util.SerializeColor(StanzaSlide.OutlineColor));
            // Written under the name "Background", which ReadSettings passes to
            // Util.ReadBackground to get the same value back.
            Util.WriteBackground(vWriter, "Background", StanzaSlide.SBackground);
            vWriter.WriteEndElement();        
        }

        public void ReadSettings(XmlElement vRoot)
        {
            XmlNodeList vNodes;

            // GetElementsByTagName searches all descendants, so a StanzaSlide element at any depth
            // matches. When several match, only the first is read; when none match, the statics
            // keep their values.
            vNodes = vRoot.GetElementsByTagName("StanzaSlide");
            if (vNodes.Count >= 1)
            {
                XmlElement vNode = vNodes[0] as XmlElement;
               
                    // A missing attribute comes back from GetAttribute as an empty string and is
                    // stored as it is.
                    SongModule.SSPSongPath = vNode.GetAttribute("SSPSongPath");                    
                    StanzaSlide.SBackground = Util.ReadBackground(mPresentation, vNode, "Background");
                    StanzaSlide.TitleColor = Util.DeserializeColor(vNode.GetAttribute("TitleColor"));
                    StanzaSlide.InfoColor = Util.DeserializeColor(vNode.GetAttribute("InfoColor"));
                    StanzaSlide.LyricColor = Util.DeserializeColor(vNode.GetAttribute("LyricColor"));
                    StanzaSlide.OutlineColor = Util.DeserializeColor(vNode.GetAttribute("OutlineColor"));
            }

            // Runs whether or not an element was found. Reset brings the controls in line with
            // what was read, and songs reload even if the path did not change, unlike
            // UpdateSettings.
            Reset();
            mSongModule.ReloadSongs();
        }

        #region Handlers

        private void SongConfigPanel_Load(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Each colour swatch works the same way: the dialog opens on the swatch's current colour,
        /// and only OK changes it. Nothing reaches StanzaSlide until UpdateSettings runs.
        /// </summary>
        private void mTitlePanel_Click(object sender, System.EventArgs e)
        {
            ColorDialog vDialog = new ColorDialog();
            vDialog.Color = this.mTitlePanel.BackColor;
            if (vDialog.ShowDialog(this) == DialogResult.OK)
                this.mTitlePanel.BackColor = vDialog.Color;        
            // A new dialog is created on each click, so it is disposed here whether or not OK was
            // pressed.
            vDialog.Dispose();
        }

        private void mInfoPanel_Click(object sender, System.EventArgs e)
        {
            ColorDialog vDialog = new ColorDialog();
            vDialog.Color = this.mInfoPanel.BackColor;
            if (vDialog.ShowDialog(this) == DialogResult.OK)
                this.mInfoPanel.BackColor = vDialog.Color;
            vDialog.Dispose();
        }

        /// <summary>
        /// Also wired to the nested panel1, so a click on either panel edits mLyricPanel's colour
        /// whatever the sender is.
        /// </summary>
        private void mLyricPanel_Click(object sender, System.EventArgs e)
        {
            ColorDialog vDialog = new ColorDialog();
            vDialog.Color = this.mLyricPanel.BackColor;
            if (vDialog.ShowDialog(this) == DialogResult.OK)
                this.mLyricPanel.BackColor = vDialog.Color;        
            vDialog.Dispose();
        }

        private void mSSPSongPath_TextChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// The chosen folder only fills the text box; it is applied when UpdateSettings compares it
        /// with the stored path.
        /// </summary>
        private void mSSPBrowseBtn_Click(object sender, System.EventArgs e)
        {
            if (mSSPDirBrowser.ShowDialog(this) == DialogResult.OK)
            {
                this.mSSPSongPath.Text = mSSPDirBrowser.SelectedPath;             
            }       
        }

        private void mSSPDirBrowser_HelpRequest(object sender, System.EventArgs e)
        {


        }

        private void mOutlinePanel_Click(object sender, System.EventArgs e)
        {
            ColorDialog vDialog = new ColorDialog();
            vDialog.Color = this.mOutlinePanel.BackColor;
            if (vDialog.ShowDialog(this) == DialogResult.OK)
                this.mOutlinePanel.BackColor = vDialog.Color;
            vDialog.Dispose();
        }

        #endregion
    }
}
