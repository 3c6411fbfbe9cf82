// /////////////////////////////////////////////////////////////////
//! @file	Song.cs
//! @brief	Song stores the information about a song: its title, composer etc.
// /////////////////////////////////////////////////////////////////

using System;
using System.Xml.Serialization;

//! @namespace EvraLix::FlipShow
namespace EvraLix.FlipShow
{
	/// <summary>
	/// Store the information about a song: its title, the stanzas etc.
	/// </summary>
	public class Song
	{
        #region Construction
        /// <summary>
        /// Song() null/empty song
        /// </summary>
        public Song()
		{
		}
        #endregion
        #region Private members
        private string mTitle      = "untitled song";//! the song title
		private string mComposer   = "";    //! who composed the song
		private string mCopyright  = "";	//! copyright string
		private StanzaCollection mStanzas = new StanzaCollection();	//! the stanzas of the song
		private string mFilename = "";	//! the filename that the song was serialized to
        #endregion
        #region Methods
        /// <summary>
        /// Return a copy of this song
        /// </summary>
        /// <returns></returns>
		public Song Copy()
		{
			Song newSong = new Song();
			newSong.mTitle = string.Copy(mTitle);
			newSong.mComposer = string.Copy(mComposer);
			newSong.mCopyright = string.Copy(mCopyright);
			// The stanza collection is copied separately and each stanza's Owner then reset, so
			// copied stanzas point at the new song and not the original.
			newSong.mStanzas = mStanzas.Copy();
			newSong.mFilename = string.Copy(mFilename);
			foreach(Stanza stanza in newSong.mStanzas)
			{
				stanza.Owner = newSong;
			}
			return newSong;
		}

		/// <summary>
		/// Takes a filename and tries to load it as a Song file.
		/// Throws an InvalidOperationException if can't load it as a Song file.
		/// </summary>
		/// <param name="vFilename">The filename to load.</param>
		/// <returns>The Song object loaded.</returns>
		public static Song CreateFromFile(string vFilename)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(Song));
			Song newSong = null;
			// Opening with FileMode.Open throws if the file does not exist; reading is all it needs.
			System.IO.FileStream fs = new System.IO.FileStream(vFilename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
			try
			{
				// The filename is set only after deserialising, since the serializer fills a fresh
				// Song that does not know where it came from.
				newSong = (Song)serializer.Deserialize(fs);
				newSong.mFilename = vFilename;
			}
			finally
			{
				// The stream is closed even when deserialisation fails, and the exception then
				// passes on to the caller.
				fs.Close();
			}
            
			// Stanzas are deserialised without a back reference, so Owner is set here for each
			// one.
			foreach(Stanza stanza in newSong.Stanzas)
			{
				stanza.Owner = newSong;
			}
			return newSong;
		}
		/// <summary>
		/// Save this song to a file.
		/// If we are changing filenames then we delete the old file.
		/// </summary>
		/// <param name="vFilename">The filename to save this song to.</param>
		public void Save(string vFilename)
		{
			// save it to an xml file with the objects
			XmlSerializer serializer = new XmlSerializer(typeof(Song));
			// FileMode.Create overwrites an existing file of the same name.
			System.IO.FileStream fs = new System.IO.FileStream(vFilename, System.IO.FileMode.Create);
			System.IO.TextWriter writer = new System.IO.StreamWriter(fs);
			try
			{
				serializer.Serialize(writer,this);
			}
			finally
			{
				writer.Close();
				fs.Close();
			}

			// if our filename changes then we delete the old file.
			if(vFilename != mFilename)
			{
				if(mFilename != "") System.IO.File.Delete(mFilename);
				mFilename = vFilename;
			}
		}
		/// <summary>
		/// Removes the saved file only; an unsaved song with an empty filename is left alone.
		/// </summary>
		public void Delete()
		{
			if(mFilename != "") System.IO.File.Delete(mFilename);
		}
        #endregion
        #region Properties
        public string Title
		{ get { return mTitle; } set { mTitle = value; } }
		public string Composer
		{ get { return mComposer; } set { mComposer = value; } }
		public string Copyright
		{ get { return mCopyright; } set { mCopyright = value; } }
		public string Filename
		{ get { return string.Copy(mFilename); } }
		public StanzaCollection Stanzas
		{ get { return mStanzas; } set { mStanzas = value; } }
        #endregion
    }
}
