/*
 * Window hosting the Direct3D device and the PresentationStyle sized to it. With a second display
 * adapter, the form covers that screen borderless and topmost; otherwise it is a 640x480 window
 * shown in the taskbar. Closing is always cancelled, so the form and its device stay alive.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
namespace EvraLix.FlipShow
{
	public class PresentationFrm : System.Windows.Forms.Form
	{
		private Device mDevice;
		private PresentationStyle mStyle;

		public PresentationFrm()
		{
			InitializeComponent();
			this.Text = "Presentation Form";
			if(!InitializeGraphics())
			{
				MessageBox.Show("Error initializing Direct3D.");
			}
		}

		public bool InitializeGraphics() 
		{
			try 
			{
				// Screen.AllScreens[adapterOrdinal] below is matched to this adapter by index.
				int adapterOrdinal = Manager.Adapters.Count > 1 ? 1 : 0;
				AdapterInformation info = Manager.Adapters[adapterOrdinal];
				PresentParameters parameters = new PresentParameters();
				parameters.Windowed = true;
				parameters.SwapEffect = SwapEffect.Discard;
				parameters.PresentationInterval = PresentInterval.One;
				parameters.EnableAutoDepthStencil = true;
				parameters.AutoDepthStencilFormat = DepthFormat.D16;

					mDevice = new Device(adapterOrdinal, DeviceType.Hardware, this, CreateFlags.HardwareVertexProcessing, new PresentParameters[]{parameters});
				if(adapterOrdinal == 0)
				{
					ClientSize = new Size(640,480);
					// The style gets the same size as the client area, so layout computed from it
					// matches the drawable surface.
					mStyle = new PresentationStyle(640,480);
					ShowInTaskbar = true;
				}
				else
				{
					////Size the window and client area properly.
					Screen s = Screen.AllScreens[adapterOrdinal];
					this.Location = new Point(s.Bounds.Left,s.Bounds.Top);
					FormBorderStyle = FormBorderStyle.None;
					TopMost = true;
					this.ClientSize = new Size(s.Bounds.Width,s.Bounds.Height);
					mStyle = new PresentationStyle(s.Bounds.Width,s.Bounds.Height);
				}
			}
			catch (DirectXException)
			{
				MessageBox.Show("Exception");
				return false;
			}
			return true;
		}

		private void InitializeComponent()
		{
			AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			// The client area is the presentation's own size, so it is not scaled to the font.
			AutoScale = false;
			ClientSize = new System.Drawing.Size(292, 266);
			Name = "PresentationFrm";
			ShowInTaskbar = false;

			MouseEnter += new System.EventHandler(this.PresentationFrm_MouseEnter);
			MouseLeave += new System.EventHandler(this.PresentationFrm_MouseLeave);
		}

		public PresentationStyle Style
		{
			get{return mStyle;}
		}

		public Device D3DDevice
		{
			get{return mDevice;}
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// Every close request is cancelled, keeping the form and mDevice in place.
			e.Cancel = true;
			base.OnClosing(e);
		}

		private void PresentationFrm_MouseEnter(object sender, EventArgs e)
		{
			// Cursor.Hide and Show are counted calls, so each enter must be paired with a leave.
			Cursor.Hide();
		}

		private void PresentationFrm_MouseLeave(object sender, EventArgs e)
		{
			Cursor.Show();
		}
	}
}
