/*
 * Wraps one transition at a time. Each Reset disposes the previous one, draws random indexes into
 * the transition list until one is not RandomTransition itself, then creates that transition and
 * resets it with the two slides. Update, Render and Stop forward to it and do nothing before the
 * first Reset, and Active is false until then and after Dispose.
 */
using System;

namespace EvraLix.FlipShow
{
	/// <summary>
	/// Each Reset picks one of the other transitions at random and runs it.
	/// </summary>
	public class RandomTransition : ITransition
	{
		private static Random sRandom = new Random();
		private Presentation mPresentation;
		private ITransition mTransition = null;

		public RandomTransition(Presentation vPresentation)
		{
			mPresentation = vPresentation;
		}

		public void Reset(ISlide vOldSlide, ISlide vNewSlide)
		{
			Dispose();
			int lIndex;
			do
			{
				lIndex = sRandom.Next(Util.GetTransitionCount());
			}
			while (((TransitionInfo)Util.TransitionList[lIndex]).Type == typeof(RandomTransition));
			mTransition = Util.CreateTransition(lIndex, mPresentation);
			mTransition.Reset(vOldSlide, vNewSlide);
		}

		public void Update()
		{
			if (mTransition != null) mTransition.Update();
		}

		public void Render()
		{
			if (mTransition != null) mTransition.Render();
		}

		public void Stop()
		{
			if (mTransition != null) mTransition.Stop();
		}

		public bool Active
		{
			get { return mTransition != null && mTransition.Active; }
		}

		public void Dispose()
		{
			if (mTransition != null) mTransition.Dispose();
			mTransition = null;
		}
	}
}
