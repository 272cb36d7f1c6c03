/*
 * Provides the Software Manager toolbar and main menu to the administrator framework as lists of
 * context menu items. Each provider fills the list it is given when the framework raises
 * SetupContextMenuEvent. Priority sets each item's order, and ParentId links a menu entry to a
 * top-level item whose Id is the same string. Click handlers open modal dialogs that are disposed
 * once they close, or they call framework managers to collapse the tree, reload the status panes,
 * or shut down.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Drawing;

using VideoOS.Administrator.PluginInterfaces;
using VideoOS.Administrator.Framework;
using VideoOS.Administrator.Framework.ResourceManagers;

using VideoOS.Administrator.SoftwareManagerPlugin.OEM.Localized;

using VideoOS.Administrator.SoftwareManagerPlugin;

namespace VideoOS.Administrator.SoftwareManagerPlugin.ContextMenus
{
    /// <summary>
    /// Builds the toolbar. Its buttons carry images and no display text.
    /// </summary>
    public class SoftwareManagerToolBarContextMenu : IContextMenuItemProvider10
    {
        #region IContextMenuItemProvider10 Members

        /// <summary>
        /// The framework uses this fixed string to tell the toolbar provider apart from the main
        /// menu provider.
        /// </summary>
        public string Id
        {
            get { return "SoftwareManagerToolBar"; }
        }

        void IContextMenuItemProvider10.SetupContextMenuEvent(IContextIdentifier MenuContext, IList<IContextMenuItem10> MenuItems)
        {
            // Priorities put the items in this order: collapse (1000), separator (2000), the two
            // add-server buttons (3000, 4000), separator (5000), refresh (8000).
            MenuItems.Add(new ContextMenuItem() { Id = "ToolBar_CollapseTree", Image = FrameworkManagers.BitmapResources.CollapseIcon, Context = MenuContext, Priority = 1000, OnClick = this.CollapseTreeClick });
            // Separator entries have "-" as their display text and no click handler.
            MenuItems.Add(new ContextMenuItem() { Id = "Split1", DisplayText = "-", Context = MenuContext, Priority = 2000 });
            MenuItems.Add(new ContextMenuItem() { Id = "ToolBar_ServerXP", Image = Plugin.BitmapResources.XPServerImage, Context = MenuContext, Priority = 3000, OnClick = this.AddXPServersClick });
            MenuItems.Add(new ContextMenuItem() { Id = "ToolBar_ServerInd", Image = Plugin.BitmapResources.ServerImage, Context = MenuContext, Priority = 4000, OnClick = this.AddServerClick });
            MenuItems.Add(new ContextMenuItem() { Id = "Split2", DisplayText = "-", Context = MenuContext, Priority = 5000 });
            MenuItems.Add(new ContextMenuItem() { Id = "ToolBar_Refresh", Image = Plugin.BitmapResources.RefreshImage, Context = MenuContext, Priority = 8000, OnClick = this.Refresh });
        }

        void CClick(object Sender, EventArgs args)
        {
        }

        void CollapseTreeClick(object Sender, EventArgs args)
        {
            FrameworkManagers.TreeManager.CollapseTree();
        }

        void AddServerClick(object Sender, EventArgs args)
        {
            // The using block disposes the modal dialog once ShowDialog returns. The dialog's
            // result is ignored.
            using (VideoOS.Administrator.SoftwareManagerPlugin.Dialog.AddServerManually dlg = new Dialog.AddServerManually())
            {
                dlg.ShowDialog();
            }
        }

        void AddXPServersClick(object Sender, EventArgs args)
        {
            using (VideoOS.Administrator.SoftwareManagerPlugin.Dialog.AddXPServer dlg = new Dialog.AddXPServer())
            {
                dlg.ShowDialog();
            }
        }
        void Refresh(object Sender, EventArgs args)
        {
            // Refresh reloads the status panes through the framework's status pane manager.
            FrameworkManagers.StatusPaneManager.Load();
        }
        #endregion
    }

    /// <summary>
    /// Builds the main menu: four top-level entries, each with child items that point to it through
    /// ParentId.
    /// </summary>
    public class SoftwareManagerMenu : IContextMenuItemProvider10
    {
        #region IContextMenuItemProvider10 Members

        public string Id
        {
            get { return "SoftwareManagerMainMenu"; }
        }

        private void SetupFileMenu(IContextIdentifier MenuContext, IList<IContextMenuItem10> MenuItems)
        {
            // The ParentId string must match the Id of the File entry added in
            // SetupContextMenuEvent exactly, or this item will not sit under File.
            MenuItems.Add(new ContextMenuItem() { Id = "FileMenu_ExitDiscardAll", ParentId = "SoftwareManagerMainMenu_File", Context = MenuContext, Priority = 14000, OnClick = this.ExitNoSaveClick });
        }

        private void SetupServersMenu(IContextIdentifier MenuContext, IList<IContextMenuItem10> MenuItems)
        {
            // Both server entries use priority 14000, so Priority does not decide which of the two
            // comes first.
            MenuItems.Add(new ContextMenuItem() { Id = "AddServer", Image = Plugin.BitmapResources.ServerImage, ParentId = "SoftwareManagerMainMenu_Servers", Context = MenuContext, Priority = 14000, OnClick = this.AddServerClick });
            MenuItems.Add(new ContextMenuItem() { Id = "AddXPServer", Image = Plugin.BitmapResources.XPServerImage, ParentId = "SoftwareManagerMainMenu_Servers", Context = MenuContext, Priority = 14000, OnClick = this.AddXPServersClick });
        }

        private void SetupOptionsMenu(IContextIdentifier MenuContext, IList<IContextMenuItem10> MenuItems)
        {
            MenuItems.Add(new ContextMenuItem() { Id = "OptionsMenu_ChangeDefaultCredentials", ParentId = "SoftwareManagerMainMenu_Options", Context = MenuContext, Priority = 6000, OnClick = this.ChangeDefaultCredentialsClick });
        }

        private void SetupHelpMenu(IContextIdentifier MenuContext, IList<IContextMenuItem10> MenuItems)
        {
            MenuItems.Add(new ContextMenuItem() { Id = "HelpMenu_About", ParentId = "SoftwareManagerMainMenu_Help", Context = MenuContext, Priority = 6000, OnClick = this.ShowAboutClick });
        }

        /// <summary>
        /// The top-level entries are added first, at priorities 1000 to 4000. Each helper then
        /// appends the children for one of them.
        /// </summary>
        void IContextMenuItemProvider10.SetupContextMenuEvent(IContextIdentifier MenuContext, IList<IContextMenuItem10> MenuItems)
        {
            MenuItems.Add(new ContextMenuItem() { Id = "SoftwareManagerMainMenu_File", Context = MenuContext, Priority = 1000 });
            MenuItems.Add(new ContextMenuItem() { Id = "SoftwareManagerMainMenu_Servers", Context = MenuContext, Priority = 2000 });
            MenuItems.Add(new ContextMenuItem() { Id = "SoftwareManagerMainMenu_Options", Context = MenuContext, Priority = 3000 });
            MenuItems.Add(new ContextMenuItem() { Id = "SoftwareManagerMainMenu_Help", Context = MenuContext, Priority = 4000 });

            SetupFileMenu(MenuContext, MenuItems);
            SetupServersMenu(MenuContext, MenuItems);
            SetupOptionsMenu(MenuContext, MenuItems);
            SetupHelpMenu(MenuContext, MenuItems);
        }

        #endregion

        void AddServerClick(object Sender, EventArgs args)
        {
            using (VideoOS.Administrator.SoftwareManagerPlugin.Dialog.AddServerManually dlg = new Dialog.AddServerManually())
            {
                dlg.ShowDialog();
            }
        }

        void AddXPServersClick(object Sender, EventArgs args)
        {
            using (VideoOS.Administrator.SoftwareManagerPlugin.Dialog.AddXPServer dlg = new Dialog.AddXPServer())
            {
                dlg.ShowDialog();
            }
        }

        void ExitNoSaveClick(object Sender, EventArgs args)
        {
            // No confirmation dialog is shown here before the framework shutdown is called.
            FrameworkManagers.Shutdown(false, false);
        }

        void ShowAboutClick(object Sender, EventArgs args)
        {
            using (VideoOS.Administrator.Framework.Forms.AboutBox dlg = new VideoOS.Administrator.Framework.Forms.AboutBox())
            {
                dlg.ShowDialog();
            }
        }

        void ChangeDefaultCredentialsClick(object Sender, EventArgs args)
        {
            // The current default credentials are read so the dialog opens already filled with
            // their user, password and domain.
            VideoOS.SoftwareManager.Core.Host.Credentials defaultCredentials = Plugin.SMConfigurationManager.DefaultCredentials;
            using (VideoOS.Administrator.SoftwareManagerPlugin.Dialog.DefaultCredentials dlg = new Dialog.DefaultCredentials(defaultCredentials.User, defaultCredentials.Password, defaultCredentials.Domain))
            {
                // The top framework form is passed as the owner, so the modal dialog is tied to
                // the main window.
                dlg.ShowDialog(FrameworkManagers.TopFrameworkForm);
            }
        }
    }
}
