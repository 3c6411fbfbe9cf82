/*
 * Shows the song library in a two-tab control: a Browse tree filtered by a title's first letter,
 * and a Search tree of songs whose lyrics hold every typed word. Both trees put a song node over
 * one child per stanza, tagged with the Song or Stanza object. Selecting a stanza node asks the
 * presentation to change slide, and dragging any node hands over the whole song as a program item.
 * A right-click menu on the Browse tree creates, edits or deletes songs through the SongModule and
 * then rebuilds the tree.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace EvraLix.FlipShow
{
	public class SongBrowserCtrl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.TreeView mSongTreeCtrl;
		private System.Windows.Forms.ContextMenu mContextMenu;
		private System.Windows.Forms.MenuItem mCreateSongItem;
		/// <summary>
		/// Song under the last right-click in the Browse tree, or null when the click hit no node;
		/// read by the Edit and Delete handlers.
		/// </summary>
		private Song mClickedSong = null;
		private System.Windows.Forms.MenuItem mEditSongItem;
		private System.Windows.Forms.MenuItem mDeleteSongItem;
		private FlipShow mApp;
		private SongModule mSongModule;
		private System.Windows.Forms.ComboBox mFirstLetterCmb;
		private System.Windows.Forms.TabControl mTabCtrl;
		private System.Windows.Forms.TabPage mBrowsePage;
		private System.Windows.Forms.TabPage mSearchPage;
		private System.Windows.Forms.TextBox mSearchBoxCtrl;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TreeView mSResultsTreeCtrl;
		private System.Windows.Forms.Button mSearchBtn;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SongBrowserCtrl(FlipShow vApp, SongModule vSongModule)
		{
			// Stored before the letter list is filled, because setting SelectedItem below raises
			// SelectedIndexChanged, whose handler runs EnumerateSongs and reads mSongModule.
			mSongModule = vSongModule;
			mApp = vApp;			
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			this.mSongTreeCtrl.MouseUp += new MouseEventHandler(this.mSongTreeCtrl_MouseUp);
			
			for (char c = 'A'; c <= 'Z'; c++)
			{
				this.mFirstLetterCmb.Items.Add(c);
			}
			this.mFirstLetterCmb.SelectedItem = 'A';
			
			// Rebuilds the Browse tree whenever the module reports songs loaded, and once now for
			// songs already present.
			mSongModule.SongsLoaded += new SongModule.SongsLoadedHandler(this.EnumerateSongs);
			EnumerateSongs();
			
			this.mSongTreeCtrl.ItemDrag += new ItemDragEventHandler(this.mSongTreeCtrl_ItemDrag);
			this.mSResultsTreeCtrl.ItemDrag += new ItemDragEventHandler(this.mSongTreeCtrl_ItemDrag);
		}

		private void mSongTreeCtrl_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
		{
			// Even a stanza node drags its whole owning song: one ParentProgramItem with a
			// StanzaProgramItem child per stanza, in stanza order; any other tag type throws.
			TreeNode node = e.Item as TreeNode;
			Song song = null;
			if (node.Tag is Song)
			{
				song = node.Tag as Song;
			}
			else if (node.Tag is Stanza)
			{
				song = (node.Tag as Stanza).Owner;
			}
			else throw new ApplicationException("Unknown Song Browser TreeNode Tag type");

			ParentProgramItem item = new ParentProgramItem(song.Title);
			foreach (Stanza stanza in song.Stanzas)
			{
				item.Children.Add( new StanzaProgramItem( mApp.Presentation, stanza) );
				
			}
			
			DoDragDrop(item, DragDropEffects.Move | DragDropEffects.Copy);
		}

		/// <summary>
		/// Called during Stanza library load, and whenever changes are made to Stanza library.
		/// </summary>
		private void EnumerateSongs()
		{
			mSongTreeCtrl.Nodes.Clear();
			// With a letter selected, only titles starting with it in either case are listed, e.g.
			// "amazing Grace" under 'A'; if SelectedItem is not a char, every song is listed. The
			// tree is Sorted, so nodes appear in title order.
			if (this.mFirstLetterCmb.SelectedItem is Char)
			{
				char firstLetter = (char)mFirstLetterCmb.SelectedItem;
				foreach( Song song in mSongModule.Songs )
				{
					if (Char.ToUpper(song.Title[0]) == firstLetter)
						this.AddSong(song);
				}
			}
			else
			{
				foreach (Song song in mSongModule.Songs)
				{
					this.AddSong(song);
				}
			}
		}//EnumerateSongs

		private void AddSong(Song vSong)
		{
			TreeNode songNode = new TreeNode(vSong.Title);
			songNode.Tag = vSong;
			
			foreach (Stanza stanza in vSong.Stanzas)
			{
				// The label joins all lines, each followed by a semicolon, e.g. lines "Row" and
				// "Go" give "Row;Go;".
				string label = "";
				foreach (string ln in stanza.Lines)
					label += ln+";";
				TreeNode stanzaNode = new TreeNode(label);
				stanzaNode.Tag = stanza;
				songNode.Nodes.Add(stanzaNode);
			}
			this.mSongTreeCtrl.Nodes.Add(songNode);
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
			this.mSongTreeCtrl = new System.Windows.Forms.TreeView();
			this.mContextMenu = new System.Windows.Forms.ContextMenu();
			this.mCreateSongItem = new System.Windows.Forms.MenuItem();
			this.mEditSongItem = new System.Windows.Forms.MenuItem();
			this.mDeleteSongItem = new System.Windows.Forms.MenuItem();
			this.mFirstLetterCmb = new System.Windows.Forms.ComboBox();
			this.mTabCtrl = new System.Windows.Forms.TabControl();
			this.mBrowsePage = new System.Windows.Forms.TabPage();
			this.mSearchPage = new System.Windows.Forms.TabPage();
			this.mSearchBtn = new System.Windows.Forms.Button();
			this.mSResultsTreeCtrl = new System.Windows.Forms.TreeView();
			this.label1 = new System.Windows.Forms.Label();
			this.mSearchBoxCtrl = new System.Windows.Forms.TextBox();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.mTabCtrl.SuspendLayout();
			this.mBrowsePage.SuspendLayout();
			this.mSearchPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// mSongTreeCtrl
			// 
			this.mSongTreeCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.mSongTreeCtrl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.mSongTreeCtrl.ImageIndex = -1;
			this.mSongTreeCtrl.Location = new System.Drawing.Point(0, 32);
			this.mSongTreeCtrl.Name = "mSongTreeCtrl";
			this.mSongTreeCtrl.SelectedImageIndex = -1;
			this.mSongTreeCtrl.Size = new System.Drawing.Size(160, 150);
			this.mSongTreeCtrl.Sorted = true;
			this.mSongTreeCtrl.TabIndex = 0;
			this.mSongTreeCtrl.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.mSongTreeCtrl_BeforeSelect);
			// 
			// mContextMenu
			// 
			this.mContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.mCreateSongItem,
																						 this.mEditSongItem,
																						 this.mDeleteSongItem});
			// 
			// mCreateSongItem
			// 
			this.mCreateSongItem.Index = 0;
			this.mCreateSongItem.Text = "Create Song";
			this.mCreateSongItem.Click += new System.EventHandler(this.mCreateSongItem_Click);
			// 
			// mEditSongItem
			// 
			this.mEditSongItem.Index = 1;
			this.mEditSongItem.Text = "Edit Song";
			this.mEditSongItem.Click += new System.EventHandler(this.mEditSongItem_Click);
			// 
			// mDeleteSongItem
			// 
			this.mDeleteSongItem.Index = 2;
			this.mDeleteSongItem.Text = "Delete Song";
			this.mDeleteSongItem.Click += new System.EventHandler(this.mDeleteSongItem_Click);
			// 
			// mFirstLetterCmb
			// 
			this.mFirstLetterCmb.Location = new System.Drawing.Point(0, 8);
			this.mFirstLetterCmb.MaxDropDownItems = 27;
			this.mFirstLetterCmb.Name = "mFirstLetterCmb";
			this.mFirstLetterCmb.Size = new System.Drawing.Size(72, 21);
			this.mFirstLetterCmb.TabIndex = 1;
			this.mFirstLetterCmb.Text = "A";
			this.mFirstLetterCmb.SelectedIndexChanged += new System.EventHandler(this.mFirstLetterCmb_SelectedIndexChanged);
			// 
			// mTabCtrl
			// 
			this.mTabCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.mTabCtrl.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
			this.mTabCtrl.Controls.Add(this.mBrowsePage);
			this.mTabCtrl.Controls.Add(this.mSearchPage);
			this.mTabCtrl.Location = new System.Drawing.Point(0, 8);
			this.mTabCtrl.Name = "mTabCtrl";
			this.mTabCtrl.SelectedIndex = 0;
			this.mTabCtrl.Size = new System.Drawing.Size(296, 248);
			this.mTabCtrl.TabIndex = 2;
			// 
			// mBrowsePage
			// 
			this.mBrowsePage.Location = new System.Drawing.Point(0, 25);
			this.mBrowsePage.Name = "mBrowsePage";
			this.mBrowsePage.Size = new System.Drawing.Size(288, 219);
			this.mBrowsePage.TabIndex = 0;
			this.mBrowsePage.Text = "Browse";
			this.mBrowsePage.Controls.Add(this.mFirstLetterCmb);
			this.mBrowsePage.Controls.Add(this.mSongTreeCtrl);
			// 
			// mSearchPage
			// 
			this.mSearchPage.Location = new System.Drawing.Point(0, 25);
			this.mSearchPage.Name = "mSearchPage";
			this.mSearchPage.Size = new System.Drawing.Size(288, 219);
			this.mSearchPage.TabIndex = 1;
			this.mSearchPage.Text = "Search";
			this.mSearchPage.Controls.Add(this.mSearchBtn);
			this.mSearchPage.Controls.Add(this.mSResultsTreeCtrl);
			this.mSearchPage.Controls.Add(this.label1);
			this.mSearchPage.Controls.Add(this.mSearchBoxCtrl);
			// 
			// mSearchBtn
			// 
			this.mSearchBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.mSearchBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.mSearchBtn.Location = new System.Drawing.Point(110, 8);
			this.mSearchBtn.Name = "mSearchBtn";
			this.mSearchBtn.TabIndex = 5;
			this.mSearchBtn.Text = "Search";
			this.mSearchBtn.Click += new System.EventHandler(this.mSearchBtn_Click);
			// 
			// mSResultsTreeCtrl
			// 
			this.mSResultsTreeCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.mSResultsTreeCtrl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.mSResultsTreeCtrl.ImageIndex = -1;
			this.mSResultsTreeCtrl.Location = new System.Drawing.Point(0, 48);
			this.mSResultsTreeCtrl.Name = "mSResultsTreeCtrl";
			this.mSResultsTreeCtrl.SelectedImageIndex = -1;
			this.mSResultsTreeCtrl.Size = new System.Drawing.Size(160, 130);
			this.mSResultsTreeCtrl.TabIndex = 4;
			this.mSResultsTreeCtrl.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.mSResultsTreeCtrl_BeforeSelect);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(0, 11);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "Search:";
			// 
			// mSearchBoxCtrl
			// 
			this.mSearchBoxCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.mSearchBoxCtrl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.mSearchBoxCtrl.Location = new System.Drawing.Point(48, 9);
			this.mSearchBoxCtrl.Name = "mSearchBoxCtrl";
			this.mSearchBoxCtrl.Size = new System.Drawing.Size(60, 20);
			this.mSearchBoxCtrl.TabIndex = 0;
			this.mSearchBoxCtrl.Text = "";
			this.mSearchBoxCtrl.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.mSearchBoxCtrl_KeyPress);
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(56, 16);
			this.textBox1.Name = "textBox1";
			this.textBox1.TabIndex = 0;
			this.textBox1.Text = "";
			// 
			// SongBrowserCtrl
			// 
			this.Controls.Add(this.mTabCtrl);
			this.Name = "SongBrowserCtrl";
			this.Size = new System.Drawing.Size(380, 330);
			this.mTabCtrl.ResumeLayout(false);
			this.mBrowsePage.ResumeLayout(false);
			this.mSearchPage.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void mCreateSongItem_Click(object sender, System.EventArgs e)
		{
			// On OK the new song is saved under the file name the module builds, then added and
			// the tree rebuilt; on cancel nothing changes.
			SongEditorFrm editSong = new SongEditorFrm(mSongModule);
			if (editSong.ShowDialog(this) == DialogResult.OK)
			{
				editSong.TheSong.Save(mSongModule.BuildFilename(editSong.TheSong));
				mSongModule.Add(editSong.TheSong);
				this.EnumerateSongs();
			}
		}

		protected void mSongTreeCtrl_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				// The menu opens even over empty space, where only Create Song stays enabled.
				TreeNode clickedNode = this.mSongTreeCtrl.GetNodeAt(e.X, e.Y);
				this.mClickedSong = GetSong(clickedNode);
				if ( mClickedSong == null )
				{
					this.mEditSongItem.Enabled = false;
					this.mDeleteSongItem.Enabled = false;
				}
				else
				{
					this.mEditSongItem.Enabled = true;
					this.mDeleteSongItem.Enabled = true;
				}
				this.mContextMenu.Show(this.mSongTreeCtrl, new Point(e.X, e.Y));
			}
		}

		private void mDeleteSongItem_Click(object sender, System.EventArgs e)
		{
			if (mClickedSong != null)
			{
				mClickedSong.Delete();
				mSongModule.Remove(mClickedSong);
				EnumerateSongs();
			}
		}

		private void mEditSongItem_Click(object sender, System.EventArgs e)
		{
			if (mClickedSong != null)
			{
				SongEditorFrm editSong = new SongEditorFrm(mSongModule, mClickedSong);
				if (editSong.ShowDialog(this) == DialogResult.OK)
				{
					//if this fails, it's b/c we didn't update the Song List since we edited this song
					mSongModule.Songs[mSongModule.Songs.IndexOf(mClickedSong)] = editSong.TheSong;
					// Saves only after the edited song replaces the old entry in the module list,
					// then rebuilds the tree and clears the selection.
					editSong.TheSong.Save(mSongModule.BuildFilename(editSong.TheSong));
					EnumerateSongs();
					mSongTreeCtrl.SelectedNode = null;
				}
			}
		}

		/// <summary>
		/// A song node gives its tag, a stanza node its Owner; a null node or other tag gives null,
		/// so callers check for null.
		/// </summary>
		private Song GetSong(TreeNode vNode)
		{
			Song result = null;
			if (vNode != null)
			{
				if (vNode.Tag is Song)
				{
					result = vNode.Tag as Song;
				}
				else if (vNode.Tag is Stanza)
				{
					result = (vNode.Tag as Stanza).Owner;
				}
			}
			return result;
		}

		private void mFirstLetterCmb_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.EnumerateSongs();
		}

		private void mSearchBtn_Click(object sender, System.EventArgs e)
		{
			this.mSResultsTreeCtrl.Nodes.Clear();
			// Apostrophes, periods and commas are stripped from the query, which is split on
			// single spaces into words that must all appear.
			string text = this.mSearchBoxCtrl.Text.Replace("'", "");
			text = text.Replace(".", "");
			text = text.Replace(",", "");
			char[] delimiter = {' '};
			string[] searchWords = text.Split(delimiter);
			foreach (Song song in this.mSongModule.Songs)
			{
				//create big word-list out of song
				string songText = "";
				foreach (Stanza stanza in song.Stanzas)
				{
					foreach (string line in stanza.Lines)
					{
						// Commas become spaces and each line ends with a space so adjacent lines
						// stay apart; e.g. "Hello, world" and "it's me" give Hello, world, its, me
						// plus empty words, which let an empty query or doubled spaces match every
						// song.
						songText += line.Replace(",", " ").Replace(".", "").Replace("'", "")+' ';
					}
				}
				string[] songWords = songText.Split(delimiter);
				
				//see if every search word is contained in this song's word list
				bool songMatches = true;
				foreach (string searchWord in searchWords)
				{
					bool matches = false;
					foreach (string songWord in songWords)
					{
						// Case-insensitive, so "GRACE" matches "grace"; one missing query word
						// rejects the song.
						if (String.Compare(searchWord, songWord, true) == 0)
						{
							matches = true;
							break;
						}
					}
					if ( ! matches)
					{
						songMatches = false;
						break;
					}
				}
				if (songMatches)
				{
					// Built like AddSong's nodes, but this tree is unsorted, so matches keep
					// module order.
					TreeNode songNode = new TreeNode(song.Title);
					songNode.Tag = song;
					foreach (Stanza stanza in song.Stanzas)
					{
						string label = "";
						foreach (string ln in stanza.Lines)
							label += ln+";";
						TreeNode stanzaNode = new TreeNode(label);
						stanzaNode.Tag = stanza;
						songNode.Nodes.Add(stanzaNode);
					}
					this.mSResultsTreeCtrl.Nodes.Add(songNode);
				}
			}
		}

		private void mSongTreeCtrl_BeforeSelect(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			// If ChangeSlide returns false the selection is cancelled and the highlight stays on
			// the previous node; song nodes select freely.
			if ( e.Node.Tag is Stanza && ! mApp.Presentation.ChangeSlide(new StanzaSlide(mApp.Presentation,(e.Node.Tag as Stanza),false)) )
			{
				e.Cancel = true;
			}
		}

		private void mSResultsTreeCtrl_BeforeSelect(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			if ( e.Node.Tag is Stanza && ! mApp.Presentation.ChangeSlide(new StanzaSlide(mApp.Presentation,(e.Node.Tag as Stanza),false)) )
			{
				e.Cancel = true;
			}
		}

		private void mSearchBoxCtrl_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Enter (char 13) runs the search via the button, and the key is marked handled so the
			// text box does not process it further.
			if (e.KeyChar == (char)13)
			{
				this.mSearchBtn.PerformClick();
				e.Handled = true;
			}
		}
	}
}
