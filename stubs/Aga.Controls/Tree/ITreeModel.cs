// Stand-in for Aga.Controls' ITreeModel (outside library that no registry serves): what the TreeViewAdv
// stand-in reads its nodes from and listens to.
using System;
using System.Collections;

namespace Aga.Controls.Tree
{
    /// <summary>
    /// The data behind a <see cref="TreeViewAdv"/>. Nodes are named by their <see cref="TreePath"/>; the
    /// tree reads a node's children when it first needs them and follows the events after that.
    /// </summary>
    public interface ITreeModel
    {
        /// <summary>
        /// The children of the node at treePath, in display order.
        /// </summary>
        IEnumerable GetChildren(TreePath treePath);

        /// <summary>
        /// True when the node at treePath has no children to show, so the tree draws no plus sign.
        /// </summary>
        bool IsLeaf(TreePath treePath);

        event EventHandler<TreeModelEventArgs> NodesChanged;
        event EventHandler<TreeModelEventArgs> NodesInserted;
        event EventHandler<TreeModelEventArgs> NodesRemoved;

        /// <summary>
        /// The children of the node at the path changed in ways the other events do not tell; the tree
        /// reads them again.
        /// </summary>
        event EventHandler<TreePathEventArgs> StructureChanged;
    }
}
