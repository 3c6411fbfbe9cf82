/*
 * Holds a verse reference and its translation, and looks up the verse text through a native
 * library each time Text is read. The getter selects the translation first, then fetches the verse
 * and strips markup tags. Text is kept out of XML serialization.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;

namespace EvraLix.FlipShow
{
	public class BibleVerse
	{
		private string mReference;
		private Translation mTranslation;

		[DllImport("SimpleSword.dll")]
			static extern bool SS_SetTranslation(string vTranslation);
		[DllImport("SimpleSword.dll")]
			static extern void SS_GetVerse(string vVerse, StringBuilder vString, int vMaxLen);

		public BibleVerse(Translation vTranslation, string vReference)
		{
			mTranslation = vTranslation;
			mReference = string.Copy(vReference);
		}
		public BibleVerse()
		{
		}

		public string Reference
		{
			get{return string.Copy(mReference);}
			set{mReference = string.Copy(value);}
		}

		public Translation Translation
		{
			get{return mTranslation;}
			set{mTranslation = value;}
		}
		
		[System.Xml.Serialization.XmlIgnore()]
		public string Text
		{
			get
			{
				// The verse call takes only the reference, so the translation has to be selected
				// before it.
				SS_SetTranslation(mTranslation.SWORDName);
				return GetVerse(mReference);
			}
		}

		private string GetVerse(string vVerse)
		{
			StringBuilder str = new StringBuilder(6096);
			SS_GetVerse(vVerse, str, str.Capacity+1);
			// The lazy pattern stops at the nearest '>', even across newlines. Each tag is removed
			// on its own, not the whole span between the first tag and the last.
			return Regex.Replace(str.ToString(),"<(.|\\n)*?>", string.Empty);
		}
	}
}
