/*
 * Checks the state the fixture leaves the program in at start, and that Help > About opens a
 * dialog the fixture can close.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace EvraLix.FlipShow.Tests
{
	public class StartTests : ProgramTest
	{
		public StartTests(ProgramFixture vProgram)
			: base(vProgram)
		{
		}

		[Fact]
		public void StartShowsTheBrowserTabsAndBlacksOut()
		{
			TabControl lTabs = ProgramFixture.Field<TabControl>(mProgram.Main, "mSlideBrowserTabCtrl");
			string[] lTitles = mProgram.Ui(() => lTabs.TabPages.Cast<TabPage>().Select(p => p.Text).ToArray());
			// The tabs are checked in their order.
			Assert.Equal(new[] { "Songs", "Bible", "Images", "Videos", "Playlists" }, lTitles);
			Assert.True(mProgram.Ui(() => mProgram.Main.Visible));
			// The presentation starts on a blackout slide with a coloured background.
			Assert.IsType<BlackoutSlide>(mProgram.Shown);
			Assert.IsType<ColoredBackground>(mProgram.Shown.Background);
		}

		[Fact]
		public void HelpAboutOpensAndCloses()
		{
			MenuItem lAbout = ProgramFixture.Field<MenuItem>(mProgram.Main, "menuItemAbout");
			// The About window has no message text, so Answer gives its title.
			string lTitle = mProgram.Answer<AboutFrm>(() => lAbout.PerformClick(), f => f.DialogResult = DialogResult.OK);
			Assert.Equal("About FlipShow", lTitle);
		}
	}
}
