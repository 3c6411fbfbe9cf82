/*
 * Edits a working copy of the image module's directory list in a ListBox. Reset copies the
 * module's list into the box, and UpdateSettings copies the box back into the module and raises
 * its SettingsChanged event. Add and Remove change only the box until UpdateSettings runs.
 * WriteSettings and ReadSettings wrap the module's own XML in an ImageModuleConfig element.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using EvraLix.FlipShow;
using System.Xml;

namespace EvraLix.FlipShow
{
	/// <summary>
	/// A configuration panel for the ImageModule
	/// </summary>
	public class ImageConfigPanel : System.Windows.Forms.UserControl, IConfigurationPanel
	{
		private ImageModule mImageModule;
		/// <summary>
		/// One dialog is reused for every Add click and disposed with the panel.
		/// </summary>
		private FolderBrowserDialog mDirBrowser = new FolderBrowserDialog();
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListBox mDirectoryListCtrl;
		private System.Windows.Forms.Button mAddBtn;
		private System.Windows.Forms.Button mRemoveBtn;
		private System.Windows.Forms.Label label2;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Create a new ImageConfigPanel
		/// </summary>
		/// <param name="vImageModule">A reference to the corresponding module.</param>
		public ImageConfigPanel ( ImageModule vImageModule )
		{
			mImageModule = vImageModule;
			InitializeComponent();
			mDirBrowser.Description = "Add Directory";
			Reset();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(  components != null )
				{
					components.Dispose();
				}
				mDirBrowser.Dispose();
			}
			base.Dispose( disposing );
		}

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
			this.label2.Location = new System.Drawing.Point( 16, 40 );
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size( 88, 16 );
			this.label2.TabIndex = 4;
			this.label2.Text = "Directories:";
			// 
			// mRemoveBtn
			// 
			this.mRemoveBtn.Location = new System.Drawing.Point( 312, 96 );
			this.mRemoveBtn.Name = "mRemoveBtn";
			this.mRemoveBtn.TabIndex = 3;
			this.mRemoveBtn.Text = "Remove";
			this.mRemoveBtn.Click += new System.EventHandler( this.MRemoveBtnClick );
			// 
			// mAddBtn
			// 
			this.mAddBtn.Location = new System.Drawing.Point( 312, 64 );
			this.mAddBtn.Name = "mAddBtn";
			this.mAddBtn.TabIndex = 2;
			this.mAddBtn.Text = "Add...";
			this.mAddBtn.Click += new System.EventHandler( this.MAddBtnClick );
			// 
			// mDirectoryListCtrl
			// 
			this.mDirectoryListCtrl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.mDirectoryListCtrl.HorizontalScrollbar = true;
			this.mDirectoryListCtrl.Location = new System.Drawing.Point( 16, 64 );
			this.mDirectoryListCtrl.Name = "mDirectoryListCtrl";
			this.mDirectoryListCtrl.Size = new System.Drawing.Size( 288, 236 );
			this.mDirectoryListCtrl.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point( 128, 8 );
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size( 144, 16 );
			this.label1.TabIndex = 0;
			this.label1.Text = "Image Configuration Panel";
			// 
			// ImageConfigPanel
			// 
			this.Controls.Add( this.label2 );
			this.Controls.Add( this.mRemoveBtn );
			this.Controls.Add( this.mAddBtn );
			this.Controls.Add( this.mDirectoryListCtrl );
			this.Controls.Add( this.label1 );
			this.Name = "ImageConfigPanel";
			this.Size = new System.Drawing.Size( 400, 328 );
			this.ResumeLayout( false );
		}

		#region IConfigPanel Members

		public void Reset ()
		{
			// Clear the previous values
			mDirectoryListCtrl.Items.Clear();

			for( int i = 0; i < mImageModule.DirectoryCount; i++ )
			{
				mDirectoryListCtrl.Items.Add( mImageModule.GetDirectory( i ) );
			}
		}

		public void UpdateSettings ()
		{
			mImageModule.ClearDirectoryList();
			// Replaces the module's list with the box contents in box order; the same directory
			// added twice is kept twice.
			foreach( string vDirectory in mDirectoryListCtrl.Items )
			{
				mImageModule.AddDirectory( vDirectory );
			}
			// Raises SettingsChanged, so listeners such as the image browser rebuild from the new
			// list.
			mImageModule.UpdateSettings();
		}

		public void WriteSettings( XmlWriter vWriter )
		{
			vWriter.WriteStartElement( "ImageModuleConfig" );
			mImageModule.WriteSettings( vWriter );
			vWriter.WriteEndElement();
		}

		public void ReadSettings( XmlElement vRoot )
		{
			XmlNodeList vConfig = vRoot.GetElementsByTagName( "ImageModuleConfig" );
			if( vConfig.Count >= 1 )
			{
				XmlElement vImageConfig = vConfig[0] as XmlElement;
				// Only the first child of the first ImageModuleConfig element is read, as the
				// module's serialized list. With no such element the module keeps its current
				// list, but the box and listeners are still refreshed below.
				XmlReader vReader = new XmlNodeReader( vImageConfig.ChildNodes[0] );
				mImageModule.ReadSettings( vReader );
			}
			Reset();
			mImageModule.UpdateSettings();
		}

		#endregion

		private void MAddBtnClick ( object sender, EventArgs e )
		{
			if( mDirBrowser.ShowDialog(this) == DialogResult.OK )
			{
				mDirectoryListCtrl.Items.Add( mDirBrowser.SelectedPath );
			}
		}

		private void MRemoveBtnClick(object sender, System.EventArgs e)
		{
			// SelectedIndex is -1 when nothing is selected; then nothing is removed.
			if( mDirectoryListCtrl.SelectedIndex >= 0
				&& mDirectoryListCtrl.SelectedIndex < mDirectoryListCtrl.Items.Count )
			{
				mDirectoryListCtrl.Items.RemoveAt( mDirectoryListCtrl.SelectedIndex );
			}
		}
	}
}
