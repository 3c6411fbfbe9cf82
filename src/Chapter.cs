/*
 * Verse count for one chapter, plus a number that stays 0 until a Book assigns it; ToString shows
 * that number.
 */
namespace EvraLix.FlipShow
{
	internal class Chapter
	{
		private int mNumber;
		private int mVerseCount;

		public Chapter(int vVerseCount)
		{
			mVerseCount = vVerseCount;
			mNumber = 0;
		}

		public override string ToString()
		{
			return mNumber.ToString();
		}
		#region Properties
		public int VerseCount
		{
			get{return mVerseCount;}
		}
		public int Number
		{
			get{return mNumber;}
			set{mNumber = value;}
		}
		#endregion
	}
}
