/*
 * Contract for a disposable transition that is reset between two slides, then updated, rendered
 * and stopped.
 */
using System;
using System.Windows.Forms;

namespace EvraLix.FlipShow
{
    public interface ITransition : IDisposable
    {	
        void Update();
		void Render();
		void Reset( ISlide vOldSlide, ISlide vNewSlide );
		void Stop();
        bool Active{ get;}
    }
}
