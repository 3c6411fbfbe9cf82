/*
 * Wraps a BibleVerse as a program item that can be saved to XML, rebuilt from it, and that creates
 * its slide on demand. The saved form is one element, named after this type, holding the
 * XmlSerializer output of the verse. The XML constructor reverses this and takes the title from
 * the reference.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace EvraLix.FlipShow
{
	public class BibleVerseProgramItem : ChildProgramItem
	{
		private Presentation mPresentation;
		private BibleVerseSlide mSlide;
		private BibleVerse mVerse;

		public BibleVerseProgramItem(Presentation vPresentation, BibleVerse vVerse)
		{
			mPresentation = vPresentation;
			mTitle = vVerse.Reference;
			mVerse = vVerse;
		}

		public BibleVerseProgramItem(Presentation vPresentation, XmlElement vElement)
		{
			mPresentation = vPresentation;
			// The element must hold exactly one child node, the serialized verse; any other count
			// fails the load.
			if(vElement.ChildNodes.Count != 1)
				throw new ApplicationException("Error loading BibleVerseProgramItem");

			XmlSerializer ser = new XmlSerializer(typeof(BibleVerse));
			XmlReader reader = new XmlNodeReader(vElement.ChildNodes[0]);
			mVerse = ser.Deserialize(reader) as BibleVerse;
			mTitle = mVerse.Reference;
		}

		#region Xml Serialization
		public override void Write(XmlWriter vWriter)
		{
			// The element is named after the full type name, which ProgramItem.LoadElement uses to
			// choose the item class.
			vWriter.WriteStartElement(this.GetType().ToString());
			XmlSerializer ser = new XmlSerializer(typeof(BibleVerse));
			ser.Serialize(vWriter, mVerse);
			vWriter.WriteEndElement();		
		}
		#endregion

		/// <summary>
		/// Builds the slide once and keeps it. It is multi-use, so a transition out does not
		/// dispose it unless Dispose was requested while it was showing.
		/// </summary>
		public override void CreateSlide()
		{
			if(mSlide == null)
				mSlide = new BibleVerseSlide(mPresentation, mVerse, true);
		}

		#region Properties
		public override ISlide Slide
		{
			get
			{
				if(mSlide == null)
					CreateSlide();
				return mSlide;
			}
		}
		
		#endregion
	}
}
