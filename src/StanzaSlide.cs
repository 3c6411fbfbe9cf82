using System.Windows.Forms;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Xml.Serialization;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using System.Threading;

namespace EvraLix.FlipShow
{
	public class StanzaSlide : ISlide, IDisposable
	{
		/// <summary>
		/// Colors shared by every slide and changeable through the static properties below; Render
		/// reads them on each draw.
		/// </summary>
		private static Color sTitleColor = Color.FromArgb(255, 255, 255, 255);
		private static Color sInfoColor = Color.FromArgb(255, 0, 255, 0);
		private static Color sLyricColor = Color.FromArgb(255, 0, 255, 0);
		private static Color sOutlineColor = Color.FromArgb(255, 0, 0, 0);
		
		/// <summary>
		/// Decides from Owner whether to show the title, so the stanza must have an Owner. Only the
		/// song's first stanza gets title and info fonts.
		/// </summary>
		public StanzaSlide(Presentation vPresentation, Stanza vStanza, bool vMultiUse)
		{
			mPresentation = vPresentation;
			mMultiUse = vMultiUse;
			mStanza = vStanza;
			CreateLyricFont();
			if (mStanza.Owner.Stanzas.IndexOf(mStanza) == 0)
			{
				mShowTitle = true;
				mTitle = String.Copy(mStanza.Owner.Title);
				mCopyright = String.Copy(mStanza.Owner.Copyright);
				mComposer = String.Copy(mStanza.Owner.Composer);
				CreateTitleFont();
				CreateInfoFont();
			}
		}
		
		/// <summary>
		/// Takes the title data from arguments, so it works for stanzas without an Owner.
		/// </summary>
		public StanzaSlide(Presentation vPresentation, Stanza vStanza, bool vShowTitle, String vTitle, String vCopyright, String vComposer, bool vMultiUse)
		{
			mPresentation = vPresentation;
			mStanza = vStanza;
			mMultiUse = true;
			mShowTitle = vShowTitle;
			
			if (mShowTitle)
			{
				mTitle = String.Copy(vTitle);
				mCopyright = String.Copy(vCopyright);
				mComposer = String.Copy(vComposer);
			}
			CreateLyricFont();
			if (mShowTitle)
			{
				CreateTitleFont();
				CreateInfoFont();
			}
		}
		
		~StanzaSlide()
		{
			Dispose(false);
		}
		
		public bool InUse
		{
			get { if (mInCount > 0) return true; return false; }
		}
		
		public IBackground Background { get { return SBackground; } }
		
		/// <summary>
		/// Draws the text eight times in the outline color, shifted up, down, sideways and
		/// diagonally, then once in vColor on top. The shift is a fifteenth of the font height,
		/// capped at 4: a height of 30 gives 2, a height of 90 gives 4.
		/// </summary>
		private void DrawTextCentered(int vY, int vWidth, String vString, Microsoft.DirectX.Direct3D.Font vFont, Color vColor)
		{
			int lHeight = vFont.Description.Height;
			int lOffset = vFont.Description.Height / 15; // Distance from center.
			if (lOffset > 4)
				lOffset = 4;
			
			// Outline
			vFont.DrawText(null, vString, new Rectangle(0, vY - lOffset, vWidth, lHeight), DrawTextFormat.Center | DrawTextFormat.WordBreak | DrawTextFormat.NoClip, sOutlineColor);
			vFont.DrawText(null, vString, new Rectangle(0, vY + lOffset, vWidth, lHeight), DrawTextFormat.Center | DrawTextFormat.WordBreak | DrawTextFormat.NoClip, sOutlineColor);
			vFont.DrawText(null, vString, new Rectangle(- lOffset, vY, vWidth, lHeight), DrawTextFormat.Center | DrawTextFormat.WordBreak | DrawTextFormat.NoClip, sOutlineColor);
			vFont.DrawText(null, vString, new Rectangle(lOffset, vY, vWidth, lHeight), DrawTextFormat.Center | DrawTextFormat.WordBreak | DrawTextFormat.NoClip, sOutlineColor);
			
			vFont.DrawText(null, vString, new Rectangle(- lOffset, vY - lOffset, vWidth, lHeight), DrawTextFormat.Center | DrawTextFormat.WordBreak | DrawTextFormat.NoClip, sOutlineColor);
			vFont.DrawText(null, vString, new Rectangle(lOffset, vY - lOffset, vWidth, lHeight), DrawTextFormat.Center | DrawTextFormat.WordBreak | DrawTextFormat.NoClip, sOutlineColor);
			vFont.DrawText(null, vString, new Rectangle(- lOffset, vY + lOffset, vWidth, lHeight), DrawTextFormat.Center | DrawTextFormat.WordBreak | DrawTextFormat.NoClip, sOutlineColor);
			vFont.DrawText(null, vString, new Rectangle(lOffset, vY + lOffset, vWidth, lHeight), DrawTextFormat.Center | DrawTextFormat.WordBreak | DrawTextFormat.NoClip, sOutlineColor);
			
			vFont.DrawText(null, vString, new Rectangle(0, vY, vWidth, lHeight), DrawTextFormat.Center | DrawTextFormat.NoClip, vColor);
		}
		
		public void Update()
		{
		}
		
		public void Render()
		{
			PresentationStyle pstyle = mPresentation.Style;
			
			int padding = pstyle.LinePadding;
			int Y = pstyle.TitleY;
			// A title font that could not be made leaves the title out.
			if (mShowTitle && mTitleFont != null)
			{
				
				DrawTextCentered(Y, pstyle.Width, mTitle, mTitleFont, sTitleColor);
				Y += padding + mTitleFont.Description.Height;
				if (mComposer.Length > 0)
				{
					DrawTextCentered(Y, pstyle.Width, "By: " + mComposer, mInfoFont, sInfoColor);
					Y += padding + mInfoFont.Description.Height;
				}
				if (mCopyright.Length > 0)
					DrawTextCentered(Y, pstyle.Width, mCopyright, mInfoFont, sInfoColor);
			}
			
			// Lyrics start at LyricStartY however much room the title took.
			Y = pstyle.LyricStartY;
			int height = mLyricFont.Description.Height;
			foreach (String line in mStanza.Lines)
			{
				DrawTextCentered(Y, pstyle.Width, line, mLyricFont, sLyricColor);
				Y += pstyle.LinePadding + height;
			}
		}
		
		public void OnTransitionIn()
		{
			Background.OnTransitionIn();
			mInCount ++;
		}
		
		public void OnTransitionOut()
		{
			Background.OnTransitionOut();
			mInCount --;
			
			// When the last showing ends, the fonts are freed if the slide is single-use or if
			// Dispose was called while it was on screen.
			if (mInCount <= 0)
			if (! mMultiUse || mDisposeOnOut)
				Dispose();
		}
		
		internal Stanza Stanza { get { return mStanza; } }
		
		public void Dispose()
		{
			// While the slide is on screen, disposal is only recorded, and OnTransitionOut
			// completes it.
			if (mInCount > 0)
			{
				mDisposeOnOut = true;
				return;
			}
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		
		/// <summary>
		/// Fonts are freed only on an explicit Dispose; the finalizer path leaves them alone.
		/// mDisposed makes later calls do nothing.
		/// </summary>
		private void Dispose(bool vDisposing)
		{
			if (!mDisposed)
			{
				if (vDisposing)
				{
					// Free managed resources
					if (mTitleFont != null)
						mTitleFont.Dispose();
					if (mInfoFont != null)
						mInfoFont.Dispose();
					mLyricFont.Dispose();
				}
			}
			mDisposed = true;
		}
		
		private void CreateLyricFont()
		{
			PresentationStyle pstyle = mPresentation.Style;
			// A stanza with no lines is sized as one line.
			float size = (pstyle.Height - pstyle.LyricStartY - mStanza.Lines.Count * pstyle.LinePadding) / Math.Max(1, mStanza.Lines.Count);
			System.Drawing.Font lFont = new System.Drawing.Font("Arial" , size, GraphicsUnit.Pixel);
			String longestLine = "";
			int longestLenPx = 0;
			SizeF measurement;
			// A small bitmap supplies a Graphics object for measuring text with GDI+.
			Image lImage = new Bitmap(5,5);
			Graphics lGfx =  Graphics.FromImage(lImage);
			foreach (String line in mStanza.Lines)
			{
				measurement = lGfx.MeasureString(line, lFont);
				if (measurement.Width > longestLenPx)
				{
					longestLenPx = (int)measurement.Width;
					longestLine = line;
				}
			}
			
			// Only the line that was widest at the starting size is re-measured. Each pass cuts
			// the size by 5 percent and truncates it, 132 then 125 then 118, until that line fits
			// LyricWidth.
			while (longestLenPx > pstyle.LyricWidth)
			{
				size = (int)(size * 0.95f);
				lFont.Dispose();
				lFont = new System.Drawing.Font("Arial", size, GraphicsUnit.Pixel);
				measurement = lGfx.MeasureString(longestLine, lFont);
				longestLenPx = (int)measurement.Width;
			}
			lFont.Dispose();
			lGfx.Dispose();
			lImage.Dispose();
			FontDescription lDescrip = new FontDescription();
			lDescrip.FaceName = "Arial";
			lDescrip.Height = (int)size;
			mLyricFont = new Microsoft.DirectX.Direct3D.Font(mPresentation.D3DDevice, lDescrip);
		}
		
		private void CreateTitleFont()
		{
			FontDescription lDescrip = new FontDescription();
			lDescrip.FaceName = "Arial";
			// If the font cannot be made, the error is shown and mTitleFont stays null, which
			// Render treats as no title.
			lDescrip.Height = mPresentation.Style.TitleFontHeight - 15;
			try
			{
				mTitleFont = new Microsoft.DirectX.Direct3D.Font(mPresentation.D3DDevice, lDescrip);
			}
			catch (Exception e)
			{
				MessageBox.Show(e.ToString());
			}
		}
		
		private void CreateInfoFont()
		{
			FontDescription lDescrip = new FontDescription();
			lDescrip.FaceName = "Arial";
			lDescrip.Height = mPresentation.Style.InfoFontHeight - 8;
			mInfoFont = new Microsoft.DirectX.Direct3D.Font(mPresentation.D3DDevice, lDescrip);
		}
		
		private Presentation mPresentation;
		private Stanza mStanza;
		private Microsoft.DirectX.Direct3D.Font mLyricFont;
		private static IBackground sBackground = null;
		/// <summary>
		/// Guards the swap of the shared background in the SBackground setter.
		/// </summary>
		private static Mutex sMutex = new Mutex();
		/// <summary>
		/// Number of current showings. Above zero, the slide counts as in use and Dispose is
		/// deferred.
		/// </summary>
		private int mInCount = 0;
		private bool mMultiUse = false;
		private bool mDisposed = false;
		private bool mDisposeOnOut = false;

		private Microsoft.DirectX.Direct3D.Font mTitleFont = null;
		private Microsoft.DirectX.Direct3D.Font mInfoFont = null;
		
		private bool mShowTitle = false;
		private String mTitle = null;
		private String mCopyright = null;
		private String mComposer = null;
		
		public static Color TitleColor {
			get { return sTitleColor; }
			set { sTitleColor = value; }
		}
		
		public static Color InfoColor {
			get { return sInfoColor; }
			set { sInfoColor = value; }
		}
		
		public static Color LyricColor {
			get { return sLyricColor; }
			set { sLyricColor = value; }
		}
		
		public static Color OutlineColor {
			get { return sOutlineColor; }
			set { sOutlineColor = value; }
		}
		
		/// <summary>
		/// Created on first read against the program's presentation. Setting it moves the old
		/// background's InCount to the new one and zeroes the old, so transition counting carries
		/// over. A null value just clears the old count.
		/// </summary>
		public static IBackground SBackground
		{
			get {
				if (sBackground == null)
					sBackground = new ParentBackground(FlipShow.SPresentation);
				return sBackground;
			}
			set {
				sMutex.WaitOne();
				if (sBackground != null)
				{
					if (value != null)
						value.InCount = sBackground.InCount;
					sBackground.InCount = 0;
				}
				sBackground = value;
				sMutex.ReleaseMutex();
			}
		}
	}
}
