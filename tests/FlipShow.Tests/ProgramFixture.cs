using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace EvraLix.FlipShow.Tests
{
	/// <summary>
	/// The program as FlipShow.Main joins it: the modules, the Presentation and MainFrm, made once
	/// on a UI thread of their own, both windows shown and the presentation rendered on its own
	/// thread, in the test's working directory with fresh songs/, Playlists/ and settings.
	/// </summary>
	public class ProgramFixture
	{
		public ProgramFixture()
		{
			Directory.SetCurrentDirectory(Path.GetDirectoryName(typeof(FlipShow).Assembly.Location));
			foreach (string lDir in new[] { "songs", "Playlists", "media" })
			{
				if (Directory.Exists(lDir)) Directory.Delete(lDir, true);
				Directory.CreateDirectory(lDir);
			}
			File.Delete(ConfigurationFrm.SettingsFile);

			ManualResetEvent lReady = new ManualResetEvent(false);
			Exception lError = null;
			Thread lUiThread = new Thread(delegate()
			{
				try
				{
					App = new FlipShow();
					Main = Field<MainFrm>(App, "mMainFrm");
					Main.Show();
					App.Presentation.Show();
				}
				catch (Exception e)
				{
					lError = e;
				}
				lReady.Set();
				Application.Run();
			});
			lUiThread.SetApartmentState(ApartmentState.STA);
			lUiThread.IsBackground = true;
			lUiThread.Start();
			lReady.WaitOne();
			if (lError != null) throw lError;
			Thread lPresThread = new Thread(FlipShow.PresentationProc);
			lPresThread.IsBackground = true;
			lPresThread.Start();
		}

		public FlipShow App { get; private set; }
		public MainFrm Main { get; private set; }

		/// <summary>Runs the action on the UI thread.</summary>
		public void Ui(Action vAction)
		{
			Main.Invoke(vAction);
		}

		public T Ui<T>(Func<T> vFunc)
		{
			return (T)Main.Invoke(vFunc);
		}

		/// <summary>
		/// Runs the action on the UI thread; the first dialog of type T it opens is handed to the
		/// answer, which closes it, and whose text is returned (a message's text, or the title).
		/// </summary>
		public string Answer<T>(Action vAction, Action<T> vAnswer) where T : Form
		{
			string lText = null;
			Ui(delegate
			{
				System.Windows.Forms.Timer lTimer = new System.Windows.Forms.Timer();
				lTimer.Interval = 50;
				lTimer.Tick += delegate
				{
					foreach (Form lForm in Application.OpenForms)
					{
						if (lForm is T && lForm.Visible && lText == null)
						{
							lTimer.Stop();
							FieldInfo lMsg = lForm.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
							lText = lMsg != null ? (string)lMsg.GetValue(lForm) : lForm.Text;
							vAnswer((T)lForm);
							return;
						}
					}
				};
				lTimer.Start();
				try
				{
					vAction();
				}
				finally
				{
					lTimer.Stop();
				}
			});
			return lText;
		}

		/// <summary>Answers the first message box the action shows with the result given.</summary>
		public string Message(Action vAction, DialogResult vResult)
		{
			return Answer<Form>(vAction, delegate(Form vForm) { vForm.DialogResult = vResult; });
		}

		/// <summary>The slide on the presentation screen.</summary>
		public ISlide Shown
		{
			get { return Field<ISlide>(App.Presentation, "mCurSlide"); }
		}

		/// <summary>Waits while the render thread runs the presentation.</summary>
		public static void Wait(int vMilliseconds)
		{
			Thread.Sleep(vMilliseconds);
		}

		public static object Call(object vTarget, string vMethod, params object[] vArgs)
		{
			try
			{
				return vTarget.GetType().GetMethod(vMethod, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
					.Invoke(vTarget, vArgs);
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
		}

		public static T Field<T>(object vTarget, string vField)
		{
			for (Type lType = vTarget.GetType(); lType != null; lType = lType.BaseType)
			{
				FieldInfo lInfo = lType.GetField(vField, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (lInfo != null) return (T)lInfo.GetValue(vTarget);
			}
			throw new MissingFieldException(vField);
		}

		/// <summary>The control of the browser tab titled so.</summary>
		public T Browser<T>(string vTitle) where T : Control
		{
			foreach (SlideBrowser lBrowser in App.SlideBrowsers)
			{
				if (lBrowser.Title == vTitle) return (T)lBrowser.Control;
			}
			throw new ArgumentException(vTitle);
		}
	}

	[CollectionDefinition("Program")]
	public class ProgramCollection : ICollectionFixture<ProgramFixture>
	{
	}
}
