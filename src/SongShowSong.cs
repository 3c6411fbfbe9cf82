using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.IO;

namespace EvraLix.FlipShow
{
	public class SongShowSong
	{
		public SongShowSong(String vFilename)
		{
			FileStream fs = File.OpenRead(vFilename);
			// Each byte of the text is one character, so a length counts bytes as the other
			// sections read them.
			BinaryReader br = new BinaryReader(fs, System.Text.Encoding.GetEncoding(28591));
			
			byte code = br.ReadByte();
			int count;
			char[] data;
			byte[] bdata;
			bool EOF = false;
			int type;
			String str="";
			
			try
			{
				while (!EOF)
				{
					switch (code)
					{
						case 1:
							// Text sections skip 8 bytes, then a one-byte length gives the
							// character count, so a field holds at most 255. A length of 5 reads
							// the next 5 characters.
							br.BaseStream.Seek(8, SeekOrigin.Current);
							count = br.ReadByte();
							data = br.ReadChars(count);
							mTitle = "";
							foreach (char c in data)
								mTitle += c;
							break;
						case 2:
							br.BaseStream.Seek(8, SeekOrigin.Current);
							count = br.ReadByte();
							data = br.ReadChars(count);
							mComposer = "";
							foreach (char c in data)
								mComposer += c;
							break;
						case 3:
							br.BaseStream.Seek(8, SeekOrigin.Current);
							count = br.ReadByte();
							bdata = br.ReadBytes(count);
							mCopyright = "";
							foreach (byte b in bdata)
								mCopyright += (char)b;
							break;
						case 7:
							br.BaseStream.Seek(19, SeekOrigin.Current);
							break;
						case 4:
						case 5:
						case 11:
						case 30:
						case 35:
							// These sections are not kept. Their length is read only to step over
							// the text.
							br.BaseStream.Seek(8, SeekOrigin.Current);
							count = br.ReadByte();
							br.BaseStream.Seek(count, SeekOrigin.Current);
							break;
						case 12:
						case 20:
							str = "";
							br.BaseStream.Seek(9, SeekOrigin.Current);
							type = br.ReadByte();
							// Stanza sections carry their own length width. A type byte of 12
							// means a four-byte little-endian length, which allows text over 255
							// bytes; any other value means a single byte.
							if (type == 12)
								count = br.ReadInt32();
							else
								count = br.ReadByte();
							bdata = br.ReadBytes(count);
							foreach (byte b in bdata)
								str += (char)b;
							mStanzas.Add(str);
							str = "";
							break;
						case 24:
							str = "";
							// Same layout as the text sections, but 10 bytes are skipped before
							// the length.
							br.BaseStream.Seek(10, SeekOrigin.Current);
							count = br.ReadByte();
							data = br.ReadChars(count);
							foreach (char c in data)
								str += c;
							mStanzas.Add(str);
							str = "";
							break;
						case 27:
							str = "";
							br.BaseStream.Seek(8, SeekOrigin.Current);
							count = br.ReadByte();
							data = br.ReadChars(count);
							foreach (char c in data)
								str += c;
							mStanzas.Add(str);
							str = "";
							break;
						case 29:
							br.BaseStream.Seek(8, SeekOrigin.Current);
							count = br.ReadByte();
							br.BaseStream.Seek(count, SeekOrigin.Current);
							break;
						case 0:
						case 34:
						case 108:
						case 114:
							// Any of these ids ends parsing, and bytes after it are not read.
							EOF = true;
							break;
						case 36:
							br.BaseStream.Seek(9, SeekOrigin.Current);
							break;
						case 32:
						case 33:
							br.BaseStream.Seek(8, SeekOrigin.Current);
							break;
						case 31:
							br.BaseStream.Seek(8, SeekOrigin.Current);
							count = br.ReadByte();
							br.BaseStream.Seek(count, SeekOrigin.Current);
							break;
						case 46:
							br.BaseStream.Seek(2, SeekOrigin.Current);
							break;
						case 6:
							br.BaseStream.Seek(8, SeekOrigin.Current);
							break;
						default:
							// An unknown id throws, because its size is unknown and the rest of the
							// stream cannot be followed. The file is closed all the same.
							throw new ApplicationException("SongShowSong: Unknown Section Id: "+code+"\nOffset: "+br.BaseStream.Position);
					}
					// If the file ends without an end id, this read throws, and the exception
					// reaches the caller after the reader is closed.
					code = br.ReadByte();
				}
			}
			finally
			{
				br.Close();
			}
		}
		
		public String Title { get { return mTitle; } }
		public String Composer { get { return mComposer; } }
		public String Copyright { get { return mCopyright; } }
		/// <summary>
		/// A read-only view over the list, so callers can read the stanzas but not change them.
		/// </summary>
		public System.Collections.IList Stanzas { get { return System.Collections.ArrayList.ReadOnly(mStanzas); } }
		
		private String mTitle = "";
		private String mComposer = "";
		String mCopyright = "";
		StringCollection mStanzas = new StringCollection();
	}
}
