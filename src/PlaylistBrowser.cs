/*
 * Creates a slide browser titled Playlists whose content is a PlaylistBrowserCtrl.
 */
using System.Windows.Forms;

namespace EvraLix.FlipShow {
	public class PlaylistBrowser : SlideBrowser {

		public PlaylistBrowser(FlipShow vApp, PlaylistModule vModule) : base("Playlists", new PlaylistBrowserCtrl(vApp, vModule)) {}
	}
}
