using VideoOS.Administrator.PluginInterfaces;

namespace VideoOS.Administrator.Framework.PropertyDialogs
{
    /// <summary>
    /// This class is equivalent to SortedNode, but with children placed in a predefined order.
    /// </summary>
    public class PropertyDialogSortedNode:PropertyDialogNode
    {
        /// <summary>
        /// Priority of the node. Items added to the PropertyDialogFrameTreeNodeList class are sorted according to priority.
        /// </summary>
        public int Priority { get; set; }
        /// <summary>
        /// Collection of SortedNode types.
        /// </summary>
        public PropertyDialogFrameTreeNodeList SubNodes = new PropertyDialogFrameTreeNodeList();
    }
}
