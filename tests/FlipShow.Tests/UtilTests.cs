using System.Drawing;
using Xunit;

namespace EvraLix.FlipShow.Tests
{
	public class UtilTests
	{
		[Fact]
		public void ColorsRoundTripByNameAndByArgb()
		{
			Assert.Equal("NamedColor:Red", Util.SerializeColor(Color.Red));
			Assert.Equal(Color.Red, Util.DeserializeColor("NamedColor:Red"));
			Color lColor = Color.FromArgb(255, 10, 20, 30);
			Assert.Equal("ARGBColor:255:10:20:30", Util.SerializeColor(lColor));
			Assert.Equal(lColor, Util.DeserializeColor(Util.SerializeColor(lColor)));
		}
	}
}
