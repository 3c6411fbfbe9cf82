/*
 * Checks the Images tab against a folder of test pictures. The folder is added on the Images
 * configuration page and appears in the directory tree; its files are listed and previewed. A
 * double-click shows a picture scaled to the screen, a file that is not an image gives an error
 * message, and a picture dropped into the running order can be shown. Pictures() rebuilds that
 * folder on each call and is shared with the other test classes.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.DirectX.Direct3D;
using Xunit;

namespace EvraLix.FlipShow.Tests
{
	public class ImageBrowserTests : ProgramTest
	{
		private ImageBrowserCtrl mBrowser;

		public ImageBrowserTests(ProgramFixture vProgram)
			: base(vProgram)
		{
			mBrowser = vProgram.Browser<ImageBrowserCtrl>("Images");
		}

		/// <summary>A folder of pictures added in the Images panel, its files listed.</summary>
		public static string Pictures()
		{
			// Creates the folder if needed and rewrites all three files: a 300 by 300 square, a
			// 200 by 100 picture, and broken.png, which is text under an image name.
			string lFolder = Path.GetFullPath("media/pictures");
			Directory.CreateDirectory(lFolder);
			using (Bitmap lSquare = new Bitmap(300, 300)) lSquare.Save(Path.Combine(lFolder, "square.png"), ImageFormat.Png);
			using (Bitmap lWide = new Bitmap(200, 100)) lWide.Save(Path.Combine(lFolder, "wide.jpg"), ImageFormat.Jpeg);
			File.WriteAllText(Path.Combine(lFolder, "broken.png"), "not an image");
			return lFolder;
		}

		[Fact]
		public void PicturesAreListedPreviewedShownAndDragged()
		{
			string lFolder = Pictures();
			ImageConfigPanel lPanel = (ImageConfigPanel)mProgram.Ui(() =>
				mProgram.App.Modules.Cast<IModule>().OfType<ImageModule>().Single().GetConfigTreeNode().Tag);
			mProgram.Ui(delegate
			{
				// The folder is added to the page's list and applied with UpdateSettings, which is
				// what fills the tab's tree.
				ProgramFixture.Field<ListBox>(lPanel, "mDirectoryListCtrl").Items.Add(lFolder);
				lPanel.UpdateSettings();
			});
			TreeView lTree = Ctrl<TreeView>(mBrowser, "mDirectoryTreeCtrl");
			// The user's My Pictures folder comes first, then the added one.
			Assert.Equal(new[] { Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), lFolder },
				mProgram.Ui(() => lTree.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray()));

			ListBox lFiles = Ctrl<ListBox>(mBrowser, "mFileListCtrl");
			mProgram.Ui(() => lTree.SelectedNode = lTree.Nodes[1]);
			// Files are listed by name, and broken.png is listed even though it is not an image.
			Assert.Equal(new[] { "broken.png", "square.png", "wide.jpg" }, mProgram.Ui(() => lFiles.Items.Cast<string>().ToArray()));

			mProgram.Ui(() => lFiles.SelectedIndex = 1);
			Image lThumb = mProgram.Ui(() => Ctrl<PictureBox>(mBrowser, "mImagePreviewCtrl").Image);
			Size lBox = mProgram.Ui(() => Ctrl<PictureBox>(mBrowser, "mImagePreviewCtrl").Size);
			// The thumbnail is a square whose side is the preview box's shorter side.
			Assert.Equal(Math.Min(lBox.Width, lBox.Height), lThumb.Width);
			Assert.Equal(lThumb.Width, lThumb.Height);

			// The square picture fills the screen's height, centred.
			mProgram.Ui(() => ProgramFixture.Call(mBrowser, "mFileListCtrl_DoubleClick", lFiles, EventArgs.Empty));
			ImageSlide lSlide = Assert.IsType<ImageSlide>(mProgram.Shown);
			CustomVertex.TransformedTextured[] lQuad = (CustomVertex.TransformedTextured[])
				ProgramFixture.Field<VertexBuffer>(lSlide, "mVBuffer").Lock(0, LockFlags.None);
			// On a 640 by 480 screen the square is scaled to the full 480 height, so it is 480
			// wide and centred at (640 - 480) / 2 = 80; corners 0 and 3 lie at (80, 0) and (560,
			// 480).
			Assert.Equal(new float[] { 80, 0, 560, 480 }, new[] { lQuad[0].X, lQuad[0].Y, lQuad[3].X, lQuad[3].Y });

			mProgram.Ui(() => lFiles.SelectedIndex = 0);
			// broken.png gets no preview, and double-clicking it brings up the error message
			// instead of a slide.
			Assert.Null(mProgram.Ui(() => Ctrl<PictureBox>(mBrowser, "mImagePreviewCtrl").Image));
			string lMessage = mProgram.Message(() => ProgramFixture.Call(mBrowser, "mFileListCtrl_DoubleClick", lFiles, EventArgs.Empty), DialogResult.OK);
			Assert.Equal("Unable to create slide, image could be too big or of an unrecognized file type", lMessage);

			mProgram.NewOrder();
			mProgram.Drop(new ImageProgramItem(mProgram.App.Presentation, "wide.jpg", Path.Combine(lFolder, "wide.jpg")), null);
			TreeNode lNode = mProgram.Ui(() => mProgram.Order.Nodes[0]);
			Assert.Equal("wide.jpg", lNode.Text);
			mProgram.Show(lNode);
			Assert.IsType<ImageSlide>(mProgram.Shown);
			ProgramFixture.Wait(700);
			mProgram.NewOrder();
			mProgram.Ui(delegate
			{
				// Emptying the list again leaves only My Pictures in the tree for the tests that
				// follow.
				ProgramFixture.Field<ListBox>(lPanel, "mDirectoryListCtrl").Items.Clear();
				lPanel.UpdateSettings();
			});
		}
	}
}
