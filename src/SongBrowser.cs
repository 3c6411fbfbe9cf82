// /////////////////////////////////////////////////////////////////
//! @file	SongBrowser.cs
//! @brief	Slide browser for songs
// /////////////////////////////////////////////////////////////////

using System.Windows.Forms;

// //! @namespace EvraLix::FlipShow
namespace EvraLix.FlipShow
{
	/// <summary>
	/// SongBrowser is a Derived class of SlideBrowser to support a song editor and song based slides
	/// and playlists
	/// </summary>
	public class SongBrowser : SlideBrowser
	{
		/// <summary>
		/// SongBrowser() Constructor - creates a SongBrowser
		/// </summary>
		/// <param name="vApp">Parent FlipShow</param>
		/// <param name="vSongModule"></param>
		public SongBrowser(FlipShow vApp, SongModule vSongModule)
            : base("Songs", new SongBrowserCtrl(vApp, vSongModule))
		{
            
		}
	}
}
