using System.Windows.Forms;

namespace EvraLix.FlipShow
{
	/// <summary>
	/// Visualizations are chosen as backgrounds, so the module has no browser and no settings.
	/// </summary>
	public class VisualizationModule : IModule
	{
		public void Create(FlipShow vApp)
		{
		}

		public TreeNode GetConfigTreeNode()
		{
			return null;
		}

		public void SetDefaultConfig()
		{
		}
	}
}
