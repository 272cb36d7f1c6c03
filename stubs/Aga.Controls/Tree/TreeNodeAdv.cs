// Stand-in for Aga.Controls' TreeNodeAdv (outside library that no registry serves): the tree control's
// own node for one model object.
using System.Collections.Generic;

namespace Aga.Controls.Tree
{
    /// <summary>
    /// One row of a <see cref="TreeViewAdv"/>: Tag is the model object it shows. The hidden root has no
    /// Parent and no Tag.
    /// </summary>
    public sealed class TreeNodeAdv
    {
        private readonly TreeViewAdv _tree;
        private readonly TreeNodeAdv _parent;
        private readonly object _tag;

        /// <summary>
        /// The child nodes, valid once ChildrenRead is set.
        /// </summary>
        internal readonly List<TreeNodeAdv> Children = new List<TreeNodeAdv>();

        internal bool ChildrenRead;
        internal bool IsExpanded;

        internal TreeNodeAdv(TreeViewAdv tree, TreeNodeAdv parent, object tag)
        {
            _tree = tree;
            _parent = parent;
            _tag = tag;
        }

        public object Tag
        {
            get { return _tag; }
        }

        public TreeNodeAdv Parent
        {
            get { return _parent; }
        }

        /// <summary>
        /// True once the node has been expanded.
        /// </summary>
        public bool IsExpandedOnce { get; internal set; }

        /// <summary>
        /// Depth below the hidden root: 1 for a top-level node.
        /// </summary>
        internal int Level
        {
            get
            {
                int level = 0;
                for (TreeNodeAdv node = _parent; node != null; node = node._parent)
                    level++;
                return level;
            }
        }

        /// <summary>
        /// The model objects from the top level down to this node.
        /// </summary>
        internal TreePath Path
        {
            get
            {
                Stack<object> stack = new Stack<object>();
                for (TreeNodeAdv node = this; node._parent != null; node = node._parent)
                    stack.Push(node._tag);
                return new TreePath(stack.ToArray());
            }
        }

        /// <summary>
        /// True when node lies below this one.
        /// </summary>
        internal bool IsAncestorOf(TreeNodeAdv node)
        {
            for (node = node._parent; node != null; node = node._parent)
                if (node == this)
                    return true;
            return false;
        }

        public void Expand()
        {
            Expand(true);
        }

        /// <summary>
        /// Expands this node; with ignoreChildren false, every node below it too.
        /// </summary>
        public void Expand(bool ignoreChildren)
        {
            _tree.SetExpanded(this, true, ignoreChildren);
        }

        /// <summary>
        /// Collapses this node; with ignoreChildren false, every node below it too.
        /// </summary>
        public void Collapse(bool ignoreChildren)
        {
            _tree.SetExpanded(this, false, ignoreChildren);
        }
    }
}
