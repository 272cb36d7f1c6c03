using System;
using System.Collections.Generic;
using VideoOS.Administrator.Framework;
using VideoOS.Administrator.PluginInterfaces;

namespace VideoOS.Administrator.SoftwareManagerPlugin.ContextMenus
{
    /// <summary>
    /// Context menu of the Software Manager node in the tree: the options of the plugin.
    /// </summary>
    public class OptionsContextMenu : IContextMenuItemProvider10
    {
        /// <summary>
        /// See IContextMenuItemProvider10; the id of the node that shows the menu
        /// </summary>
        public string Id
        {
            get { return "SoftwareManager"; }
        }

        /// <summary>
        /// See IContextMenuItemProvider10
        /// </summary>
        void IContextMenuItemProvider10.SetupContextMenuEvent(IContextIdentifier MenuContext, IList<IContextMenuItem10> MenuItems)
        {
            MenuItems.Add(new ContextMenuItem() { Id = "OptionsMenu_ChangeDefaultCredentials", Context = MenuContext, Priority = 100, OnClick = this.ChangeDefaultCredentialsClick });
        }

        void ChangeDefaultCredentialsClick(object Sender, EventArgs args)
        {
            VideoOS.SoftwareManager.Core.Host.Credentials defaultCredentials = Plugin.SMConfigurationManager.DefaultCredentials;
            using (Dialog.DefaultCredentials dlg = new Dialog.DefaultCredentials(defaultCredentials.User, defaultCredentials.Password, defaultCredentials.Domain))
            {
                dlg.ShowDialog(FrameworkManagers.TopFrameworkForm);
            }
        }
    }
}
