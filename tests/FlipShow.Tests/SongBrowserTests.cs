/*
 * Tests of the Songs browser tab, driven through its private menu and button handlers, with the
 * song editor and its messages answered by the fixture. Songs are written as files under songs/,
 * which the fixture empties once for the whole run. Each test deletes the songs it makes, so tests
 * that count files there find only their own. Search, showing stanzas from the tree and from the
 * running order, and import of a SongShow Plus folder through the song configuration panel are
 * also tested.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace EvraLix.FlipShow.Tests
{
	public class SongBrowserTests : ProgramTest
	{
		private SongBrowserCtrl mBrowser;
		private SongModule mModule;

		public SongBrowserTests(ProgramFixture vProgram)
			: base(vProgram)
		{
			mBrowser = vProgram.Browser<SongBrowserCtrl>("Songs");
			// The module is taken from the browser, so the tests see the same song list the
			// browser lists.
			mModule = ProgramFixture.Field<SongModule>(mBrowser, "mSongModule");
		}

		/// <summary>Fills the song editor and presses Save; gives the message it shows, if any.</summary>
		private string Edit(SongEditorFrm vEditor, string vTitle, params string[] vStanzas)
		{
			Ctrl<TextBox>(vEditor, "mTitleBox").Text = vTitle;
			Ctrl<TextBox>(vEditor, "mComposerBox").Text = "J. Newton";
			foreach (string lStanza in vStanzas)
			{
				// Each press starts a new stanza, and the text put in the stanza box after it
				// becomes that stanza.
				Ctrl<Button>(vEditor, "mCreateStanzaBtn").PerformClick();
				Ctrl<TextBox>(vEditor, "mStanzaBox").Text = lStanza;
			}
			// Save is pressed with any message box answered OK; when no message appears, Message
			// gives null.
			string lMessage = mProgram.Message(() => Ctrl<Button>(vEditor, "mSaveBtn").PerformClick(), DialogResult.OK);
			// A message means the song was refused, so the editor is cancelled to close it and let
			// Create return.
			if (lMessage != null) vEditor.DialogResult = DialogResult.Cancel;
			return lMessage;
		}

		/// <summary>Song > Create Song, filled in the editor; gives the editor's message, if any.</summary>
		private string Create(string vTitle, params string[] vStanzas)
		{
			string lMessage = null;
			// The editor is filled in once it is the open modal window.
			mProgram.Answer<SongEditorFrm>(() => ProgramFixture.Call(mBrowser, "mCreateSongItem_Click", mBrowser, EventArgs.Empty),
				f => lMessage = Edit(f, vTitle, vStanzas));
			return lMessage;
		}

		private Song Song(string vTitle)
		{
			// The title must match exactly, case included; gives null when no song has it.
			return mModule.Songs.Cast<Song>().FirstOrDefault(s => s.Title == vTitle);
		}

		private void Delete(string vTitle)
		{
			mProgram.Ui(delegate
			{
				// The delete handler works on the song held in mClickedSong, so that field is set
				// first.
				ProgramFixture.SetField(mBrowser, "mClickedSong", Song(vTitle));
				ProgramFixture.Call(mBrowser, "mDeleteSongItem_Click", mBrowser, EventArgs.Empty);
			});
		}

		private string[] Listed(string vTree)
		{
			// Titles of the top-level nodes of the named tree, read on the UI thread.
			return mProgram.Ui(() => Ctrl<TreeView>(mBrowser, vTree).Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
		}

		[Fact]
		public void SongsAreCreatedEditedAndDeletedInTheSongsFolder()
		{
			// Lines typed with Enter, which gives "\n" here.
			Assert.Null(Create("Amazing Grace", "Amazing grace\nHow sweet the sound", "Twas grace"));
			// The file is named from the title without its space.
			Assert.True(File.Exists("songs/AmazingGrace.song"));
			Assert.Contains("Amazing Grace", Listed("mSongTreeCtrl"));
			// The tabs of the song trees reach down the browser.
			Assert.True(mProgram.Ui(() => mBrowser.ClientSize.Height - Ctrl<TabControl>(mBrowser, "mTabCtrl").Bottom) < 100);
			// The only song, so the first node.
			TreeNode lNode = mProgram.Ui(() => Ctrl<TreeView>(mBrowser, "mSongTreeCtrl").Nodes[0]);
			// Each stanza node shows its lines, each followed by ";".
			Assert.Equal(new[] { "Amazing grace;How sweet the sound;", "Twas grace;" },
				mProgram.Ui(() => lNode.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray()));

			mProgram.Ui(() => ProgramFixture.SetField(mBrowser, "mClickedSong", Song("Amazing Grace")));
			mProgram.Answer<SongEditorFrm>(() => ProgramFixture.Call(mBrowser, "mEditSongItem_Click", mBrowser, EventArgs.Empty), f =>
			{
				Ctrl<ListBox>(f, "mStanzaListBox").SelectedIndex = 1;
				Ctrl<Button>(f, "mRemoveStanzaBtn").PerformClick();
				Ctrl<TextBox>(f, "mCopyrightBox").Text = "Public Domain";
				Ctrl<Button>(f, "mSaveBtn").PerformClick();
			});
			string[] lFiles = Directory.GetFiles("songs", "*.song");
			// Exactly one file is left, so the edit rewrote the song's file instead of adding
			// another.
			Song lSaved = global::EvraLix.FlipShow.Song.CreateFromFile(Assert.Single(lFiles));
			Assert.Equal("Public Domain", lSaved.Copyright);
			Assert.Single(lSaved.Stanzas);

			Delete("Amazing Grace");
			Assert.Empty(Directory.GetFiles("songs", "*.song"));
			Assert.DoesNotContain("Amazing Grace", Listed("mSongTreeCtrl"));
		}

		[Fact]
		public void AnEmptyOrDuplicateTitleIsRefused()
		{
			Assert.Null(Create("Be Still", "Be still, my soul"));
			// The duplicate is found whatever the case of the title.
			Assert.Equal("A song with that name already exists, please choose another name.", Create("BE STILL", "Again"));
			// A title of spaces counts as empty; the message is compared exactly as the program
			// shows it.
			Assert.Equal("Your must enter a song title.", Create("   ", "Nothing"));
			// Neither refused song left a file.
			Assert.Single(Directory.GetFiles("songs", "*.song"));
			Delete("Be Still");
		}

		[Fact]
		public void SearchFindsSongsHoldingEveryWordWhateverTheCaseAndPunctuation()
		{
			Create("Amazing Grace", "Amazing grace, how sweet the sound", "That saved a wretch like me");
			Create("Be Still", "Be still, my soul: the Lord is on thy side", "Don't fear");
			Func<string, string[]> lSearch = delegate(string vText)
			{
				mProgram.Ui(delegate
				{
					Ctrl<TextBox>(mBrowser, "mSearchBoxCtrl").Text = vText;
					ProgramFixture.Call(mBrowser, "mSearchBtn_Click", mBrowser, EventArgs.Empty);
				});
				return Listed("mSResultsTreeCtrl");
			};
			// Only the song holding every word matches, whatever the case of the words.
			Assert.Equal(new[] { "Amazing Grace" }, lSearch("SWEET amazing wretch"));
			// "dont" finds "Don't", so punctuation inside a word is ignored.
			Assert.Equal(new[] { "Be Still" }, lSearch("dont fear still"));
			// The two words are in different songs, so neither song matches.
			Assert.Empty(lSearch("amazing soul"));
			Delete("Amazing Grace");
			Delete("Be Still");
		}

		[Fact]
		public void AStanzaIsShownFromTheTreeAndTheSongFromTheRunningOrder()
		{
			// This time the stanza's lines are split by "\r\n".
			Create("Amazing Grace", "Amazing grace\r\nHow sweet the sound", "Twas grace");
			mProgram.Ui(delegate
			{
				TreeView lTree = Ctrl<TreeView>(mBrowser, "mSongTreeCtrl");
				// Selecting a stanza node in the browser tree puts it on screen at once, with the
				// song's title.
				lTree.SelectedNode = lTree.Nodes[0].Nodes[0];
			});
			StanzaSlide lSlide = Assert.IsType<StanzaSlide>(mProgram.Shown);
			Assert.True(ProgramFixture.Field<bool>(lSlide, "mShowTitle"));
			Assert.Equal("Amazing Grace", ProgramFixture.Field<string>(lSlide, "mTitle"));

			// The song dragged into the running order, as the browser drags it.
			mProgram.NewOrder();
			Song lSong = Song("Amazing Grace");
			ParentProgramItem lItem = new ParentProgramItem(lSong.Title);
			foreach (Stanza lStanza in lSong.Stanzas)
			{
				lItem.Children.Add(new StanzaProgramItem(mProgram.App.Presentation, lStanza));
			}
			mProgram.Drop(lItem, null);
			TreeNode lSecond = mProgram.Ui(() => mProgram.Order.Nodes[0].Nodes[1]);
			Assert.Equal("Twas grace;", lSecond.Text);
			mProgram.Show(lSecond);
			StanzaSlide lShown = Assert.IsType<StanzaSlide>(mProgram.Shown);
			// The same song shown from the running order has no title on its stanza.
			Assert.False(ProgramFixture.Field<bool>(lShown, "mShowTitle"));
			Assert.Equal("Twas grace", ProgramFixture.Field<Stanza>(lShown, "mStanza").Lines[0]);
			ProgramFixture.Wait(700);
			mProgram.NewOrder();
			Delete("Amazing Grace");
		}

		[Fact]
		public void TheSongShowFolderIsImportedAndAnUnreadableFileSkipped()
		{
			string lFolder = Path.GetFullPath("media/ssp");
			Directory.CreateDirectory(lFolder);
			// One readable SongShow Plus file, and one whose first byte is not a section the
			// reader knows.
			File.WriteAllBytes(Path.Combine(lFolder, "vision.sbsong"), SongTests.SbSong("Be Thou My Vision", "Be Thou my vision\r\nO Lord of my heart"));
			File.WriteAllBytes(Path.Combine(lFolder, "broken.sbsong"), new byte[] { 99, 1, 2 });
			// A new panel on the module; Reset, then a path, then UpdateSettings imports that
			// folder.
			SongConfigPanel lPanel = new SongConfigPanel(mModule, mProgram.App.Presentation);
			mProgram.Ui(delegate
			{
				lPanel.Reset();
				Ctrl<TextBox>(lPanel, "mSSPSongPath").Text = lFolder;
				lPanel.UpdateSettings();
			});
			// Only the readable song was loaded; the broken file was skipped and no exception
			// reached the test.
			Song lSong = Assert.Single(mModule.Songs.Cast<Song>());
			Assert.Equal("Be Thou My Vision", lSong.Title);
			Assert.Equal(new[] { "Be Thou my vision", "O Lord of my heart" }, lSong.Stanzas[0].Lines.Cast<string>());
			// Songs are listed under their first letter.
			Assert.Empty(Listed("mSongTreeCtrl"));
			mProgram.Ui(() => Ctrl<ComboBox>(mBrowser, "mFirstLetterCmb").SelectedItem = 'B');
			Assert.Equal(new[] { "Be Thou My Vision" }, Listed("mSongTreeCtrl"));
			mProgram.Ui(() => Ctrl<ComboBox>(mBrowser, "mFirstLetterCmb").SelectedItem = 'A');
			mProgram.Ui(delegate
			{
				// An empty path removes the imported songs from the module.
				Ctrl<TextBox>(lPanel, "mSSPSongPath").Text = "";
				lPanel.UpdateSettings();
			});
			Assert.Empty(mModule.Songs);
		}
	}
}
