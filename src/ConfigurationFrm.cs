/*
 * Sets the presentation's and each module's configuration to defaults, then adds each one's tree
 * node and collects the node's tag when it is a configuration panel. If the settings file exists,
 * every collected panel then reads from its root element, on top of those defaults. Selecting a
 * node shows its tag control on the right. OK has every panel update its settings before all of
 * them write under one FlipShowSettings root, and Cancel has every panel reset.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace EvraLix.FlipShow
{
	/// <summary>
	/// The configuration dialog: a tree of the configuration nodes, each node's panel shown
	/// beside it. OK applies every panel and writes them all to one settings file.
	/// </summary>
	public class ConfigurationFrm : System.Windows.Forms.Form
	{
		/// <summary>The settings file, in the working directory.</summary>
		public const string SettingsFile = "./Settings.xml";

		private TreeView mTreeCtrl = new TreeView();
		private Panel mPanelCtrl = new Panel();
		private ArrayList mPanels = new ArrayList();

		public ConfigurationFrm(FlipShow vApp)
		{
			InitializeComponent();

			vApp.Presentation.SetDefaultConfig();
			foreach (IModule lModule in vApp.Modules)
			{
				lModule.SetDefaultConfig();
			}

			AddNode(vApp.Presentation.GetConfigTreeNode());
			foreach (IModule lModule in vApp.Modules)
			{
				AddNode(lModule.GetConfigTreeNode());
			}

			if (File.Exists(SettingsFile))
			{
				XmlDocument lDoc = new XmlDocument();
				lDoc.Load(SettingsFile);
				foreach (IConfigurationPanel lPanel in mPanels)
				{
					lPanel.ReadSettings(lDoc.DocumentElement);
				}
			}
		}

		private void AddNode(TreeNode vNode)
		{
			// GetConfigTreeNode may return null, as VisualizationModule's does, and such a module
			// gets no node and no panel.
			if (vNode == null) return;
			mTreeCtrl.Nodes.Add(vNode);
			if (vNode.Tag is IConfigurationPanel)
			{
				mPanels.Add(vNode.Tag);
			}
		}

		private void InitializeComponent()
		{
			Button lOkBtn = new Button();
			Button lCancelBtn = new Button();

			mTreeCtrl.Location = new Point(8, 8);
			mTreeCtrl.Size = new Size(140, 328);
			mTreeCtrl.HideSelection = false;
			mTreeCtrl.AfterSelect += new TreeViewEventHandler(this.mTreeCtrl_AfterSelect);

			mPanelCtrl.Location = new Point(156, 8);
			mPanelCtrl.Size = new Size(400, 328);

			lOkBtn.Location = new Point(400, 344);
			lOkBtn.Text = "OK";
			lOkBtn.Click += new EventHandler(this.mOkBtn_Click);

			lCancelBtn.Location = new Point(481, 344);
			lCancelBtn.Text = "Cancel";
			lCancelBtn.Click += new EventHandler(this.mCancelBtn_Click);

			Controls.Add(mTreeCtrl);
			Controls.Add(mPanelCtrl);
			Controls.Add(lOkBtn);
			Controls.Add(lCancelBtn);
			AcceptButton = lOkBtn;
			CancelButton = lCancelBtn;
			ClientSize = new Size(564, 376);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Configuration";
		}

		private void mTreeCtrl_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// Clearing first keeps only one panel shown, and a node whose tag isn't a Control
			// leaves the area empty.
			mPanelCtrl.Controls.Clear();
			Control lPanel = e.Node.Tag as Control;
			if (lPanel != null)
			{
				mPanelCtrl.Controls.Add(lPanel);
			}
		}

		private void mOkBtn_Click(object sender, EventArgs e)
		{
			foreach (IConfigurationPanel lPanel in mPanels)
			{
				lPanel.UpdateSettings();
			}
			// The file is overwritten each time, and a null encoding makes XmlTextWriter write
			// UTF-8.
			XmlTextWriter lWriter = new XmlTextWriter(SettingsFile, null);
			lWriter.Formatting = Formatting.Indented;
			lWriter.WriteStartElement("FlipShowSettings");
			foreach (IConfigurationPanel lPanel in mPanels)
			{
				lPanel.WriteSettings(lWriter);
			}
			lWriter.WriteEndElement();
			lWriter.Close();
			DialogResult = DialogResult.OK;
		}

		private void mCancelBtn_Click(object sender, EventArgs e)
		{
			foreach (IConfigurationPanel lPanel in mPanels)
			{
				lPanel.Reset();
			}
			DialogResult = DialogResult.Cancel;
		}
	}
}
