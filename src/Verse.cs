/*
 * Holds a verse's title and text, set once by the constructor and read-only after.
 */
using System;

namespace EvraLix.FlipShow
{
	public class Verse
	{
		public Verse(String vTitle, String vText)
		{
			mTitle = vTitle;
			mText = vText;
		}
		
		public String Title { get { return mTitle; } }
		public String Text { get { return mText; } }
		
		private String mTitle;
		private String mText;
	}
}
