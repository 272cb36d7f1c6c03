/*
 * Orders context menu items by ascending Priority, so sorting with this comparer puts lower
 * numbers first.
 */
using System.Collections.Generic;
using VideoOS.Administrator.PluginInterfaces;

namespace VideoOS.Administrator.Framework.ContextMenus
{
    internal class MenuItemPriorityComparer : IComparer<IContextMenuItem10>
    {
        #region IComparer<IContextMenuItem10> Members

        int IComparer<IContextMenuItem10>.Compare(IContextMenuItem10 x, IContextMenuItem10 y)
        {
            // The result is negative when x sorts first: priorities 2 and 5 give 2-5 = -3.
            return x.Priority-y.Priority;
        }

        #endregion
    }
}
