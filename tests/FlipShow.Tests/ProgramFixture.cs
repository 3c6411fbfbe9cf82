using System;
using System.Drawing;
using System.IO;
using System.Linq;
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
			return Answer<T>(vAction, vAnswer, f => true);
		}

		public string Answer<T>(Action vAction, Action<T> vAnswer, Func<Form, bool> vAccept) where T : Form
		{
			string lText = null;
			Ui(delegate
			{
				System.Windows.Forms.Timer lTimer = new System.Windows.Forms.Timer();
				lTimer.Interval = 50;
				lTimer.Tick += delegate
				{
					Form lDialog = null;
					foreach (Form lForm in Application.OpenForms)
					{
						if (lForm.Modal && lForm.Visible) lDialog = lForm;
					}
					if (lDialog is T && vAccept(lDialog) && lText == null)
					{
						lTimer.Stop();
						FieldInfo lMsg = lDialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
						lText = lMsg != null ? (string)lMsg.GetValue(lDialog) : lDialog.Text;
						vAnswer((T)lDialog);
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

		/// <summary>Answers the file dialog the action opens with the path given.</summary>
		public void FileDialog(Action vAction, string vPath)
		{
			Answer<Form>(vAction, delegate(Form vForm)
			{
				foreach (Control lCtrl in vForm.Controls)
				{
					ComboBox lCombo = lCtrl as ComboBox;
					if (lCombo != null && lCombo.DropDownStyle == ComboBoxStyle.DropDown) lCombo.Text = vPath;
				}
				foreach (Control lCtrl in vForm.Controls)
				{
					if (lCtrl is Button && (lCtrl.Text == "Open" || lCtrl.Text == "Save")) ((Button)lCtrl).PerformClick();
				}
			}, f => f.Controls.Cast<Control>().Any(c => c is Button && (c.Text == "Open" || c.Text == "Save")));
		}

		/// <summary>Edit > Configuration, with the node titled so selected, answered by the action.</summary>
		public void Configure(string vNode, Action<ConfigurationFrm, Control> vAnswer)
		{
			MenuItem lMenu = Field<MenuItem>(Main, "mConfigurationMenuItem");
			Answer<ConfigurationFrm>(() => lMenu.PerformClick(), f =>
			{
				TreeView lTree = Field<TreeView>(f, "mTreeCtrl");
				lTree.SelectedNode = lTree.Nodes.Cast<TreeNode>().Single(n => n.Text == vNode);
				vAnswer(f, Field<Panel>(f, "mPanelCtrl").Controls[0]);
			});
		}

		/// <summary>The configuration's OK.</summary>
		public static void Ok(ConfigurationFrm vForm)
		{
			Call(vForm, "mOkBtn_Click", vForm, EventArgs.Empty);
		}

		/// <summary>Chooses the background type in the selector and answers its Configure dialog.</summary>
		public void Choose<T>(BackgroundSelCtrl vSel, string vType, Action<T> vAnswer) where T : Form
		{
			Field<ComboBox>(vSel, "mBackgroundType").SelectedItem = vType;
			if (vAnswer != null)
			{
				Answer<T>(() => Call(vSel, "mConfigureBtn_Click", vSel, EventArgs.Empty), vAnswer);
			}
		}

		/// <summary>The running order.</summary>
		public TreeView Order
		{
			get { return Field<TreeView>(Main, "mProgramItemListCtrl"); }
		}

		/// <summary>
		/// Drags the item into the running order and drops it on the node given, or below the
		/// last one; gives the effect the running order took it with.
		/// </summary>
		public DragDropEffects Drop(object vItem, TreeNode vOnto)
		{
			return Ui(delegate
			{
				TreeView lOrder = Order;
				Point lPoint = vOnto == null ? new Point(4, lOrder.ClientSize.Height - 2)
					: new Point(vOnto.Bounds.Left + 2, vOnto.Bounds.Top + 1);
				lPoint = lOrder.PointToScreen(lPoint);
				DragEventArgs lArgs = new DragEventArgs(new DataObject(vItem), 0, lPoint.X, lPoint.Y,
					DragDropEffects.Copy | DragDropEffects.Move, DragDropEffects.None);
				Call(Main, "mProgramItemListCtrl_DragEnter", lOrder, lArgs);
				if (lArgs.Effect != DragDropEffects.None)
				{
					Call(Main, "mProgramItemListCtrl_DragDrop", lOrder, lArgs);
				}
				return lArgs.Effect;
			});
		}

		/// <summary>The running order's titles, each with its children's in brackets.</summary>
		public string OrderText()
		{
			Func<TreeNodeCollection, string> lText = null;
			lText = n => string.Join(",", n.Cast<TreeNode>().Select(c => c.Text + (c.Nodes.Count > 0 ? "[" + lText(c.Nodes) + "]" : "")));
			return Ui(() => lText(Order.Nodes));
		}

		/// <summary>Double-clicks the node of the running order.</summary>
		public void Show(TreeNode vNode)
		{
			Ui(delegate
			{
				Order.SelectedNode = vNode;
				Call(Main, "mProgramItemListCtrl_DoubleClick", Order, EventArgs.Empty);
			});
		}

		/// <summary>Clears the running order as New does, with nothing to save.</summary>
		public void NewOrder()
		{
			Ui(delegate
			{
				SetField(Main, "mPresentationHasChanged", false);
				Call(Main, "OnNew");
			});
		}

		/// <summary>The slide on the presentation screen.</summary>
		public ISlide Shown
		{
			get { return Field<ISlide>(App.Presentation, "mCurSlide"); }
		}

		/// <summary>The colour a person sees at the point of the presentation window.</summary>
		public Color Seen(int vX, int vY)
		{
			object lPresenter = Field<object>(App.Presentation.D3DDevice, "mPresenter");
			lock (Field<object>(lPresenter, "mLock"))
			{
				return Field<Bitmap>(lPresenter, "mFrame").GetPixel(vX, vY);
			}
		}

		/// <summary>What a person sees on the presentation window now.</summary>
		public Bitmap Seen()
		{
			object lPresenter = Field<object>(App.Presentation.D3DDevice, "mPresenter");
			lock (Field<object>(lPresenter, "mLock"))
			{
				return (Bitmap)Field<Bitmap>(lPresenter, "mFrame").Clone();
			}
		}

		/// <summary>Whether the presentation window changes over the time given.</summary>
		public bool Moving(int vMilliseconds)
		{
			using (Bitmap lBefore = Seen())
			{
				Wait(vMilliseconds);
				using (Bitmap lAfter = Seen())
				{
					for (int y = 0; y < lBefore.Height; y += 4)
						for (int x = 0; x < lBefore.Width; x += 4)
							if (lBefore.GetPixel(x, y) != lAfter.GetPixel(x, y)) return true;
				}
			}
			return false;
		}

		/// <summary>Waits while the render thread runs the presentation.</summary>
		public static void Wait(int vMilliseconds)
		{
			Thread.Sleep(vMilliseconds);
		}

		/// <summary>A short test video in media/, made with ffmpeg.</summary>
		public static string Video(string vName, int vSeconds)
		{
			string lPath = Path.GetFullPath("media/" + vName);
			if (!File.Exists(lPath))
			{
				System.Diagnostics.Process lFfmpeg = System.Diagnostics.Process.Start("ffmpeg",
					"-loglevel error -y -f lavfi -i testsrc=duration=" + vSeconds + ":size=160x120:rate=10:decimals=1 -c:v mpeg4 " + lPath);
				lFfmpeg.WaitForExit();
			}
			return lPath;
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

		public static void SetField(object vTarget, string vField, object vValue)
		{
			vTarget.GetType().GetField(vField, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(vTarget, vValue);
		}

		/// <summary>Opens the browser tab titled so and gives its control.</summary>
		public T Browser<T>(string vTitle) where T : Control
		{
			TabControl lTabs = Field<TabControl>(Main, "mSlideBrowserTabCtrl");
			return Ui(delegate
			{
				foreach (TabPage lPage in lTabs.TabPages)
				{
					if (lPage.Text == vTitle) lTabs.SelectedTab = lPage;
				}
				return (T)lTabs.SelectedTab.Controls[0];
			});
		}
	}

	/// <summary>A test of the running program.</summary>
	[Collection("Program")]
	public abstract class ProgramTest
	{
		protected ProgramFixture mProgram;
		protected Presentation mPres;

		protected ProgramTest(ProgramFixture vProgram)
		{
			mProgram = vProgram;
			mPres = vProgram.App.Presentation;
		}

		/// <summary>The control, or other field, of the owner named so.</summary>
		protected static T Ctrl<T>(object vOwner, string vName)
		{
			return ProgramFixture.Field<T>(vOwner, vName);
		}
	}

	[CollectionDefinition("Program")]
	public class ProgramCollection : ICollectionFixture<ProgramFixture>
	{
	}
}
