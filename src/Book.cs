/*
 * A named book keeping its chapters in insertion order and numbering them from 1.
 */
using System.Collections;

namespace EvraLix.FlipShow
{
	internal class Book
	{
		private string mName;
		private ArrayList mChapters = new ArrayList();
		private int mChapCount = 1;

		public Book(string vName)
		{
			mName = vName;
		}

		public void AddChapter(Chapter vChapter)
		{
			// Numbers follow insertion order; whatever Number a chapter held before is
			// overwritten.
			vChapter.Number = mChapCount;
			mChapCount++;
			mChapters.Add(vChapter);
		}

		public override string ToString()
		{
			return mName;
		}
		#region Properties
		public string Name
		{
			get{return string.Copy(mName);}
		}
		public ArrayList Chapters
		{
			get{return mChapters;}
		}
		#endregion
	}
}
