namespace EvraLix.FlipShow
{
	using System;
	using System.Xml;
	using System.Drawing;
	using System.Windows.Forms;
	using Microsoft.DirectX.Direct3D;
	using System.Collections;

	/// <summary>
	/// Miscellaneous utility functions
	/// </summary>
	public class Util
	{
		private enum ColorFormat {NamedColor, ARGBColor};

		/// <summary>Serialize a Color into a string</summary>
		/// <param name="color">C# Color</param>
		/// <returns>serialized string color</returns> 
		public static string SerializeColor(Color color)
		{
			// Named colours are stored by name, for example "NamedColor:Red". All others are
			// stored as "ARGBColor:255:10:20:30", which is A, R, G, B in decimal.
			if (color.IsNamedColor)
			{
				return 	string.Format("{0}:{1}", ColorFormat.NamedColor, color.Name);
			}

			return string.Format("{0}:{1}:{2}:{3}:{4}",
								ColorFormat.ARGBColor,
								color.A,
								color.R,
								color.G,
								color.B);	
		}

		public static Color DeserializeColor(string color)
		{
			string lStr = color;

			string[] lCompStr;
			ColorFormat lColorFormat;

			// Too few ':'-separated parts throw IndexOutOfRangeException. Components above 255
			// make byte.Parse throw, and an unknown prefix makes Enum.Parse throw (case is
			// ignored).
			lCompStr = lStr.Split(':');
			lColorFormat = (ColorFormat) Enum.Parse(typeof(ColorFormat), lCompStr[0],true);

			switch (lColorFormat) 
			{
				case ColorFormat.NamedColor:	return Color.FromName(lCompStr[1]);
				case ColorFormat.ARGBColor:
				{
					byte lA, lR, lG, lB;

					lA = byte.Parse(lCompStr[1]);
					lR = byte.Parse(lCompStr[2]);
					lG = byte.Parse(lCompStr[3]);
					lB = byte.Parse(lCompStr[4]);

					return Color.FromArgb(lA, lR, lG, lB);
				}
				// A numeric prefix outside the enum, such as "5", parses without error and ends up
				// here, returning Color.Empty.
				default:						return Color.Empty;
			}
		}

		/// <summary>Write a background to an XML element</summary>
		/// <param name="vWriter">the xml writer to use</param>
		/// <param name="vElement">the element to write</param>
		/// <param name="vBackground">the background to write</param>
		public static void WriteBackground(XmlWriter vWriter, string vElement, IBackground vBackground)
		{
			vWriter.WriteStartElement(vElement);

			if (vBackground == null)
			{
				// A null background is written as Type="null", so reading it back gives null
				// again.
				vWriter.WriteAttributeString("Type", "null");
				vWriter.WriteEndElement();
				return;
			}

			// Type holds the full type name, for example "EvraLix.FlipShow.VideoBackground".
			// Renaming a background class or its namespace stops ReadBackground from recognising
			// existing files.
			vWriter.WriteAttributeString("Type", vBackground.GetType().ToString());

			if (vBackground is ColoredBackground)
			{
				ColoredBackground lBack = vBackground as ColoredBackground;
				vWriter.WriteAttributeString("TL" , SerializeColor(lBack.TL));
				vWriter.WriteAttributeString("TR" , SerializeColor(lBack.TR));
				vWriter.WriteAttributeString("BL" , SerializeColor(lBack.BL));
				vWriter.WriteAttributeString("BR" , SerializeColor(lBack.BR));
			}
			else if (vBackground is ImageBackground)
			{
				ImageBackground lBack = vBackground as ImageBackground;
				vWriter.WriteAttributeString("FileName" , lBack.Filename);
			}
			else if (vBackground is ParentBackground) {}
			else if (vBackground is VideoBackground)
			{
				VideoBackground lBack = vBackground as VideoBackground;
				vWriter.WriteAttributeString("FileName", lBack.Filename);
			}
			else if (vBackground is VisualizationBackground)
			{
				VisualizationBackground lBack = vBackground as VisualizationBackground;
				vWriter.WriteAttributeString("ClassId", lBack.ClassId.ToString());
				vWriter.WriteAttributeString("Preset" , lBack.Preset.ToString());
			}
			else
			{
				// An unknown background still gets its element, with only the Type attribute.
				MessageBox.Show("Error saving background settings");
			}

			vWriter.WriteEndElement();
		}

		/// <summary>Read a background from an XML element</summary>
		/// <param name="vPresentation">the presentation to use</param>
		/// <param name="vRoot">the root element to search in</param>
		/// <param name="vElement">the element name to read</param>
		/// <returns>a background that is read from vElement</returns>
		public static IBackground ReadBackground(Presentation vPresentation, XmlElement vRoot, string vElement)
		{
			IBackground lBack = null;

			XmlNodeList lNodes = vRoot.GetElementsByTagName(vElement);
			// GetElementsByTagName searches every descendant in document order, so a deeper
			// element with the same name can be the one read.
			if (lNodes.Count >= 1) // should only be one element, but we read in the first one anyhow
			{
				XmlElement lDomElement = lNodes[0] as XmlElement;
				string lBackType = lDomElement.GetAttribute("Type");

				// A missing element, Type="null" or an unrecognised Type all return null.
				// Malformed colour, ClassId or Preset attributes throw.
				if (lBackType == "null")
				{
					lBack = null;
				}
				else if (lBackType == typeof(ColoredBackground).ToString())
				{
					lBack = new ColoredBackground(vPresentation);
					ColoredBackground lCBack = lBack as ColoredBackground;
					lCBack.SetColors(DeserializeColor(lDomElement.GetAttribute("TL")), DeserializeColor(lDomElement.GetAttribute("TR")),
									 DeserializeColor(lDomElement.GetAttribute("BL")), DeserializeColor(lDomElement.GetAttribute("BR")));
				}
				else if (lBackType == typeof(ImageBackground).ToString())
				{
					lBack = new ImageBackground(vPresentation);
					ImageBackground lIBack = lBack as ImageBackground;
					lIBack.Filename = lDomElement.GetAttribute("FileName");
				}
				else if (lBackType == typeof(ParentBackground).ToString())
				{
					lBack = new ParentBackground(vPresentation);
				}
				else if (lBackType == typeof(VideoBackground).ToString())
				{
					lBack = new VideoBackground(vPresentation);
					VideoBackground lVback = lBack as VideoBackground;
					lVback.Filename = lDomElement.GetAttribute("FileName");
				}
				else if (lBackType == typeof(VisualizationBackground).ToString())
				{
					lBack = new VisualizationBackground(vPresentation.D3DDevice);
					VisualizationBackground lVisBack = lBack as VisualizationBackground;
					// new Guid throws FormatException on badly formed text, and Convert.ToInt32
					// throws on a non-numeric Preset.
					lVisBack.SetVisualization(new Guid(lDomElement.GetAttribute("ClassId")),
											  Convert.ToInt32(lDomElement.GetAttribute("Preset")));
				}
			}

			return lBack;
		}

		/// <summary>Find the list item pressed and the drag box around the point</summary>
		/// <param name="vList">the list pressed</param>
		/// <param name="vX">the point's x</param>
		/// <param name="vY">the point's y</param>
		/// <param name="vItem">the index of the item hit, or -1</param>
		/// <returns>a box of SystemInformation.DragSize around the point, or Rectangle.Empty where no item was hit</returns>
		public static Rectangle DragBox(ListBox vList, int vX, int vY, out int vItem)
		{
			vItem = vList.IndexFromPoint(vX, vY);
			if (vItem < 0)
			{
				return Rectangle.Empty;
			}
			Size lDragSize = SystemInformation.DragSize;
			return new Rectangle(new Point(vX - lDragSize.Width / 2, vY - lDragSize.Height / 2), lDragSize);
		}

		#region Transitions
		/// <summary>
		/// A list position is the index used by CreateTransition(int). The names here must match
		/// the strings in CreateTransition(string) and TransitionToString, because creation goes by
		/// name and not by the stored Type.
		/// </summary>
		static Util()
		{
			mTransitionList.Add(new TransitionInfo("Fade", typeof(FadeTransition)));
			mTransitionList.Add(new TransitionInfo("Random", typeof(RandomTransition)));
			mTransitionList.Add(new TransitionInfo("Rotate - Left", typeof(RotateTransition)));
			mTransitionList.Add(new TransitionInfo("Rotate - Right", typeof(RotateTransition)));
			mTransitionList.Add(new TransitionInfo("Rotate - Up", typeof(RotateTransition)));
			mTransitionList.Add(new TransitionInfo("Rotate - Down", typeof(RotateTransition)));
			mTransitionList.Add(new TransitionInfo("Slide - Left", typeof(SlideTransition)));
			mTransitionList.Add(new TransitionInfo("Slide - Right", typeof(SlideTransition)));
			mTransitionList.Add(new TransitionInfo("Slide - Up", typeof(SlideTransition)));
			mTransitionList.Add(new TransitionInfo("Slide - Down", typeof(SlideTransition)));
			mTransitionList.Add(new TransitionInfo("Split - In", typeof(SplitTransition)));
			mTransitionList.Add(new TransitionInfo("Split - Out", typeof(SplitTransition)));
		}

		/// <summary>Get the Number of Transitions</summary>
		/// <returns>the number of transitions</returns>
		public static int GetTransitionCount()
		{
			return mTransitionList.Count;
		}
		
		/// <summary>Create the Transition</summary>
		/// <param name="vTransition">the transition to create</param>
		/// <param name="vPresentation">the presentation to use</param>
		/// <returns>the transition</returns>
		public static ITransition CreateTransition(int vTransition, Presentation vPresentation)
		{
			// An index outside 0 to GetTransitionCount() - 1 throws ArgumentOutOfRangeException.
			return CreateTransition(((TransitionInfo) mTransitionList[vTransition]).Name,
								   vPresentation);
		}

		/// <summary>Create the Transition</summary>
		/// <param name="vName">the transition name</param>
		/// <param name="vPresentation">the presentation to use</param>
		/// <returns>the transition</returns>
		public static ITransition CreateTransition(string vName, Presentation vPresentation)
		{	
			if (vName == "Fade")
			{
				return new FadeTransition(vPresentation);
			}
			else if (vName == "Random")
			{
				return new RandomTransition(vPresentation);
			}
			else if (vName == "Rotate - Left")
			{
				return new RotateTransition(vPresentation, Direction.Left);
			}
			else if (vName == "Rotate - Right")
			{
				return new RotateTransition(vPresentation, Direction.Right);
			}
			else if (vName == "Rotate - Up")
			{
				return new RotateTransition(vPresentation, Direction.Up);
			}
			else if (vName == "Rotate - Down")
			{
				return new RotateTransition(vPresentation, Direction.Down);
			}
			else if (vName == "Slide - Left")
			{
				return new SlideTransition(vPresentation, Direction.Left);
			}
			else if (vName == "Slide - Right")
			{
				return new SlideTransition(vPresentation, Direction.Right);
			}
			else if (vName == "Slide - Up")
			{
				return new SlideTransition(vPresentation, Direction.Up);
			}
			else if (vName == "Slide - Down")
			{
				return new SlideTransition(vPresentation, Direction.Down);
			}
			else if (vName == "Split - In")
			{
				return new SplitTransition(vPresentation, true);
			}
			else if (vName == "Split - Out")
			{
				return new SplitTransition(vPresentation, false);
			}

			// An unknown name returns null instead of throwing.
			return null;
		}

		/// <summary>Convert the transition to a string</summary>
		/// <param name="vTransition">the transition to convert</param>
		/// <returns>the transition as a string (the name used by CreateTransition)</returns>
		public static string TransitionToString(ITransition vTransition)
		{
			if (vTransition is FadeTransition)
			{
				return "Fade";
			}
			else if (vTransition is RandomTransition)
			{
				return "Random";
			}
			else if (vTransition is RotateTransition)
			{
				RotateTransition lRot = vTransition as RotateTransition;
				if (lRot.Direction == Direction.Left) 
					return "Rotate - Left";
				else if (lRot.Direction == Direction.Right)
					return "Rotate - Right";
				else if (lRot.Direction == Direction.Up)
					return "Rotate - Up";
				else if (lRot.Direction == Direction.Down)
					return "Rotate - Down";
			}
			else if (vTransition is SlideTransition)
			{
				SlideTransition lSlide = vTransition as SlideTransition;
				if (lSlide.Direction == Direction.Left) 
					return "Slide - Left";
				else if (lSlide.Direction == Direction.Right)
					return "Slide - Right";
				else if (lSlide.Direction == Direction.Up)
					return "Slide - Up";
				else if (lSlide.Direction == Direction.Down)
					return "Slide - Down";
			}
			else if (vTransition is SplitTransition)
			{
				SplitTransition lSplit = vTransition as SplitTransition;
				if (lSplit.In)
				{
					return "Split - In";
				}
				else
				{
					return "Split - Out";
				}
			}
			
			// Unknown transition types return null. So does a Rotate or Slide transition whose
			// Direction matches none of the four cases, because it falls through to here.
			return null;
		}

		/// <summary>Get a read-only list of TransitionInfos</summary>
		public static ArrayList TransitionList
		{
			// The wrapper stops callers from adding or removing entries. Its elements are structs,
			// so they are read as copies.
			get { return ArrayList.ReadOnly(mTransitionList); }
		}

		/// <summary>
		/// Static field initializers run before the static constructor body, so this list already
		/// exists when it is filled below.
		/// </summary>
		private static ArrayList mTransitionList = new ArrayList();
		#endregion
	}

	/// <summary>
	/// Contains Information for a Transition
	/// </summary>
	public struct TransitionInfo
	{
		/// <summary>Initialize a new Transition Info</summary>
		/// <param name="vName">the name of the transition</param>
		/// <param name="vType">the transition type</param>
		public TransitionInfo(String vName, Type vType)
		{
			mName = String.Copy(vName);
			mType = vType;
		}

		/// <summary>Get name of transition</summary>
		public string Name
		{
			get { return String.Copy(mName); }
		}
		/// <summary>Get the type of transition</summary>
		public Type Type
		{
			get { return mType; }
		}

		private string mName;
		private Type mType;
	}
}
