/*
 * Adds two entries to the configuration tree's "Servers" context menu, and each entry opens a
 * modal dialog for adding a server. SetupContextMenuEvent builds the items with rising priorities,
 * and the click handlers create, show and dispose their dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VideoOS.Administrator.PluginInterfaces;
using VideoOS.Administrator.SoftwareManagerPlugin.Dialog;

namespace VideoOS.Administrator.SoftwareManagerPlugin.ContextMenus
{
    /// <summary>
    /// Context menu in the configuration tree. Used to perfom some server related tasks
    /// </summary>
    public class ServersContextMenu : IContextMenuItemProvider10
    {
        /// <summary>
        /// See IContextMenuItemProvider10
        /// </summary>
        public string Id => "Servers";

        /// <summary>
        /// See IContextMenuItemProvider10
        /// </summary>
        void IContextMenuItemProvider10.SetupContextMenuEvent(IContextIdentifier menuContext, IList<IContextMenuItem10> menuItems)
        {
            // Priorities start at 100 and rise by the step for each item, so AddXPServer gets 100
            // and AddServer gets 200.
            var menuPriority = 100;
            const int itemPriorityStep = 100;
            menuItems.Add( new ContextMenuItem
            {
                Id = "AddXPServer",
                Image = Plugin.BitmapResources.XPServerImage,
                Context = menuContext,
                Priority = menuPriority,
                OnClick = AddXPServersClick
            });
            menuPriority += itemPriorityStep;

            menuItems.Add(new ContextMenuItem
            {
                Id = "AddServer",
                Image = Plugin.BitmapResources.ServerImage,
                Context = menuContext,
                Priority = menuPriority,
                OnClick = AddServerClick
            });
        }

        private void AddServerClick(object sender, EventArgs args)
        {
            // The using block disposes the dialog once the modal ShowDialog call returns. The
            // dialog result is not read.
            using (var frm = new AddServerManually())
            {
                frm.ShowDialog();
            }
        }

        private void AddXPServersClick(object sender, EventArgs args)
        {
            using (var frm = new AddXPServer())
            {
                frm.ShowDialog();
            }
        }
    }
}
