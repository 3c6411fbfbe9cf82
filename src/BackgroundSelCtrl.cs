/*
 * Lets the user pick a background kind from a drop-down and edit its settings with a Configure
 * button. Init fills the list and stores the presentation, and SetBackground takes a clone of a
 * given background and selects the matching entry. Changing the selection disposes the held
 * background and builds a fresh default one of the chosen kind. Configure opens that kind's dialog
 * and writes the results into the held copy. The Background getter hands out another clone, so
 * callers and the control never share one instance.
 */
namespace EvraLix.FlipShow
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// A control for selecting and configuring a background.
	/// </summary>
	public class BackgroundSelCtrl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The control's private copy, made either by SetBackground through Clone or by the
		/// selection handler; it is never returned directly, only cloned.
		/// </summary>
		private IBackground mBackground = null;
		/// <summary>
		/// Set by Init and passed to every newly built background, so Init has to run before any
		/// selection change.
		/// </summary>
		private Presentation mPresentation = null;
		

		private System.Windows.Forms.ComboBox mBackgroundType;
		private System.Windows.Forms.Button mConfigureBtn;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public BackgroundSelCtrl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// When vShowParent is true, "Parent" becomes the first entry. Each call appends all
		/// entries again, so a second call would list every kind twice.
		/// </summary>
		public void Init(Presentation vPresentation, bool vShowParent)
		{
			if (vShowParent)
			{
				mBackgroundType.Items.Add("Parent");
			}
			mBackgroundType.Items.Add("Colored");
			mBackgroundType.Items.Add("Image");
			mBackgroundType.Items.Add("Video");
			mBackgroundType.Items.Add("Visualization");

			mPresentation = vPresentation;
		}

		/// <summary>get the Background</summary>
		public IBackground Background
		{
			get 
			{ 
				// Returns null while nothing has been chosen; otherwise a clone, so later edits
				// made through this control do not reach the caller's object.
				if (mBackground == null)
				{
					return null;
				}

				return mBackground.Clone() as IBackground;
			}
		}

		public void SetBackground(IBackground vBackground)
		{
			// The held copy is disposed first because it is about to be replaced, in every branch
			// below.
			FreeBackground();
			if (vBackground == null)
			{
				mBackground = null;
				mBackgroundType.SelectedItem = "Parent";
				return;
			}

			// This assignment has to come before SelectedItem is set. Setting SelectedItem raises
			// SelectedIndexChanged, whose type check then finds a matching type and keeps this
			// clone instead of building a default one.
			mBackground = vBackground.Clone() as IBackground;

			if (vBackground is ColoredBackground)
			{
				mBackgroundType.SelectedItem = "Colored";
			}
			else if (vBackground is ImageBackground)
			{
				mBackgroundType.SelectedItem = "Image";
			}
			else if (vBackground is ParentBackground)
			{
				mBackgroundType.SelectedItem = "Parent";
			}
			else if (vBackground is VideoBackground)
			{
				mBackgroundType.SelectedItem = "Video";
			}
			else if (vBackground is VisualizationBackground)
			{
				mBackgroundType.SelectedItem = "Visualization";
			}
			else
			{
				MessageBox.Show("Unknown background type");
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mBackgroundType = new System.Windows.Forms.ComboBox();
			this.mConfigureBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// mBackgroundType
			// 
			this.mBackgroundType.Location = new System.Drawing.Point(8, 8);
			this.mBackgroundType.Name = "mBackgroundType";
			this.mBackgroundType.Size = new System.Drawing.Size(144, 21);
			this.mBackgroundType.TabIndex = 1;
			this.mBackgroundType.SelectedIndexChanged += new System.EventHandler(this.mBackgroundType_SelectedIndexChanged);
			this.mBackgroundType.SelectionChangeCommitted += new System.EventHandler(this.mBackgroundType_SelectionChangeCommitted);
			// 
			// mConfigureBtn
			// 
			this.mConfigureBtn.Location = new System.Drawing.Point(160, 7);
			this.mConfigureBtn.Name = "mConfigureBtn";
			this.mConfigureBtn.TabIndex = 2;
			this.mConfigureBtn.Text = "Configure";
			this.mConfigureBtn.Click += new System.EventHandler(this.mConfigureBtn_Click);
			// 
			// BackgroundSelCtrl
			// 
			this.Controls.Add(this.mConfigureBtn);
			this.Controls.Add(this.mBackgroundType);
			this.Name = "BackgroundSelCtrl";
			this.Size = new System.Drawing.Size(248, 40);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Edits the held copy in place. A caller sees the new settings only by reading Background
		/// again after the dialog closes.
		/// </summary>
		private void mConfigureBtn_Click(object sender, System.EventArgs e)
		{
			if(mBackground is ColoredBackground)
			{
				ColoredBackground lBack = mBackground as ColoredBackground;
				ColoredBackgroundConfigFrm lConfigFrm = 
					new ColoredBackgroundConfigFrm(lBack.TL, lBack.TR, lBack.BL, lBack.BR);
				// Settings are copied from the dialog only on OK; Cancel leaves the background
				// unchanged, and the form is disposed either way.
				if (lConfigFrm.ShowDialog(this.Parent) == DialogResult.OK)
				{
					lBack.SetColors(lConfigFrm.TLColor, lConfigFrm.TRColor,
									lConfigFrm.BLColor, lConfigFrm.BRColor);
				}
				lConfigFrm.Dispose();
			}
			else if (mBackground is ImageBackground)
			{
				ImageBackground lBack = mBackground as ImageBackground;
				ImageBackgroundConfigFrm lConfigFrm = new ImageBackgroundConfigFrm(lBack);
				if (lConfigFrm.ShowDialog(this.Parent) == DialogResult.OK)
				{
					lBack.Filename = lConfigFrm.Filename;
				}
				lConfigFrm.Dispose();
			}
			else if (mBackground is VideoBackground)
			{
				VideoBackground lBack = mBackground as VideoBackground;
				VideoBackgroundConfigFrm lConfigFrm = new VideoBackgroundConfigFrm(lBack);
				if (lConfigFrm.ShowDialog(this.Parent) == DialogResult.OK)
				{
					lBack.Filename = lConfigFrm.Filename;
				}
				lConfigFrm.Dispose();
			}
			else if (mBackground is VisualizationBackground) 
			{
				VisualizationBackground lBack = mBackground as VisualizationBackground;
				VisualizationBackgroundConfigFrm lConfigFrm = 
					new VisualizationBackgroundConfigFrm(lBack);

				if (lConfigFrm.ShowDialog(this.Parent) == DialogResult.OK)
				{
					lBack.SetVisualization(lConfigFrm.ClassId, lConfigFrm.Preset);
				}
				lConfigFrm.Dispose();
			}
			else
			{
				MessageBox.Show("Unknown background type");
			}
		}

		/// <summary>
		/// Runs both for user choices and for SetBackground's assignments. A new default background
		/// is built only when the kind actually changes, so choosing the kind already held keeps
		/// its configured settings.
		/// </summary>
		private void mBackgroundType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			String lType = mBackgroundType.SelectedItem as String;

			if (lType == "Parent")
			{
				if (!(mBackground is ParentBackground))
				{
					FreeBackground();
					mBackground = new ParentBackground(mPresentation);
				}
			}
			else if (lType == "Colored")
			{
				if (!(mBackground is ColoredBackground))
				{
					FreeBackground();
					mBackground = new ColoredBackground(mPresentation);
				}
			}
			else if (lType == "Image")
			{
				if (!(mBackground is ImageBackground))
				{
					FreeBackground();
					mBackground = new ImageBackground(mPresentation);
				}
			}
			else if (lType == "Video")
			{
				if (!(mBackground is VideoBackground))
				{
					FreeBackground();
					mBackground = new VideoBackground(mPresentation);
				}
			}
			else if (lType == "Visualization")
			{
				if (!(mBackground is VisualizationBackground))
				{
					FreeBackground();
					// Unlike the other kinds, this one is built from the presentation's Direct3D
					// device rather than the presentation itself.
					mBackground = new VisualizationBackground(mPresentation.D3DDevice);
				}
			}
			else
			{
				MessageBox.Show("Error Selecting Background Type: " + lType);
			}


			// A Parent background has no settings to configure, so the button is disabled for that
			// entry.
			if (lType == "Parent")
			{
				mConfigureBtn.Enabled = false;
			}
			else
			{
				mConfigureBtn.Enabled = true;
			}
		}

		/// <summary>
		/// Frees the control's own copy before another takes its place; no one else holds it.
		/// </summary>
		private void FreeBackground()
		{
			if (mBackground is IDisposable)
			{
				(mBackground as IDisposable).Dispose();
			}
		}

		private void mBackgroundType_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
		}
	}
}
