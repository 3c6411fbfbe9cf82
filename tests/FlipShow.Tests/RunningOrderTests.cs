/*
 * Tests of the running order, run against the shared running program. Items are dropped in through
 * the main window's drag handlers, and the order is read back as text. File menu handlers are
 * called with their message boxes and file dialogs answered by the fixture. Each test starts with
 * NewOrder so it begins from an empty order with nothing to save. Tests that show a slide wait
 * before clearing the order again.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace EvraLix.FlipShow.Tests
{
	public class RunningOrderTests : ProgramTest
	{
		public RunningOrderTests(ProgramFixture vProgram)
			: base(vProgram)
		{
		}

		/// <summary>
		/// An image item for a picture in the image browser tests' folder, named by its file name,
		/// which is also the title its node shows.
		/// </summary>
		private ImageProgramItem Image(string vName)
		{
			return new ImageProgramItem(mPres, vName, Path.Combine(ImageBrowserTests.Pictures(), vName));
		}

		/// <summary>
		/// Follows one index per level, so Node(0, 1) is the second child of the first top-level
		/// node; an empty path gives null. The tree is read on the UI thread because it belongs to
		/// that thread.
		/// </summary>
		private TreeNode Node(params int[] vPath)
		{
			return mProgram.Ui(delegate
			{
				TreeNodeCollection lNodes = mProgram.Order.Nodes;
				TreeNode lNode = null;
				foreach (int i in vPath)
				{
					lNode = lNodes[i];
					lNodes = lNode.Nodes;
				}
				return lNode;
			});
		}

		[Fact]
		public void ItemsAreDroppedAtTheirPlaceMovedRemovedAndShown()
		{
			mProgram.NewOrder();
			// A null target drops below the last node, so the images keep the order they are
			// dropped in.
			mProgram.Drop(Image("wide.jpg"), null);
			mProgram.Drop(Image("square.png"), null);
			// Dropped onto Node(0), the verse goes before wide.jpg and becomes the first node.
			mProgram.Drop(new BibleVerseProgramItem(mPres, new BibleVerse(new Translation("KJV", "", "", ""), "John 11:35")), Node(0));
			Assert.Equal("John 11:35,wide.jpg,square.png", mProgram.OrderText());

			// A node dragged within the running order lands where it is dropped.
			mProgram.Drop(new MainFrm.TreeNodeHolder((TreeNode)Node(2).Clone()), Node(1));
			// The clone of square.png, dropped on wide.jpg, goes before it while the original
			// stays at the end, so square.png now appears twice.
			Assert.Equal("John 11:35,square.png,wide.jpg,square.png", mProgram.OrderText());

			mProgram.Ui(delegate
			{
				mProgram.Order.SelectedNode = Node(0);
				// The Delete key on the selected node removes it; the handler gets the tree as
				// sender, as the control's own event would pass it.
				ProgramFixture.Call(mProgram.Main, "mProgramItemListCtrl_KeyDown", mProgram.Order, new KeyEventArgs(Keys.Delete));
			});
			Assert.Equal("square.png,wide.jpg,square.png", mProgram.OrderText());

			// After the removal Node(1) is wide.jpg, and the double-click puts an ImageSlide on
			// screen before Show returns.
			mProgram.Show(Node(1));
			Assert.IsType<ImageSlide>(mProgram.Shown);
			// Gives the render thread time with the slide before the order is cleared.
			ProgramFixture.Wait(700);
			mProgram.NewOrder();
		}

		[Fact]
		public void TextDraggedFromAnotherProgramIsRefused()
		{
			// Both the running order and the playlist browser must refuse plain text.
			foreach (Control lTarget in new Control[] { mProgram.Main, mProgram.Browser<PlaylistBrowserCtrl>("Playlists") })
			{
				// The effect starts as Copy, so a refusal shows only if the handler sets it to
				// None.
				DragEventArgs lArgs = new DragEventArgs(new DataObject(DataFormats.Text, "Amazing grace"), 0, 0, 0,
					DragDropEffects.Copy, DragDropEffects.Copy);
				string lHandler = lTarget is MainFrm ? "mProgramItemListCtrl_DragEnter" : "mPlaylistCtrl_DragEnter";
				mProgram.Ui(() => ProgramFixture.Call(lTarget, lHandler, lTarget, lArgs));
				Assert.Equal(DragDropEffects.None, lArgs.Effect);
			}
		}

		/// <summary>File > Open of the file; the message it shows is answered so and returned.</summary>
		private string Open(string vFile, DialogResult vAnswer)
		{
			string lMessage = null;
			// Two answers run at once: FileDialog takes the window with an Open button and fills
			// in the path, and the inner Answer takes the first other modal window, the message,
			// and returns its text.
			mProgram.FileDialog(() => lMessage = mProgram.Answer<Form>(() => ProgramFixture.Call(mProgram.Main, "OnOpen"),
				f => f.DialogResult = vAnswer, f => !f.Controls.Cast<Control>().Any(c => c.Text == "Open")), vFile);
			return lMessage;
		}

		[Fact]
		public void OpenAsksToSaveAndKeepsTheOrderOrTheFileWhenItCannotReadThem()
		{
			string lFile = Path.GetFullPath("media/open.prgrm");
			mProgram.NewOrder();
			mProgram.Drop(Image("square.png"), null);
			// The saved file holds only square.png; wide.jpg is added afterwards, so the order has
			// unsaved changes.
			mProgram.FileDialog(() => ProgramFixture.Call(mProgram.Main, "OnSaveAs"), lFile);
			mProgram.Drop(Image("wide.jpg"), null);
			Assert.Equal("The current program has unsaved changes, would you like to save your changes?", Open(lFile, DialogResult.No));
			// Answering No opens the file without saving, so the unsaved wide.jpg is gone.
			Assert.Equal("square.png", mProgram.OrderText());

			string lBroken = Path.GetFullPath("media/broken.prgrm");
			// The file stops inside an open element, so loading it fails.
			File.WriteAllText(lBroken, "<ProgramList><EvraLix.FlipShow.ImageProgramItem>");
			Assert.Equal("Error loading program.", Open(lBroken, DialogResult.OK));
			// After the error the order on screen is still the one loaded before.
			Assert.Equal("square.png", mProgram.OrderText());

			// An item that can't be read: Save asks for a name instead of writing over the file.
			string lPart = Path.GetFullPath("media/part.prgrm");
			// A String element is put ahead of the saved image item.
			File.WriteAllText(lPart, File.ReadAllText(lFile).Replace("<ProgramList>", "<ProgramList><System.String />"));
			Assert.Equal("Error loading program.", Open(lPart, DialogResult.OK));
			mProgram.FileDialog(() => ProgramFixture.Call(mProgram.Main, "OnSave"), Path.GetFullPath("media/part2.prgrm"));
			// The file is still as written, with its square.png entry, because the order was saved
			// to part2 instead.
			Assert.Contains("square.png", File.ReadAllText(lPart));
			mProgram.NewOrder();
		}

		[Fact]
		public void NewAsksToSaveUnsavedChanges()
		{
			mProgram.NewOrder();
			mProgram.Drop(Image("wide.jpg"), null);
			// Answering No clears the order and writes nothing.
			string lQuestion = mProgram.Message(() => ProgramFixture.Call(mProgram.Main, "OnNew"), DialogResult.No);
			Assert.Equal("The current program has unsaved changes, would you like to save your changes?", lQuestion);
			Assert.Equal("", mProgram.OrderText());

			string lFile = Path.GetFullPath("media/unsaved.prgrm");
			mProgram.Drop(Image("wide.jpg"), null);
			// Answering Yes brings up a save dialog, which FileDialog answers with the path; the
			// order is written there and then cleared.
			mProgram.FileDialog(() => mProgram.Message(() => ProgramFixture.Call(mProgram.Main, "OnNew"), DialogResult.Yes), lFile);
			Assert.Equal("", mProgram.OrderText());
			Assert.Contains("wide.jpg", File.ReadAllText(lFile));
		}

		[Fact]
		public void SaveAsAndOpenGiveTheSameOrderBack()
		{
			mProgram.NewOrder();
			Song lSong = new Song();
			lSong.Title = "Doxology";
			foreach (string lLine in new[] { "Praise God", "from whom all blessings flow" })
			{
				Stanza lStanza = new Stanza();
				lStanza.Lines.Add(lLine);
				lStanza.Owner = lSong;
				lSong.Stanzas.Add(lStanza);
			}
			// Built as a dragged song is: a parent item with one stanza child per stanza.
			ParentProgramItem lSongItem = new ParentProgramItem(lSong.Title);
			foreach (Stanza lStanza in lSong.Stanzas)
			{
				lSongItem.Children.Add(new StanzaProgramItem(mPres, lStanza));
			}
			mProgram.Drop(lSongItem, null);
			mProgram.Drop(new BibleVerseProgramItem(mPres, new BibleVerse(new Translation("WEB", "", "", ""), "Genesis 1:3")), null);
			mProgram.Drop(Image("square.png"), null);
			mProgram.Drop(new VideoProgramItem(mPres, "clip.avi", ProgramFixture.Video("clip.avi", 1)), null);
			mProgram.Drop(new PlaylistProgramItem(mPres, "Hymns", new Playlist("Hymns")), null);
			// Node(4) is the Hymns playlist; the image dropped on it goes inside it and shows in
			// brackets.
			mProgram.Drop(Image("wide.jpg"), Node(4));
			string lOrder = mProgram.OrderText();
			// Each stanza's title is its lines, each followed by ";".
			Assert.Equal("Doxology[Praise God;,from whom all blessings flow;],Genesis 1:3,square.png,clip.avi,Hymns[wide.jpg]", lOrder);

			string lFile = Path.GetFullPath("media/order.prgrm");
			mProgram.FileDialog(() => ProgramFixture.Call(mProgram.Main, "OnSaveAs"), lFile);
			mProgram.NewOrder();
			mProgram.FileDialog(() => ProgramFixture.Call(mProgram.Main, "OnOpen"), lFile);
			// Save As, clear and Open must give back the same text, children included.
			Assert.Equal(lOrder, mProgram.OrderText());

			mProgram.Show(Node(0, 1));
			// Node(0, 1) is the second stanza of the reopened song; its slide holds the stanza's
			// line, so the item came back with its text.
			Assert.Equal("from whom all blessings flow", ProgramFixture.Field<Stanza>(mProgram.Shown, "mStanza").Lines[0]);
			ProgramFixture.Wait(700);
			mProgram.NewOrder();
		}
	}
}
