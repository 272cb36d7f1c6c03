// Stand-in for Aga.Controls' TreeModel (outside library that no registry serves): an ITreeModel over a
// tree of Node objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Aga.Controls.Tree
{
    /// <summary>
    /// A model of <see cref="Node"/> objects under a hidden root; Nodes are its top-level nodes. Changes to
    /// any node's collection raise this model's events.
    /// </summary>
    public class TreeModel : ITreeModel
    {
        private readonly Node _root;

        public TreeModel()
        {
            _root = new Node();
            _root.Model = this;
        }

        public Node.NodeCollection Nodes
        {
            get { return _root.Nodes; }
        }

        /// <summary>
        /// The path of node, the root excluded; for root &gt; A &gt; B it is [A, B].
        /// </summary>
        internal TreePath GetPath(Node node)
        {
            Stack<object> stack = new Stack<object>();
            for (; node != _root && node != null; node = node.Parent)
                stack.Push(node);
            return new TreePath(stack.ToArray());
        }

        /// <summary>
        /// The node at path, or null when no node has that path.
        /// </summary>
        private Node FindNode(TreePath path)
        {
            Node node = _root;
            foreach (object item in path.FullPath)
            {
                node = node.Nodes.FirstOrDefault(child => child == item);
                if (node == null)
                    return null;
            }
            return node;
        }

        #region ITreeModel Members

        public IEnumerable GetChildren(TreePath treePath)
        {
            Node node = FindNode(treePath);
            return node != null ? node.Nodes.ToArray() : new Node[0];
        }

        public bool IsLeaf(TreePath treePath)
        {
            Node node = FindNode(treePath);
            return node == null || node.IsLeaf;
        }

        public event EventHandler<TreeModelEventArgs> NodesChanged;
        public event EventHandler<TreeModelEventArgs> NodesInserted;
        public event EventHandler<TreeModelEventArgs> NodesRemoved;
        public event EventHandler<TreePathEventArgs> StructureChanged;

        #endregion

        internal void OnNodeChanged(Node parent, int index, Node node)
        {
            if (NodesChanged != null)
                NodesChanged(this, new TreeModelEventArgs(GetPath(parent), new int[] { index }, new object[] { node }));
        }

        internal void OnNodeInserted(Node parent, int index, Node node)
        {
            if (NodesInserted != null)
                NodesInserted(this, new TreeModelEventArgs(GetPath(parent), new int[] { index }, new object[] { node }));
        }

        internal void OnNodeRemoved(Node parent, int index, Node node)
        {
            if (NodesRemoved != null)
                NodesRemoved(this, new TreeModelEventArgs(GetPath(parent), new int[] { index }, new object[] { node }));
        }

        internal void OnStructureChanged(Node node)
        {
            if (StructureChanged != null)
                StructureChanged(this, new TreePathEventArgs(GetPath(node)));
        }
    }
}
