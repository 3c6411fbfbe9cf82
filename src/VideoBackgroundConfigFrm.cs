/*
 * A modal dialog that edits a video background's filename. The text box starts with the
 * background's current filename and can be typed into or filled from a file browser. OK and Cancel
 * set DialogResult, which closes the dialog, and the control box is hidden. The form never changes
 * the background itself; the caller reads Filename after OK and applies it.
 */
namespace EvraLix.FlipShow
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Microsoft.DirectX.Direct3D;



	/// <summary>
	/// Configuration form for a VideoBackground.
	/// </summary>
	public class VideoBackgroundConfigFrm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button mCancelBtn;
		private System.Windows.Forms.Button mOkBtn;
		private System.Windows.Forms.TextBox mFilename;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button mBrowseBtn;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public VideoBackgroundConfigFrm(VideoBackground vBackground)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Only reads the background; the passed object is not kept.
			mFilename.Text = vBackground.Filename;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mCancelBtn = new System.Windows.Forms.Button();
			this.mOkBtn = new System.Windows.Forms.Button();
			this.mFilename = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.mBrowseBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// mCancelBtn
			// 
			this.mCancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.mCancelBtn.Location = new System.Drawing.Point(216, 64);
			this.mCancelBtn.Name = "mCancelBtn";
			this.mCancelBtn.TabIndex = 3;
			this.mCancelBtn.Text = "Cancel";
			this.mCancelBtn.Click += new System.EventHandler(this.mCancelBtn_Click);
			// 
			// mOkBtn
			// 
			this.mOkBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.mOkBtn.Location = new System.Drawing.Point(112, 64);
			this.mOkBtn.Name = "mOkBtn";
			this.mOkBtn.TabIndex = 2;
			this.mOkBtn.Text = "Ok";
			this.mOkBtn.Click += new System.EventHandler(this.mOkBtn_Click);
			// 
			// mFilename
			// 
			this.mFilename.Location = new System.Drawing.Point(64, 14);
			this.mFilename.Name = "mFilename";
			this.mFilename.Size = new System.Drawing.Size(248, 20);
			this.mFilename.TabIndex = 4;
			this.mFilename.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 16);
			this.label1.TabIndex = 5;
			this.label1.Text = "Filename:";
			// 
			// mBrowseBtn
			// 
			this.mBrowseBtn.Location = new System.Drawing.Point(320, 13);
			this.mBrowseBtn.Name = "mBrowseBtn";
			this.mBrowseBtn.TabIndex = 6;
			this.mBrowseBtn.Text = "Browse";
			this.mBrowseBtn.Click += new System.EventHandler(this.mBrowseBtn_Click);
			// 
			// VideoBackgroundConfigFrm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(408, 102);
			this.ControlBox = false;
			this.Controls.Add(this.mBrowseBtn);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.mFilename);
			this.Controls.Add(this.mCancelBtn);
			this.Controls.Add(this.mOkBtn);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "VideoBackgroundConfigFrm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Configuration";
			this.ResumeLayout(false);

		}
		#endregion

		private void mOkBtn_Click(object sender, System.EventArgs e)
		{
			// On a form shown with ShowDialog, setting DialogResult closes it, and ShowDialog
			// returns this value.
			this.DialogResult = DialogResult.OK;
		}

		private void mCancelBtn_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		private void mBrowseBtn_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog lOpenFileDialog = new OpenFileDialog();
			// The first filter entry matches .avi, .mpg and .mpeg files; the second shows all
			// files.
			lOpenFileDialog.Filter =
				"Image Files (*.avi,*.mpg,*.mpeg)|*.avi;*.mpg;*.mpeg|All files (*.*)|*.*" ;
			lOpenFileDialog.RestoreDirectory = true;
			if(lOpenFileDialog.ShowDialog() == DialogResult.OK)
			{
				// The box is filled only when the user confirms a file; cancelling the browser
				// keeps the previous text.
				mFilename.Text = lOpenFileDialog.FileName;
			}
		}

		public string Filename
		{
			// Returns the box text exactly as typed or chosen.
			get { return mFilename.Text; }
		}
	}
}
