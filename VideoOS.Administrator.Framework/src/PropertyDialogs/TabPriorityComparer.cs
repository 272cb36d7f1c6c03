/*
 * Orders tab nodes by ascending Priority for sorting: the result is negative when x has the lower
 * priority and zero on a tie.
 */
using System.Collections.Generic;
using VideoOS.Administrator.PluginInterfaces;

namespace VideoOS.Administrator.Framework.PropertyDialogs
{
    class TabPriorityComparer : IComparer<ITabTreeNode10>
    {

        #region IComparer<ITabTreeNode10> Members

        public int Compare(ITabTreeNode10 x, ITabTreeNode10 y)
        {
            return x.Priority - y.Priority;
        }

        #endregion
    }
}
