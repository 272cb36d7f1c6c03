/*
 * Holds context menu item providers in one list, created empty with each instance and never
 * replaced.
 */
using System.Collections.Generic;
using Aga.Controls.Tree;
using VideoOS.Administrator.PluginInterfaces;
using VideoOS.Administrator.Framework.Tree;

namespace VideoOS.Administrator.Framework.ContextMenus
{
    /// <summary>
    /// A list of <see cref="IContextMenuItemProvider10"/>.
    /// </summary>
    public class ContextMenuType
    {
        /// <summary>
        /// The getter returns the backing list itself, so changes made through it persist.
        /// </summary>
        internal List<IContextMenuItemProvider10> MenuItemProviders
        {
            get { return MenuItemProviders_; }
        }

        List<IContextMenuItemProvider10> MenuItemProviders_ = new List<IContextMenuItemProvider10>();
    }
}
