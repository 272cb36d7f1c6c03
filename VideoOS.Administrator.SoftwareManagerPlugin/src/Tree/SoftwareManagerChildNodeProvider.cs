/*
 * Supplies the child nodes of the tree provider whose id is SoftwareManager. On each listing it
 * adds a Library node and a Servers node, each with its image from the plugin bitmap resources.
 */
using System.Collections.Generic;

using VideoOS.Administrator.PluginInterfaces;
using VideoOS.Administrator.SoftwareManagerPlugin;

namespace VideoOS.Administrator.SoftwareManagerPlugin.Tree
{
    class SoftwareManagerChildNodeProvider: ITreeChildNodeProvider10
    {
        #region IBaseTreeChildNodeProvider10

        string IBaseTreeChildNodeProvider10<ITreeNode10>.Id
        {
            get { return "SoftwareManager"; }
        }

        void IBaseTreeChildNodeProvider10<ITreeNode10>.ListTreeNodeChildren(IContextIdentifier Context, IList<ITreeNode10> NodeList, out bool IsChildListComplete)
        {
            // Both children are added in this one call, so the list is reported as complete and
            // there are no further entries to fetch.
            IsChildListComplete = true;

            NodeList.Add(new Tree.TreeNode("Library", 100, Plugin.BitmapResources.SoftwareLibImage));
            NodeList.Add(new Tree.TreeNode("Servers", 200, Plugin.BitmapResources.ServerImage));
        }
        #endregion
    }
}
