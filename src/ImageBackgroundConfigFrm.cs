/*
 * Modal dialog for choosing the image file of an image background. The constructor fills the text
 * box from the background's current Filename, and Browse puts a picked path into that box. Ok or
 * Cancel set DialogResult, which closes the dialog, and the caller then reads the box text through
 * Filename.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace EvraLix.FlipShow
{
	/// <summary>
	/// Summary description for ImageBackgroundConfigFrm.
	/// </summary>
	public class ImageBackgroundConfigFrm : System.Windows.Forms.Form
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

		#region Constructors
		public ImageBackgroundConfigFrm(ImageBackground vBackground)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			// Fill fields
			mFilename.Text = vBackground.Filename;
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
			this.mCancelBtn = new System.Windows.Forms.Button();
			this.mOkBtn = new System.Windows.Forms.Button();
			this.mFilename = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.mBrowseBtn = new System.Windows.Forms.Button();
			base.SuspendLayout();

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
			// ImageBackgroundConfigFrm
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
			this.Name = "ImageBackgroundConfigFrm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Configuration";
			base.ResumeLayout(false);
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Event handler for Ok Button
		/// </summary>
		private void mOkBtn_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Event handler for Cancel Button
		/// </summary>
		private void mCancelBtn_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Event handler for the Browse Button
		/// </summary>
		private void mBrowseBtn_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = @"Image Files (*.png,*.jpg,*.bmp)|*.png;*.jpg;*.bmp|All files (*.*)|*.*";
			dlg.RestoreDirectory = true;
			// Only an OK result copies the chosen path. The box can also be edited by hand, and
			// nothing here checks that the file exists or loads.
			if(dlg.ShowDialog() == DialogResult.OK)
			{
				mFilename.Text = dlg.FileName;
			}
		}
		#endregion
		
		#region Public Properties
		/// <summary>
		/// Get the filename
		/// </summary>
		public string Filename
		{
			get
			{
				// Returns the raw box text, which may be empty or hand-typed.
				return mFilename.Text;
			}
		}
		#endregion
	}
}
