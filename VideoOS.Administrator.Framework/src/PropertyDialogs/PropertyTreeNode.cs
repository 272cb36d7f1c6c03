/*
 * Tree-view node for a BaseTreeNode<ITabTreeNode10>; it copies Priority from the wrapped
 * description when FrameNode is set and reads key, text and icon on each access. Unlike
 * AdministratorTreeNode, replacing FrameNode does not notify the model.
 */
using System;
using VideoOS.Administrator.PluginInterfaces;
using VideoOS.Administrator.Configuration;
using System.Drawing;
using VideoOS.Administrator.Framework.Tree;

namespace VideoOS.Administrator.Framework.PropertyDialogs
{
    public class PropertyTreeNode:SortedNode, IComparable<PropertyTreeNode>
    {
        private BaseTreeNode<ITabTreeNode10> _FrameNode;

        public PropertyTreeNode(BaseTreeNode<ITabTreeNode10> Node)
        {
            FrameNode = Node;
        }

        public BaseTreeNode<ITabTreeNode10> FrameNode 
        { 
            get
            {
                return _FrameNode;
            }
            set
            {
                _FrameNode = value;
                Priority = value.TreeNodeDescription.Priority;
            }
        }

        public string NodeKey
        {
            get
            {
                return FrameNode.TreeNodeDescription.NodeKey;
            }
        }

        public string DisplayText
        {
            get
            {
                return FrameNode.TreeNodeDescription.DisplayText;
            }
        }

        public Image NodeIcon
        {
            get
            {
                return FrameNode.TreeNodeDescription.NodeIcon;
            }
        }

        public override bool IsLeaf
        {
            get
            {
                // A node whose child list is not yet complete never counts as a leaf, even with no
                // children, so it stays expandable.
                return IsFullyDefined && Nodes.Count == 0;
            }
        }

        public bool IsFullyDefined
        {
            get
            {
                return FrameNode.IsChildListComplete;
            }
        }

        /// <summary>
        /// Only stored here; nothing in this class reads or sets it.
        /// </summary>
        public bool IsAlreadyExpanding { get; set; }

        #region IComparable<FrameTreeNode> Members

        /// <summary>
        /// Same ordering as AdministratorTreeNode: higher Priority first, then descending
        /// DisplayText.
        /// </summary>
        public int CompareTo(PropertyTreeNode other)
        {
            if (other.Priority == this.Priority)
            {
                return other.DisplayText.CompareTo(this.DisplayText);
            }
            else
                return other.Priority.CompareTo(this.Priority);
        }
        #endregion
    }
}
