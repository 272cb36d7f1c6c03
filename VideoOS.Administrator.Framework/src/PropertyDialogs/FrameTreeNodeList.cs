/*
 * Holds SortedNode items in a list kept in ascending Priority order, placing each new node by
 * binary search; Remove and Clear keep that order, and enumeration yields the lowest priority
 * first.
 */
using System.Collections;
using System.Collections.Generic;

namespace VideoOS.Administrator.Framework.PropertyDialogs
{
    public class FrameTreeNodeList : System.Collections.Generic.IEnumerable<SortedNode>
    {
        private List<SortedNode> List = new List<SortedNode>();
        public int Add( SortedNode Node )
        {
            int Bot = 0;
            int Top = List.Count;

            // Finds the first slot whose priority exceeds the new node's, so equal priorities keep
            // insertion order: for [10, 20, 20, 30], adding 20 gives Middle 2 and Bot 3, then
            // Middle 3 and Top 3, so the node is inserted at index 3.
            while ( Bot < Top )
            {
                int Middle = ( Top + Bot ) / 2;

                if ( List[ Middle ].Priority > Node.Priority )
                    Top = Middle;
                else
                    Bot = Middle + 1;
            }
            List.Insert( Bot, Node );
            return Bot;
        }

        public void Clear()
        {
            List.Clear();
        }

        public bool Remove( SortedNode item )
        {
            return List.Remove( item );
        }

        #region IEnumerable<SortedNode> Members

        public IEnumerator<SortedNode> GetEnumerator()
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
