/*
 * Tests of the Util helpers: colours turned into strings and back, backgrounds written to XML and
 * read back by name, and every listed transition created from its name. Tests that make
 * backgrounds or transitions run on the shared program's UI thread, with its presentation.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml;
using Xunit;

namespace EvraLix.FlipShow.Tests
{
	public class UtilTests : ProgramTest
	{
		public UtilTests(ProgramFixture vProgram)
			: base(vProgram)
		{
		}

		[Fact]
		public void ColorsRoundTripByNameAndByArgb()
		{
			// A named colour is written by its name.
			Assert.Equal("NamedColor:Red", Util.SerializeColor(Color.Red));
			Assert.Equal(Color.Red, Util.DeserializeColor("NamedColor:Red"));
			Color lColor = Color.FromArgb(255, 10, 20, 30);
			// Any other colour is written as alpha, red, green and blue.
			Assert.Equal("ARGBColor:255:10:20:30", Util.SerializeColor(lColor));
			Assert.Equal(lColor, Util.DeserializeColor(Util.SerializeColor(lColor)));
		}

		[Fact]
		public void MalformedColorsThrow()
		{
			// An unknown kind, too few parts, and a part over 255 each fail with a different
			// exception.
			Assert.Throws<ArgumentException>(() => Util.DeserializeColor("Plaid:1"));
			Assert.Throws<IndexOutOfRangeException>(() => Util.DeserializeColor("ARGBColor:1:2"));
			Assert.Throws<OverflowException>(() => Util.DeserializeColor("ARGBColor:256:0:0:0"));
		}

		/// <summary>
		/// Wraps what the action writes in a Root element and parses it back, so ReadBackground can
		/// find each entry by name under that element.
		/// </summary>
		private XmlElement Write(Action<XmlWriter> vWrite)
		{
			StringWriter lText = new StringWriter();
			XmlTextWriter lWriter = new XmlTextWriter(lText);
			lWriter.WriteStartElement("Root");
			vWrite(lWriter);
			lWriter.WriteEndElement();
			lWriter.Close();
			XmlDocument lDoc = new XmlDocument();
			lDoc.LoadXml(lText.ToString());
			return lDoc.DocumentElement;
		}

		[Fact]
		public void BackgroundsRoundTripThroughSettings()
		{
			Presentation lPres = mProgram.App.Presentation;
			mProgram.Ui(delegate
			{
				ColoredBackground lColored = new ColoredBackground(lPres);
				lColored.SetColors(Color.Blue, Color.FromArgb(255, 1, 2, 3), Color.Green, Color.Yellow);
				XmlElement lRoot = Write(w =>
				{
					Util.WriteBackground(w, "A", lColored);
					Util.WriteBackground(w, "B", new ParentBackground(lPres));
					// A null background writes an entry that reads back as null, the same as a
					// name that is not there.
					Util.WriteBackground(w, "C", null);
					Util.WriteBackground(w, "D", new ImageBackground(lPres));
				});
				ColoredBackground lRead = Assert.IsType<ColoredBackground>(Util.ReadBackground(lPres, lRoot, "A"));
				Assert.Equal(new[] { Color.Blue, Color.FromArgb(255, 1, 2, 3), Color.Green, Color.Yellow },
					new[] { lRead.TL, lRead.TR, lRead.BL, lRead.BR });
				Assert.IsType<ParentBackground>(Util.ReadBackground(lPres, lRoot, "B"));
				Assert.Null(Util.ReadBackground(lPres, lRoot, "C"));
				Assert.Null(Util.ReadBackground(lPres, lRoot, "Missing"));
				// An image background whose file is gone reads back with no file.
				Assert.Null(Assert.IsType<ImageBackground>(Util.ReadBackground(lPres, lRoot, "D")).Filename);
			});
		}

		[Fact]
		public void EveryTransitionNameCreatesItsTransitionAndBack()
		{
			mProgram.Ui(delegate
			{
				foreach (TransitionInfo lInfo in Util.TransitionList)
				{
					// Each listed name creates its own type, and the transition gives the same
					// name back.
					ITransition lTransition = Util.CreateTransition(lInfo.Name, mProgram.App.Presentation);
					Assert.IsType(lInfo.Type, lTransition);
					Assert.Equal(lInfo.Name, Util.TransitionToString(lTransition));
					lTransition.Dispose();
				}
				// A name that is not in the list gives null.
				Assert.Null(Util.CreateTransition("Spin", mProgram.App.Presentation));
			});
		}
	}
}
