/*
 * A user control that lets the user pick a video from disk and either show it at once or drag it
 * into a program. A directory tree holds the user's My Videos folder and every configured
 * directory, each with its subfolders. Selecting a node fills the sorted list with that folder's
 * video files, and the list's full paths are built from the node's Tag. A double-click builds a
 * single-use slide, while a drag carries a program item. The tree is rebuilt whenever the module
 * raises SettingsChanged.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace EvraLix.FlipShow
{
	public partial class VideoBrowserCtrl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ListBox mFileListCtrl;
		private System.Windows.Forms.TreeView mDirectoryTreeCtrl;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Owner whose Presentation receives the new slides and the dragged items.
		/// </summary>
		private FlipShow mApp;
		private VideoModule mVideoModule;
		/// <summary>
		/// Drag threshold box from the last mouse-down; moving outside it with the left button held
		/// starts the drag.
		/// </summary>
		private Rectangle mDragBoxFromMouseDown = new Rectangle();
		/// <summary>
		/// List index of the item pressed at mouse-down, as given by Util.DragBox.
		/// </summary>
		private int mItemToDrag = -1;

		public VideoBrowserCtrl(FlipShow vApp, VideoModule vVideoModule)
		{
			mVideoModule = vVideoModule;
			mApp = vApp;

			InitializeComponent();			
			// Fills the tree once before subscribing, so the control is populated even if settings
			// never change afterwards.
			OnSettingsChanged();
			mVideoModule.SettingsChanged += new VideoModule.SettingsChangedHandler(OnSettingsChanged);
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
            this.mDirectoryTreeCtrl = new System.Windows.Forms.TreeView();
            this.mFileListCtrl = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // mDirectoryTreeCtrl
            // 
            this.mDirectoryTreeCtrl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mDirectoryTreeCtrl.ImageIndex = -1;
            this.mDirectoryTreeCtrl.Location = new System.Drawing.Point(0, 24);
            this.mDirectoryTreeCtrl.Name = "mDirectoryTreeCtrl";
            this.mDirectoryTreeCtrl.SelectedImageIndex = -1;
            this.mDirectoryTreeCtrl.Size = new System.Drawing.Size(370, 80);
            this.mDirectoryTreeCtrl.TabIndex = 0;
            this.mDirectoryTreeCtrl.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.mDirectoryTreeCtrl_AfterSelect);
            // 
            // mFileListCtrl
            // 
            this.mFileListCtrl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mFileListCtrl.Location = new System.Drawing.Point(0, 112);
            this.mFileListCtrl.Name = "mFileListCtrl";
            this.mFileListCtrl.Size = new System.Drawing.Size(370, 238);
            this.mFileListCtrl.TabIndex = 1;
            this.mFileListCtrl.Sorted = true;
            this.mFileListCtrl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mFileListCtrl_MouseDown);
            this.mFileListCtrl.DoubleClick += new System.EventHandler(this.mFileListCtrl_DoubleClick);
            this.mFileListCtrl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MFileListCtrlMouseMove);
            // 
            // VideoBrowserCtrl
            // 
            this.Controls.Add(this.mFileListCtrl);
            this.Controls.Add(this.mDirectoryTreeCtrl);
            this.Name = "VideoBrowserCtrl";
            this.Size = new System.Drawing.Size(380, 330);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Rebuilds the tree from scratch. My Videos always comes first, then the module's
		/// directories in their stored order.
		/// </summary>
		private void OnSettingsChanged()
		{
			mDirectoryTreeCtrl.Nodes.Clear();
			this.AddDirectory(null, Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/My Videos");
			for( int i=0; i<mVideoModule.DirectoryCount; i++)
				this.AddDirectory(null, mVideoModule.GetDirectory(i));
			try
			{
				// Selecting a node raises AfterSelect, which fills the file list. When the tree
				// has no nodes, indexing throws and the empty catch leaves the list empty.
				mDirectoryTreeCtrl.SelectedNode = mDirectoryTreeCtrl.Nodes[0];
			}
			catch{};
		}

		/// <summary>
		/// Adds one node for vPath and recurses into its subfolders, so the whole subtree is loaded
		/// up front. Root nodes show the full path and child nodes only the folder name, but Tag
		/// always holds the full path. A folder that throws (missing, access denied) stops only its
		/// own branch; nodes already added stay.
		/// </summary>
		private void AddDirectory( TreeNode vParent, string vPath)
		{
			try
			{
				DirectoryInfo lDI = new DirectoryInfo(vPath);
				TreeNode lTN = null;
				if( vParent == null)
				{
					lTN = mDirectoryTreeCtrl.Nodes.Add( lDI.FullName);		
					lTN.Tag = lDI.FullName;
				}
				else
				{
					lTN = vParent.Nodes.Add( lDI.Name);
					lTN.Tag = lDI.FullName;
				}
				DirectoryInfo[] lDIs = lDI.GetDirectories();
				foreach( DirectoryInfo lItem in lDIs)
					AddDirectory(lTN, lItem.FullName);
			}
			catch{};
		}

		private void mDirectoryTreeCtrl_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// The list is cleared first, so an invalid selection or a read error leaves it empty
			// rather than stale.
			this.mFileListCtrl.Items.Clear();
			if( this.mDirectoryTreeCtrl.SelectedNode == null)
				return;

			if( ! ( this.mDirectoryTreeCtrl.SelectedNode.Tag is string))
				return;

			try
			{
				// Each pattern is searched separately, and the list's Sorted flag merges the
				// results alphabetically.
				string[] lFileTypes = { "*.avi", "*.rm", "*.wmv", "*.mpeg", "*.mpg"};
				DirectoryInfo lDI = new DirectoryInfo( this.mDirectoryTreeCtrl.SelectedNode.Tag as string);
				foreach( string lFileType in lFileTypes)
				{
					FileInfo[] lFIs = lDI.GetFiles( lFileType);
					foreach( FileInfo lFI in lFIs)
						this.mFileListCtrl.Items.Add(lFI.Name);
				}
			}
			catch(Exception)
			{
				//Fail silently
			}
		}

		private string GetSelectedFilePath()
		{
			return this.GetFilePath( this.mFileListCtrl.SelectedIndex);
		}

		private string GetFilePath( int vItem)
		{
			// Joins the selected node's full path, '/', and the list entry's file name. An index
			// of -1 (no selection) makes the Items lookup throw.
			return ( this.mDirectoryTreeCtrl.SelectedNode.Tag as string) + '/' + ( mFileListCtrl.Items[vItem] as string);
		}

		private void mFileListCtrl_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
				// The false flag marks the slide single-use, so it disposes itself after its last
				// transition out. Any failure here, including no selected file, ends in the
				// message box.
				this.mApp.Presentation.ChangeSlide(new VideoSlide( this.mApp.Presentation, this.GetSelectedFilePath(), false));
			}
			catch(Exception)
			{
				MessageBox.Show("Unable to open video file. Possibly, unrecognized file type.");
			}
		}

		private void MFileListCtrlMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (( e.Button &  MouseButtons.Left) == MouseButtons.Left)
			{
				if( mDragBoxFromMouseDown != Rectangle.Empty && ! mDragBoxFromMouseDown.Contains( e.X, e.Y))
				{
					try
					{
						// The item's title is the bare file name and its path the full path; the
						// drop target receives it as a copy.
						this.mFileListCtrl.DoDragDrop( new VideoProgramItem( this.mApp.Presentation, mFileListCtrl.Items[mItemToDrag] as string, GetFilePath( mItemToDrag)), DragDropEffects.Copy);
					}
					catch(Exception lException)
					{
						MessageBox.Show("Unable to drag the video: " + lException.Message);
					}
				}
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
