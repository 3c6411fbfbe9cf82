/*
 * Derives layout sizes for a presentation from its pixel size, scaling from a 640x480 reference.
 */
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX;

namespace EvraLix.FlipShow
{
	public class PresentationStyle
	{
		private int mWidth;
		private int mHeight;
		private float mWScale;
		private float mHScale;
		private int mLyricWidth;

		private int mTitleFontHeight;
		private int mInfoFontHeight;
		private int mLyricStartY;
	
	
		public PresentationStyle(int vWidth, int vHeight)
		{
			mWidth = vWidth;
			mHeight = vHeight;
			mWScale = vWidth/(float)640;
			mHScale = vHeight/(float)480;
			mLyricWidth = mWidth - this.SidePadding*2;
			// Font heights follow the vertical ratio only. At 1280x960 the scale is 2, giving 100
			// and 52 pixels; at 640x480 they are 50 and 26.
			mTitleFontHeight = (int)(50 * mHScale);
			mInfoFontHeight = (int)(26 * mHScale);
			// Lyrics start below the title, two info lines and three paddings: at 640x480, 20 + 50
			// + 52 + 0 = 122.
			mLyricStartY = this.TitleY + mTitleFontHeight + 2*mInfoFontHeight + 3*LinePadding;
		}
		public int TitleY
		{
			get{return 20;}
		}
		public int SidePadding
		{
			get{return 0;}
		}
		public int LinePadding
		{
			get{return 0;}
		}
		public int Width
		{
			get{return mWidth;}
		}
		public int Height
		{
			get{return mHeight;}
		}
		public int LyricWidth
		{
			get{return mLyricWidth;}
		}
		public int TitleFontHeight
		{
			get{return mTitleFontHeight;}
		}
		public int InfoFontHeight
		{
			get{return mInfoFontHeight;}
		}
		public int LyricStartY
		{
			get{return mLyricStartY;}
		}
		public float WidthScale
		{
			get{return mWScale;}
		}
		public float HeightScale
		{
			get{return mHScale;}
		}
	}
}
