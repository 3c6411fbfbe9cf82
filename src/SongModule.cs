/*
 * Holds the in-memory list of songs that the rest of the program browses and edits. The
 * constructor reads the song files under ./songs/. ReloadSongs rebuilds the list from those files
 * plus the files in the static SSPSongPath folder, then raises SongsLoaded. Add and Remove change
 * only the list, and BuildFilename checks that list for free file names.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.IO;

namespace EvraLix.FlipShow
{
	public class SongModule : IModule
	{
		public SongModule()
		{
			LoadNativeSongs();
		}
		
		public delegate void SongsLoadedHandler();
		public event SongsLoadedHandler SongsLoaded;
		
		/// <summary>
		/// Clearing first keeps repeated calls from duplicating songs. A file that SongShowSong
		/// cannot parse is skipped. If listing the folder fails, the import ends, the songs read so
		/// far stay, and SongsLoaded is still raised.
		/// </summary>
		public void ReloadSongs()
		{
			mSongs.Clear();
			LoadNativeSongs();
			try
			{
				String[] files = Directory.GetFiles(sSSPSongPath, "*.sbsong");
				foreach (String file in files)
				{
					SongShowSong imported;
					try
					{
						imported = new SongShowSong(file);
					}
					catch {continue;}
					
					Song song = new Song();
					song.Title = imported.Title;
					song.Composer = imported.Composer;
					song.Copyright = imported.Copyright;
					
					char[] splitSep = "\r".ToCharArray();
					
					foreach (string stanza in imported.Stanzas)
					{
						Stanza newStanza = new Stanza();
						// Stanza text is split on carriage returns and leading line feeds are
						// removed, so "A\r\nB" gives the lines "A" and "B".
						foreach (string line in stanza.Split(splitSep))
							newStanza.Lines.Add(line.TrimStart('\n'));
						song.Stanzas.Add(newStanza);
						// Owner lets a slide read the song's title data and tell whether this is
						// the first stanza.
						newStanza.Owner = song;
					}
					mSongs.Add(song);
				}
			}
			catch {}
			
			if (SongsLoaded != null)
				SongsLoaded();
		}
		
		/// <summary>
		/// Any error stops the loop but keeps the songs already added.
		/// </summary>
		private void LoadNativeSongs()
		{
			try
			{
				String[] files = Directory.GetFiles("./songs/", "*.song");
				
				foreach (String file in files)
				{
					Song song = Song.CreateFromFile(file);
					mSongs.Add(song);
				}
			}
			catch (Exception)
			{
				// Not much we can really do about it.
			}
		}
		
		public void Create(FlipShow vApp)
		{
			vApp.SlideBrowsers.Add(new SongBrowser(vApp, this));
		}
		
		public TreeNode GetConfigTreeNode()
		{
			TreeNode node = new TreeNode("Songs");
			node.Tag = new SongConfigPanel(this, FlipShow.SPresentation);
			return node;
		}
		
		public void SetDefaultConfig()
		{
			
		}
		
		public void Add(Song vSong)
		{
			mSongs.Add(vSong);
		}
		
		public void Remove(Song vSong)
		{
			mSongs.Remove(vSong);
		}
		
		/// <summary>
		/// The title loses every character that is not a word character, dot, @ or hyphen. "Amazing
		/// Grace!" gives ./songs/AmazingGrace.song, or ./songs/AmazingGrace2.song if a listed song
		/// already uses that name, then 3 and so on.
		/// </summary>
		public String BuildFilename(Song vSong)
		{
			return BuildFilename(Regex.Replace(vSong.Title.Trim(), "[^\\w\\.@-]", ""), 1);
		}
		
		private String BuildFilename(String vTitle, int vId)
		{
			String filename;
			if (vId > 1)
				filename = "./songs/" + vTitle + vId + ".song";
			else
				filename = "./songs/" + vTitle + ".song";
			// Each retry scans the whole list again, and songs with an empty Filename are ignored.
			foreach (Song song in mSongs)
				if (song.Filename != "")
					if (filename == song.Filename)
					{
						vId++;
						return BuildFilename(vTitle, vId);
					}
			return filename;
		}
		
		public bool Exists(string vTitle)
		{
			// Titles are compared ignoring case.
			String lTitle = vTitle.ToLower();
			foreach (Song song in mSongs)
				if (lTitle == song.Title.ToLower())
					return true;
			return false;
		}
		
		public SongCollection Songs
		{
			get { return mSongs; }
		}
		
		public static String SSPSongPath
		{
			set { sSSPSongPath = String.Copy(value); }
			get { return String.Copy(sSSPSongPath); }
		}
		
		private SongCollection mSongs = new SongCollection();
		private static String sSSPSongPath = "";
	}
}
