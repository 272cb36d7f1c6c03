/*
 * Adapts a tree of PropertyDialogNode objects to the Aga.Controls.Tree ITreeModel interface, so a
 * tree view can ask for children, leaf status and paths. The constructor creates a hidden root
 * that paths never include; the empty path stands for it. GetPath walks parent links up to that
 * root, FindNode walks down from it one path element per level, and GetChildren and IsLeaf both
 * resolve their path through FindNode first. Insert and remove notifications build their event
 * arguments from GetPath of the parent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Aga.Controls.Tree;

namespace VideoOS.Administrator.Framework.PropertyDialogs
{
    public class PropertyDialogTreeModel : ITreeModel
    {
        /// <summary>
        /// Hidden root whose Model is this model; its children are the top-level nodes.
        /// </summary>
        private PropertyDialogNode _root;

        public PropertyDialogNode Root
        {
            get
            {
                return _root;
            }
        }

        public PropertyDialogNode.NodeCollection Nodes
        {
            get
            {
                return _root.Nodes;
            }
        }

        public PropertyDialogTreeModel()
        {
            _root = new PropertyDialogNode();
            _root.Model = this;
        }

        #region ITreeModel Members

        /// <summary>
        /// A stack enumerates from the top, so pushing from the target upward and calling ToArray
        /// gives a root-first path: for root &gt; A &gt; B &gt; C, pushing C, B, A yields [A, B,
        /// C].
        /// </summary>
        public TreePath GetPath(PropertyDialogNode node)
        {
            if (node == _root) return TreePath.Empty;

            Stack<object> stack = new Stack<object>();
            while (node != _root)
            {
                stack.Push(node);
                node = node.Parent;
            }
            return new TreePath(stack.ToArray());
        }

        public PropertyDialogNode FindNode(TreePath path)
        {
            if (path.IsEmpty())
            {
                return _root;
            }
            else
            {
                return FindNode(_root, path, 0);
            }
        }

        /// <summary>
        /// Looks for path.FullPath[level] among the children of root using == and goes one level
        /// deeper on each match. For path [A, B], level 0 finds A, then level 1 finds B and returns
        /// it as the last element. It returns null as soon as a level has no matching child, and
        /// the finally block ends the update on every return, including those from inside the loop.
        /// </summary>
        private PropertyDialogNode FindNode(PropertyDialogNode root, TreePath path, int level)
        {
            root.Nodes.BeginUpdate();
            try
            {
                foreach (PropertyDialogNode node in root.Nodes)
                {
                    if (node == path.FullPath[level])
                    {
                        if (level == path.FullPath.Length - 1)
                            return node;
                        else
                            return FindNode(node, path, level + 1);
                    }
                }
            }
            finally
            {
                root.Nodes.EndUpdate();
            }
            return null;
        }

        /// <summary>
        /// As an iterator, this body runs only when the result is enumerated, and a path that
        /// resolves to no node yields an empty sequence. WaitFor is reached only if enumeration
        /// runs to the end, while the finally block still calls EndUpdate when the caller stops
        /// early and disposes the enumerator.
        /// </summary>
        public System.Collections.IEnumerable GetChildren(TreePath treePath)
        {
            PropertyDialogNode node = FindNode(treePath);
            if (node != null)
            {
                bool ready = node.Nodes.Prepare();
                node.Nodes.BeginUpdate();
                try
                {
                    foreach (PropertyDialogNode child in node.Nodes)
                        yield return child;
                }
                finally
                {
                    node.Nodes.EndUpdate();
                }
                node.Nodes.WaitFor(ready);
            }

        }

        /// <summary>
        /// Unlike GetChildren, a path that resolves to no node is an error here rather than an
        /// empty answer.
        /// </summary>
        public bool IsLeaf(TreePath treePath)
        {
            PropertyDialogNode node = FindNode(treePath);
            if (node != null)
                return node.IsLeaf;
            else
                throw new ArgumentException("treePath");
        }

        public event EventHandler<TreeModelEventArgs> NodesChanged;

        internal void OnNodesChanged(TreeModelEventArgs args)
        {
            if (NodesChanged != null)
                NodesChanged(this, args);
        }

        public event EventHandler<TreePathEventArgs> StructureChanged;

        public void OnStructureChanged(TreePathEventArgs args)
        {
            if (StructureChanged != null)
                StructureChanged(this, args);
        }
        #endregion

        #region Additional events

        public event EventHandler<TreeModelEventArgs> NodesInserted;

        /// <summary>
        /// The path is computed only when there is a subscriber, and each event reports a single
        /// index and node.
        /// </summary>
        internal void OnNodeInserted(PropertyDialogNode parent, int index, PropertyDialogNode node)
        {
            if (NodesInserted != null)
            {
                TreePath path = GetPath(parent);
                TreeModelEventArgs args = new TreeModelEventArgs(path, new int[] { index }, new object[] { node });
                NodesInserted(this, args);
            }
        }

        public event EventHandler<TreeModelEventArgs> NodesRemoved;

        internal void OnNodeRemoved(PropertyDialogNode parent, int index, PropertyDialogNode node)
        {
            if (NodesRemoved != null)
            {
                TreePath path = GetPath(parent);
                TreeModelEventArgs args = new TreeModelEventArgs(path, new int[] { index }, new object[] { node });
                NodesRemoved(this, args);
            }
        }
        #endregion

    }
}
