/*
 * Presents one playlist entry as a child program item, titled after its program item, with an
 * options control for its display time. Reading Slide makes this entry the playlist's current item
 * and returns the parent's playlist slide, so showing a child plays the whole playlist from that
 * entry. CreateSlide does nothing, and Write saves only the title.
 */
using System.Xml;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace EvraLix.FlipShow {
	public class PlaylistItemProgramItem : ChildProgramItem {
		private Playlist            mPlaylist;
		private PlaylistProgramItem mParent;
		private PlaylistItem        mItem;
        private PlaylistItemOptionControl
                mOptionsControl = new PlaylistItemOptionControl();

        public PlaylistItemProgramItem(Playlist vPlaylist, PlaylistProgramItem vParent, PlaylistItem vItem) : base(((ProgramItem) vItem.ProgItem).Title) {
			mPlaylist     = vPlaylist;
			mParent       = vParent;
			mItem         = vItem;
            
            mOptionsControl.SetPlaylistItem(mItem);
        }

		public override void Write(XmlWriter vWriter) {
		    vWriter.WriteStartElement(this.GetType().ToString());
		    vWriter.WriteElementString("Title", mTitle);
            vWriter.WriteEndElement();
        }

        public override void CreateSlide() {}

		public override ISlide Slide {
			get {
				// Each read of this getter changes the playlist's playback position.
				mPlaylist.CurrentItem = mItem;
				return mParent.Slide;
			}
		}

        public PlaylistItem Item {
            get { return mItem; }
        }

        public override Control OptionsControl {
            get {
                return mOptionsControl;
            }
        }
	}
}
