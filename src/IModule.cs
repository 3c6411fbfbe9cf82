/*
 * Contract for a plug-in module that the host creates, configures and gives default settings.
 */
using System.Windows.Forms;

namespace EvraLix.FlipShow
{
    public interface IModule
    {
		void Create( FlipShow vApp);
		TreeNode GetConfigTreeNode();
        void SetDefaultConfig();
    }
}
