using System.Collections.Generic;
using VideoOS.Administrator.Framework.Tree;
using VideoOS.Administrator.PluginInterfaces;

namespace VideoOS.Administrator.Framework.PropertyDialogs
{
	/// <summary>
	/// All information for a specific property dialog.
	/// </summary>
	public class PropertyDialogType : BaseTreeManager<ITabTreeNode10>
    {
		/// <summary>
		/// Reference back to the dialog manager (parent object) of all dialog types.
		/// </summary>
        internal PropertyDialogManager DialogManager { get; private set; }

		/// <summary>
		/// Link back to the concrete propertydialog.
		/// </summary>
        public string DialogId { get; private set; }

        /// <summary>
        /// Provider id to provider list; PropertyDialogInstance lists its tabs and passes OnShow and
        /// OnHide through these, while the tree itself is built from TreeNodeTypes.
        /// </summary>
        internal Dictionary<string, List<IPropertyDialogTabProvider10>> ChildNodeProviders = new Dictionary<string, List<IPropertyDialogTabProvider10>>();


		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="DialogManager">Instance of the dialog manager.</param>
		/// <param name="DialogId">Root id of the concrete dialog type.</param>
		public PropertyDialogType(PropertyDialogManager DialogManager, string DialogId)
        {
            // The root needs a description before building, since the build looks its type up by
            // TreeNodeDescription.Id.
            RootNode = new BaseTreeNode<ITabTreeNode10>();
            RootNode.TreeNodeDescription = new TabTreeRootNode();
            this.DialogManager = DialogManager;
            this.DialogId = DialogId;
        }

		/// <summary>
		/// The dialog calls the manager to tell it has selected another tab - configure this...
		/// </summary>
		/// <param name="Node">Node that has been selected (or null).</param>
		/// <returns></returns>
        protected override bool DoSelectNode(BaseTreeNode<ITabTreeNode10> Node)
        {
            System.ComponentModel.CancelEventArgs cancel = new System.ComponentModel.CancelEventArgs();
            // A null node selects no tab; setting Cancel in the dialog refuses the switch and
            // keeps the current tab.
            DialogManager.VisibleDialog.SelectTab(Node != null? Node.TreeNodeDescription: null, cancel);
            return !cancel.Cancel;
        }

		/// <summary>
		/// Reload the tab of a node in the visible dialog and make it the selected node.
		/// </summary>
		/// <param name="Node"></param>
        internal void ReloadTab(BaseTreeNode<ITabTreeNode10> Node)
        {
            DialogManager.VisibleDialog.LoadTab(Node != null ? Node.TreeNodeDescription : null);
            // Set directly, bypassing DoSelectNode, so the dialog is not asked to confirm leaving
            // the tab.
            SelectedNode = Node;
            FireSelectTreeNodeEvent(SelectedNode);
        }
    }
}
