using System;

namespace EvraLix.FlipShow
{
	/// <summary>
	/// A background that draws nothing; the slide draws its own.
	/// </summary>
	public class BlankBackground : IBackground
	{
		private int mInCount = 0;

		public Object Clone()
		{
			return new BlankBackground();
		}

		public void Update()
		{
		}

		public void Render(FSEffect vEffect)
		{
		}

		public void OnTransitionIn()
		{
			mInCount++;
		}

		public void OnTransitionOut()
		{
			mInCount--;
		}

		public int InCount
		{
			get { return mInCount; }
			set { mInCount = value; }
		}
	}
}
