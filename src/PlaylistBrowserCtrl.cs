/*
 * Lists saved playlists, named after the .xml files in ./Playlists, in a drop-down, and shows the
 * selected playlist's item titles in a list box. New asks for a name through NewPlaylistFrm and
 * only adds that name to the drop-down; no file is written here. Delete removes both the file and
 * the entry. A left press on the list box starts a drag that carries a PlaylistProgramItem built
 * from the selected playlist. The list box accepts drops of program items.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Xml;

namespace EvraLix.FlipShow {
	public class PlaylistBrowserCtrl : UserControl {
		private static PlaylistBrowserCtrl sControl;
		private FlipShow mApp;
		private System.ComponentModel.Container components = null;
		private ComboBox mPlaylistListCtrl = new ComboBox();
		private ListBox  mPlaylistCtrl = new ListBox();

		public PlaylistBrowserCtrl(FlipShow vApp, PlaylistModule vModule) {
			InitializeComponent();
			mApp = vApp;
			sControl = this;
			// A missing folder leaves the drop-down empty.
			if (Directory.Exists(PlaylistFolder)) {
				foreach (String f in Directory.GetFiles(PlaylistFolder, "*.xml")) {
					AddPlaylist(Path.GetFileNameWithoutExtension(f));
				}
			}
		}

		private const String PlaylistFolder = "./Playlists";

		/// <summary>
		/// The control made last.
		/// </summary>
		public static PlaylistBrowserCtrl SControl {
			get {
				return sControl;
			}
		}

		/// <summary>
		/// Lists a saved playlist, once.
		/// </summary>
		public void AddPlaylist(String vTitle) {
			// Titles are compared by string value, so a name entered through New that matches a
			// saved file is not listed twice.
			if (!mPlaylistListCtrl.Items.Contains(vTitle)) {
				mPlaylistListCtrl.Items.Add(vTitle);
			}
		}

		/// <summary>
		/// The selected playlist, read from its file, or a new empty one where it has none.
		/// </summary>
		private Playlist LoadPlaylist() {
			// Returns null when nothing is selected. The file is read again on each call, so every
			// call returns a separate Playlist object.
			String title = mPlaylistListCtrl.SelectedItem as String;
			if (title == null) {
				return null;
			}
			String file = Path.Combine(PlaylistFolder, title + ".xml");
			if (!File.Exists(file)) {
				// A title added through New but never saved has no file.
				return new Playlist(title);
			}
			XmlDocument doc = new XmlDocument();
			doc.Load(file);
			// The whole document is passed in, and Playlist's XML constructor takes its first
			// child as the playlist element.
			return new Playlist(doc);
		}
		protected override void Dispose(bool vDisposing) {
			if (vDisposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(vDisposing);
		}
		private void InitializeComponent() {
			this.SuspendLayout();
			this.Name = "PlaylistBrowserCtrl";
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
			delBtn.Name = "delPlaylistBtn";
			delBtn.Text = "Delete";
			delBtn.Click += new System.EventHandler(this.delPlaylistBtn_Click);

			mPlaylistListCtrl.Anchor = AnchorStyles.Left | AnchorStyles.Top;
			mPlaylistListCtrl.Location = new Point(60, 8);
			mPlaylistListCtrl.Name = "mPlaylistListCtrl";
			mPlaylistListCtrl.Size = new Size(152, 21);
			mPlaylistListCtrl.DropDownStyle = ComboBoxStyle.DropDownList;
			mPlaylistListCtrl.SelectedIndexChanged += new EventHandler(this.mPlaylistListCtrl_SelectedIndexChanged);

			mPlaylistCtrl.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Bottom;
			mPlaylistCtrl.BorderStyle = BorderStyle.FixedSingle;
			mPlaylistCtrl.Location = new Point(10, 40);
			mPlaylistCtrl.Name = "mPlaylistCtrl";
			mPlaylistCtrl.Size = new Size(400, 28);
			mPlaylistCtrl.BorderStyle = BorderStyle.FixedSingle;
			mPlaylistCtrl.AllowDrop = true;
			mPlaylistCtrl.DragEnter += new DragEventHandler(this.mPlaylistCtrl_DragEnter);
			mPlaylistCtrl.DragDrop += new DragEventHandler(this.mPlaylistCtrl_DragDrop);
			mPlaylistCtrl.MouseDown += new MouseEventHandler(this.mPlaylistCtrl_MouseDown);

			this.Controls.Add(lblPlaylist);
			this.Controls.Add(newBtn);
			this.Controls.Add(delBtn);
			this.Controls.Add(mPlaylistListCtrl);
			this.Controls.Add(mPlaylistCtrl);
		}

		/// <summary>
		/// Accepts the drag as a copy when any data format names a type derived from
		/// ChildProgramItem. Type.GetType resolves only full names found in the calling assembly or
		/// mscorlib, unless the name is assembly-qualified.
		/// </summary>
		private void mPlaylistCtrl_DragEnter(object vSender, DragEventArgs vArgs) {
			Type t;
			foreach (String s in vArgs.Data.GetFormats()) {
				t = Type.GetType(s);
				if (t != null && t.IsSubclassOf(typeof(ChildProgramItem))) {
					vArgs.Effect = DragDropEffects.Copy;
					return;
				}
			}
			vArgs.Effect = DragDropEffects.None;
		}

		private void mPlaylistCtrl_DragDrop(object vSender, DragEventArgs vArgs) {
			// A ParentProgramItem in the data is preferred; otherwise the first format naming a
			// ChildProgramItem subclass is used.
			ProgramItem pi = (ProgramItem) vArgs.Data.GetData(typeof(ParentProgramItem));
			if (pi == null) {
				Type t;
				foreach (String s in vArgs.Data.GetFormats()) {
					t = Type.GetType(s);
					if (t != null && t.IsSubclassOf(typeof(ChildProgramItem))) {
						pi = (ProgramItem) vArgs.Data.GetData(s);
						break;
					}
				}
			}
			mPlaylistCtrl.Items.Add(pi);
		}

		private void newPlaylistBtn_Click(object vSender, EventArgs vArgs) {
			NewPlaylistFrm frm = new NewPlaylistFrm();
			// On OK, the name is listed and selected. When this changes the selection, it raises
			// SelectedIndexChanged, which shows an empty list because no file exists yet.
			if (frm.ShowDialog(this) == DialogResult.OK) {
				AddPlaylist(frm.PlaylistName);
				mPlaylistListCtrl.SelectedItem = frm.PlaylistName;
			}
			frm.Dispose();
		}

		/// <summary>
		/// Removes the selected playlist's file and entry.
		/// </summary>
		private void delPlaylistBtn_Click(object vSender, EventArgs vArgs) {
			String title = mPlaylistListCtrl.SelectedItem as String;
			if (title == null) {
				return;
			}
			// File.Delete does nothing when the file is absent, so titles that were never saved
			// are removed too.
			File.Delete(Path.Combine(PlaylistFolder, title + ".xml"));
			mPlaylistListCtrl.Items.Remove(title);
			mPlaylistCtrl.Items.Clear();
		}

		/// <summary>
		/// Lists the selected playlist's items.
		/// </summary>
		private void mPlaylistListCtrl_SelectedIndexChanged(object vSender, EventArgs vArgs) {
			// The list is cleared first, so it stays empty when nothing is selected.
			mPlaylistCtrl.Items.Clear();
			Playlist playlist = LoadPlaylist();
			if (playlist != null) {
				foreach (PlaylistItem pi in playlist.Items) {
					mPlaylistCtrl.Items.Add(((ProgramItem) pi.ProgItem).Title);
				}
			}
		}

		/// <summary>
		/// Drags the selected playlist into the running order.
		/// </summary>
		private void mPlaylistCtrl_MouseDown(object vSender, MouseEventArgs vArgs) {
			Playlist playlist = LoadPlaylist();
			if (playlist != null && vArgs.Button == MouseButtons.Left) {
				// The dragged item wraps a fresh Playlist read from disk, so edits made through it
				// do not reach other copies.
				mPlaylistCtrl.DoDragDrop(new PlaylistProgramItem(mApp.Presentation, playlist.Title, playlist), DragDropEffects.Copy);
			}
		}
	}
}
