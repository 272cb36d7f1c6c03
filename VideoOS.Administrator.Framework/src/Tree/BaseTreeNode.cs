using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VideoOS.Administrator.PluginInterfaces;

namespace VideoOS.Administrator.Framework.Tree
{
    /// <summary>
    /// Basic tree node class, used for the server access tree.
    /// Stores a TreeNodeDescription and a dictionary of child nodes.
    /// </summary>
    public class BaseTreeNode<T> : IComparable
        where T: VideoOS.Administrator.PluginInterfaces.IBaseTreeNode10
    {

        /// <summary>
        /// The description of this tree node.
        /// </summary>
        public T TreeNodeDescription = default(T);

        /// <summary>
        /// BaseTreeNode stores its children by context identifier using ContextComparer. This means
        /// child equality follows that comparer, not reference identity.
        /// </summary>
        public object UniqueUpdateObject = null;

        /// <summary>
        /// Dictionary of child nodes, indexed by context identifiers.
        /// </summary>
        public Dictionary<IContextIdentifier, BaseTreeNode<T>> ChildNodes = new Dictionary<IContextIdentifier, BaseTreeNode<T>>(new ContextComparer());

        /// <summary>
        /// Indicates if all childs has been collected.
        /// <returns>True is all childs are collected</returns>
        /// </summary>
        public bool IsChildListComplete = false;

        // Searches for the tab nodes description among the ChildNodes
        internal BaseTreeNode<T> FindNode(string TabId)
        {
            // Depth-first search through all descendants, not including this node. It returns the
            // first node whose NodeKey matches, in dictionary enumeration order, or null if none
            // matches.
            BaseTreeNode<T> node;
            foreach (BaseTreeNode<T> current in ChildNodes.Values)
            {
                if (current.TreeNodeDescription.NodeKey == TabId)
                    return current;
                node = current.FindNode(TabId);
                if (node != null)
                    return node;
            }
            return null;
        }

        /// <summary>
        /// Same walk as FindNode, but it returns only whether a match exists.
        /// </summary>
        internal bool HasTab(string TabId)
        {
            foreach (BaseTreeNode<T> current in ChildNodes.Values)
            {
                if (current.TreeNodeDescription.NodeKey == TabId)
                    return true;
                if (current.HasTab(TabId))
                    return true;
            }
            return false;
        }

        // Checks to see if a child node exists
        internal bool HasChildNode(BaseTreeNode<T> Node, int Levels)
        {
            // The description is used as the dictionary key. Levels says how many levels below the
            // direct children are also searched: 0 checks direct children only, and 1 also checks
            // grandchildren.
            if (ChildNodes.ContainsKey(Node.TreeNodeDescription))
            {
                return true;
            }

            if (Levels > 0)
            {
                foreach (KeyValuePair<IContextIdentifier, BaseTreeNode<T>> subNodes in ChildNodes)
                {
                    if (subNodes.Value.HasChildNode(Node, Levels - 1))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Implements the CompareTo interface. Sorts based on priority, then on display text.
        /// </summary>
        /// <param name="obj">The node to compare to.</param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            // Orders nodes by ascending Priority first, then by DisplayText. For example, priority
            // 1 sorts before priority 5 whatever the text. Any object that is not a BaseTreeNode
            // of the same T throws an exception.
            BaseTreeNode<T> Node = obj as BaseTreeNode<T>;
            if (Node != null)
            {
                if (Node.TreeNodeDescription.Priority != this.TreeNodeDescription.Priority)
                    return this.TreeNodeDescription.Priority - Node.TreeNodeDescription.Priority;
                return this.TreeNodeDescription.DisplayText.CompareTo(Node.TreeNodeDescription.DisplayText);
            }
            else
                throw new ArgumentException("obj is not the same type as this instance.");
        }
    }
}
