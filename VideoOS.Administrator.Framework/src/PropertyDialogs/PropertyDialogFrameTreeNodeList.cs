using System.Collections.Generic;
using System.Collections;
using VideoOS.Administrator.PluginInterfaces;

namespace VideoOS.Administrator.Framework.PropertyDialogs
{
    /// <summary>
    /// A simple class to hold a list of FrameTreeNodes. Inserting nodes into the list will insert them
    /// according to their priority, and only one node can be inserted in a specific position.
    /// </summary>
    public class PropertyDialogFrameTreeNodeList : IEnumerable<PropertyDialogSortedNode>
    {
        /// <summary>
        /// Kept in ascending priority order by Add; only Add inserts, so that order holds.
        /// </summary>
        List<PropertyDialogSortedNode> List = new List<PropertyDialogSortedNode>();

        /// <summary>
        /// Add the node to the list.
        /// </summary>
        /// <param name="Node">Node to add</param>
        /// <returns>The index where the node was added</returns>
        public int Add(PropertyDialogSortedNode Node)
        {
            //Do a simple binary search for the correct position to add the node
            int Min = 0;
            // Max starts at Count so a node can go after every existing entry; an empty list gives
            // index 0.
            int Max = List.Count;
            // Narrows to the first node with a higher priority, so a node with an equal priority
            // goes after those already present and insertion order is kept among equals. For
            // priorities [1, 5, 5, 9], adding 5 returns index 3.
            while (Min < Max)
            {
                int Mid = (Max + Min) / 2;
                if (List[Mid].Priority > Node.Priority)
                    Max = Mid;
                else
                    Min = Mid + 1;
            }
                
            //When Min = Max we have found the position to enter the node
            List.Insert(Min, Node);
            return Min;
        }

        /// <summary>
        /// Removes all nodes from the list.
        /// </summary>
        public void Clear()
        {
            List.Clear();
        }

        /// <summary>
        /// Removes the given node from the list.
        /// </summary>
        public bool Remove(PropertyDialogSortedNode item)
        {
            return List.Remove(item);
        }

        #region IEnumerable<PropertyDialogSortedNode> Members

        public IEnumerator<PropertyDialogSortedNode> GetEnumerator()
        {
            return List.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return List.GetEnumerator();
        }

        #endregion
    }
}
