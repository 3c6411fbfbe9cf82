/*
 * Checks the Bible data and the Bible tab. The data checks cover the canon's 66 books and their
 * chapter verse counts, and that the KJV has text for the last verse of every chapter. The tab
 * checks drive the translation, book, chapter and verse lists in the running program through the
 * shared fixture, calling handlers by name and reading the verse box or the slide shown. Three of
 * the four browser tests end by picking translation 0 at Genesis 1:1, so the next test starts from
 * the same picks.
 */
using System.Collections.Generic;
using Xunit;

namespace EvraLix.FlipShow.Tests
{
	public class CanonTests
	{
		[Fact]
		public void CanonHasTheSixtySixBooksInOrder()
		{
			Assert.Equal(66, Canon.Books.Count);
			// Books and Chapters hand back untyped items, hence the casts; chapter numbers start
			// at 1, so Chapters[1] is chapter 2.
			Book lGenesis = (Book)Canon.Books[0];
			Assert.Equal("Genesis", lGenesis.Name);
			Assert.Equal(50, lGenesis.Chapters.Count);
			Assert.Equal(31, ((Chapter)lGenesis.Chapters[0]).VerseCount);
			Assert.Equal(2, ((Chapter)lGenesis.Chapters[1]).Number);
			Book lRevelation = (Book)Canon.Books[65];
			Assert.Equal("Revelation of John", lRevelation.Name);
			Assert.Equal(22, lRevelation.Chapters.Count);
		}

		[Fact]
		public void TheLastVerseOfEveryChapterReadsInTheKjv()
		{
			Translation lKjv = new Translation("KJV", "King James Version", "Public Domain", "");
			List<string> lMissing = new List<string>();
			foreach (Book lBook in Canon.Books)
			{
				foreach (Chapter lChapter in lBook.Chapters)
				{
					// For Genesis chapter 1, whose VerseCount is 31, this builds "Genesis 1:31";
					// every blank reference is collected, so one failure lists all the gaps and
					// not only the first.
					string lReference = lBook.Name + " " + lChapter.Number + ":" + lChapter.VerseCount;
					if (new BibleVerse(lKjv, lReference).Text.Trim().Length == 0) lMissing.Add(lReference);
				}
			}
			Assert.Empty(lMissing);
		}
	}
}

namespace EvraLix.FlipShow.Tests
{
	using System;
	using System.IO;
	using System.Windows.Forms;

	public class ScriptureBrowserTests : ProgramTest
	{
		private ScriptureBrowserCtrl mBrowser;

		public ScriptureBrowserTests(ProgramFixture vProgram)
			: base(vProgram)
		{
			mBrowser = vProgram.Browser<ScriptureBrowserCtrl>("Bible");
		}

		/// <summary>Picks the translation, book, chapter and verse as a user does.</summary>
		private void Pick(int vTranslation, string vBook, int vChapter, int vVerse)
		{
			// The book is matched by its displayed text and stays as it was if none matches;
			// chapter and verse numbers are one-based while list indices start at 0, hence the
			// minus one.
			mProgram.Ui(delegate
			{
				Ctrl<ComboBox>(mBrowser, "mTranslationListCtrl").SelectedIndex = vTranslation;
				ListBox lBooks = Ctrl<ListBox>(mBrowser, "mBookListCtrl");
				foreach (object lBook in lBooks.Items)
				{
					if (lBook.ToString() == vBook) lBooks.SelectedItem = lBook;
				}
				Ctrl<ListBox>(mBrowser, "mChapterListCtrl").SelectedIndex = vChapter - 1;
				Ctrl<ListBox>(mBrowser, "mVerseListCtrl").SelectedIndex = vVerse - 1;
			});
		}

		private string VerseText
		{
			get { return mProgram.Ui(() => Ctrl<TextBox>(mBrowser, "mVerseTextCtrl").Text); }
		}

		[Fact]
		public void TheTabShowsTheVersePickedInTheTranslationPicked()
		{
			Pick(0, "Genesis", 1, 1);
			Assert.Equal("In the beginning God created the heaven and the earth.", VerseText);
			Pick(0, "John", 3, 16);
			Assert.StartsWith("For God so loved the world, that he gave his only begotten Son", VerseText);
			// Index 0 gives the KJV wording and index 4 a different wording of the same verse, so
			// the text follows the translation picked.
			Pick(4, "John", 3, 16);
			Assert.StartsWith("For God so loved the world, that he gave his only born", VerseText);
			Pick(0, "Genesis", 1, 1);
		}

		[Fact]
		public void DoubleClickShowsTheVerseSlide()
		{
			Pick(0, "Psalms", 23, 1);
			// Calls the verse list's double-click handler directly, as a double-click on the
			// picked verse would.
			mProgram.Ui(() => ProgramFixture.Call(mBrowser, "mVerseListCtrl_DoubleClick", mBrowser, EventArgs.Empty));
			BibleVerseSlide lSlide = Assert.IsType<BibleVerseSlide>(mProgram.Shown);
			BibleVerse lVerse = ProgramFixture.Field<BibleVerse>(lSlide, "mVerse");
			Assert.Equal("Psalms 23:1", lVerse.Reference);
			Assert.Equal("The LORD is my shepherd; I shall not want.", lVerse.Text);
			// Gives the slide time on screen, then blacks out so the verse slide is not left
			// showing.
			ProgramFixture.Wait(700);
			mProgram.Ui(() => mProgram.App.Presentation.Blackout());
		}

		[Fact]
		public void AVerseDraggedIntoTheRunningOrderIsSavedAndOpened()
		{
			mProgram.NewOrder();
			Pick(4, "Romans", 8, 28);
			BibleVerseProgramItem lItem = new BibleVerseProgramItem(mProgram.App.Presentation,
				new BibleVerse(mProgram.Ui(() => (Translation)Ctrl<ComboBox>(mBrowser, "mTranslationListCtrl").SelectedItem), "Romans 8:28"));
			Assert.Equal(DragDropEffects.Copy, mProgram.Drop(lItem, null));
			string lFile = Path.GetFullPath("media/verse.prgrm");
			mProgram.Ui(() => ProgramFixture.Call(mProgram.Main, "Save", lFile));
			mProgram.NewOrder();
			// Reopens the saved file through the program's Open command, with the file dialog
			// answered by lFile, so the order is rebuilt from the file alone.
			mProgram.FileDialog(() => ProgramFixture.Call(mProgram.Main, "OnOpen"), lFile);

			TreeNode lNode = mProgram.Ui(() => mProgram.Order.Nodes[0]);
			Assert.Equal("Romans 8:28", lNode.Text);
			mProgram.Show(lNode);
			BibleVerse lVerse = ProgramFixture.Field<BibleVerse>(mProgram.Shown, "mVerse");
			Assert.Equal("WEB", lVerse.Translation.SWORDName);
			Assert.Contains("all things work together for good", lVerse.Text);
			Pick(0, "Genesis", 1, 1);
			mProgram.NewOrder();
		}

		[Fact]
		public void ATranslationThatIsNotInstalledIsRefusedAndLeavesTheVerseBlank()
		{
			// Blacking out first means a verse slide left by an earlier test cannot pass the
			// IsNotType check at the end.
			mProgram.Ui(() => mProgram.App.Presentation.BlackoutQuick());
			// Index 1 is a translation that is not installed: choosing it brings up this message,
			// answered with OK, and the verse box then stays empty.
			string lMessage = mProgram.Message(() => Ctrl<ComboBox>(mBrowser, "mTranslationListCtrl").SelectedIndex = 1, DialogResult.OK);
			Assert.Equal("Unable to set translation. Please choose another translation.", lMessage);
			mProgram.Ui(() => Ctrl<ListBox>(mBrowser, "mVerseListCtrl").SelectedIndex = 1);
			Assert.Equal("", VerseText);
			mProgram.Ui(() => ProgramFixture.Call(mBrowser, "mVerseListCtrl_DoubleClick", mBrowser, EventArgs.Empty));
			Assert.IsNotType<BibleVerseSlide>(mProgram.Shown);
			Pick(0, "Genesis", 1, 1);
		}
	}
}
