/*
 * Drives the configuration form and checks four things: OK applies its settings and writes
 * ConfigurationFrm.SettingsFile, Cancel drops the edits, backgrounds picked for each slide type
 * are the ones shown, and each type reads its own element of the file. Configure opens the form on
 * a named page and passes the form and the page to a callback. Building a ConfigurationFrm and
 * disposing it stands in for a restart, since the asserts after it show the file read back. The
 * settings live in statics shared by all tests, so every test that changes them ends with Restore.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace EvraLix.FlipShow.Tests
{
	public class ConfigurationTests : ProgramTest
	{
		public ConfigurationTests(ProgramFixture vProgram)
			: base(vProgram)
		{
		}

		private static void Ok(ConfigurationFrm vForm)
		{
			ProgramFixture.Ok(vForm);
		}

		/// <summary>Puts back the settings the program starts with.</summary>
		private void Restore()
		{
			// Deleting the file first keeps a later ConfigurationFrm from reading these edits
			// back. The values set after it are the ones the program starts with: Fade, green
			// lyrics, a Parent stanza background and a red and white default.
			File.Delete(ConfigurationFrm.SettingsFile);
			mProgram.Ui(delegate
			{
				mPres.Transition = new FadeTransition(mPres);
				Playlist.STransition = new FadeTransition(mPres);
				StanzaSlide.LyricColor = Color.FromArgb(255, 0, 255, 0);
				StanzaSlide.SBackground = new ParentBackground(mPres);
				ColoredBackground lDefault = new ColoredBackground(mPres);
				lDefault.SetColors(Color.Red, Color.White, Color.White, Color.Red);
				mPres.DefaultBackground = lDefault;
			});
		}

		[Fact]
		public void OkAppliesTheSettingsAndKeepsThemAcrossARestart()
		{
			string[] lNodes = null;
			string lFolder = ImageBrowserTests.Pictures();
			ImageModule lImages = mProgram.App.Modules.Cast<IModule>().OfType<ImageModule>().Single();
			// The tree nodes run General, Songs, Scriptures, Images, Videos, so Nodes[1] is Songs
			// and Nodes[3] is Images; once a node is selected, its page is Controls[0] of
			// mPanelCtrl.
			mProgram.Configure("General", (f, p) =>
			{
				lNodes = Ctrl<TreeView>(f, "mTreeCtrl").Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
				Ctrl<ComboBox>(p, "mTransitionListCtrl").SelectedItem = "Split - In";
				TreeView lTree = Ctrl<TreeView>(f, "mTreeCtrl");
				lTree.SelectedNode = lTree.Nodes[1];
				Ctrl<Panel>(Ctrl<Panel>(f, "mPanelCtrl").Controls[0], "mLyricPanel").BackColor = Color.Yellow;
				lTree.SelectedNode = lTree.Nodes[3];
				// The folder goes straight into the Images page's list and takes effect only when
				// OK is pressed.
				Ctrl<ListBox>(Ctrl<Panel>(f, "mPanelCtrl").Controls[0], "mDirectoryListCtrl").Items.Add(lFolder);
				Ok(f);
			});
			Assert.Equal(new[] { "General", "Songs", "Scriptures", "Images", "Videos" }, lNodes);
			Assert.IsType<SplitTransition>(mPres.Transition);
			Assert.Equal(Color.Yellow, StanzaSlide.LyricColor);
			Assert.True(File.Exists(ConfigurationFrm.SettingsFile));

			// A restart reads the settings file back.
			mProgram.Ui(delegate
			{
				// Resets the live values, so only reading the file can bring back the Split
				// transition, the yellow lyrics and the folder.
				mPres.Transition = new FadeTransition(mPres);
				StanzaSlide.LyricColor = Color.White;
				lImages.ClearDirectoryList();
				new ConfigurationFrm(mProgram.App).Dispose();
			});
			Assert.IsType<SplitTransition>(mPres.Transition);
			Assert.Equal(Color.Yellow, StanzaSlide.LyricColor);
			Assert.Equal(lFolder, lImages.GetDirectory(0));
			Restore();
			// Restore leaves the image module alone, so its directory list is emptied and applied
			// here to keep the pictures folder out of other tests.
			mProgram.Ui(delegate
			{
				lImages.ClearDirectoryList();
				lImages.UpdateSettings();
			});
		}

		[Fact]
		public void CancelDropsTheEdits()
		{
			mProgram.Configure("General", (f, p) =>
			{
				Ctrl<ComboBox>(p, "mTransitionListCtrl").SelectedItem = "Rotate - Up";
				ProgramFixture.Call(f, "mCancelBtn_Click", f, EventArgs.Empty);
				// Cancel puts the combo back to Fade, the transition still in force.
				Assert.Equal("Fade", Ctrl<ComboBox>(p, "mTransitionListCtrl").SelectedItem);
			});
			Assert.IsType<FadeTransition>(mPres.Transition);
			// No file exists, because Cancel writes none and earlier tests delete theirs in
			// Restore.
			Assert.False(File.Exists(ConfigurationFrm.SettingsFile));
		}

		[Fact]
		public void ColoredImageAndParentBackgroundsAreChosenConfiguredAndShown()
		{
			string lPicture = Path.Combine(ImageBrowserTests.Pictures(), "wide.jpg");
			mProgram.Configure("General", (f, p) =>
			{
				// Choose picks Colored in the selector and drives the dialog it opens, where all
				// four corners are set to blue.
				mProgram.Choose<ColoredBackgroundConfigFrm>(Ctrl<BackgroundSelCtrl>(p, "mDefaultBackgroundCtrl"), "Colored", c =>
				{
					foreach (string lCorner in new[] { "mTLPanel", "mTRPanel", "mBLPanel", "mBRPanel" })
					{
						Ctrl<Panel>(c, lCorner).BackColor = Color.Blue;
					}
					Ctrl<Button>(c, "mOkBtn").PerformClick();
				});
				TreeView lTree = Ctrl<TreeView>(f, "mTreeCtrl");
				// Nodes[2] is Scriptures, so the Image background set on its page becomes
				// BibleVerseSlide's.
				lTree.SelectedNode = lTree.Nodes[2];
				mProgram.Choose<ImageBackgroundConfigFrm>(Ctrl<BackgroundSelCtrl>(Ctrl<Panel>(f, "mPanelCtrl").Controls[0], "mBackgroundSel"), "Image", c =>
				{
					Ctrl<TextBox>(c, "mFilename").Text = lPicture;
					Ctrl<Button>(c, "mOkBtn").PerformClick();
				});
				Ok(f);
			});
			ColoredBackground lDefault = Assert.IsType<ColoredBackground>(mPres.DefaultBackground);
			Assert.Equal(Color.Blue, lDefault.BR);
			Assert.Equal(lPicture, Assert.IsType<ImageBackground>(BibleVerseSlide.SBackground).Filename);

			// A song's stanza stands on the Parent background, the default one; a verse on its picture.
			Stanza lStanza = new Stanza();
			lStanza.Lines.Add("Holy, holy, holy");
			lStanza.Owner = new Song();
			lStanza.Owner.Stanzas.Add(lStanza);
			mProgram.Ui(() => mPres.ChangeSlide(new StanzaSlide(mPres, lStanza, false)));
			// The Parent background shows the default, now all blue; the 900 ms wait lets the
			// transition end before pixel (2, 470) is read.
			Assert.IsType<ParentBackground>(mProgram.Shown.Background);
			ProgramFixture.Wait(900);
			Assert.Equal(Color.FromArgb(255, 0, 0, 255), mProgram.Seen(2, 470));

			mProgram.Ui(() => mPres.ChangeSlide(new BibleVerseSlide(mPres, new BibleVerse(new Translation("KJV", "", "", ""), "John 11:35"), false)));
			ProgramFixture.Wait(900);
			Color lSeen = mProgram.Seen(2, 470);
			// wide.jpg is a blank bitmap saved as JPEG, so it reads near black instead of blue;
			// the limit of 40 leaves room for JPEG noise.
			Assert.True(lSeen.R < 40 && lSeen.G < 40 && lSeen.B < 40, lSeen.ToString());

			mProgram.Configure("Scriptures", (f, p) =>
			{
				// Parent opens no dialog, so no callback is given.
				mProgram.Choose<Form>(Ctrl<BackgroundSelCtrl>(p, "mBackgroundSel"), "Parent", null);
				Ok(f);
			});
			Assert.IsType<ParentBackground>(BibleVerseSlide.SBackground);
			mProgram.Ui(() => mPres.BlackoutQuick());
			Restore();
		}

		[Fact]
		public void SongsReadTheBackgroundOfTheirOwnElement()
		{
			mProgram.Configure("Scriptures", (f, p) =>
			{
				mProgram.Choose<ColoredBackgroundConfigFrm>(Ctrl<BackgroundSelCtrl>(p, "mBackgroundSel"), "Colored", c => Ctrl<Button>(c, "mOkBtn").PerformClick());
				Ok(f);
			});
			// The verses' element comes first in the file.
			System.Xml.XmlDocument lDoc = new System.Xml.XmlDocument();
			lDoc.Load(ConfigurationFrm.SettingsFile);
			// Moving the BibleVerseSlide element to the front shows that each slide type finds its
			// background by element name and not by position: stanzas stay Parent and verses keep
			// Colored.
			lDoc.DocumentElement.PrependChild(lDoc.DocumentElement["BibleVerseSlide"]);
			lDoc.Save(ConfigurationFrm.SettingsFile);
			mProgram.Ui(() => new ConfigurationFrm(mProgram.App).Dispose());
			Assert.IsType<ParentBackground>(StanzaSlide.SBackground);
			Assert.IsType<ColoredBackground>(BibleVerseSlide.SBackground);
			// Restore does not reset BibleVerseSlide's background, so it is put back to Parent
			// here.
			mProgram.Ui(() => BibleVerseSlide.SBackground = new ParentBackground(mPres));
			Restore();
		}
	}
}
