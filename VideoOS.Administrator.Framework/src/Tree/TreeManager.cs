/*
 * Main tree manager: providers register by Id into TreeNodeTypes. BuildTree clears
 * DefaultStartNode, lets the base build the tree, during which DoBuildTreeNode records a node
 * flagged as default start (the last one flagged wins), then selects it.
 */
using VideoOS.Administrator.PluginInterfaces;

namespace VideoOS.Administrator.Framework.Tree
{
	public class TreeManager : BaseTreeManager<VideoOS.Administrator.PluginInterfaces.ITreeNode10>, ITreeServer10
	{
		#region ITreeServer10 Members

		void VideoOS.Administrator.PluginInterfaces.ITreeServer10.RegisterTreeChildNodeProvider(ITreeChildNodeProvider10 Provider)
		{
			if (!TreeNodeTypes.ContainsKey(Provider.Id))
			{
				TreeNodeType<ITreeNode10> type = new TreeNodeType<ITreeNode10>();
				TreeNodeTypes.Add(Provider.Id, type);
			}
			TreeNodeTypes[Provider.Id].ChildNodeProviders.Add(Provider);
		}
		#endregion

		public TreeManager()
		{
			this.RootNode = new BaseTreeNode<ITreeNode10>();
			this.RootNode.TreeNodeDescription = new TreeRootNode();
		}

		protected override void DoBuildTreeNode(BaseTreeNode<ITreeNode10> Node)
		{
			if (Node.TreeNodeDescription.DefaultStartNode)
				DefaultStartNode = Node;
		}

		protected override bool DoSelectNode(BaseTreeNode<ITreeNode10> Node)
		{
			// With nothing selected yet, the status pane's dirty flag is cleared before the first
			// pane is shown.
			if (this.SelectedNode == null)
				FrameworkManagers.StatusPaneManager.SetStatusPaneDirty(false);
			// Selection succeeds only if the node's status pane could be shown.
			return FrameworkManagers.StatusPaneManager.ShowStatusPane(Node.TreeNodeDescription.StatusPaneId, Node.TreeNodeDescription);
		}

		public override void BuildTree()
		{
            // Cleared so a start node from an earlier build is not reused when no node is flagged
            // now.
            DefaultStartNode = null;
			base.BuildTree();
			SelectNode(DefaultStartNode);
		}
	}
}
