namespace EvraLix.FlipShow
{
	/// <summary>
	/// Holds information about a translation of the bible such as ESV etc
	/// </summary>
	public class Translation
	{
		public Translation(string vSWORDName, string vDisplayName, string vCopyright, string vFooter)
		{
			mSWORDName = string.Copy(vSWORDName);
			mDisplayName = string.Copy(vDisplayName);
			mCopyright = string.Copy(vCopyright);
			mFooter = string.Copy(vFooter);
		}

		/// <summary>
		/// Leaves every field null, and string.Copy throws on null, so each property must be set
		/// before it is read.
		/// </summary>
		public Translation()
		{
		}

		public string SWORDName
		{
			get
			{
				return string.Copy(this.mSWORDName);
			}
			set
			{
				mSWORDName = string.Copy(value);
			}
		}
		public string DisplayName
		{
			get
			{
				return string.Copy(this.mDisplayName);
			}
			set
			{
				mDisplayName = string.Copy(value);
			}
		}
		public string Copyright
		{
			get
			{
				return string.Copy(this.mCopyright);
			}
			set
			{
				mCopyright = string.Copy(value);
			}
		}
		public string Footer
		{
			get
			{
				return string.Copy(this.mFooter);
			}
			set
			{
				mFooter = string.Copy(value);
			}
		}

		public override string ToString() 
		{
			return mDisplayName;
		}

		private string mSWORDName;
		private string mDisplayName;
		private string mCopyright;
		private string mFooter;
	}
}
