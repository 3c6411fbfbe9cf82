/*
 * A settings page for the video module that edits a private copy of its directory list. Reset
 * copies the module's directories into the list box, and Add/Remove change only that list.
 * UpdateSettings writes the list back into the module and raises SettingsChanged. WriteSettings
 * and ReadSettings wrap the module's own XML in a VideoModuleConfig element, and reading also
 * refreshes the list and notifies listeners.
 */
using System;
using Microsoft.Win32;
using System.Xml;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace EvraLix.FlipShow
{
	/// <summary>
	/// Edits a separate list in the list box; the module changes only in UpdateSettings or
	/// ReadSettings.
	/// </summary>
	public class VideoConfigPanel : System.Windows.Forms.UserControl , IConfigurationPanel
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListBox mDirectoryListCtrl;
		private System.Windows.Forms.Button mAddBtn;
		private System.Windows.Forms.Button mRemoveBtn;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Created with the panel and disposed in Dispose alongside the designer components.
		/// </summary>
		private System.Windows.Forms.FolderBrowserDialog mDirBrowser = new System.Windows.Forms.FolderBrowserDialog();
		private VideoModule mVideoModule;
		private System.ComponentModel.Container components = null;

		public VideoConfigPanel(VideoModule vVideoModule)
		{
			mVideoModule = vVideoModule;
			InitializeComponent();		
			mDirBrowser.Description = "Add Directory";
			this.Reset();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				mDirBrowser.Dispose();
			}
			base.Dispose( disposing );
		}


		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.label2 = new System.Windows.Forms.Label();
            this.mRemoveBtn = new System.Windows.Forms.Button();
            this.mAddBtn = new System.Windows.Forms.Button();
            this.mDirectoryListCtrl = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(88, 16);
            this.label2.TabIndex = 4;
            this.label2.Text = "Directories:";
            // 
            // mRemoveBtn
            // 
            this.mRemoveBtn.Location = new System.Drawing.Point(312, 96);
            this.mRemoveBtn.Name = "mRemoveBtn";
            this.mRemoveBtn.TabIndex = 3;
            this.mRemoveBtn.Text = "Remove";
            this.mRemoveBtn.Click += new System.EventHandler(this.MRemoveBtnClick);
            // 
            // mAddBtn
            // 
            this.mAddBtn.Location = new System.Drawing.Point(312, 64);
            this.mAddBtn.Name = "mAddBtn";
            this.mAddBtn.TabIndex = 2;
            this.mAddBtn.Text = "Add...";
            this.mAddBtn.Click += new System.EventHandler(this.MAddBtnClick);
            // 
            // mDirectoryListCtrl
            // 
            this.mDirectoryListCtrl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mDirectoryListCtrl.HorizontalScrollbar = true;
            this.mDirectoryListCtrl.Location = new System.Drawing.Point(16, 64);
            this.mDirectoryListCtrl.Name = "mDirectoryListCtrl";
            this.mDirectoryListCtrl.Size = new System.Drawing.Size(288, 236);
            this.mDirectoryListCtrl.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(128, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(144, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Video Configuration Panel";
            // 
            // VideoConfigPanel
            // 
            this.Controls.Add(this.label2);
            this.Controls.Add(this.mRemoveBtn);
            this.Controls.Add(this.mAddBtn);
            this.Controls.Add(this.mDirectoryListCtrl);
            this.Controls.Add(this.label1);
            this.Name = "VideoConfigPanel";
            this.Size = new System.Drawing.Size(400, 328);
            this.ResumeLayout(false);

        }
		#endregion

		#region IConfigurationPanel Members
		public void Reset()
		{
			this.mDirectoryListCtrl.Items.Clear();
			for( int i=0; i<mVideoModule.DirectoryCount; i++)
				this.mDirectoryListCtrl.Items.Add(mVideoModule.GetDirectory(i));		
		}

		public void UpdateSettings()
		{
			// Replaces the module's list wholesale in list-box order, then notifies listeners such
			// as the browser tree so they rebuild.
			mVideoModule.ClearDirectoryList();
			foreach( string lEntry in this.mDirectoryListCtrl.Items)
				mVideoModule.AddDirectory(lEntry);
			mVideoModule.UpdateSettings();
		}

		public void WriteSettings(XmlWriter vWriter)
		{
			vWriter.WriteStartElement("VideoModuleConfig");
			mVideoModule.WriteSettings(vWriter);
			vWriter.WriteEndElement();
		}

		/// <summary>
		/// Only the first VideoModuleConfig element is read, and its first child node is handed to
		/// the module's deserializer. Without such an element the module keeps its current list.
		/// Either way the list box is reloaded and SettingsChanged fires.
		/// </summary>
		public void ReadSettings(XmlElement vRoot)
		{
			XmlNodeList lVideoModuleConfig  = vRoot.GetElementsByTagName("VideoModuleConfig");
			if( lVideoModuleConfig.Count >= 1)
			{
				XmlElement lChildRoot = lVideoModuleConfig[0] as XmlElement;
				XmlReader lReader = new XmlNodeReader(lChildRoot.ChildNodes[0]);
				mVideoModule.ReadSettings(lReader);
			}			
			this.Reset();
			this.mVideoModule.UpdateSettings();
		}
		#endregion

		private void MAddBtnClick(object sender, System.EventArgs e)
		{
			if( this.mDirBrowser.ShowDialog(this) == DialogResult.OK)
				this.mDirectoryListCtrl.Items.Add(this.mDirBrowser.SelectedPath);
		}

		private void MRemoveBtnClick(object sender, System.EventArgs e)
		{
			// The bounds check makes Remove with nothing selected (index -1) do nothing.
			if( this.mDirectoryListCtrl.SelectedIndex >= 0 && this.mDirectoryListCtrl.SelectedIndex < this.mDirectoryListCtrl.Items.Count)
				this.mDirectoryListCtrl.Items.RemoveAt( this.mDirectoryListCtrl.SelectedIndex);
		}
	}
}
