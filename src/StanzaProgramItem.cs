using System;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;

namespace EvraLix.FlipShow
{
	public class StanzaProgramItem : ChildProgramItem
	{
		public StanzaProgramItem(Presentation vPresentation, Stanza vStanza)
		{
			mPresentation = vPresentation;
			mStanza = vStanza;
			mTitle = "";
			// mTitle joins the lines, each followed by a semicolon: lines "A" and "B" give "A;B;".
			foreach (String line in vStanza.Lines)
				mTitle += (line + ";");
			if (mStanza.Owner.Stanzas.IndexOf(mStanza) == 0)
			{
				mShowTitle = true;
				mSlideTitle = mStanza.Owner.Title;
				mCopyright = mStanza.Owner.Copyright;
				mComposer = mStanza.Owner.Composer;
			}
		}
		
		public StanzaProgramItem(Presentation vPresentation, XmlElement vElement)
		{
			XmlNode root = vElement;
			// The element must hold exactly one child node, the serialized Stanza that Write
			// produces.
			if (root.ChildNodes.Count != 1)
				throw new ApplicationException("Error loading StanzaProgramItem");
			mPresentation = vPresentation;
			XmlSerializer vSerializer = new XmlSerializer(typeof(Stanza));
			XmlReader reader = new XmlNodeReader(root.ChildNodes[0]);
			mStanza = vSerializer.Deserialize(reader) as Stanza;
			
			// Compared with "True", the text that bool.ToString writes. The three info attributes
			// are read only in that case, matching Write.
			if (root.Attributes["showTitle"].Value == "True")
			{
				mSlideTitle = String.Copy(root.Attributes["title"].Value);
				mCopyright = String.Copy(root.Attributes["copyright"].Value);
				mComposer = String.Copy(root.Attributes["composer"].Value);
				mShowTitle = true;
			}
			else
				mShowTitle = false;
			
			foreach (String line in mStanza.Lines)
				mTitle += (line + ";");
		}
		
		public override void Write(XmlWriter vWriter)
		{
			// The element is named by the full type name and holds the attributes followed by the
			// Stanza element, the shape the XML constructor reads.
			vWriter.WriteStartElement(GetType().ToString());
			
			vWriter.WriteAttributeString("showTitle", mShowTitle.ToString());
			if (mShowTitle)
			{
				vWriter.WriteAttributeString("title", mSlideTitle);
				vWriter.WriteAttributeString("copyright", mCopyright);
				vWriter.WriteAttributeString("composer", mComposer);
			}
			XmlSerializer vSerializer = new XmlSerializer(typeof(Stanza));
			
			vSerializer.Serialize(vWriter, mStanza);
			
			vWriter.WriteEndElement();
		}
		
		public override void CreateSlide()
		{
			// Passes the stored title data instead of letting the slide read it from Owner, which
			// a restored stanza lacks.
			mSlide = new StanzaSlide(mPresentation, mStanza, mShowTitle, mSlideTitle, mCopyright, mComposer, true);
		}
		
		public override ISlide Slide
		{
			get
			{
				// Created on first access and reused afterwards.
				if (mSlide == null)
					CreateSlide();
				return mSlide;
			}
		}
		
		private Presentation mPresentation;
		private StanzaSlide mSlide;
		private Stanza mStanza;
		private bool mShowTitle = false;
		private String mSlideTitle = null;
		
		private String mCopyright = null;
		private String mComposer = null;
	}
}
