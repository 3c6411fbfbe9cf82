/*
 * Pairs a program item that has a slide with a display time in seconds, 10 by default, and tells
 * Playlist when that time has passed. For slides that implement IDynamicSlide, the slide decides
 * this itself. Rendering draws the slide's background with the presentation's background effect,
 * then the slide. Saved data is a PlaylistItem element holding SlideLength followed by the program
 * item's own element.
 */
using System;
using System.Xml;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace EvraLix.FlipShow {
    public class PlaylistItem {
        private IHasSlide mItem;
        private int mSlideLength = 10;

	    public PlaylistItem(IHasSlide vItem) {
            mItem = vItem;
	    }

	    /// <summary>
	    /// Children are read by position: the length first, then the program item. A null result
	    /// from ProgramItem.LoadElement stops loading with an exception.
	    /// </summary>
	    public PlaylistItem(XmlNode vNode) {
            mSlideLength  = Convert.ToInt32(vNode.ChildNodes[0].InnerText);
            mItem = (IHasSlide) ProgramItem.LoadElement(vNode.ChildNodes[1], null);
            if (mItem == null) {
                throw new ApplicationException("Error loading playlist item!");
            }
        }

        public void Write(XmlWriter vWriter) {
            vWriter.WriteStartElement("PlaylistItem");
            vWriter.WriteElementString("SlideLength", mSlideLength.ToString());
            
            ((ProgramItem)mItem).Write(vWriter);

            vWriter.WriteEndElement();
        }

	    public void Render() {
            mItem.Slide.Background.Render(FlipShow.SPresentation.BGEffect);
		    mItem.Slide.Render();
	    }

	    public bool IsFinished(float vSecs) {
            if( mItem.Slide is IDynamicSlide ) {
                return(((IDynamicSlide) mItem.Slide).IsFinished);
            }

		    // Example: with a length of 10, 10.0 seconds is not finished but 10.01 is.
		    if( vSecs > mSlideLength ) {
			    return true;
		    }
		    return false;
	    }

	    public ISlide Slide {
            get { return(mItem.Slide); } 
	    }

	    public int SlideLength {
            get { return(mSlideLength); }
            set { mSlideLength = value; }
        }

        internal IHasSlide ProgItem {
            get { return(mItem); }
        }
    }
}
