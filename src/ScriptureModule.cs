// /////////////////////////////////////////////////////////////////
//! @file	ScriptureModule.cs
//! @brief	ScriptureModule is the IModule for Bible Scriptures.
// /////////////////////////////////////////////////////////////////

using System.Windows.Forms;

// //! @namespace EvraLix::FlipShow
namespace EvraLix.FlipShow
{
	/// <summary>
	/// ScriptureModule is the IModule for Bible Scriptures.
	/// </summary>
	public class ScriptureModule : IModule
	{
		/// <summary>
		/// ScriptureModule().
		/// </summary>
		public ScriptureModule()
		{
		}

		#region IModule Members
        /// <summary>
		/// Add the scripture slide browser to the application
		/// </summary>
		/// <param name="vApp">Parent FlipShow</param>
		public void Create(FlipShow vApp)
		{
			// One browser tab named "Bible" per call; calling Create twice adds a second tab.
			vApp.SlideBrowsers.Add(new SlideBrowser("Bible", new ScriptureBrowserCtrl(vApp)));
		}

		/// <summary>
		/// Create the TreeNode that appears in the ConfigurationDialog
		/// </summary>
		/// <returns></returns>
		public TreeNode GetConfigTreeNode()
		{
			TreeNode bibleNode = new TreeNode("Scriptures");
			// The panel is stored in the node Tag, so the configuration dialog finds the panel to
			// show from the node the user picks.
			bibleNode.Tag = new ScriptureConfigPanel(this, FlipShow.SPresentation);			

			return bibleNode;
		}

		/// <summary>
		/// Set the default configuration for Scriptures
		/// </summary>
		public void SetDefaultConfig()
		{
		}
		#endregion
	}
}
