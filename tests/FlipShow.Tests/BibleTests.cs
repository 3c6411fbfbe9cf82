using System.Collections.Generic;
using Xunit;

namespace EvraLix.FlipShow.Tests
{
	public class CanonTests
	{
		[Fact]
		public void CanonHasTheSixtySixBooksInOrder()
		{
			Assert.Equal(66, Canon.Books.Count);
			Book lGenesis = (Book)Canon.Books[0];
			Assert.Equal("Genesis", lGenesis.Name);
			Assert.Equal(50, lGenesis.Chapters.Count);
			Assert.Equal(31, ((Chapter)lGenesis.Chapters[0]).VerseCount);
			Assert.Equal(2, ((Chapter)lGenesis.Chapters[1]).Number);
			Book lRevelation = (Book)Canon.Books[65];
			Assert.Equal("Revelation of John", lRevelation.Name);
			Assert.Equal(22, lRevelation.Chapters.Count);
		}

		[Fact]
		public void TheLastVerseOfEveryChapterReadsInTheKjv()
		{
			Translation lKjv = new Translation("KJV", "King James Version", "Public Domain", "");
			List<string> lMissing = new List<string>();
			foreach (Book lBook in Canon.Books)
			{
				foreach (Chapter lChapter in lBook.Chapters)
				{
					string lReference = lBook.Name + " " + lChapter.Number + ":" + lChapter.VerseCount;
					if (new BibleVerse(lKjv, lReference).Text.Trim().Length == 0) lMissing.Add(lReference);
				}
			}
			Assert.Empty(lMissing);
		}
	}
}
