/*
 * Modal dialog that lets the user pick four corner colors. The constructor shows the given colors
 * as panel backgrounds, and clicking a panel opens a color picker that starts from that panel's
 * color and, on OK, replaces it. The Ok and Cancel buttons set DialogResult, which closes the
 * dialog. The caller then reads the chosen colors back through the four read-only properties,
 * which simply return the panel backgrounds.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace EvraLix.FlipShow
{
	/// <summary>
	/// Summary description for ColoredBackgroundConfigFrm.
	/// </summary>
	public class ColoredBackgroundConfigFrm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button mOkBtn;
		private System.Windows.Forms.Button mCancelBtn;
		private System.Windows.Forms.Panel mTLPanel;
		private System.Windows.Forms.Panel mTRPanel;
		private System.Windows.Forms.Panel mBLPanel;
		private System.Windows.Forms.Panel mBRPanel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Constructors
		/// <summary>
		/// The colors are kept only as panel BackColor values, so the properties later return
		/// whatever these panels hold.
		/// </summary>
		public ColoredBackgroundConfigFrm(Color vTL, Color vTR, Color vBL, Color vBR)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			// Dialog visible colors.
			mTLPanel.BackColor = vTL;
			mTRPanel.BackColor = vTR;
			mBLPanel.BackColor = vBL;
			mBRPanel.BackColor = vBR;			
		}
		#endregion
		
		#region Designer Support Code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// InitializeComponent here creates no container, so components stays null and this
				// check skips it.
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mOkBtn = new System.Windows.Forms.Button();
			this.mCancelBtn = new System.Windows.Forms.Button();
			this.mTLPanel = new System.Windows.Forms.Panel();
			this.mTRPanel = new System.Windows.Forms.Panel();
			this.mBLPanel = new System.Windows.Forms.Panel();
			this.mBRPanel = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			base.SuspendLayout();

			//
			// mOkBtn
			// 
			this.mOkBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.mOkBtn.Location = new System.Drawing.Point(64, 128);
			this.mOkBtn.Name = "mOkBtn";
			this.mOkBtn.TabIndex = 0;
			this.mOkBtn.Text = "Ok";
			this.mOkBtn.Click += new System.EventHandler(this.mOkBtn_Click);

			// 
			// mCancelBtn
			// 
			this.mCancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.mCancelBtn.Location = new System.Drawing.Point(168, 128);
			this.mCancelBtn.Name = "mCancelBtn";
			this.mCancelBtn.TabIndex = 1;
			this.mCancelBtn.Text = "Cancel";
			this.mCancelBtn.Click += new System.EventHandler(this.mCancelBtn_Click);

			// 
			// mTLPanel
			// 
			this.mTLPanel.Location = new System.Drawing.Point(88, 32);
			this.mTLPanel.Name = "mTLPanel";
			this.mTLPanel.Size = new System.Drawing.Size(32, 24);
			this.mTLPanel.TabIndex = 2;
			this.mTLPanel.Click += new System.EventHandler(this.mTLPanel_Click);

			// 
			// mTRPanel
			// 
			this.mTRPanel.Location = new System.Drawing.Point(216, 32);
			this.mTRPanel.Name = "mTRPanel";
			this.mTRPanel.Size = new System.Drawing.Size(32, 24);
			this.mTRPanel.TabIndex = 3;
			this.mTRPanel.Click += new System.EventHandler(this.mTRPanel_Click);

			// 
			// mBLPanel
			// 
			this.mBLPanel.Location = new System.Drawing.Point(88, 72);
			this.mBLPanel.Name = "mBLPanel";
			this.mBLPanel.Size = new System.Drawing.Size(32, 24);
			this.mBLPanel.TabIndex = 4;
			this.mBLPanel.Click += new System.EventHandler(this.mBLPanel_Click);

			// 
			// mBRPanel
			// 
			this.mBRPanel.Location = new System.Drawing.Point(216, 72);
			this.mBRPanel.Name = "mBRPanel";
			this.mBRPanel.Size = new System.Drawing.Size(32, 24);
			this.mBRPanel.TabIndex = 5;
			this.mBRPanel.Click += new System.EventHandler(this.mBRPanel_Click);

			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 36);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 16);
			this.label1.TabIndex = 6;
			this.label1.Text = "Top Left:";

			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 76);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 16);
			this.label2.TabIndex = 7;
			this.label2.Text = "Bottom Left:";

			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(136, 36);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(56, 16);
			this.label3.TabIndex = 8;
			this.label3.Text = "Top Right:";

			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(136, 76);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(80, 16);
			this.label4.TabIndex = 9;
			this.label4.Text = "Bottom Right:";

			// 
			// ColoredBackgroundConfigFrm
			// 
			this.AcceptButton = this.mOkBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(296, 174);
			this.ControlBox = false;
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.mBRPanel);
			this.Controls.Add(this.mBLPanel);
			this.Controls.Add(this.mTRPanel);
			this.Controls.Add(this.mTLPanel);
			this.Controls.Add(this.mCancelBtn);
			this.Controls.Add(this.mOkBtn);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ColoredBackgroundConfigFrm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Configuration";
			this.Load += new System.EventHandler(this.ColoredBackgroundConfigFrm_Load);
			base.ResumeLayout(false);
		}
		#endregion

		#region Event Handlers
		private void mOkBtn_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult on a form shown with ShowDialog closes the form, and this value
			// is what ShowDialog returns. Enter also triggers this button because it is the
			// AcceptButton.
			DialogResult = DialogResult.OK;
		}

		private void mCancelBtn_Click(object sender, System.EventArgs e)
		{
			// Colors already changed in the panels stay changed and the properties still report
			// them, so only the returned result tells the caller whether to use them.
			DialogResult = DialogResult.Cancel;
		}

		private void ColoredBackgroundConfigFrm_Load(object sender, System.EventArgs e)
		{
		}

		private void mTLPanel_Click(object sender, System.EventArgs e)
		{
			// A new picker is made for each click and disposed afterwards. If the user cancels it,
			// the panel keeps its old color.
			ColorDialog dlg = new ColorDialog();
			dlg.Color = mTLPanel.BackColor;
			if(dlg.ShowDialog(this) == DialogResult.OK)
			{
				mTLPanel.BackColor = dlg.Color;
			}
			dlg.Dispose();
		}

		private void mTRPanel_Click(object sender, System.EventArgs e)
		{
			ColorDialog dlg = new ColorDialog();
			dlg.Color = mTRPanel.BackColor;
			if(dlg.ShowDialog(this) == DialogResult.OK)
			{
				mTRPanel.BackColor = dlg.Color;
			}	
			dlg.Dispose();
		}

		private void mBLPanel_Click(object sender, System.EventArgs e)
		{
			ColorDialog dlg = new ColorDialog();
			dlg.Color = mBLPanel.BackColor;
			if(dlg.ShowDialog(this) == DialogResult.OK)
			{
				mBLPanel.BackColor = dlg.Color;
			}		
			dlg.Dispose();
		}

		private void mBRPanel_Click(object sender, System.EventArgs e)
		{
			ColorDialog dlg = new ColorDialog();
			dlg.Color = mBRPanel.BackColor;
			if(dlg.ShowDialog(this) == DialogResult.OK)
			{
				mBRPanel.BackColor = dlg.Color;
			}	
			dlg.Dispose();
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets the Top Left Color
		/// </summary>
		public Color TLColor
		{
			get
			{
				return mTLPanel.BackColor;
			}
		}
		
		/// <summary>
		/// Gets the Top Right Color
		/// </summary>
		public Color TRColor
		{
			get
			{
				return mTRPanel.BackColor;
			}
		}
		
		/// <summary>
		/// Gets the Bottom Left Color
		/// </summary>
		public Color BLColor
		{
			get
			{
				return mBLPanel.BackColor;
			}
		}
		
		/// <summary>
		/// Gets the Bottom Right Color
		/// </summary>
		public Color BRColor
		{
			get
			{
				return mBRPanel.BackColor;
			}
		}
		#endregion
	}
}
