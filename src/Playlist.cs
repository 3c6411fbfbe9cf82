/*
 * Holds an ordered list of PlaylistItem entries and steps through them over time. Update moves to
 * the next item once the current one reports it is finished, and Render draws either an active
 * transition or the current item. One FadeTransition is shared by every playlist through a static
 * field and is created on the first Update; from then on it performs slide switches, and before
 * that the slides' OnTransitionOut and OnTransitionIn are called directly. A mutex keeps Update,
 * Render, the CurrentItem setter and RemoveItem from interleaving. Playlists are saved to and
 * loaded from XML as Title, Loop and PlaylistItems.
 */
using System;
using System.Collections;
using System.Threading;
using System.Xml;

namespace EvraLix.FlipShow {
	public class Playlist {
		private   String    mTitle;
		private   long      mStartTicks;
		private   ArrayList mItems = new ArrayList();
		private   PlaylistItem mCurrentItem = null;
		private   bool      mLoop = false;
        private   bool      mIsFinished = false;
        private static ITransition sTransition = null;
		private   Mutex     mMutex = new Mutex();

		public Playlist(String vTitle) {
			mTitle = String.Copy(vTitle);
		}

		/// <summary>
		/// vNode's first child must be the element Write produces. Its children are read by
		/// position, not by name: Title, then Loop, then PlaylistItems.
		/// </summary>
		public Playlist(XmlNode vNode) {
		    XmlNode node = vNode.ChildNodes[0];
            mTitle = String.Copy(node.ChildNodes[0].InnerText);
            mLoop  = Convert.ToBoolean(node.ChildNodes[1].InnerText);
            XmlNode items = node.ChildNodes[2];
            for (int i = 0; i < items.ChildNodes.Count; i++) {
		        PlaylistItem pi = new PlaylistItem(items.ChildNodes[i]);
		        mItems.Add(pi);
		    }
		}
		
		public override String ToString() {
			return String.Copy(mTitle);
		}
		
		public void Save() {
			// The file is named after the title and placed under ./Playlists relative to the
			// working directory, so the folder must already exist.
			XmlTextWriter writer = new XmlTextWriter("./Playlists/" + mTitle + ".xml", null);
			writer.Formatting = Formatting.Indented;
			Write(writer);
			writer.Close();			
		}
		
		public void Write(XmlWriter vWriter) {
			// The element is named by the full type name, EvraLix.FlipShow.Playlist, and the XML
			// constructor passes over it by position.
			vWriter.WriteStartElement(this.GetType().ToString());
			vWriter.WriteElementString("Title", mTitle);
			vWriter.WriteElementString("Loop", mLoop.ToString());
			vWriter.WriteStartElement("PlaylistItems");
			foreach (PlaylistItem pi in mItems) {
				pi.Write(vWriter);
			}
			vWriter.WriteEndElement();
			vWriter.WriteEndElement();
		}
		
		/// <summary>
		/// With no current item, a looping playlist restarts from its first item and a non-looping
		/// one stays idle. Otherwise, the time since the last timer reset decides whether to
		/// advance.
		/// </summary>
		public void Update() {
            mMutex.WaitOne();
            if (sTransition == null) {
                sTransition = new FadeTransition(FlipShow.SPresentation);
            }
            sTransition.Update();
			if (mCurrentItem == null) {
				if (mLoop) {
					Reset();
				}
				mMutex.ReleaseMutex();
				return;
			}
			long clock   = DateTime.Now.Ticks;
			long elapsed = clock - mStartTicks;
			// 25,000,000 elapsed ticks is 2.5 s.
			float secs   = elapsed / (float)TimeSpan.TicksPerSecond;
			if (mCurrentItem.IsFinished(secs)) {
			    GoToNextSlide();
			}
			mMutex.ReleaseMutex();
		}

        /// <summary>
        /// If a transition exists, it receives both slides and performs the switch. At the end of
        /// the list, a looping playlist returns to the first item; otherwise IsFinished becomes
        /// true and the current item stays. If the current item is not in the list, IndexOf gives
        /// -1 and the first item is chosen. The timer restarts in every case.
        /// </summary>
        private void GoToNextSlide() {
			int index = mItems.IndexOf(mCurrentItem);
			// Example: with 3 items and the current item at index 2, 3 < 3 fails, so the
			// end-of-list branch runs.
			if (index + 1 < mItems.Count) {
                if (sTransition == null) {
				    mCurrentItem.Slide.OnTransitionOut();
				    mCurrentItem = (PlaylistItem) mItems[index + 1];
				    mCurrentItem.Slide.OnTransitionIn();
                }
                else {
                    sTransition.Reset(mCurrentItem.Slide, ((PlaylistItem) mItems[index + 1]).Slide);
                    mCurrentItem = (PlaylistItem) mItems[index + 1];                    
                }
			}
			else if (mLoop) {
				Reset();
			}
            else {
                mIsFinished = true;
            }
			ResetTimer();
        }

		public void Render() {
			mMutex.WaitOne();
            // While the transition reports Active, it is drawn instead of the current item.
            if (sTransition != null && sTransition.Active) {
                sTransition.Render();
            }
			else if (mCurrentItem != null) {
				mCurrentItem.Render();
			}
			mMutex.ReleaseMutex();
		}
		
		private void ResetTimer() {
			mStartTicks = DateTime.Now.Ticks;
		}
		
		/// <summary>
		/// Returns to the first item and restarts the timer. With no current item, the first slide
		/// transitions in directly. With an empty list, the current slide leaves, the current item
		/// becomes null and the playlist counts as finished.
		/// </summary>
		private void Reset() {
			mIsFinished = false;
			if (mCurrentItem == null) {
				if (mItems.Count >= 1) {
					mCurrentItem = (PlaylistItem) mItems[0];
					mCurrentItem.Slide.OnTransitionIn();
				}
                else {
                    mIsFinished = true;
                }
			}
			else {
				if (mItems.Count >= 1) {
                    if (sTransition == null) {
				        mCurrentItem.Slide.OnTransitionOut();
					    mCurrentItem = (PlaylistItem) mItems[0];
					    mCurrentItem.Slide.OnTransitionIn();
                    }
                    else {
                        // This is skipped when the first item is already current, for example in a
                        // one-item looping playlist, so no transition from a slide to itself
                        // starts.
                        if (mCurrentItem != mItems[0]) {
                            sTransition.Reset(mCurrentItem.Slide, ((PlaylistItem) mItems[0]).Slide);
                            mCurrentItem = (PlaylistItem) mItems[0];
                        }
                    }                 
				}
                else {
					mCurrentItem.Slide.OnTransitionOut();
                    mCurrentItem = null;
                    mIsFinished = true;
                }
			}
			ResetTimer();
		}

        /// <summary>
        /// Clearing the current item first makes Reset take its direct path, calling OnTransitionIn
        /// on the first slide instead of starting a transition.
        /// </summary>
        public void OnTransitionIn() {
            mCurrentItem = null;
            Reset();
        }

        /// <summary>
        /// After this, a looping playlist restarts on its next Update, because the current item is
        /// null.
        /// </summary>
        public void OnTransitionOut() {
            if (mCurrentItem != null) {
                mCurrentItem.Slide.OnTransitionOut();
                mCurrentItem = null;
            }
        }

        /// <summary>
        /// The list itself is returned, so inserts and removals by callers change what plays.
        /// </summary>
        public ArrayList Items {
            get { return mItems; }
        }

        public bool Loop { 
            get { return mLoop; }
            set { mLoop = value; }
        }

		public String Title {
			get { return String.Copy(mTitle); }
			set { mTitle = String.Copy(value); }
		}

		public bool IsFinished {
			get { return mIsFinished; }
		}
        
        /// <summary>
        /// Jumps to the given item, through the transition once one exists, and restarts the timer.
        /// It leaves IsFinished as it was.
        /// </summary>
        public PlaylistItem CurrentItem {
            set {
                mMutex.WaitOne();
				if (mCurrentItem == null) {
					mCurrentItem = value;
					mCurrentItem.Slide.OnTransitionIn();
				}
                else {
                    if (sTransition == null) {
				        mCurrentItem.Slide.OnTransitionOut();
					    mCurrentItem = value;
					    mCurrentItem.Slide.OnTransitionIn();
                    }
                    else {
                        sTransition.Reset(mCurrentItem.Slide, value.Slide);
                        mCurrentItem = value;
                    }
                }
				ResetTimer();
				mMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Setting null makes later switches call the slides directly, until the next Update
        /// creates a FadeTransition again.
        /// </summary>
        public static ITransition STransition {
            set { sTransition = value; }
        }

        public void RemoveItem(PlaylistItem vItem) {
            mMutex.WaitOne();
            // Advancing while the item is still in the list lets IndexOf find its position.
            if (mCurrentItem == vItem) {
                GoToNextSlide();
            }
            mItems.Remove(vItem);
            // With no next item to move to (the last of a playlist that does not loop, or the
            // only one), the removed item leaves the screen as well.
            if (mCurrentItem == vItem) {
                mCurrentItem.Slide.OnTransitionOut();
                mCurrentItem = null;
            }
            mMutex.ReleaseMutex();
        }
	}
}
