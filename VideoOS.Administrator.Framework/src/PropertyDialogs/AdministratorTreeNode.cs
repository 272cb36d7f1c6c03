/*
 * Tree-view node that wraps a BaseTreeNode<ITreeNode10>, copying Priority from the wrapped
 * description and reading key, text and icon from it on each access. It tells the tree model when
 * a newly assigned frame node brings different display text.
 */
using System;
using VideoOS.Administrator.PluginInterfaces;
using VideoOS.Administrator.Configuration;
using System.Drawing;
using VideoOS.Administrator.Framework.Tree;

namespace VideoOS.Administrator.Framework.PropertyDialogs
{
    public class AdministratorTreeNode:SortedNode, IComparable<AdministratorTreeNode>
    {
        private BaseTreeNode<ITreeNode10> _FrameNode;

        private string oldDisplayText;

        public AdministratorTreeNode(BaseTreeNode<ITreeNode10> Node)
        {
            FrameNode = Node;
        }

        public BaseTreeNode<ITreeNode10> FrameNode 
        { 
            get
            {
                return _FrameNode;
            }
            set
            {
                _FrameNode = value;
                //Copy Priority of base-node.
                Priority = value.TreeNodeDescription.Priority;

                // If DisplayText changed notify tree-model
                if(oldDisplayText != null && oldDisplayText != _FrameNode.TreeNodeDescription.DisplayText)
                {
                    // Nothing is sent on the first assignment from the constructor, because
                    // oldDisplayText is still null then; after that, a changed DisplayText
                    // triggers NotifyModel.
                    NotifyModel();
                }

                oldDisplayText = _FrameNode.TreeNodeDescription.DisplayText;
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
                return Nodes.Count == 0;
            }
        }

        #region IComparable<FrameTreeNode> Members

        /// <summary>
        /// Arguments are reversed, so higher Priority sorts first and equal priorities sort by
        /// DisplayText in descending order. Example: this priority 1 and other priority 5 give a
        /// positive result, placing this after other.
        /// </summary>
        public int CompareTo(AdministratorTreeNode other)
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
