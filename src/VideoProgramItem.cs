/*
 * A program entry that stands for one video file by title and path, and creates its video slide
 * lazily. Write stores the title and the path as two serialized string elements under the full
 * type name, and the XML constructor reads them back by child position. Slides built here are
 * multi-use, so they survive transitions out.
 */
using System.Xml;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Device = Microsoft.DirectX.Direct3D.Device;
using System.Xml.Serialization;


namespace EvraLix.FlipShow
{
	public class VideoProgramItem : ChildProgramItem
	{
		private string mFilePath;

		private Presentation mPresentation;
		private VideoSlide mSlide;

		public VideoProgramItem( Presentation vPresentation, string vTitle, string vFilePath)
		{
			this.mPresentation = vPresentation;
			this.mTitle = string.Copy(vTitle);
			this.mFilePath = string.Copy(vFilePath);
		}

		/// <summary>
		/// ChildNodes[0] and [1] must be the title and path in the order Write emits them. This
		/// constructor builds its slide at once, while the other waits for CreateSlide or Slide.
		/// </summary>
		public VideoProgramItem( Presentation vPresentation, XmlElement vElement)
		{
			mPresentation = vPresentation;
			mTitle = string.Copy(vElement.ChildNodes[0].InnerText);
			mFilePath = string.Copy(vElement.ChildNodes[1].InnerText);
			mSlide =  new VideoSlide(vPresentation, mFilePath, true);
		}
		
		public override void Write(XmlWriter vWriter)
		{
			vWriter.WriteStartElement(this.GetType().ToString());
			XmlSerializer lXS = new XmlSerializer(typeof(string));
			lXS.Serialize( vWriter, this.mTitle);
			lXS.Serialize( vWriter, this.mFilePath);			
			vWriter.WriteEndElement();
		}

		public override void CreateSlide()
		{
			if(mSlide == null)
				mSlide = new VideoSlide(mPresentation, mFilePath, true);
		}

		/// <summary>
		/// Builds the slide on first access, so a dragged item opens its video only when first
		/// shown.
		/// </summary>
		public override ISlide Slide
		{
			get
			{
				if( mSlide == null)
					this.CreateSlide();
				return this.mSlide;
			}
		}
	}
}
