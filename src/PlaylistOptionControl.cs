/*
 * Windows Forms panel that edits one playlist's name and loop flag and saves it. The two setters
 * bind the item and playlist, and the event handlers write edits straight back to them. The name
 * is committed only when validation passes. Save writes the playlist and registers its title with
 * the shared browser control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace EvraLix.FlipShow
{
	/// <summary>
	/// Summary description for PlaylistOptionControl.
	/// </summary>
	public class PlaylistOptionControl : System.Windows.Forms.UserControl
	{
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button mSaveBtn;
        private System.Windows.Forms.TextBox mNameCtrl;
        private Playlist mPlaylist = null;
        private PlaylistProgramItem mItem = null;
        private System.Windows.Forms.CheckBox mLoopCheckBox;

		public PlaylistOptionControl()
		{
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();
		}

		
        public void SetPlaylistProgramItem( PlaylistProgramItem vItem )
        {
            // Setting Text here raises TextChanged, so the Save button's state follows the loaded
            // title.
            mItem = vItem;
            mNameCtrl.Text = mItem.Title;
        }

        public void SetPlaylist( Playlist vPlaylist )
        {
            // Assigned before the checkbox changes, because changing Checked runs the handler that
            // writes to mPlaylist.
            mPlaylist = vPlaylist;
            mLoopCheckBox.Checked = mPlaylist.Loop;
        }

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.mLoopCheckBox = new System.Windows.Forms.CheckBox();
            this.mNameCtrl = new System.Windows.Forms.TextBox();
            this.mSaveBtn = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // mLoopCheckBox
            // 
            this.mLoopCheckBox.Location = new System.Drawing.Point(8, 32);
            this.mLoopCheckBox.Name = "mLoopCheckBox";
            this.mLoopCheckBox.Size = new System.Drawing.Size(56, 24);
            this.mLoopCheckBox.TabIndex = 0;
            this.mLoopCheckBox.Text = "Loop";
            this.mLoopCheckBox.CheckedChanged += new System.EventHandler(this.MLoopCheckBoxCheckedChanged);
            // 
            // mNameCtrl
            // 
            this.mNameCtrl.Location = new System.Drawing.Point(56, 6);
            this.mNameCtrl.Name = "mNameCtrl";
            this.mNameCtrl.Size = new System.Drawing.Size(152, 20);
            this.mNameCtrl.TabIndex = 2;
            this.mNameCtrl.Text = "";
            this.mNameCtrl.Validating += new System.ComponentModel.CancelEventHandler(this.MNameCtrlValidating);
            this.mNameCtrl.TextChanged += new System.EventHandler(this.MNameCtrlTextChanged);
            // 
            // mSaveBtn
            // 
            this.mSaveBtn.Location = new System.Drawing.Point(216, 5);
            this.mSaveBtn.Name = "mSaveBtn";
            this.mSaveBtn.TabIndex = 3;
            this.mSaveBtn.Text = "Save";
            this.mSaveBtn.Click += new System.EventHandler(this.MSaveBtnClick);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "Name:";
            // 
            // PlaylistOptionControl
            // 
            this.Controls.Add(this.mSaveBtn);
            this.Controls.Add(this.mNameCtrl);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.mLoopCheckBox);
            this.Name = "PlaylistOptionControl";
            this.Size = new System.Drawing.Size(496, 216);
            this.ResumeLayout(false);

        }
		#endregion

        private void MLoopCheckBoxCheckedChanged( object sender, EventArgs e )
        {
            // Needs SetPlaylist to have run first, since mPlaylist starts null.
            mPlaylist.Loop = mLoopCheckBox.Checked;
        }

        /// <summary>
        /// A name of only spaces disables Save, as validation refuses it too.
        /// </summary>
        private void MNameCtrlTextChanged( object sender, EventArgs e )
        {
            if ( mNameCtrl.Text.Trim() == string.Empty)
            {
                mSaveBtn.Enabled = false;
                return;
            }
            mSaveBtn.Enabled = true;
        }

        /// <summary>
        /// An empty box, or one of spaces only, is rejected here.
        /// </summary>
        private void MNameCtrlValidating( object sender, CancelEventArgs e )
        {
            if ( mNameCtrl.Text.Trim().Length == 0 )
            {
                MessageBox.Show("Please enter a name", "Error");
                e.Cancel = true;
                return;
            }
            
            // Both the item and the playlist take the trimmed name, so stray spaces at the ends
            // are dropped.
            string title = mNameCtrl.Text.Trim();
            if ( IsAlphaNumeric( title ) == false )
            {
                MessageBox.Show("Playlist names must consist of Alpha-Numeric characters only", "Error");
                e.Cancel = true;
                return;
            }

            mItem.Title = title;
            mPlaylist.Title = title;

        }
        
        
        public bool IsAlphaNumeric(string strToCheck )
        {
            // Matches any character that is not a letter, digit or space. For example, "Mix 2" has
            // no match and passes, while "a-b" matches the hyphen and fails.
            Regex objAlphaNumericPattern = new Regex("[^a-zA-Z0-9 ]");
            return !objAlphaNumericPattern.IsMatch(strToCheck);
        }

        private void MSaveBtnClick( object sender, EventArgs e )
        {
            // The playlist is saved before its title is added to the browser list.
            mPlaylist.Save();
            PlaylistBrowserCtrl.SControl.AddPlaylist(mPlaylist.Title);
        }
    }
}
