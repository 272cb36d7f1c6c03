using System.Collections.ObjectModel;
using System.Threading;

namespace VideoOS.Administrator.Framework.PropertyDialogs
{
    /// <summary>
    /// Node of a <see cref="PropertyDialogTreeModel"/>. Adding a node to, or removing it from, the
    /// Nodes of another sets its Parent and tells the model.
    /// </summary>
    public class PropertyDialogNode
    {
        /// <summary>
        /// The children of a node. BeginUpdate and EndUpdate hold its lock while it is read.
        /// </summary>
        public class NodeCollection : Collection<PropertyDialogNode>
        {
            private PropertyDialogNode Owner_;
            private object Lock_ = new object();

            internal NodeCollection(PropertyDialogNode Owner)
            {
                Owner_ = Owner;
            }

            public void BeginUpdate()
            {
                Monitor.Enter(Lock_);
            }

            public void EndUpdate()
            {
                Monitor.Exit(Lock_);
            }

            /// <summary>
            /// Children are added directly to the collection, so they are always ready.
            /// </summary>
            /// <returns>True: the children are ready.</returns>
            public bool Prepare()
            {
                return true;
            }

            /// <summary>
            /// Waits until the children prepared by <see cref="Prepare"/> are ready; they always are.
            /// </summary>
            public void WaitFor(bool Ready)
            {
            }

            protected override void InsertItem(int index, PropertyDialogNode item)
            {
                if (item.Parent_ != null)
                    item.Parent_.Nodes.Remove(item);
                item.Parent_ = Owner_;
                base.InsertItem(index, item);
                if (Owner_.Model != null)
                    Owner_.Model.OnNodeInserted(Owner_, index, item);
            }

            protected override void RemoveItem(int index)
            {
                PropertyDialogNode item = this[index];
                item.Parent_ = null;
                base.RemoveItem(index);
                if (Owner_.Model != null)
                    Owner_.Model.OnNodeRemoved(Owner_, index, item);
            }

            protected override void SetItem(int index, PropertyDialogNode item)
            {
                RemoveItem(index);
                InsertItem(index, item);
            }

            protected override void ClearItems()
            {
                while (Count > 0)
                    RemoveItem(Count - 1);
            }
        }

        private PropertyDialogNode Parent_;
        private PropertyDialogTreeModel Model_;

        public PropertyDialogNode()
        {
            Nodes = new NodeCollection(this);
        }

        /// <summary>
        /// Gets the children.
        /// </summary>
        public NodeCollection Nodes { get; private set; }

        /// <summary>
        /// Gets or sets the parent; setting it moves the node.
        /// </summary>
        public PropertyDialogNode Parent
        {
            get { return Parent_; }
            set
            {
                if (Parent_ != null)
                    Parent_.Nodes.Remove(this);
                if (value != null)
                    value.Nodes.Add(this);
            }
        }

        /// <summary>
        /// Gets or sets the model; a node in a tree has the model of its top node.
        /// </summary>
        public PropertyDialogTreeModel Model
        {
            get { return Parent_ != null ? Parent_.Model : Model_; }
            set { Model_ = value; }
        }

        /// <summary>
        /// Gets whether the node has no children.
        /// </summary>
        public virtual bool IsLeaf
        {
            get { return Nodes.Count == 0; }
        }
    }
}
