/*
 * The program entry point builds the modules, the presentation and the main form, then runs two
 * loops on two threads. The main thread pumps window messages until the main form is closed. A
 * second thread renders the presentation repeatedly. The two threads share state through static
 * fields: sPresentation, read by the render loop, and sAppRunning, cleared to stop it.
 */
namespace EvraLix.FlipShow
{
	using System;
	using System.Windows.Forms;
	using Microsoft.DirectX;
	using Microsoft.DirectX.Direct3D;
	using System.Runtime.InteropServices;
	using System.Threading;

	/// <summary>
	/// The FlipShow application.
	/// </summary>
	public class FlipShow
	{
		[DllImport("DSModule.dll")]
		private static extern void fsReleaseDevice();

		#region Static Member Data
		private static Presentation	sPresentation;
		private static bool			sAppRunning = true;
		#endregion
		#region Member Data
		private MainFrm mMainFrm;
		private Presentation mPresentation;
		#endregion

		#region Constructor
		public FlipShow()
		{
			// The field initialisers for mModules and mSlideBrowsers run before this constructor
			// body, so the collection exists even though it is declared at the end of the class.
			mModules.Add(new SongModule());
			mModules.Add(new ScriptureModule());
			mModules.Add(new ImageModule());
			mModules.Add(new VideoModule());
			mModules.Add(new VisualizationModule());
			mModules.Add(new PlaylistModule());

			foreach (IModule lModule in mModules)
			{
				lModule.Create(this);
			}

			mPresentation = new Presentation();
			// The static copy lets the static render procedure reach the presentation without an
			// instance.
			sPresentation = mPresentation;

			mMainFrm	  = new MainFrm(this);
		}
		#endregion
		#region Application Startup
		private void Run()
		{		
			mMainFrm.Show();
			mPresentation.Show();

			Thread lPresThread = new Thread(new ThreadStart(PresentationProc));
			lPresThread.Start();

			// Messages are pumped by hand rather than through Application.Run. Each pass handles
			// pending messages and then sleeps 40 ms, which gives about 25 passes a second until
			// the form's handle is destroyed.
			while (mMainFrm.Created)
			{
				Application.DoEvents();
				Thread.Sleep(40);
			}

			// The flag is cleared before Join so the render loop can see it and end; otherwise
			// Join would wait forever on that thread.
			sAppRunning = false;
			lPresThread.Join();
		}

		/// <summary>
		/// The Threaded Presentation Procedure
		/// </summary>
		public static void PresentationProc()
		{
			// Each pass renders one frame and then sleeps 8 ms, so the loop renders at most about
			// 125 frames a second, and fewer when Render itself takes time.
			while (AppRunning)
			{
				SPresentation.Render();
				Thread.Sleep(8);
			}
		}

		[STAThread]
		static void Main() 
		{
			FlipShow lFlipShow = new FlipShow();
			lFlipShow.Run();
		}
		#endregion
		#region Properties
		/// <summary>Get the presentation</summary>
		public Presentation Presentation
		{
			get { return mPresentation; }
		}
		
		/// <summary>Get the collection of Modules</summary>
		public ModuleCollection Modules
		{
			get { return mModules; }
		}

		/// <summary>Get the Slide Browsers</summary>
		public SlideBrowserCollection SlideBrowsers
		{
			get { return mSlideBrowsers; }
		}
		#endregion
		#region Static Properties
		/// <summary>Get the Current Presentation</summary>
		public static Presentation SPresentation
		{
			get { return sPresentation; }
		}

		/// <summary>Get AppRunning</summary>
		public static bool AppRunning
		{
			get { return sAppRunning; }
		}
		#endregion
		#region Instance Data

		private ModuleCollection mModules = new ModuleCollection();
		private SlideBrowserCollection mSlideBrowsers = new SlideBrowserCollection();
		#endregion
	}
}
