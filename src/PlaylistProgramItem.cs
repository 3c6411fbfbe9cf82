/*
 * Wraps a Playlist as a parent program item with one PlaylistItemProgramItem child per entry, in
 * the same order as the playlist's items. It is built either from a title and a Playlist or from
 * XML. Write puts its type element around the playlist's own element, which the XML constructor
 * reads back. Its slide is a single PlaylistSlide, created on first use and marked for multiple
 * use. AddChild and RemoveChild change the playlist and the children list together, so their
 * indexes stay aligned.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace EvraLix.FlipShow {
	public class PlaylistProgramItem : ParentProgramItem, IHasSlide, ICanAddChildren {
		private Presentation        mPresentation;
		private PlaylistSlide       mSlide;
		private Playlist            mPlaylist;
        private PlaylistOptionControl mOptionsControl = new PlaylistOptionControl();
        
        public PlaylistProgramItem(Presentation vPresentation, string vTitle, Playlist vPlaylist) : base(vTitle) {
            mPresentation = vPresentation;
            mTitle        = String.Copy(vTitle);
            mPlaylist     = vPlaylist;
            foreach (PlaylistItem pi in mPlaylist.Items) {
                mChildren.Add(new PlaylistItemProgramItem(mPlaylist, this, pi));
            }
            
            mOptionsControl.SetPlaylistProgramItem(this);
            mOptionsControl.SetPlaylist(mPlaylist);
        }

        /// <summary>
        /// vElement is the element Write produced. Playlist takes its first child as the playlist
        /// element, and the title then comes from the loaded playlist.
        /// </summary>
        public PlaylistProgramItem(Presentation vPresentation, XmlElement vElement) : base("Unknown Playlist") {
            mPresentation = vPresentation;
            mPlaylist     = new Playlist(vElement);
            mTitle        = mPlaylist.Title;
            foreach (PlaylistItem pi in mPlaylist.Items) {
                mChildren.Add(new PlaylistItemProgramItem(mPlaylist, this, pi));
            }

            mOptionsControl.SetPlaylistProgramItem(this);
            mOptionsControl.SetPlaylist(mPlaylist);
        }

		public override void Write(XmlWriter vWriter) {
		    vWriter.WriteStartElement(this.GetType().ToString());
			mPlaylist.Write(vWriter);
			vWriter.WriteEndElement();
		}

        public void CreateSlide() {
            if (mSlide == null) {
                mSlide = new PlaylistSlide(mPresentation, mPlaylist, true);
            }
        }

        /// <summary>
        /// An entry dropped from another playlist is not nested: its underlying program item and
        /// length are copied into a new entry, while other items get the default length. vIndex
        /// must be valid for both lists, from 0 to Count.
        /// </summary>
        public IHasSlide AddChild(int vIndex, IHasSlide vItem) {
            PlaylistItem   p = null;
            if (vItem is PlaylistItemProgramItem) {
                p = new PlaylistItem(((PlaylistItemProgramItem) vItem).Item.ProgItem);
                p.SlideLength = ((PlaylistItemProgramItem) vItem).Item.SlideLength;
            }
            else {
                p = new PlaylistItem(vItem);
            }
            mPlaylist.Items.Insert(vIndex, p);

            IHasSlide i = new PlaylistItemProgramItem(mPlaylist, this, p);
            mChildren.Insert(vIndex, i);

            return i;
        }

        public void RemoveChild(IHasSlide vChild) {
            if (!(vChild is PlaylistItemProgramItem)) {
                MessageBox.Show("Item is not of type PlaylistItemProgramItem");
                return;
            }
            // Entries are matched by reference, and the loop stops right after removal because
            // enumerating a modified ArrayList throws.
            foreach (PlaylistItem pi in mPlaylist.Items) {
                if (pi == ((PlaylistItemProgramItem) vChild).Item) {
                    mPlaylist.RemoveItem(pi);
                    mChildren.Remove(vChild);
                    break;
                }
            }
        }

		public ISlide Slide {
			get {
                if (mSlide == null) {
                    CreateSlide();
                }
				return mSlide;
			}
		}
        
        public override Control OptionsControl {
            get {
                return mOptionsControl;
            }
        }
	}
}
