/*
 * Holds one stanza as its lines of text, plus a link to the song it belongs to; XML serialization
 * writes only the lines.
 */
using System;
using System.Collections.Specialized;
using System.Xml.Serialization;

namespace EvraLix.FlipShow
{
	public class Stanza
	{
		public Stanza() {}
		
		/// <summary>
		/// Copies the lines into a new stanza but leaves Owner null.
		/// </summary>
		public Stanza Copy()
		{
			Stanza newStanza = new Stanza();
			foreach (String line in mLines)
				newStanza.Lines.Add(String.Copy(line));
			return newStanza;
		}
		
		public StringCollection Lines
		{
			get { return mLines; }
			set { mLines = value; }
		}
		
		[XmlIgnore]
		public Song Owner
		{
			get { return mSong; }
			set { mSong = value; }
		}
		
		private Song mSong = null;
		private StringCollection mLines = new StringCollection();
	}
}
