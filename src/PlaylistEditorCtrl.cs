using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace EvraLix.FlipShow {
	public class PlaylistEditorCtrl : UserControl {
		private System.ComponentModel.Container components = null;
		private ComboBox mPlaylistListCtrl = new ComboBox();
		private ListBox  mPlaylistCtrl = new ListBox();

		public PlaylistEditorCtrl() {
			InitializeComponent();
		}
		protected override void Dispose(bool vDisposing) {
			if (vDisposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(vDisposing);
		}
		private void InitializeComponent() {
			this.SuspendLayout();
			this.Name = "PlaylistEditorCtrl";
			this.Size = new Size(380, 330);
			this.ResumeLayout(false);

			Label lblPlaylist = new Label();
			lblPlaylist.Anchor = AnchorStyles.Left | AnchorStyles.Top;
			lblPlaylist.Location = new Point(10, 8);
			lblPlaylist.Name = "playlistLabel1";
			lblPlaylist.Size = new Size(50, 15);
			lblPlaylist.Text = "Playlist:";

			Button newBtn = new Button();
			newBtn.Anchor = AnchorStyles.Left | AnchorStyles.Top;
			newBtn.FlatStyle = FlatStyle.Flat;
			newBtn.Location = new Point (220, 8);
			newBtn.Name = "newPlaylistBtn";
			newBtn.Text = "New";
			newBtn.Click += new System.EventHandler(this.newPlaylistBtn_Click);

			Button delBtn = new Button();
			delBtn.Anchor = AnchorStyles.Left | AnchorStyles.Top;
			delBtn.FlatStyle = FlatStyle.Flat;
			delBtn.Location = new Point (310, 8);
			delBtn.Name = "newPlaylistBtn";
			delBtn.Text = "Delete";

			mPlaylistListCtrl.Anchor = AnchorStyles.Left | AnchorStyles.Top;
			mPlaylistListCtrl.Location = new Point(60, 8);
			mPlaylistListCtrl.Name = "mPlaylistListCtrl";
			mPlaylistListCtrl.Size = new Size(152, 21);

			mPlaylistCtrl.Enabled = false;
			mPlaylistCtrl.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Bottom;
			mPlaylistCtrl.BorderStyle = BorderStyle.FixedSingle;
			mPlaylistCtrl.Location = new Point(10, 40);
			mPlaylistCtrl.Name = "mPlaylistCtrl";
			mPlaylistCtrl.Size = new Size(400, 28);
			mPlaylistCtrl.BorderStyle = BorderStyle.FixedSingle;
			mPlaylistCtrl.AllowDrop = true;
			mPlaylistCtrl.DragEnter += new DragEventHandler(this.mPlaylistCtrl_DragEnter);
			mPlaylistCtrl.DragDrop += new DragEventHandler(this.mPlaylistCtrl_DragDrop);

			this.Controls.Add(lblPlaylist);
			this.Controls.Add(newBtn);
			this.Controls.Add(delBtn);
			this.Controls.Add(mPlaylistListCtrl);
			this.Controls.Add(mPlaylistCtrl);
		}

		/// <summary>
		/// A drag is accepted only if one of its data formats names a type derived from
		/// ChildProgramItem. The effect is Copy, so the source keeps its item.
		/// </summary>
		private void mPlaylistCtrl_DragEnter(object vSender, DragEventArgs vArgs) {
			Type t;
			foreach (String s in vArgs.Data.GetFormats()) {
				t = Type.GetType(s);
				if (t.IsSubclassOf(typeof(ChildProgramItem))) {
					vArgs.Effect = DragDropEffects.Copy;
					return;
				}
			}
			vArgs.Effect = DragDropEffects.None;
		}

		/// <summary>
		/// A ParentProgramItem payload takes priority. Otherwise the first format naming a
		/// ChildProgramItem subclass supplies the item.
		/// </summary>
		private void mPlaylistCtrl_DragDrop(object vSender, DragEventArgs vArgs) {
			ProgramItem pi = (ProgramItem) vArgs.Data.GetData(typeof(ParentProgramItem));
			if (pi == null) {
				Type t;
				foreach (String s in vArgs.Data.GetFormats()) {
					t = Type.GetType(s);
					if (t.IsSubclassOf(typeof(ChildProgramItem))) {
						pi = (ProgramItem) vArgs.Data.GetData(s);
						break;
					}
				}
			}
			mPlaylistCtrl.Items.Add(pi);
		}

		/// <summary>
		/// The dialog returns OK only for a non-empty name.
		/// </summary>
		private void newPlaylistBtn_Click(object vSender, EventArgs vArgs) {
			NewPlaylistFrm frm = new NewPlaylistFrm();
			if (frm.ShowDialog(this) == DialogResult.OK) {
				mPlaylistListCtrl.Items.Add(frm.PlaylistName);
			}
		}
	}
}
