/*
 * Checks the presentation's screen changes. These cover the toolbar's blackout, the preview toggle
 * that holds new slides back, the one-off transitions picked in the main form, and the slide and
 * split transitions driven frame by frame. Slides come from Picture on the UI thread. The screen
 * is read by slide type through Shown, and by pixel through Seen after a wait long enough for the
 * transition to end.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace EvraLix.FlipShow.Tests
{
	public class PresentationTests : ProgramTest
	{
		public PresentationTests(ProgramFixture vProgram)
			: base(vProgram)
		{
		}

		private ImageSlide Picture()
		{
			// Each call builds a fresh slide of wide.jpg, rewriting the pictures folder first.
			return mProgram.Ui(() => new ImageSlide(mPres, Path.Combine(ImageBrowserTests.Pictures(), "wide.jpg"), false));
		}

		[Fact]
		public void TheBlackoutButtonBlacksTheScreenOut()
		{
			mProgram.Ui(() => mPres.ChangeSlide(Picture()));
			Assert.IsType<ImageSlide>(mProgram.Shown);
			ProgramFixture.Wait(800);
			mProgram.Ui(delegate
			{
				ToolBar lToolBar = ProgramFixture.Field<ToolBar>(mProgram.Main, "mToolBar");
				ToolBarButton lBlackout = ProgramFixture.Field<ToolBarButton>(mProgram.Main, "mBlackoutBtn");
				// Calls the toolbar handler with the Blackout button, as a click on it would.
				ProgramFixture.Call(mProgram.Main, "mToolBar_ButtonClick", lToolBar, new ToolBarButtonClickEventArgs(lBlackout));
			});
			Assert.IsType<BlackoutSlide>(mProgram.Shown);
			ProgramFixture.Wait(800);
			// The blackout background's corners: green at the top left, white at the top right.
			Color lTopLeft = mProgram.Seen(2, 2);
			Assert.True(lTopLeft.G > 100 && lTopLeft.R < 60, lTopLeft.ToString());
			Assert.True(mProgram.Seen(637, 2).R > 200);
		}

		[Fact]
		public void PreviewSendsSlidesToThePreviewAreaUntilTurnedOff()
		{
			mProgram.Ui(() => mPres.BlackoutQuick());
			Akadia.ToggleButton.ToggleButton lPreview = ProgramFixture.Field<Akadia.ToggleButton.ToggleButton>(mProgram.Main, "mPreviewBtn");
			// OnClick toggles the button as a click does; while it is checked, ChangeSlide stores
			// the slide as mPreviewSlide and the screen stays blacked out.
			mProgram.Ui(() => ProgramFixture.Call(lPreview, "OnClick", EventArgs.Empty));
			Assert.True(lPreview.Checked);
			ImageSlide lSlide = Picture();
			mProgram.Ui(() => mPres.ChangeSlide(lSlide));
			Assert.IsType<BlackoutSlide>(mProgram.Shown);
			Assert.Same(lSlide, ProgramFixture.Field<ISlide>(mPres, "mPreviewSlide"));

			mProgram.Ui(() => ProgramFixture.Call(lPreview, "OnClick", EventArgs.Empty));
			Assert.False(lPreview.Checked);
			// With preview off, slide changes reach the screen again.
			mProgram.Ui(() => mPres.ChangeSlide(Picture()));
			Assert.IsType<ImageSlide>(mProgram.Shown);
			ProgramFixture.Wait(800);
			mProgram.Ui(() => mPres.BlackoutQuick());
		}

		[Fact]
		public void EveryTempTransitionRunsOnceAndFallsBackToNone()
		{
			ComboBox lTemp = ProgramFixture.Field<ComboBox>(mProgram.Main, "mTempTransitionCtrl");
			foreach (TransitionInfo lInfo in Util.TransitionList)
			{
				// A temp transition is used by the next change only: it runs, and the combo drops
				// back to None.
				mProgram.Ui(() => lTemp.SelectedItem = lInfo.Name);
				mProgram.Ui(() => mPres.ChangeSlide(Picture()));
				ITransition lRunning = ProgramFixture.Field<ITransition>(mPres, "mCurTransition");
				Assert.IsType(lInfo.Type, lRunning);
				Assert.Equal("None", mProgram.Ui(() => lTemp.SelectedItem));
				// Gives each transition up to 40 waits of 100 ms, 4 seconds in all, to finish
				// before the next one starts.
				for (int i = 0; i < 40 && lRunning.Active; i++) ProgramFixture.Wait(100);
				Assert.False(lRunning.Active, lInfo.Name);
			}
			// The next change goes back to the default transition.
			mProgram.Ui(() => mPres.ChangeSlide(Picture()));
			// The next change reuses the default transition object itself, not a copy.
			Assert.Same(mPres.Transition, ProgramFixture.Field<ITransition>(mPres, "mCurTransition"));
			ProgramFixture.Wait(800);
			mProgram.Ui(() => mPres.BlackoutQuick());
		}
	
		[Fact]
		public void SlideAndSplitTransitionsRunWithNoOldSlideAndStop()
		{
			ITransition[] lTransitions = mProgram.Ui(() => new ITransition[] { new SlideTransition(mPres, Direction.Left),
				new SplitTransition(mPres, false), new SplitTransition(mPres, true) });
			// Frames are drawn here while the render thread waits.
			Mutex lFrame = ProgramFixture.Field<Mutex>(mPres, "mMutex");
			foreach (ITransition lTransition in lTransitions)
			{
				// Releasing the mutex in finally keeps a failed assert from leaving the render
				// thread blocked.
				lFrame.WaitOne();
				try
				{
					// With no old slide, up to 40 frames 50 ms apart must be enough for the
					// transition to end.
					lTransition.Reset(null, Picture());
					for (int i = 0; i < 40 && lTransition.Active; i++)
					{
						lTransition.Update();
						lTransition.Render();
						ProgramFixture.Wait(50);
					}
					Assert.False(lTransition.Active);
					// Stop must end a transition at once, even when both slides are set.
					lTransition.Reset(Picture(), Picture());
					lTransition.Stop();
					Assert.False(lTransition.Active);
				}
				finally
				{
					lFrame.ReleaseMutex();
				}
				lTransition.Dispose();
			}
		}
	}
}
