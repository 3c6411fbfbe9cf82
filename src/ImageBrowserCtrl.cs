/*
 * Shows the My Pictures folder and every directory listed in the image module as directory trees,
 * and lists the image files of the selected directory. Selecting a file shows a scaled preview, a
 * double click makes it the current slide, and dragging it out of the list starts a copy drag of
 * an ImageProgramItem. Each tree node's Tag holds a full directory path, and the file list holds
 * bare file names, so file paths are rebuilt by joining the two. The module's SettingsChanged
 * event rebuilds the whole tree.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using EvraLix.FlipShow;

namespace EvraLix.FlipShow
{
	/// <summary>
	/// Allows the user to choose an image from a list of directories.
	/// </summary>
	public partial class ImageBrowserCtrl : System.Windows.Forms.UserControl
	{
		private FlipShow mApp;
		private ImageModule mImageModule;
		private System.Windows.Forms.PictureBox mImagePreviewCtrl;
		private System.Windows.Forms.ListBox mFileListCtrl;
		private System.Windows.Forms.TreeView mDirectoryTreeCtrl;
		private System.Drawing.Rectangle mDragBoxFromMouseDown;
		/// <summary>
		/// Index of the list item under the last left mouse press; it stays -1 until the first
		/// mouse down sets it through the out parameter of Util.DragBox.
		/// </summary>
		private int mItemToDrag = -1;
		private System.ComponentModel.Container components = null;

		public ImageBrowserCtrl ( FlipShow vApp, ImageModule vImageModule )
		{
			mImageModule = vImageModule;
			mApp = vApp;
			InitializeComponent();
			// The tree is filled once here, before subscribing, so it has content right away; each
			// later settings change clears it and fills it again.
			OnSettingsChanged();
			mImageModule.SettingsChanged += new ImageModule.SettingsChangedHandler( OnSettingsChanged );
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.mDirectoryTreeCtrl = new System.Windows.Forms.TreeView();
			this.mFileListCtrl = new System.Windows.Forms.ListBox();
			this.mImagePreviewCtrl = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// mDirectoryTreeCtrl
			// 
			this.mDirectoryTreeCtrl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.mDirectoryTreeCtrl.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
				| System.Windows.Forms.AnchorStyles.Right ) );
			this.mDirectoryTreeCtrl.ImageIndex = -1;
			this.mDirectoryTreeCtrl.Location = new System.Drawing.Point( 0, 24 );
			this.mDirectoryTreeCtrl.Name = "mDirectoryTreeCtrl";
			this.mDirectoryTreeCtrl.SelectedImageIndex = -1;
			this.mDirectoryTreeCtrl.Size = new System.Drawing.Size( 180, 100 );
			this.mDirectoryTreeCtrl.TabIndex = 0;
			this.mDirectoryTreeCtrl.AfterSelect += new System.Windows.Forms.TreeViewEventHandler( this.mDirectoryTreeCtrl_AfterSelect );
			// 
			// mFileListCtrl
			// 
			this.mFileListCtrl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.mFileListCtrl.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
				| System.Windows.Forms.AnchorStyles.Right ) );
			this.mFileListCtrl.Location = new System.Drawing.Point( 0, 135 );
			this.mFileListCtrl.Name = "mFileListCtrl";
			this.mFileListCtrl.Size = new System.Drawing.Size( 180, 95 );
			this.mFileListCtrl.TabIndex = 1;
			this.mFileListCtrl.Sorted = true;
			this.mFileListCtrl.MouseDown += new System.Windows.Forms.MouseEventHandler( this.mFileListCtrl_MouseDown );
			this.mFileListCtrl.DoubleClick += new System.EventHandler( this.mFileListCtrl_DoubleClick );
			this.mFileListCtrl.MouseMove += new System.Windows.Forms.MouseEventHandler( this.MFileListCtrlMouseMove );
			this.mFileListCtrl.SelectedIndexChanged += new System.EventHandler( this.mFileListCtrl_SelectedIndexChanged );
			// 
			// mImagePreviewCtrl
			// 
			this.mImagePreviewCtrl.Location = new System.Drawing.Point( 0, 240 );
			this.mImagePreviewCtrl.Name = "mImagePreviewCtrl";
			this.mImagePreviewCtrl.Size = new System.Drawing.Size( 120, 90 );
			this.mImagePreviewCtrl.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.mImagePreviewCtrl.BackColor = Color.Black;
			this.mImagePreviewCtrl.TabIndex = 2;
			// 
			// ImageBrowserCtrl
			// 
			this.Controls.Add( this.mImagePreviewCtrl );
			this.Controls.Add( this.mFileListCtrl );
			this.Controls.Add( this.mDirectoryTreeCtrl );
			this.Name = "ImageBrowserCtrl";
			this.Size = new System.Drawing.Size( 380, 330 );
			this.ResumeLayout( false );
		}

		private void OnSettingsChanged ()
		{
			mDirectoryTreeCtrl.Nodes.Clear();
			// My Pictures is always added first, so when it can be read, Nodes[0] below is that
			// folder.
			AddDirectory( null, Environment.GetFolderPath( Environment.SpecialFolder.MyPictures ) );

			for( int i = 0; i < mImageModule.DirectoryCount; i++ )
			{
				AddDirectory( null, mImageModule.GetDirectory( i ) );
			}

			// Nodes[0] throws when the tree is empty, for example when no root path could be read.
			// Setting SelectedNode raises AfterSelect, which fills the file list.
			try
			{
				mDirectoryTreeCtrl.SelectedNode = mDirectoryTreeCtrl.Nodes[0];
			}
			catch
			{
				// Ignore - if no elements are there then ignore
			}
		}

		/// <summary>
		/// Walks the whole subtree eagerly, one node per directory. Root nodes show the full path
		/// and child nodes only the name, but every Tag holds the full path. Any exception (missing
		/// folder, no access) silently ends that branch; a node added just before GetDirectories
		/// throws stays in the tree without children.
		/// </summary>
		private void AddDirectory ( TreeNode vParent, string vPath )
		{
			try
			{
				DirectoryInfo vDirInfo = new DirectoryInfo( vPath );
				TreeNode vNewNode = null;
				if( vParent == null )
				{
					vNewNode = mDirectoryTreeCtrl.Nodes.Add( vDirInfo.FullName );
					vNewNode.Tag = vDirInfo.FullName;
				}
				else
				{
					vNewNode = vParent.Nodes.Add( vDirInfo.Name );
					vNewNode.Tag = vDirInfo.FullName;
				}
				DirectoryInfo[] vDirectories = vDirInfo.GetDirectories();
				foreach( DirectoryInfo vDir in vDirectories )
				{
					AddDirectory( vNewNode, vDir.FullName );
				}
			}
			catch
			{
			}
		}

		private void mDirectoryTreeCtrl_AfterSelect( object sender, TreeViewEventArgs e )
		{
			mFileListCtrl.Items.Clear();

			if( mDirectoryTreeCtrl.SelectedNode == null )
				return;
			// Check if the node has been populated yet
			if( !( mDirectoryTreeCtrl.SelectedNode.Tag is string ) )
				return;

			try
			{
				string[] vSupportedFormats = new string[]{ "*.jpg", "*.jpeg", "*.png", "*.gif", "*.bmp", "*.tiff", "*.tif" };
				DirectoryInfo vDirInfo = new DirectoryInfo( mDirectoryTreeCtrl.SelectedNode.Tag as string );
				// Files must be read in different batches due to limitation of C# DirectoryInfo
				foreach( string vFormat in vSupportedFormats )
				{
					// A file that two patterns match (*.tif also finds .tiff) is listed once. The list
					// is Sorted, so entries end up in name order regardless of pattern.
					FileInfo[] vFiles = vDirInfo.GetFiles( vFormat );
					foreach( FileInfo vFile in vFiles )
					{
						if( !mFileListCtrl.Items.Contains( vFile.Name ) )
							mFileListCtrl.Items.Add( vFile.Name );
					}
				}
			}
			catch ( Exception )
			{
			}
		}

		private void mFileListCtrl_SelectedIndexChanged( object sender, EventArgs e )
		{
			try
			{
				// Free the old image
				if( mImagePreviewCtrl.Image != null )
				{
					mImagePreviewCtrl.Image.Dispose();
				}

				// With no selection, SelectedIndex is -1 and Items[-1] throws; the catch then
				// clears the preview, so the image disposed above is never left on display.
				Bitmap vImage = new Bitmap( GetSelectedFilePath() );

				// Scales the image to fit the preview with its aspect ratio kept. With a 120x90
				// preview (ratio 1.33), an 800x600 image (1.33) is not narrower, so scale =
				// 120/800 = 0.15 gives 120x90; a 600x800 image (0.75) gives scale = 90/800 =
				// 0.1125, so 67x90 after truncation.
				float vThumbScale = 0;
				// Determine limiting dimension
				if( (float)mImagePreviewCtrl.Width / (float)mImagePreviewCtrl.Height >
					(float)vImage.Width/(float)vImage.Height )
				{
					// Height is limiting dimension
					vThumbScale = (float)mImagePreviewCtrl.Height / (float)vImage.Height;
				}
				else
				{
					// Width is limiting dimension
					vThumbScale = (float)mImagePreviewCtrl.Width / (float)vImage.Width;
				}

				// The thumbnail is a separate image, so the full-size bitmap can be disposed right
				// after.
				mImagePreviewCtrl.Image = vImage.GetThumbnailImage( (int)( vImage.Width * vThumbScale ), (int)( vImage.Height * vThumbScale ), new Image.GetThumbnailImageAbort( ThumbnailCallback ), IntPtr.Zero );
				vImage.Dispose();
			}
			catch
			{
				mImagePreviewCtrl.Image = null;
			}
		}

		// Returns the path of selected file
		private string GetSelectedFilePath ()
		{
			return( GetFilePath( mFileListCtrl.SelectedIndex ) );
		}

		// Returns the path of specified file
		private string GetFilePath ( int vItem )
		{
			// Requires a selected directory node; the Tag path and the file name are joined with
			// '/'.
			return( (mDirectoryTreeCtrl.SelectedNode.Tag as string) + '/' + (mFileListCtrl.Items[ vItem ] as string) );
		}

		/// <summary>
		/// Required by GetThumbnailImage; returning false means thumbnail creation is never
		/// aborted.
		/// </summary>
		private bool ThumbnailCallback()
		{
			return( false );
		}

		private void mFileListCtrl_DoubleClick( object sender, System.EventArgs e )
		{
			try
			{
				mApp.Presentation.ChangeSlide( new ImageSlide( mApp.Presentation, GetSelectedFilePath(), false ) );
			}
			catch( Exception )
			{
				// There could be a failture for memory (image too big) or a not a valid file type.
				MessageBox.Show( "Unable to create slide, image could be too big or of an unrecognized file type" );
			}
		}

		/// <summary>
		/// A drag begins only while the left button is down, a press box has been recorded, and the
		/// pointer has left that box; mItemToDrag from the last mouse down picks the dragged file.
		/// </summary>
		private void MFileListCtrlMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Start a drag && drop operation when an item have been pressed and
			// the mouse has moved out of the rectangle.
			if( ( ( e.Button & System.Windows.Forms.MouseButtons.Left )
				== System.Windows.Forms.MouseButtons.Left )
				&& mDragBoxFromMouseDown != Rectangle.Empty
				&& !mDragBoxFromMouseDown.Contains( e.X, e.Y ) )
			{
				// Start drag and drop
				mFileListCtrl.DoDragDrop( new ImageProgramItem( mApp.Presentation, mFileListCtrl.Items[ mItemToDrag ] as string, GetFilePath( mItemToDrag ) ) ,
					System.Windows.Forms.DragDropEffects.Copy );
			}
		}

		/// <summary>
		/// Records the pressed item and the drag box around the point.
		/// </summary>
		private void mFileListCtrl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			mDragBoxFromMouseDown = Util.DragBox(mFileListCtrl, e.X, e.Y, out mItemToDrag);
		}
	}
}
