/*
 * Checks playlists end to end: one is made in the Playlists tab, dragged into the running order,
 * filled with two pictures, then saved, renamed, deleted, played and looped. NewPlaylist does the
 * making for every test. It leaves the playlist as node 0 of a fresh running order, with each
 * picture set to 2 seconds. Node and Options reach its nodes and the options control the main form
 * shows for the selected node. Each test ends with NewOrder, so the order is empty for the next.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace EvraLix.FlipShow.Tests
{
	public class PlaylistTests : ProgramTest
	{
		public PlaylistTests(ProgramFixture vProgram)
			: base(vProgram)
		{
		}

		private TreeNode Node(int vIndex, int vChild)
		{
			// A negative vChild gives the top-level node at vIndex; otherwise it gives that node's
			// child at vChild.
			return mProgram.Ui(() => vChild < 0 ? mProgram.Order.Nodes[vIndex] : mProgram.Order.Nodes[vIndex].Nodes[vChild]);
		}

		/// <summary>Selects the node in the running order and gives its options control.</summary>
		private Control Options(TreeNode vNode)
		{
			return mProgram.Ui(delegate
			{
				// Selecting the node is what puts its options control into mItemOptionsPanel.
				mProgram.Order.SelectedNode = vNode;
				return ProgramFixture.Field<Panel>(mProgram.Main, "mItemOptionsPanel").Controls[0];
			});
		}

		/// <summary>
		/// A new playlist from the Playlists tab, dragged into the running order, two pictures
		/// dropped onto it, each shown for 2 seconds.
		/// </summary>
		private PlaylistProgramItem NewPlaylist(string vName)
		{
			PlaylistBrowserCtrl lBrowser = mProgram.Browser<PlaylistBrowserCtrl>("Playlists");
			// Clicks New Playlist and fills in the dialog that opens; the new name is then
			// selected in the combo, and LoadPlaylist returns its Playlist.
			mProgram.Answer<NewPlaylistFrm>(() => ProgramFixture.Call(lBrowser, "newPlaylistBtn_Click", lBrowser, EventArgs.Empty), f =>
			{
				Ctrl<TextBox>(f, "mPlaylistName").Text = vName;
				Ctrl<Button>(f, "mOkBtn").PerformClick();
			});
			Assert.Equal(vName, mProgram.Ui(() => Ctrl<ComboBox>(lBrowser, "mPlaylistListCtrl").SelectedItem));
			Playlist lPlaylist = (Playlist)mProgram.Ui(() => ProgramFixture.Call(lBrowser, "LoadPlaylist"));
			PlaylistProgramItem lItem = new PlaylistProgramItem(mPres, lPlaylist.Title, lPlaylist);

			mProgram.NewOrder();
			mProgram.Drop(lItem, null);
			string lFolder = ImageBrowserTests.Pictures();
			foreach (string lName in new[] { "wide.jpg", "square.png" })
			{
				// Each picture is dropped onto the playlist node and becomes the playlist's last
				// item, so Count - 1 picks its node; a time bar at 0 means 2 seconds, as the label
				// and the saved file show.
				mProgram.Drop(new ImageProgramItem(mPres, lName, Path.Combine(lFolder, lName)), Node(0, -1));
				mProgram.Ui(() => Ctrl<TrackBar>(Options(Node(0, lPlaylist.Items.Count - 1)), "mTimeBar").Value = 0);
			}
			return lItem;
		}

		[Fact]
		public void APlaylistIsMadeFilledSavedAndListed()
		{
			PlaylistProgramItem lItem = NewPlaylist("Morning");
			// The order text is the playlist title followed by its items in brackets.
			Assert.Equal("Morning[wide.jpg,square.png]", mProgram.OrderText());
			Assert.Equal("2 Seconds", mProgram.Ui(() => Ctrl<Label>(Options(Node(0, 1)), "mSelTimeLabel").Text));

			Control lOptions = Options(Node(0, -1));
			mProgram.Ui(delegate
			{
				Ctrl<CheckBox>(lOptions, "mLoopCheckBox").Checked = true;
				Ctrl<Button>(lOptions, "mSaveBtn").PerformClick();
			});
			// Save writes Playlists/<name>.xml; the loop flag and both 2 second lengths are read
			// back from it.
			Playlist lSaved = new Playlist(Load("Playlists/Morning.xml"));
			Assert.True(lSaved.Loop);
			Assert.Equal(new[] { 2, 2 }, lSaved.Items.Cast<PlaylistItem>().Select(i => i.SlideLength));
			PlaylistBrowserCtrl lBrowser = mProgram.Browser<PlaylistBrowserCtrl>("Playlists");
			// The name is listed once; saving does not add a second entry.
			Assert.Single(mProgram.Ui(() => Ctrl<ComboBox>(lBrowser, "mPlaylistListCtrl").Items.Cast<string>().Where(t => t == "Morning").ToArray()));

			// A name the options refuse, then the Delete button of the tab.
			TextBox lName = Ctrl<TextBox>(lOptions, "mNameCtrl");
			// A name with "!" is refused on validation with this message, and the item keeps its
			// title.
			string lMessage = mProgram.Message(delegate
			{
				lName.Text = "Morning!";
				ProgramFixture.Call(lOptions, "MNameCtrlValidating", lName, new CancelEventArgs());
			}, DialogResult.OK);
			Assert.Equal("Playlist names must consist of Alpha-Numeric characters only", lMessage);
			Assert.Equal("Morning", lItem.Title);
			// Delete removes the playlist selected in the combo, still Morning, so both its file
			// and its entry go.
			mProgram.Ui(() => ProgramFixture.Call(lBrowser, "delPlaylistBtn_Click", lBrowser, EventArgs.Empty));
			Assert.False(File.Exists("Playlists/Morning.xml"));
			Assert.DoesNotContain("Morning", mProgram.Ui(() => Ctrl<ComboBox>(lBrowser, "mPlaylistListCtrl").Items.Cast<string>().ToArray()));
			mProgram.NewOrder();
		}

		private static System.Xml.XmlDocument Load(string vFile)
		{
			System.Xml.XmlDocument lDoc = new System.Xml.XmlDocument();
			lDoc.Load(vFile);
			return lDoc;
		}

		[Fact]
		public void APlaylistPlaysItsItemsInTurnAndEnds()
		{
			PlaylistProgramItem lItem = NewPlaylist("Evening");
			mProgram.Show(Node(0, -1));
			Assert.IsType<PlaylistSlide>(mProgram.Shown);
			Playlist lPlaylist = ProgramFixture.Field<Playlist>(lItem, "mPlaylist");
			Func<string> lCurrent = () => ((ProgramItem)ProgramFixture.Field<PlaylistItem>(lPlaylist, "mCurrentItem").ProgItem).Title;
			// Each picture lasts 2 seconds: at 1 s the first is up, at 3 s the second, and by 6 s
			// both have run, so a playlist without looping ends on a blackout.
			ProgramFixture.Wait(1000);
			Assert.Equal("wide.jpg", lCurrent());
			ProgramFixture.Wait(2000);
			Assert.Equal("square.png", lCurrent());
			ProgramFixture.Wait(3000);
			Assert.IsType<BlackoutSlide>(mProgram.Shown);

			// Delete on an item of the playlist removes it from the playlist.
			mProgram.Ui(delegate
			{
				mProgram.Order.SelectedNode = Node(0, 0);
				// Delete on a child node removes the item from the Playlist itself, not only from
				// the tree.
				ProgramFixture.Call(mProgram.Main, "mProgramItemListCtrl_KeyDown", mProgram.Order, new KeyEventArgs(Keys.Delete));
			});
			Assert.Equal("Evening[square.png]", mProgram.OrderText());
			Assert.Single(lPlaylist.Items);
			mProgram.NewOrder();
		}

		[Fact]
		public void ALoopingPlaylistStartsAgain()
		{
			PlaylistProgramItem lItem = NewPlaylist("Loop");
			mProgram.Ui(() => Ctrl<CheckBox>(Options(Node(0, -1)), "mLoopCheckBox").Checked = true);
			mProgram.Show(Node(0, -1));
			// After 5 s the 4 s cycle has ended, and the looping playlist is back on its first
			// picture instead of blacked out.
			ProgramFixture.Wait(5000);
			Assert.IsType<PlaylistSlide>(mProgram.Shown);
			Playlist lPlaylist = ProgramFixture.Field<Playlist>(lItem, "mPlaylist");
			Assert.Equal("wide.jpg", ((ProgramItem)ProgramFixture.Field<PlaylistItem>(lPlaylist, "mCurrentItem").ProgItem).Title);
			mProgram.NewOrder();
		}
	}
}
