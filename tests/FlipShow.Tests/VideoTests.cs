/*
 * These tests drive the running program's video features through its real controls, and each test
 * restores the state it changed. Two tests play a clip, one picked in the Videos tab and one
 * dropped into the running order, and then wait for the blackout. Two tests pick a Video or
 * Visualization default background and show a lyric slide over it. UI work goes through
 * mProgram.Ui, and private controls and handlers are reached by name through Ctrl and
 * ProgramFixture.Call.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace EvraLix.FlipShow.Tests
{
	public class VideoTests : ProgramTest
	{
		public VideoTests(ProgramFixture vProgram)
			: base(vProgram)
		{
		}

		/// <summary>Waits, at most the time given, until the screen is blacked out.</summary>
		private bool BlacksOut(int vMilliseconds)
		{
			for (int i = 0; i < vMilliseconds / 100 && !(mProgram.Shown is BlackoutSlide); i++) ProgramFixture.Wait(100);
			return mProgram.Shown is BlackoutSlide;
		}

		[Fact]
		public void AVideoFromTheVideosTabPlaysAndBlacksOutAtItsEnd()
		{
			string lFolder = Path.GetDirectoryName(ProgramFixture.Video("clip.avi", 1));
			// A text file with a video extension is still listed by the browser, and opening it
			// later gives the error message checked below.
			File.WriteAllText(Path.Combine(lFolder, "notes.avi"), "not a video");
			VideoBrowserCtrl lBrowser = mProgram.Browser<VideoBrowserCtrl>("Videos");
			VideoConfigPanel lPanel = (VideoConfigPanel)mProgram.Ui(() =>
				mProgram.App.Modules.Cast<IModule>().OfType<VideoModule>().Single().GetConfigTreeNode().Tag);
			// The folder is added to the module's directory list and then applied with
			// UpdateSettings, so the browser tree gains it.
			mProgram.Ui(delegate
			{
				Ctrl<ListBox>(lPanel, "mDirectoryListCtrl").Items.Add(lFolder);
				lPanel.UpdateSettings();
			});
			TreeView lTree = Ctrl<TreeView>(lBrowser, "mDirectoryTreeCtrl");
			ListBox lFiles = Ctrl<ListBox>(lBrowser, "mFileListCtrl");
			mProgram.Ui(() => lTree.SelectedNode = lTree.Nodes[1]);
			// Both files must be listed in name order, the fake one included.
			Assert.Equal(new[] { "clip.avi", "notes.avi" }, mProgram.Ui(() => lFiles.Items.Cast<string>().ToArray()));

			mProgram.Ui(delegate
			{
				lFiles.SelectedIndex = 0;
				ProgramFixture.Call(lBrowser, "mFileListCtrl_DoubleClick", lFiles, EventArgs.Empty);
			});
			Assert.IsType<VideoSlide>(mProgram.Shown);
			ProgramFixture.Wait(600);
			Assert.True(mProgram.Moving(300));
			Assert.True(BlacksOut(3000));

			mProgram.Ui(() => lFiles.SelectedIndex = 1);
			// The double-click is sent while the expected dialog is answered with OK, and its text
			// is returned for the assertion.
			string lMessage = mProgram.Message(() => ProgramFixture.Call(lBrowser, "mFileListCtrl_DoubleClick", lFiles, EventArgs.Empty), DialogResult.OK);
			Assert.Equal("Unable to open video file. Possibly, unrecognized file type.", lMessage);
			// Clears the added directory again so later tests start from the same settings.
			mProgram.Ui(delegate
			{
				Ctrl<ListBox>(lPanel, "mDirectoryListCtrl").Items.Clear();
				lPanel.UpdateSettings();
			});
		}

		[Fact]
		public void AVideoInTheRunningOrderPlaysOnDoubleClick()
		{
			mProgram.NewOrder();
			mProgram.Drop(new VideoProgramItem(mPres, "clip.avi", ProgramFixture.Video("clip.avi", 1)), null);
			mProgram.Show(mProgram.Ui(() => mProgram.Order.Nodes[0]));
			Assert.IsType<VideoSlide>(mProgram.Shown);
			ProgramFixture.Wait(500);
			Assert.True(mProgram.Moving(300));
			Assert.True(BlacksOut(3000));
			mProgram.NewOrder();
		}

		/// <summary>Sets the default background through Edit > Configuration > General.</summary>
		private void DefaultBackground<T>(string vType, Action<T> vAnswer) where T : Form
		{
			mProgram.Configure("General", (f, p) =>
			{
				// Selects the named type in the default background selector and lets vAnswer fill
				// in the dialog that opens for it.
				mProgram.Choose<T>(Ctrl<BackgroundSelCtrl>(p, "mDefaultBackgroundCtrl"), vType, vAnswer);
				ProgramFixture.Ok(f);
			});
			// Deletes the settings file after OK, so the chosen background does not stay behind in
			// it.
			File.Delete(ConfigurationFrm.SettingsFile);
		}

		private StanzaSlide Lyrics()
		{
			// The stanza and its song are linked both ways. The slide itself is built on the UI
			// thread.
			Stanza lStanza = new Stanza();
			lStanza.Lines.Add("Be still, my soul");
			lStanza.Owner = new Song();
			lStanza.Owner.Stanzas.Add(lStanza);
			return mProgram.Ui(() => new StanzaSlide(mPres, lStanza, false));
		}

		[Fact]
		public void AVideoDefaultBackgroundPlaysBehindTheLyricsAndLoops()
		{
			string lClip = ProgramFixture.Video("clip.avi", 1);
			// The old background is kept so the test can restore it at its end.
			IBackground lOld = mPres.DefaultBackground;
			DefaultBackground<VideoBackgroundConfigFrm>("Video", c =>
			{
				Ctrl<TextBox>(c, "mFilename").Text = lClip;
				Ctrl<Button>(c, "mOkBtn").PerformClick();
			});
			VideoBackground lVideo = Assert.IsType<VideoBackground>(mPres.DefaultBackground);
			Assert.Equal(lClip, lVideo.Filename);
			mProgram.Ui(() => mPres.ChangeSlide(Lyrics()));
			ProgramFixture.Wait(1800);
			Assert.IsType<StanzaSlide>(mProgram.Shown);
			Assert.True(lVideo.InCount > 0);
			Assert.True(mProgram.Moving(300));
			// Blacks out before the background is put back.
			mProgram.Ui(() => mPres.BlackoutQuick());
			mProgram.Ui(() => mPres.DefaultBackground = lOld);
		}

		[Fact]
		public void AVisualizationBackgroundIsChosenAndConfigured()
		{
			IBackground lOld = mPres.DefaultBackground;
			DefaultBackground<VisualizationBackgroundConfigFrm>("Visualization", c =>
			{
				Ctrl<NumericUpDown>(c, "mPresetCtrl").Value = 2;
				// Setting DialogResult closes the dialog as OK without a button click.
				c.DialogResult = DialogResult.OK;
			});
			VisualizationBackground lVis = Assert.IsType<VisualizationBackground>(mPres.DefaultBackground);
			Assert.Equal(2, lVis.Preset);
			// The private mVisualization field must be set once the background is chosen.
			Assert.NotNull(ProgramFixture.Field<Visualization>(lVis, "mVisualization"));
			mProgram.Ui(() => mPres.ChangeSlide(Lyrics()));
			ProgramFixture.Wait(800);
			Assert.IsType<StanzaSlide>(mProgram.Shown);
			mProgram.Ui(() => mPres.BlackoutQuick());
			mProgram.Ui(() => mPres.DefaultBackground = lOld);
		}
	}
}
