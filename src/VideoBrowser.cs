using System.Windows.Forms;

namespace EvraLix.FlipShow
{
	/// <summary>
    /// Dialog for browsing videos.
    /// </summary>
	public class VideoBrowser : SlideBrowser
	{
		/// <summary>
		/// Creates a new <see cref="VideoBrowser"/>.
		/// </summary>
		/// <param name="vApp">The <see cref="FlipShow"/> object</param>
		/// <param name="vVideoModule">The <see cref="VideoModule"/> object</param>
		public VideoBrowser( FlipShow vApp, VideoModule vVideoModule )
			:base( "Videos", new VideoBrowserCtrl( vApp, vVideoModule ) )
		{
		}
	}
}
