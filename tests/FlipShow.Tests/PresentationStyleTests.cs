/*
 * Checks PresentationStyle's font heights, lyric start and lyric width at 640 by 480, and that its
 * width scale and font heights grow at 1280 by 1024.
 */
using Xunit;

namespace EvraLix.FlipShow.Tests
{
	public class PresentationStyleTests
	{
		[Fact]
		public void FontsAndLyricStartScaleWithTheScreen()
		{
			PresentationStyle lBase = new PresentationStyle(640, 480);
			Assert.Equal(50, lBase.TitleFontHeight);
			Assert.Equal(26, lBase.InfoFontHeight);
			Assert.Equal(122, lBase.LyricStartY);
			Assert.Equal(640, lBase.LyricWidth);

			PresentationStyle lLarge = new PresentationStyle(1280, 1024);
			Assert.Equal(2.0f, lLarge.WidthScale);
			Assert.Equal(106, lLarge.TitleFontHeight);
			Assert.Equal(55, lLarge.InfoFontHeight);
		}
	}
}
