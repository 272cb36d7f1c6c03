// Stand-in for Aga.Controls' Node (outside library that no registry serves): a node of TreeModel whose
// child collection tells the model of every change.
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace Aga.Controls.Tree
{
    /// <summary>
    /// A node of a <see cref="TreeModel"/>. Adding it to or removing it from a collection of a node that
    /// belongs to a model raises the model's events, so a tree that shows the model follows.
    /// </summary>
    public class Node
    {
        private readonly NodeCollection _nodes;
        private Node _parent;
        private string _text;
        private CheckState _checkState;

        /// <summary>
        /// Set on the hidden root of a TreeModel only; other nodes find it through their parents.
        /// </summary>
        internal TreeModel Model;

        public Node()
        {
            _nodes = new NodeCollection(this);
        }

        public string Text
        {
            get { return _text; }
            set
            {
                if (_text != value)
                {
                    _text = value;
                    NotifyModel();
                }
            }
        }

        public CheckState CheckState
        {
            get { return _checkState; }
            set
            {
                if (_checkState != value)
                {
                    _checkState = value;
                    NotifyModel();
                }
            }
        }

        /// <summary>
        /// True when the node has no children.
        /// </summary>
        public virtual bool IsLeaf
        {
            get { return _nodes.Count == 0; }
        }

        public NodeCollection Nodes
        {
            get { return _nodes; }
        }

        /// <summary>
        /// Setting it moves the node to the end of the new parent's children; null takes it out of its
        /// parent.
        /// </summary>
        public Node Parent
        {
            get { return _parent; }
            set
            {
                if (value == _parent)
                    return;
                if (_parent != null)
                    _parent.Nodes.Remove(this);
                if (value != null)
                    value.Nodes.Add(this);
            }
        }

        /// <summary>
        /// Tells the model that this node's data changed, so the tree repaints it.
        /// </summary>
        protected void NotifyModel()
        {
            TreeModel model = FindModel();
            if (model != null && _parent != null)
                model.OnNodeChanged(_parent, _parent.Nodes.IndexOf(this), this);
        }

        internal TreeModel FindModel()
        {
            Node node = this;
            while (node._parent != null)
                node = node._parent;
            return node.Model;
        }

        /// <summary>
        /// The children of one node, its Owner.
        /// </summary>
        public class NodeCollection : Collection<Node>
        {
            private readonly Node _owner;

            internal NodeCollection(Node owner)
            {
                _owner = owner;
            }

            public Node Owner
            {
                get { return _owner; }
            }

            /// <summary>
            /// A node that has a parent leaves it first.
            /// </summary>
            protected override void InsertItem(int index, Node item)
            {
                if (item == null)
                    throw new ArgumentNullException("item");
                if (item._parent != null)
                    item.Parent = null;
                if (index > Count)
                    index = Count;
                item._parent = _owner;
                base.InsertItem(index, item);
                TreeModel model = _owner.FindModel();
                if (model != null)
                    model.OnNodeInserted(_owner, index, item);
            }

            protected override void RemoveItem(int index)
            {
                Node item = this[index];
                item._parent = null;
                base.RemoveItem(index);
                TreeModel model = _owner.FindModel();
                if (model != null)
                    model.OnNodeRemoved(_owner, index, item);
            }

            protected override void SetItem(int index, Node item)
            {
                if (this[index] == item)
                    return;
                RemoveItem(index);
                InsertItem(index, item);
            }

            protected override void ClearItems()
            {
                foreach (Node node in this)
                    node._parent = null;
                base.ClearItems();
                TreeModel model = _owner.FindModel();
                if (model != null)
                    model.OnStructureChanged(_owner);
            }
        }
    }
}
