/*
 * Presents a Playlist as a single dynamic slide. Update and Render pass through to the playlist,
 * IsFinished reports the playlist's state, and the background is blank. A counter goes up on each
 * transition in and down on each transition out. Disposal only takes effect once the count is
 * zero: right away for a single-use slide, or at the last transition out when Dispose was
 * requested while the slide was shown.
 */
using System;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace EvraLix.FlipShow {
	public class PlaylistSlide : IDynamicSlide, ISlide, IDisposable {
		private Playlist     mPlaylist;
		private bool         mMultiUse;
        private IBackground  mBackground = new BlankBackground();
		private int          mInCount = 0;
		private bool         mDisposed = false;
		private bool         mDisposeOnOut = false;
        private Presentation mPresentation = null;

		public PlaylistSlide(Presentation vPresentation, Playlist vPlaylist, bool vMultiUse) {
			mPresentation = vPresentation;
			mMultiUse     = vMultiUse;
			mPlaylist     = vPlaylist;
		}
		~PlaylistSlide() {
			Dispose(false);
		}
		public void Update() {
			mPlaylist.Update();
		}
		public void Render() {
			mPlaylist.Render();
		}
		public void OnTransitionIn() {
            mBackground.OnTransitionIn();
			mPlaylist.OnTransitionIn();
			mInCount++;
		}
		public void OnTransitionOut() {
			mPlaylist.OnTransitionOut();
            mBackground.OnTransitionOut();
			mInCount--;
			if (mInCount <= 0) {
				if (!mMultiUse || mDisposeOnOut) {
					Dispose();
				}
			}
		}
		public bool IsFinished {
			get {
				return mPlaylist.IsFinished;
			}
		}
		public bool InUse {
			get {
				if (mInCount > 0) {
					return true;
				}
				return false;
			}
		}
		/// <summary>
		/// While the slide is in use, disposal waits for the OnTransitionOut that brings the count
		/// to zero.
		/// </summary>
		public void Dispose() {
			if (mInCount > 0) {
				mDisposeOnOut = true;
				return;
			}
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		private void Dispose(bool vDisposing) {
			if (!mDisposed) {
                // nada
			}
			mDisposed = true;
		}

        public IBackground Background {
            get { return mBackground; }
        }
	}
}
