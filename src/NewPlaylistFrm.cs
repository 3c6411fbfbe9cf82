/*
 * A modal dialog that asks for a playlist name. Cancel, which Escape also triggers, closes it as
 * Cancel, and callers read PlaylistName only after an OK result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EvraLix.FlipShow {
	public class NewPlaylistFrm : System.Windows.Forms.Form {
		private System.Windows.Forms.Button mOkBtn;
		private System.Windows.Forms.TextBox mPlaylistName;
		private System.Windows.Forms.Button mCancelBtn;
		private System.Windows.Forms.Label label1;
		
		public NewPlaylistFrm() {
			InitializeComponent();
		}

		private void InitializeComponent() {
			label1 = new System.Windows.Forms.Label();
			mCancelBtn = new System.Windows.Forms.Button();
			mPlaylistName = new System.Windows.Forms.TextBox();
			mOkBtn = new System.Windows.Forms.Button();
			SuspendLayout();
			// 
			// label1
			// 
			label1.Location = new System.Drawing.Point(16, 24);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(40, 16);
			label1.TabIndex = 0;
			label1.Text = "Name:";
			// 
			// mCancelBtn
			// 
			mCancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			mCancelBtn.Location = new System.Drawing.Point(136, 64);
			mCancelBtn.Name = "mCancelBtn";
			mCancelBtn.TabIndex = 3;
			mCancelBtn.Text = "Cancel";
			// 
			// mPlaylistName
			// 
			mPlaylistName.Location = new System.Drawing.Point(56, 24);
			mPlaylistName.Name = "mPlaylistName";
			mPlaylistName.Size = new System.Drawing.Size(160, 20);
			mPlaylistName.TabIndex = 1;
			mPlaylistName.Text = "";
			// 
			// mOkBtn
			// 
			mOkBtn.Location = new System.Drawing.Point(48, 64);
			mOkBtn.Name = "mOkBtn";
			mOkBtn.Size = new System.Drawing.Size(64, 23);
			mOkBtn.TabIndex = 2;
			mOkBtn.Text = "Ok";
			mOkBtn.Click += new System.EventHandler(this.MOkBtnClick);
			// 
			// NewPlaylistFrm
			// 
			AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			CancelButton = mCancelBtn;
			ClientSize = new System.Drawing.Size(248, 101);
			ControlBox = false;
			Controls.Add(mCancelBtn);
			Controls.Add(mOkBtn);
			Controls.Add(mPlaylistName);
			Controls.Add(label1);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "NewPlaylistFrm";
			ShowInTaskbar = false;
			SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "NewPlaylistFrm";
			ResumeLayout(false);
		}

		private void MOkBtnClick(object vSender, EventArgs vArgs) {
			// With an empty name the result stays unset and the dialog stays open.
			if (mPlaylistName.Text.Length > 0) {
				DialogResult = DialogResult.OK;
			}
		}

		public string PlaylistName {
			get {
				return mPlaylistName.Text;
			}
		}
	}
}
