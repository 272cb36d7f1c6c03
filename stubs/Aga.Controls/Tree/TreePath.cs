// Stand-in for Aga.Controls' TreePath and the tree's event arguments (outside library that no registry
// serves): a path of model objects from below the hidden root down to one node.
using System;
using System.Windows.Forms;

namespace Aga.Controls.Tree
{
    /// <summary>
    /// The model objects from the top level down to a node; the hidden root is the empty path.
    /// </summary>
    public class TreePath
    {
        /// <summary>
        /// The path of the hidden root.
        /// </summary>
        public static readonly TreePath Empty = new TreePath(new object[0]);

        private readonly object[] _fullPath;

        public TreePath(object[] path)
        {
            _fullPath = path;
        }

        /// <summary>
        /// The objects of the path, top level first.
        /// </summary>
        public object[] FullPath
        {
            get { return _fullPath; }
        }

        public bool IsEmpty()
        {
            return _fullPath.Length == 0;
        }
    }

    /// <summary>
    /// Names one node of the tree by its path.
    /// </summary>
    public class TreePathEventArgs : EventArgs
    {
        private readonly TreePath _path;

        public TreePathEventArgs(TreePath path)
        {
            _path = path;
        }

        public TreePath Path
        {
            get { return _path; }
        }
    }

    /// <summary>
    /// Children of the node at Path that were inserted, removed or changed, with their indices in that
    /// node's child list.
    /// </summary>
    public class TreeModelEventArgs : TreePathEventArgs
    {
        private readonly int[] _indices;
        private readonly object[] _children;

        public TreeModelEventArgs(TreePath parent, int[] indices, object[] children)
            : base(parent)
        {
            _indices = indices;
            _children = children;
        }

        public int[] Indices
        {
            get { return _indices; }
        }

        public object[] Children
        {
            get { return _children; }
        }
    }

    /// <summary>
    /// A mouse event on a row of the tree; Node is the row's node.
    /// </summary>
    public class TreeNodeAdvMouseEventArgs : MouseEventArgs
    {
        public TreeNodeAdvMouseEventArgs(MouseEventArgs args)
            : base(args.Button, args.Clicks, args.X, args.Y, args.Delta)
        {
        }

        public TreeNodeAdv Node { get; internal set; }
    }
}
