using System;

namespace EvraLix.FlipShow
{
	/// <summary>
	/// The 'Parent' background: it stands for the presentation's current DefaultBackground.
	/// </summary>
	public class ParentBackground : IBackground
	{
		private Presentation mPresentation;
		private int mInCount = 0;

		public ParentBackground(Presentation vPresentation)
		{
			mPresentation = vPresentation;
		}

		public Object Clone()
		{
			return new ParentBackground(mPresentation);
		}

		public void Update()
		{
			mPresentation.DefaultBackground.Update();
		}

		public void Render(FSEffect vEffect)
		{
			mPresentation.DefaultBackground.Render(vEffect);
		}

		public void OnTransitionIn()
		{
			mPresentation.DefaultBackground.OnTransitionIn();
			mInCount++;
		}

		public void OnTransitionOut()
		{
			mPresentation.DefaultBackground.OnTransitionOut();
			mInCount--;
		}

		/// <summary>
		/// A new count is passed on to the default background as transitions in or out.
		/// </summary>
		public int InCount
		{
			get { return mInCount; }
			set
			{
				while (mInCount < value) OnTransitionIn();
				while (mInCount > value) OnTransitionOut();
			}
		}
	}
}
