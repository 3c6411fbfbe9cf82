/*
 * A module that adds the playlist browser to the application's slide browsers when Create runs. It
 * has no configuration, and SModule returns the last instance constructed.
 */
using System.Windows.Forms;

namespace EvraLix.FlipShow {
	public class PlaylistModule : IModule {
		private static PlaylistModule sModule;

		public PlaylistModule() {
			sModule = this;
        }

        public void Create(FlipShow vApp) {
            vApp.SlideBrowsers.Add(new PlaylistBrowser(vApp, this));
        }

        public TreeNode GetConfigTreeNode() {
            return null;
        }

        public void SetDefaultConfig() {
            // nada
        }

		public static PlaylistModule SModule {
			get {
				return sModule;
			}
		}
	}
}
