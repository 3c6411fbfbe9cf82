using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace EvraLix.FlipShow
{
	public class SongEditorFrm : System.Windows.Forms.Form
	{
        private TextBox mTitleBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button mSaveBtn;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox mComposerBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox mCopyrightBox;
        private System.Windows.Forms.Button mCancelBtn;
        private System.Windows.Forms.TextBox mStanzaBox;
        private ListBox mStanzaListBox;
		private  Song mSong;

        private Button mCreateStanzaBtn;
        private Button mRemoveStanzaBtn;
        /// <summary>
        /// True for a new song, which makes the save always check that the title is not already
        /// taken.
        /// </summary>
        private bool mNewSong;

        public Song TheSong { get { return mSong; } }

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// The stanza shown in mStanzaBox, or null when nothing is selected. UpdateStanza writes
		/// only into this one.
		/// </summary>
		private Stanza mCurStanza = null;
        private SongModule mSongModule = null;

        public SongEditorFrm(SongModule vSongModule)
        {
            Create(vSongModule, new Song(), true);
        }

        public SongEditorFrm(SongModule vSongModule, Song vSong)
		{
            // Edits are made on the object returned by Copy, and TheSong exposes that object.
            Create(vSongModule, vSong.Copy(), false);            
		}

        public void Create(SongModule vSongModule, Song vSong, bool vNewSong)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            mSongModule = vSongModule;
            mSong = vSong;

            mTitleBox.Text = mSong.Title;
            mComposerBox.Text = mSong.Composer;
            mCopyrightBox.Text = mSong.Copyright;

            // Stays disabled until a stanza is selected, since without mCurStanza the typed text
            // would have nowhere to go.
            mStanzaBox.Enabled = false;
            mNewSong = vNewSong;

            EnumerateStanzas();
        }

        /// <summary>
        /// Rebuilds the list by position. With three stanzas it shows "Stanza 1" to "Stanza 3", so
        /// list index i is always Stanzas[i], and labels are renumbered after a removal.
        /// </summary>
        private void EnumerateStanzas()
        {
            int vStanzaCounter;
            vStanzaCounter = 1;
            mStanzaListBox.Items.Clear();
            foreach (Stanza vStanza in mSong.Stanzas)
            {
                mStanzaListBox.Items.Add("Stanza " + vStanzaCounter);
                vStanzaCounter++;
            }           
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.mTitleBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.mSaveBtn = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.mComposerBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.mCopyrightBox = new System.Windows.Forms.TextBox();
            this.mCancelBtn = new System.Windows.Forms.Button();
            this.mStanzaBox = new System.Windows.Forms.TextBox();
            this.mStanzaListBox = new System.Windows.Forms.ListBox();
            this.mCreateStanzaBtn = new System.Windows.Forms.Button();
            this.mRemoveStanzaBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // mTitleBox
            // 
            this.mTitleBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mTitleBox.Location = new System.Drawing.Point(80, 24);
            this.mTitleBox.Name = "mTitleBox";
            this.mTitleBox.Size = new System.Drawing.Size(264, 20);
            this.mTitleBox.TabIndex = 0;
            this.mTitleBox.Text = "";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(40, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "Title:";
            // 
            // mSaveBtn
            // 
            this.mSaveBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mSaveBtn.Location = new System.Drawing.Point(384, 24);
            this.mSaveBtn.Name = "mSaveBtn";
            this.mSaveBtn.Size = new System.Drawing.Size(96, 24);
            this.mSaveBtn.TabIndex = 5;
            this.mSaveBtn.Text = "OK";
            this.mSaveBtn.Click += new System.EventHandler(this.mSaveBtn_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(40, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 16);
            this.label2.TabIndex = 3;
            this.label2.Text = "Composer:";
            // 
            // mComposerBox
            // 
            this.mComposerBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mComposerBox.Location = new System.Drawing.Point(96, 56);
            this.mComposerBox.Name = "mComposerBox";
            this.mComposerBox.Size = new System.Drawing.Size(248, 20);
            this.mComposerBox.TabIndex = 1;
            this.mComposerBox.Text = "";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(40, 88);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 16);
            this.label3.TabIndex = 5;
            this.label3.Text = "Copyright:";
            // 
            // mCopyrightBox
            // 
            this.mCopyrightBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mCopyrightBox.Location = new System.Drawing.Point(96, 88);
            this.mCopyrightBox.Name = "mCopyrightBox";
            this.mCopyrightBox.Size = new System.Drawing.Size(248, 20);
            this.mCopyrightBox.TabIndex = 2;
            this.mCopyrightBox.Text = "";
            // 
            // mCancelBtn
            // 
            this.mCancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mCancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mCancelBtn.Location = new System.Drawing.Point(384, 64);
            this.mCancelBtn.Name = "mCancelBtn";
            this.mCancelBtn.Size = new System.Drawing.Size(96, 24);
            this.mCancelBtn.TabIndex = 6;
            this.mCancelBtn.Text = "Cancel";
            // 
            // mStanzaBox
            // 
            this.mStanzaBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mStanzaBox.Location = new System.Drawing.Point(152, 136);
            this.mStanzaBox.Multiline = true;
            this.mStanzaBox.Name = "mStanzaBox";
            this.mStanzaBox.Size = new System.Drawing.Size(192, 216);
            this.mStanzaBox.TabIndex = 4;
            this.mStanzaBox.Text = "";
            // 
            // mStanzaListBox
            // 
            this.mStanzaListBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mStanzaListBox.Location = new System.Drawing.Point(8, 136);
            this.mStanzaListBox.Name = "mStanzaListBox";
            this.mStanzaListBox.Size = new System.Drawing.Size(136, 210);
            this.mStanzaListBox.TabIndex = 3;
            this.mStanzaListBox.SelectedIndexChanged += new System.EventHandler(this.mStanzaListBox_SelectedIndexChanged);
            // 
            // mCreateStanzaBtn
            // 
            this.mCreateStanzaBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mCreateStanzaBtn.Location = new System.Drawing.Point(384, 144);
            this.mCreateStanzaBtn.Name = "mCreateStanzaBtn";
            this.mCreateStanzaBtn.Size = new System.Drawing.Size(96, 24);
            this.mCreateStanzaBtn.TabIndex = 7;
            this.mCreateStanzaBtn.Text = "Create Stanza";
            this.mCreateStanzaBtn.Click += new System.EventHandler(this.mCreateStanzaBtn_Click);
            // 
            // mRemoveStanzaBtn
            // 
            this.mRemoveStanzaBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mRemoveStanzaBtn.Location = new System.Drawing.Point(384, 184);
            this.mRemoveStanzaBtn.Name = "mRemoveStanzaBtn";
            this.mRemoveStanzaBtn.Size = new System.Drawing.Size(96, 23);
            this.mRemoveStanzaBtn.TabIndex = 8;
            this.mRemoveStanzaBtn.Text = "Remove Stanza";
            this.mRemoveStanzaBtn.Click += new System.EventHandler(this.mRemoveStanzaBtn_Click);
            // 
            // SongEditorFrm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(504, 406);
            this.Controls.Add(this.mRemoveStanzaBtn);
            this.Controls.Add(this.mCreateStanzaBtn);
            this.Controls.Add(this.mStanzaListBox);
            this.Controls.Add(this.mStanzaBox);
            this.Controls.Add(this.mCopyrightBox);
            this.Controls.Add(this.mComposerBox);
            this.Controls.Add(this.mTitleBox);
            this.Controls.Add(this.mCancelBtn);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.mSaveBtn);
            this.Controls.Add(this.label1);
            this.Name = "SongEditorFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Song Editor";
            this.ResumeLayout(false);

        }
		#endregion

        private void mSaveBtn_Click(object sender, System.EventArgs e)
        {
            // Saves the open stanza's text first. This happens even if validation below fails,
            // which leaves the form open with the text kept.
            UpdateStanza();
            // The lowered, trimmed copy is used only for the empty check, so a title of spaces
            // such as "  " is rejected. The uniqueness check uses the text as typed.
            string vTitle = mTitleBox.Text.ToLower();
            vTitle = vTitle.Trim();

            // An existing song is checked only when its title text differs exactly, so a change of
            // case alone also triggers the Exists check.
            if (mNewSong || mSong.Title != mTitleBox.Text)
            {
                if (mSongModule.Exists(mTitleBox.Text))
                {
                    MessageBox.Show(this, "A song with that name already exists, please choose another name.", "Error");
                    return;
                }
            }
            
            if (vTitle == "")
            {
                MessageBox.Show(this, "Your must enter a song title.", "Error");
                return;
            }
            
            mSong.Title = mTitleBox.Text;
            mSong.Composer = mComposerBox.Text;
            mSong.Copyright = mCopyrightBox.Text;
            // Setting DialogResult closes a form shown with ShowDialog and reports OK to the
            // caller.
            this.DialogResult = DialogResult.OK;
            
        }

        private void mStanzaListBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Must run before mCurStanza is replaced, or the outgoing stanza's edits would be
            // lost.
            UpdateStanza();
            mStanzaBox.Text = "";
            if (mStanzaListBox.SelectedIndex >= 0)
            {
                mCurStanza = mSong.Stanzas[mStanzaListBox.SelectedIndex];
                // Each line gets CR/LF because a multiline TextBox breaks lines on "\r\n".
                foreach (string vLine in mCurStanza.Lines)
                    mStanzaBox.Text += vLine + "\r\n";
                // Removes the CR/LF left after the last line, so saving and reopening does not add
                // an empty line. For example, lines "a","b" become "a\r\nb". Only that one goes, so
                // empty last lines stay.
                string vString = "\r\n";
                {
                    if (mStanzaBox.Text.EndsWith(vString))
                        mStanzaBox.Text = mStanzaBox.Text.Substring(0, mStanzaBox.Text.Length - vString.Length);
                    mStanzaBox.Enabled = true;
                }
            }
            else
            {
                mStanzaBox.Text = "";
                mStanzaBox.Enabled = false;
                // Clearing mCurStanza stops later UpdateStanza calls from overwriting a stanza
                // that is no longer shown.
                mCurStanza = null;
            }        
        }

        /// <summary>
        /// Splitting on LF and then trimming a trailing CR turns "a\r\nb" and "a\nb" back into
        /// "a","b". An empty box gives one empty line.
        /// </summary>
        private void UpdateStanza()
        {
            //Save Stanza
            if (mCurStanza != null)
            {
                string vBreakString = "\n";
                char[] vChars = vBreakString.ToCharArray(); 
                // Lines is rebuilt from the box each time, so lines deleted in the box are dropped
                // from the stanza.
                mCurStanza.Lines.Clear();
                foreach (string vLine in mStanzaBox.Text.Split(vChars))
                    mCurStanza.Lines.Add(vLine.TrimEnd('\r'));
            }        
        }

        private void mCreateStanzaBtn_Click(object sender, System.EventArgs e)
        {
            Stanza vStanza = new Stanza();
            vStanza.Owner = mSong;
            // The int returned by Add is used as the new stanza's list position.
            int i = mSong.Stanzas.Add(vStanza);
            EnumerateStanzas();
            // Setting SelectedIndex raises SelectedIndexChanged, which saves the previous stanza
            // and opens the new, empty one for typing.
            mStanzaListBox.SelectedIndex = i;     
            mStanzaBox.Focus();       
        }

        private void mRemoveStanzaBtn_Click(object sender, System.EventArgs e)
        {
            if (mCurStanza != null)
            {
                mSong.Stanzas.Remove(mCurStanza);
                EnumerateStanzas();
                // Selects and loads the first remaining stanza. With none left, nothing is
                // selected.
                if (mStanzaListBox.Items.Count > 0)
                    mStanzaListBox.SelectedIndex = 0;
            }
                       
        }
    }
}
