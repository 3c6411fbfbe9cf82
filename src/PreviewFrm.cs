using System;
using System.Windows.Forms;
using Microsoft.DirectX.Direct3D;

namespace EvraLix.FlipShow
{
	/// <summary>
	/// The preview area: a swap chain of the presentation's device that shows in this control.
	/// </summary>
	public class PreviewFrm : System.Windows.Forms.Control
	{
		private SwapChain mSwapChain;

		public PreviewFrm(Device vDevice, int vWidth, int vHeight)
		{
			PresentParameters lParams = new PresentParameters();
			lParams.Windowed = true;
			lParams.SwapEffect = SwapEffect.Discard;
			lParams.DeviceWindow = this;
			lParams.BackBufferWidth = vWidth;
			lParams.BackBufferHeight = vHeight;
			mSwapChain = new SwapChain(vDevice, lParams);
		}

		/// <summary>The surface the presentation renders the preview into.</summary>
		public Surface BackBuffer
		{
			get { return mSwapChain.GetBackBuffer(0, BackBufferType.Mono); }
		}

		public void Present()
		{
			mSwapChain.Present();
		}
	}
}
