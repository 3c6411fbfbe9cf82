/*
 * Lists the visualizations registered under the local machine's Media Player effects key, showing
 * each by its name value or else its subkey name, and preselects the one whose class id matches
 * the background's. ClassId returns the selected entry's id, or the background's original id when
 * nothing is selected, for instance when the key is missing. Preset returns the up-down value,
 * which starts at the background's preset.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace EvraLix.FlipShow
{
	/// <summary>
	/// Chooses one of the installed visualizations, Windows Media Player's registered effects,
	/// and its preset.
	/// </summary>
	public class VisualizationBackgroundConfigFrm : System.Windows.Forms.Form
	{
		private const string EffectsKey = @"SOFTWARE\Microsoft\MediaPlayer\Objects\Effects";

		private ComboBox mVisualizationCtrl = new ComboBox();
		private NumericUpDown mPresetCtrl = new NumericUpDown();
		private Guid mClassId;

		public VisualizationBackgroundConfigFrm(VisualizationBackground vBackground)
		{
			InitializeComponent();
			mClassId = vBackground.ClassId;
			// NumericUpDown throws when Value is set below its Minimum, 0 by default, so a
			// negative preset such as -1 shows as 0.
			mPresetCtrl.Value = Math.Max(0, vBackground.Preset);

			RegistryKey lEffects = Registry.LocalMachine.OpenSubKey(EffectsKey);
			if (lEffects != null)
			{
				foreach (string lName in lEffects.GetSubKeyNames())
				{
					RegistryKey lProps = lEffects.OpenSubKey(lName + @"\Properties");
					// Without a classid there is no Guid to return, so such entries are not
					// listed.
					if (lProps == null || lProps.GetValue("classid") == null) continue;
					VisualizationInfo lInfo = new VisualizationInfo(
						(lProps.GetValue("name") ?? lName).ToString(),
						new Guid(lProps.GetValue("classid").ToString()));
					mVisualizationCtrl.Items.Add(lInfo);
					if (lInfo.ClassId == mClassId) mVisualizationCtrl.SelectedItem = lInfo;
				}
			}
		}

		public Guid ClassId
		{
			get
			{
				VisualizationInfo lInfo = mVisualizationCtrl.SelectedItem as VisualizationInfo;
				return lInfo == null ? mClassId : lInfo.ClassId;
			}
		}

		public int Preset
		{
			get { return (int)mPresetCtrl.Value; }
		}

		private void InitializeComponent()
		{
			Label lVisLabel = new Label();
			Label lPresetLabel = new Label();
			Button lOkBtn = new Button();
			Button lCancelBtn = new Button();

			lVisLabel.Location = new Point(8, 12);
			lVisLabel.Size = new Size(80, 16);
			lVisLabel.Text = "Visualization:";
			mVisualizationCtrl.DropDownStyle = ComboBoxStyle.DropDownList;
			mVisualizationCtrl.Location = new Point(96, 8);
			mVisualizationCtrl.Size = new Size(176, 21);

			lPresetLabel.Location = new Point(8, 44);
			lPresetLabel.Size = new Size(80, 16);
			lPresetLabel.Text = "Preset:";
			mPresetCtrl.Location = new Point(96, 40);
			mPresetCtrl.Size = new Size(64, 20);
			mPresetCtrl.Maximum = 1000;

			lOkBtn.Location = new Point(116, 76);
			lOkBtn.Text = "OK";
			lOkBtn.DialogResult = DialogResult.OK;
			lCancelBtn.Location = new Point(197, 76);
			lCancelBtn.Text = "Cancel";
			lCancelBtn.DialogResult = DialogResult.Cancel;

			Controls.Add(lVisLabel);
			Controls.Add(mVisualizationCtrl);
			Controls.Add(lPresetLabel);
			Controls.Add(mPresetCtrl);
			Controls.Add(lOkBtn);
			Controls.Add(lCancelBtn);
			AcceptButton = lOkBtn;
			CancelButton = lCancelBtn;
			ClientSize = new Size(280, 108);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Visualization";
		}

		private class VisualizationInfo
		{
			public string Name;
			public Guid ClassId;

			public VisualizationInfo(string vName, Guid vClassId)
			{
				Name = vName;
				ClassId = vClassId;
			}

			public override string ToString()
			{
				return Name;
			}
		}
	}
}
