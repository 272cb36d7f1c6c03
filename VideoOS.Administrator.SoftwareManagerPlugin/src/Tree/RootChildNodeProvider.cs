/*
 * Supplies the plugin's single root-level tree node, a "SoftwareManager" node tagged with the
 * group "SoftwareManagerSystem".
 */
using VideoOS.Administrator.PluginInterfaces;
using VideoOS.Administrator.SoftwareManagerPlugin.OEM.Localized;
using VideoOS.Administrator.SoftwareManagerPlugin.StatusPanes;

namespace VideoOS.Administrator.SoftwareManagerPlugin.Tree
{
    internal class RootChildNodeProvider : ITreeChildNodeProvider10
    {
        string IBaseTreeChildNodeProvider10<ITreeNode10>.Id => "Root";

        void IBaseTreeChildNodeProvider10<ITreeNode10>.ListTreeNodeChildren(IContextIdentifier context, System.Collections.Generic.IList<ITreeNode10> nodeList, out bool isChildListComplete)
        {
            // The list is reported complete because exactly one child is ever added.
            isChildListComplete = true;
            var server = new TreeNode("SoftwareManager", 1000, Plugin.BitmapResources.ServerImage);
            server.Values.Add("Group", "SoftwareManagerSystem");
            nodeList.Add(server);
        }
    }
}
