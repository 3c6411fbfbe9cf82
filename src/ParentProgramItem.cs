using System;
using System.Xml;

namespace EvraLix.FlipShow
{
	/// <summary>
	/// A program item that holds children, such as a song holding its stanzas.
	/// </summary>
	public class ParentProgramItem : ProgramItem
	{
		public ParentProgramItem(String vTitle)
			: base(vTitle, true)
		{
		}

		/// <summary>
		/// Writes the element named by the type, with the Title attribute LoadElement reads, and
		/// each child's own element inside.
		/// </summary>
		public override void Write(XmlWriter vWriter)
		{
			vWriter.WriteStartElement(this.GetType().ToString());
			vWriter.WriteAttributeString("Title", mTitle);
			foreach (ProgramItem vChild in mChildren)
			{
				vChild.Write(vWriter);
			}
			vWriter.WriteEndElement();
		}

		public ChildProgramItemCollection Children
		{
			get { return mChildren; }
		}

		protected ChildProgramItemCollection mChildren = new ChildProgramItemCollection();
	}
}
