using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using EvraLix.FlipShow;

namespace EvraLix.FlipShow
{
	/// <summary>
	/// Represents an Image browser for the Image Module.
	/// </summary>
	public class ImageBrowser : SlideBrowser
	{
		/// <summary>
		/// Create a new ImageBrowser.
		/// </summary>
		/// <param name="vApp">A reference to the main application.</param>
		/// <param name="vImageModule">A reference to the image module.</param>
		public ImageBrowser( FlipShow vApp, ImageModule vImageModule ) : base( "Images", new ImageBrowserCtrl( vApp, vImageModule ) )
		{
		}
	}
}
