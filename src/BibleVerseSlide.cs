using System;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using System.Drawing;
using System.Threading;
using Font = Microsoft.DirectX.Direct3D.Font;

namespace EvraLix.FlipShow
{
	public class BibleVerseSlide : ISlide, IDisposable
	{
		private static Color sTitleColor;
		private static Color sCopyrightColor;
		private static Color sScriptureColor;
		private static Color sFooterColor;
		private static Color sOutlineColor = Color.FromArgb(255,0,0,0);
		private static IBackground sBackground = null;
		static BibleVerseSlide()
		{
			sTitleColor = Color.FromArgb(255,255,255,255);
			sCopyrightColor = Color.FromArgb(255,0,255,0);
			sScriptureColor = Color.FromArgb(255,0,255,0);
			sFooterColor = Color.FromArgb(255,0,255,0);
		}
		/// <summary>
		/// Guards the background swap in the SBackground setter; the getter does not take it.
		/// </summary>
		private static Mutex sMutex = new Mutex();

		/// <summary>
		/// Transitions in minus transitions out; a positive value means the slide is on screen.
		/// </summary>
		private int mInCount = 0;
		private bool mDisposed = false;
		/// <summary>
		/// Set when Dispose is called while the slide is showing, so the last transition out
		/// completes the disposal.
		/// </summary>
		private bool mDisposeOnOut = false;
		/// <summary>
		/// Multi-use slides survive a transition out so they can be shown again; single-use slides
		/// dispose when the count reaches zero.
		/// </summary>
		private bool mMultiUse = false;
		private BibleVerse mVerse;
		private Presentation mPresentation;
		private Font mTitleFont = null;
		private Font mVerseFont = null;
		private Font mCopyrightFont = null;
		private Font mFooterFont = null;

		//Computed font stuff
		private int mCopyrightY = 0;
		/// <summary>
		/// Filled by CreateFonts at construction and never recomputed, so later changes to the
		/// verse or style do not move the blocks.
		/// </summary>
		private int mVerseY = 0;
		private int mFooterY = 0;

		public BibleVerseSlide(Presentation vPresentation, BibleVerse vVerse, bool vMultiUse)
		{
			mPresentation = vPresentation;
			mVerse = vVerse;
			mMultiUse = vMultiUse;
			Create();
		}

		~BibleVerseSlide()
		{
			Dispose(false);
		}
	
		private void Create()
		{
			CreateFonts();
		}

		private void DrawTextCentered(int vY, int vWidth, string vString, Font vFont, Color vColor)
		{
			int height = vFont.Description.Height;
			// Outline offset is a fifteenth of the font height, capped at 4. A 50-pixel font gives
			// 3, a 90-pixel font gives 4, and fonts under 15 pixels give 0, so no outline shows.
			int p = vFont.Description.Height/15;
			if(p > 4)
				p = 4;
			// Eight outline copies shifted p pixels in each direction. NoClip lets wrapped lines
			// extend past the rectangle's single-line height.
			vFont.DrawText(null, vString,new Rectangle(0, -p + vY, vWidth, height), DrawTextFormat.Center|DrawTextFormat.WordBreak|DrawTextFormat.NoClip, sOutlineColor);
			vFont.DrawText(null, vString,new Rectangle(0, p + vY, vWidth, height), DrawTextFormat.Center|DrawTextFormat.WordBreak|DrawTextFormat.NoClip, sOutlineColor);
			vFont.DrawText(null, vString,new Rectangle(-p, vY, vWidth, height), DrawTextFormat.Center|DrawTextFormat.WordBreak|DrawTextFormat.NoClip, sOutlineColor);
			vFont.DrawText(null, vString,new Rectangle(p, vY, vWidth, height), DrawTextFormat.Center|DrawTextFormat.WordBreak|DrawTextFormat.NoClip, sOutlineColor);
			vFont.DrawText(null, vString,new Rectangle(-p, -p + vY, vWidth, height), DrawTextFormat.Center|DrawTextFormat.WordBreak|DrawTextFormat.NoClip, sOutlineColor);
			vFont.DrawText(null, vString,new Rectangle(p, -p + vY, vWidth, height), DrawTextFormat.Center|DrawTextFormat.WordBreak|DrawTextFormat.NoClip, sOutlineColor);
			vFont.DrawText(null, vString,new Rectangle(-p, p + vY, vWidth, height), DrawTextFormat.Center|DrawTextFormat.WordBreak|DrawTextFormat.NoClip, sOutlineColor);
			vFont.DrawText(null, vString,new Rectangle(p, p + vY, vWidth, height), DrawTextFormat.Center|DrawTextFormat.WordBreak|DrawTextFormat.NoClip, sOutlineColor);
			// The fill color is drawn last so it sits on top of the outline copies.
			vFont.DrawText(null, vString,new Rectangle(0, vY, vWidth, height), DrawTextFormat.Center|DrawTextFormat.WordBreak|DrawTextFormat.NoClip, vColor);
		}

		public void Update()
		{
		}

		/// <summary>
		/// Each call reads BibleVerse.Text again, which repeats the native translation selection
		/// and lookup.
		/// </summary>
		public void Render()
		{
			PresentationStyle s = mPresentation.Style;
			DrawTextCentered(s.TitleY,s.Width, mVerse.Reference, mTitleFont, sTitleColor);
			DrawTextCentered(mCopyrightY,s.Width, mVerse.Translation.Copyright, mCopyrightFont, sCopyrightColor);
			DrawTextCentered(mVerseY,s.Width, mVerse.Text, mVerseFont, sScriptureColor);
			DrawTextCentered(mFooterY,s.Width, mVerse.Translation.Footer, mFooterFont, sFooterColor);
		}

		public void OnTransitionIn()
		{
			Background.OnTransitionIn();
			mInCount++;
		}
		
		public void OnTransitionOut()
		{
			Background.OnTransitionOut();
			mInCount--;
			// Reaching zero disposes a single-use slide, or a multi-use one whose Dispose was
			// deferred.
			if(mInCount <= 0)
				if(!mMultiUse || mDisposeOnOut)
					Dispose();
		}

		public bool InUse
		{
			get
			{
				if(mInCount > 0)
					return true;
				else
					return false;
			}
		}

		public IBackground Background
		{
			get{return BibleVerseSlide.SBackground;}
		}

		/// <summary>
		/// While the slide is showing, this only records the request; the final OnTransitionOut
		/// calls back here once the count is zero.
		/// </summary>
		public void Dispose()
		{
			if(mInCount > 0)
			{
				mDisposeOnOut = true;
				return;
			}
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The four fonts are released only on an explicit Dispose; the finalizer path just marks
		/// the slide disposed. mDisposed makes any repeat call do nothing.
		/// </summary>
		private void Dispose(bool vDisposing)
		{
			if (!mDisposed)
			{
				if (vDisposing)
				{
					//Release managed resources here
					mTitleFont.Dispose();
					mVerseFont.Dispose();
					mCopyrightFont.Dispose();
					mFooterFont.Dispose();
				}				
			}
			mDisposed = true;
		}

		private void CreateFonts()
		{
			FontDescription desc;
			desc = new FontDescription();
			desc.FaceName = "Arial";
			desc.Height = mPresentation.Style.TitleFontHeight;
			mTitleFont = new Font(mPresentation.D3DDevice,desc);
		
			desc = new FontDescription();
			desc.FaceName = "Arial";
			desc.Height = mPresentation.Style.InfoFontHeight;
			mCopyrightFont = new Font(mPresentation.D3DDevice,desc);
			
			desc = new FontDescription();
			desc.FaceName = "Arial";
			desc.Height = mPresentation.Style.InfoFontHeight;
			mFooterFont = new Font(mPresentation.D3DDevice,desc);

			PresentationStyle s = mPresentation.Style;
			System.Drawing.Font titleFont;
			System.Drawing.Font copyrightFont;
			System.Drawing.Font footerFont;

			// GDI+ fonts at the same pixel heights as the Direct3D fonts, used only to measure
			// text wrapped at the slide width.
			titleFont = new System.Drawing.Font("Arial", mTitleFont.Description.Height, GraphicsUnit.Pixel);
			copyrightFont = new System.Drawing.Font("Arial", mCopyrightFont.Description.Height, GraphicsUnit.Pixel);
			footerFont = new System.Drawing.Font("Arial", mFooterFont.Description.Height, GraphicsUnit.Pixel);

			int p = s.LinePadding;
			int linePos = s.TitleY;
			
			System.Drawing.SizeF size;
			System.Drawing.StringFormat format = new System.Drawing.StringFormat();
			format.Alignment = StringAlignment.Center;
			// The bitmap only supplies a Graphics for MeasureString; wrapping is set by s.Width.
			System.Drawing.Image image = new System.Drawing.Bitmap(800,600);
			System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(image);
			size = g.MeasureString(mVerse.Reference,titleFont,s.Width,format);
			linePos += (int)size.Height;

			mCopyrightY = linePos;
			size = g.MeasureString(mVerse.Translation.Copyright,copyrightFont,s.Width,format);
			linePos += (int)size.Height + p;

			mVerseY = linePos;
			// The footer is measured before the verse fit only to reserve its height, so the verse
			// gets whatever height remains.
			size = g.MeasureString(mVerse.Translation.Footer,footerFont,s.Width,format);
			linePos += (int)size.Height + p;

			int height = s.Height - linePos;
			// Starts one pixel over the limit so the loop runs at least once.
			size.Height = height + 1;
			System.Drawing.Font verseFont = null;
			// Tries sizes from 72 downward and stops at the first whose wrapped verse fits. These
			// are points, the default unit of this Font constructor, unlike the pixel-sized fonts
			// above. fontHeight is decremented after each try, so verseFont holds the size that
			// fit.
			int fontHeight = 72;
			while(size.Height > height)
			{
				if(verseFont != null)
					verseFont.Dispose();
				verseFont = new System.Drawing.Font("Arial", fontHeight);
				size = g.MeasureString(mVerse.Text,verseFont,s.Width,format);
				fontHeight--;
			}
			mVerseFont = new Font(mPresentation.D3DDevice,verseFont);
			// The footer is placed right under the verse as measured, so a short verse pulls it up
			// instead of leaving it at the bottom.
			mFooterY = (int) (mVerseY + p + size.Height);
			verseFont.Dispose();
			titleFont.Dispose();
			copyrightFont.Dispose();
			footerFont.Dispose();
			g.Dispose();
			image.Dispose();
			
		}

		


		#region Properties

		internal string VerseReference
		{
			get{return mVerse.Reference;}
		}
		#endregion

		#region Static Properties

		public static Color TitleColor
		{
			get{return sTitleColor;}
			set{sTitleColor = value;}
		}
		public static Color CopyrightColor
		{
			get{return sCopyrightColor;}
			set{sCopyrightColor = value;}
		}
		public static Color ScriptureColor
		{
			get{return sScriptureColor;}
			set{sScriptureColor = value;}
		}
		public static Color FooterColor
		{
			get{return sFooterColor;}
			set{sFooterColor = value;}
		}
		public static Color OutlineColor
		{
			get{return sOutlineColor;}
			set{sOutlineColor = value;}
		}
		/// <summary>
		/// The background is created on first read. A swap copies the old background's in-count to
		/// the new one and zeroes the old, so a slide showing during the swap still balances its
		/// transition out.
		/// </summary>
		public static IBackground SBackground
		{
			get
			{
				if(sBackground == null)
					sBackground = new ParentBackground(FlipShow.SPresentation);
				return sBackground;
			}
			set
			{
				sMutex.WaitOne();
				if(sBackground != null)
				{
					if(value != null)
						value.InCount = sBackground.InCount;
					sBackground.InCount = 0;
				}
				sBackground = value;
				sMutex.ReleaseMutex();
			}
		}
		#endregion
	}
}
