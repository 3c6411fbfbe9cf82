/*
 * Tests of songs by themselves, without the running program: saving, loading, renaming and
 * deleting a song file, and the SongShow Plus reader given bytes built by SbSong.
 */
using System;
using System.IO;
using System.Text;
using Xunit;

namespace EvraLix.FlipShow.Tests
{
	public class SongTests
	{
		/// <summary>
		/// Each stanza string holds its lines split at "|".
		/// </summary>
		private static Song MakeSong(string vTitle, params string[] vStanzas)
		{
			Song lSong = new Song();
			lSong.Title = vTitle;
			lSong.Composer = "J. Newton";
			lSong.Copyright = "Public Domain";
			foreach (string lText in vStanzas)
			{
				Stanza lStanza = new Stanza();
				lStanza.Lines.AddRange(lText.Split('|'));
				lStanza.Owner = lSong;
				lSong.Stanzas.Add(lStanza);
			}
			return lSong;
		}

		[Fact]
		public void SongSavesAndLoadsWithItsStanzas()
		{
			// GetTempFileName creates the file, so Save here writes over an existing file.
			string lFile = Path.GetTempFileName();
			MakeSong("Amazing Grace", "Amazing grace|How sweet the sound", "Twas grace").Save(lFile);
			Song lSong = Song.CreateFromFile(lFile);
			Assert.Equal("Amazing Grace", lSong.Title);
			Assert.Equal("J. Newton", lSong.Composer);
			Assert.Equal(2, lSong.Stanzas.Count);
			Assert.Equal("How sweet the sound", lSong.Stanzas[0].Lines[1]);
			Assert.Same(lSong, lSong.Stanzas[1].Owner);
			// The loaded song keeps the path it was read from.
			Assert.Equal(lFile, lSong.Filename);

			// Saving under a new name moves the file.
			string lNewFile = lFile + ".song";
			lSong.Save(lNewFile);
			Assert.False(File.Exists(lFile));
			lSong.Delete();
			// Delete removes the file under its current name, the new one.
			Assert.False(File.Exists(lNewFile));
		}

		/// <summary>A SongShow Plus file as the reader follows it.</summary>
		public static byte[] SbSong(string vTitle, params string[] vStanzas)
		{
			MemoryStream lOut = new MemoryStream();
			// Each section is an id byte, zero bytes that the reader skips, one length byte, then
			// the text in Latin-1 (code page 28591), one byte per letter; a length over 255 does
			// not fit the byte.
			Action<byte, int, string> lSection = delegate(byte vId, int vSkip, string vText)
			{
				lOut.WriteByte(vId);
				lOut.Write(new byte[vSkip], 0, vSkip);
				lOut.WriteByte((byte)vText.Length);
				byte[] lBytes = Encoding.GetEncoding(28591).GetBytes(vText);
				lOut.Write(lBytes, 0, lBytes.Length);
			};
			lSection(1, 8, vTitle);
			lSection(2, 8, "Composer");
			lSection(3, 8, "(c) Someone");
			foreach (string lStanza in vStanzas)
			{
				// Every stanza section has the same id and ten skip bytes.
				lSection(20, 10, lStanza);
			}
			// The end mark, and the byte the reader reads after it.
			lOut.WriteByte(0);
			lOut.WriteByte(0);
			return lOut.ToArray();
		}

		[Fact]
		public void SongShowReaderReadsTitleAndStanzasAndRefusesUnknownSections()
		{
			string lFile = Path.GetTempFileName();
			File.WriteAllBytes(lFile, SbSong("Be Thou My Vision", "Be Thou my vision\r\nO Lord", "Riches I heed not"));
			SongShowSong lSong = new SongShowSong(lFile);
			Assert.Equal("Be Thou My Vision", lSong.Title);
			Assert.Equal("Composer", lSong.Composer);
			Assert.Equal("(c) Someone", lSong.Copyright);
			// Line breaks inside a stanza are kept as they were written.
			Assert.Equal(new object[] { "Be Thou my vision\r\nO Lord", "Riches I heed not" }, lSong.Stanzas);

			// A length counts bytes, one a letter, whatever the letters.
			File.WriteAllBytes(lFile, SbSong("Tú eres", "Santo"));
			lSong = new SongShowSong(lFile);
			Assert.Equal("Tú eres", lSong.Title);
			Assert.Equal(new object[] { "Santo" }, lSong.Stanzas);

			File.WriteAllBytes(lFile, new byte[] { 99, 0, 0 });
			// A file that starts with an unknown section id is refused with an
			// ApplicationException.
			Assert.Throws<ApplicationException>(() => new SongShowSong(lFile));
		}
	}
}
