/*
 * Builds the administrator's main menu as a flat list of context menu items and handles their
 * clicks. SetupContextMenuEvent adds five top-level items with no ParentId, then calls one Setup
 * method per menu, and each of these appends child items whose ParentId names one of those
 * top-level ids. Priority sets where an item sits within its parent, and an item whose DisplayText
 * is "-" is a separator. Service and wizard items reuse the service or wizard id as the item id,
 * so their click handlers read it back from the sender to find what to act on. All real work is
 * delegated to the static FrameworkManagers managers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using VideoOS.Administrator.Configuration;
using VideoOS.Administrator.Framework.Forms;
using VideoOS.Administrator.Framework.QuestionDialogs;
using VideoOS.Administrator.PluginInterfaces;

namespace VideoOS.Administrator.Framework.ContextMenus
{
    /// <summary>
    /// Supplies menu items through IContextMenuItemProvider10; apart from one static field, it
    /// holds no state, so every call builds a fresh set of items.
    /// </summary>
    public class MainMenuContextMenu : IContextMenuItemProvider10
    {
        #region IContextMenuItemProvider10 Members
        /// <summary>
        /// Fixed provider id; every top-level item id below also starts with "MainMenu_".
        /// </summary>
        public string Id
        {
            get { return "MainMenu"; }
        }

        public static AboutBox AboutBox_;

        #region Main menu stuff
        /// <summary>
        /// Priorities rise from 1000 to 14000 in the order the items are added, and gaps such as
        /// 4000, 5000 and 7000 leave room to place other items between them. Only the separators
        /// set DisplayText, and the three exit items carry no Image.
        /// </summary>
        private void SetupFileMenu(IContextIdentifier MenuContext, IList<IContextMenuItem10> MenuItems)
        {
            // Save
            MenuItems.Add(new ContextMenuItem
            {
                Id = "FileMenu_Save",
                ParentId = "MainMenu_File",
                Context = MenuContext,
                Image = FrameworkManagers.BitmapResources.SaveIcon,
                Priority = 1000,
                OnClick = SaveConfigurationClick
            });

            // Save and restart
            MenuItems.Add(new ContextMenuItem
            {
                Id = "FileMenu_SaveAndRestart",
                ParentId = "MainMenu_File",
                Context = MenuContext,
                Image = FrameworkManagers.BitmapResources.SaveAndRestartIcon,
                Priority = 2000,
                OnClick = SaveConfigurationAndRestartClick
            });

            // Split
            MenuItems.Add(new ContextMenuItem
            {
                Id = "FileMenu_MenuSplit1",
                DisplayText = "-",
                ParentId = "MainMenu_File",
                Context = MenuContext,
                Priority = 3000
            });

            // Restore points
            MenuItems.Add(new ContextMenuItem
            {
                Id = "FileMenu_LoadRestorePoint",
                ParentId = "MainMenu_File",
                Context = MenuContext,
                Image = FrameworkManagers.BitmapResources.RestorePointIcon,
                Priority = 6000,
                OnClick = LoadRestorePointClick
            });

            // Import configuration
            MenuItems.Add(new ContextMenuItem
            {
                Id = "FileMenu_ImportConfig",
                ParentId = "MainMenu_File",
                Context = MenuContext,
                Image = FrameworkManagers.BitmapResources.ImportConfigIcon,
                Priority = 8000,
                OnClick = ImportConfigurationClick
            });

            // Export configuration clone
            MenuItems.Add(new ContextMenuItem
            {
                Id = "FileMenu_ExportConfigurationClone",
                ParentId = "MainMenu_File",
                Context = MenuContext,
                Image = FrameworkManagers.BitmapResources.ExportConfigIcon,
                Priority = 9000,
                OnClick = ExportCloneConfigurationClick
            });

            // Export configuration
            MenuItems.Add(new ContextMenuItem
            {
                Id = "FileMenu_ExportConfig",
                ParentId = "MainMenu_File",
                Context = MenuContext,
                Image = FrameworkManagers.BitmapResources.ExportConfigIcon,
                Priority = 10000,
                OnClick = ExportBackupConfigurationClick
            });

            // Split
            MenuItems.Add(new ContextMenuItem
            {
                Id = "FileMenu_MenuSplit3",
                DisplayText = "-",
                ParentId = "MainMenu_File",
                Context = MenuContext,
                Priority = 11000
            });

            // Save configuration, restart, exit
            MenuItems.Add(new ContextMenuItem
            {
                Id = "FileMenu_ExitSaveAndRestart",
                ParentId = "MainMenu_File",
                Context = MenuContext,
                Priority = 12000,
                OnClick = ExitSaveRestartClick
            });

            // Save configuration, exit
            MenuItems.Add(new ContextMenuItem
            {
                Id = "FileMenu_ExitSaveNoRestart",
                ParentId = "MainMenu_File",
                Context = MenuContext,
                Priority = 13000,
                OnClick = ExitSaveClick
            });

            // Exit and discard all changes
            MenuItems.Add(new ContextMenuItem
            {
                Id = "FileMenu_ExitDiscardAll",
                ParentId = "MainMenu_File",
                Context = MenuContext,
                Priority = 14000,
                OnClick = ExitNoSaveClick
            });
        }

        /// <summary>
        /// Builds one restart item per visible service, then a separator wherever the priority
        /// crosses a multiple of 10000, then a closing separator and a restart-all item.
        /// </summary>
        private void SetupServicesMenu(IContextIdentifier MenuContext, IList<IContextMenuItem10> MenuItems)
        {
            // Keys are enumerated in ascending order, so the separator pass below sees priorities
            // sorted, whatever order ServiceManager returns the services in.
            SortedList<int, IService10> services = new SortedList<int, IService10>();

            // Services are read straight from ServiceManager on every call, so the menu always
            // reflects the current set of services.
            foreach (IService10 service in FrameworkManagers.ServiceManager.Services)
            {
                // The "Hidden" check is an exact, case-sensitive string comparison.
                if (service.Group != "Hidden")
                {
                    // Only the priorities are read below, so services that share a priority
                    // share one entry.
                    services[service.Priority] = service;

                    // Restart specific service
                    MenuItems.Add(new ContextMenuItem
                    {
                        Id = service.Id,
                        DisplayText = FrameworkManagers.GetLocalizedString(@"RestartServiceMenuFormat", service.DisplayText),
                        ParentId = "MainMenu_Services",
                        Image = FrameworkManagers.BitmapResources.RestartIcon,
                        Context = MenuContext,
                        Priority = service.Priority,
                        OnClick = RestartServiceClick
                    });
                }
            }

            // -1 marks that no service has been seen yet, so no separator goes before the first
            // group.
            int SavedPriority = -1;

            // Add a split for each group
            {
                // Only the sorted priorities are needed here, since separators depend on group
                // boundaries and not on which service is in a group.
                foreach (int priority in services.Keys)
                {
                    // Services are grouped by priority / 10000; e.g. 12000 and 15000 share group
                    // 1, 21000 starts group 2 and gets a separator at priority 20000.
                    if (SavedPriority != -1 && (SavedPriority / 10000) != (priority / 10000))
                    {
                        // The id includes the group number, so each separator is distinct; e.g.
                        // group 2 gives "ServicesMenu_Split2" at priority 20000. A service whose
                        // priority is exactly 20000 ties with this separator, and this code does
                        // not decide which of the two comes first.
                        MenuItems.Add(new ContextMenuItem
                        {
                            Id = "ServicesMenu_Split" + (priority / 10000).ToString(),
                            DisplayText = "-",
                            ParentId = "MainMenu_Services",
                            Context = MenuContext,
                            Priority = (priority / 10000) * 10000
                        });
                    }
                    // Updated after the comparison, so each key is compared with the one before
                    // it.
                    SavedPriority = priority;
                }
            }

            // Rounds up past the last group; e.g. last priority 21000 gives 30000, so restart-all
            // lands at 31000. With no visible services, -1 / 10000 is 0 and this gives 10000.
            SavedPriority = (SavedPriority / 10000 + 1) * 10000;

            // This separator always ends the service list, even when no visible service exists, in
            // which case it sits at 10000 with nothing above it.
            MenuItems.Add(new ContextMenuItem
            {
                Id = "MenuSplit1",
                DisplayText = "-",
                ParentId = "MainMenu_Services",
                Context = MenuContext,
                Priority = SavedPriority
            });

            // One thousand above the closing separator, so restart-all always comes after it
            // within the Services menu.
            MenuItems.Add(new ContextMenuItem
            {
                Id = "ServicesMenu_RestartAllServices",
                ParentId = "MainMenu_Services",
                Context = MenuContext,
                Image = FrameworkManagers.BitmapResources.RestartIcon,
                Priority = SavedPriority + 1000,
                OnClick = RestartAllServicesClick
            });
        }

        /// <summary>
        /// Wizards in group "Hidden" are left out, as with services; item ids are the wizard ids so
        /// the click handler can look the wizard up.
        /// </summary>
        private void SetupWizardMenu(IContextIdentifier MenuContext, IList<IContextMenuItem10> MenuItems)
        {
            // Unlike the services menu, no separators are added between groups; each wizard
            // supplies its own text, icon and priority.
            foreach (IWizardType10 wizard in FrameworkManagers.WizardManager.Wizards)
            {
                if (wizard.Group != "Hidden")
                {  
                    // The item id must equal the wizard id, because ShowWizardClick passes
                    // menuItem.Id to GetWizardType.
                    MenuItems.Add(new ContextMenuItem
                    {
                        Id = wizard.Id,
                        DisplayText = wizard.DisplayText,
                        ParentId = "MainMenu_Wizards",
                        Image = wizard.Icon,
                        Context = MenuContext,
                        Priority = wizard.Priority,
                        OnClick = ShowWizardClick
                    });
                }
            }
        }

        /// <summary>
        /// Two items only: reset layout at 1000 and application behavior at 2000; the second has no
        /// Image.
        /// </summary>
        private void SetupApplicationSettingsMenu(IContextIdentifier MenuContext, IList<IContextMenuItem10> MenuItems)
        {
            // Reset application layout
            MenuItems.Add(new ContextMenuItem
            {
                Id = "SettingsMenu_ResetApplicationLayout",
                ParentId = "MainMenu_Settings",
                Context = MenuContext,
                Image = FrameworkManagers.BitmapResources.ResetApplicationLayoutIcon,
                Priority = 1000,
                OnClick = ResetApplicationLayoutClick
            });

            // Application properties
            MenuItems.Add(new ContextMenuItem
            {
                Id = "SettingsMenu_ApplicationBehavior",
                ParentId = "MainMenu_Settings",
                Context = MenuContext,
                Priority = 2000,
                OnClick = ApplicationBehaviorClick
            });
        }

        /// <summary>
        /// Three of these items share ShowHelpClick, which tells them apart by Id; the separators
        /// at 2000 and 5000 split them into groups.
        /// </summary>
        private void SetupHelpMenu(IContextIdentifier MenuContext, IList<IContextMenuItem10> MenuItems)
        {
            // Opens the root Framework help topic, not a per-item topic.
            MenuItems.Add(new ContextMenuItem
            {
                Id = "HelpMenu_Help",
                ParentId = "MainMenu_Help",
                Context = MenuContext,
                Image = FrameworkManagers.BitmapResources.HelpIcon,
                Priority = 1000,
                OnClick = ShowHelpClick
            });

            // Separates the generic Help item from the content and search items.
            MenuItems.Add(new ContextMenuItem
            {
                Id = "HelpMenu_Split1",
                DisplayText = "-",
                ParentId = "MainMenu_Help",
                Context = MenuContext,
                Priority = 2000
            });

            // Content and search both reach ShowHelpClick, which builds a topic path from their
            // ParentId and Id.
            MenuItems.Add(new ContextMenuItem
            {
                Id = "HelpMenu_Content",
                ParentId = "MainMenu_Help",
                Context = MenuContext,
                Image = FrameworkManagers.BitmapResources.HelpContent,
                Priority = 3000,
                OnClick = ShowHelpClick
            });

            // Its topic path becomes "MainMenu_Help/HelpMenu_Search/".
            MenuItems.Add(new ContextMenuItem
            {
                Id = "HelpMenu_Search",
                ParentId = "MainMenu_Help",
                Context = MenuContext,
                Image = FrameworkManagers.BitmapResources.HelpSearch,
                Priority = 4000,
                OnClick = ShowHelpClick
            });

            // Separates the help topics from the About item.
            MenuItems.Add(new ContextMenuItem
            {
                Id = "HelpMenu_Split2",
                DisplayText = "-",
                ParentId = "MainMenu_Help",
                Context = MenuContext,
                Priority = 5000
            });

            // The only Help item with neither an Image nor ShowHelpClick.
            MenuItems.Add(new ContextMenuItem
            {
                Id = "HelpMenu_About",
                ParentId = "MainMenu_Help",
                Context = MenuContext,
                Priority = 6000,
                OnClick = ShowAboutClick
            });
        }

        /// <summary>
        /// Creates the five top-level menus first; the Setup methods then attach items to them by
        /// ParentId.
        /// </summary>
        void IContextMenuItemProvider10.SetupContextMenuEvent(IContextIdentifier MenuContext, IList<IContextMenuItem10> MenuItems)
        {
            // Top-level items set no ParentId and no OnClick; their priorities 1000 to 5000 order
            // File, Services, Wizards, Settings and Help.
            MenuItems.Add(new ContextMenuItem
            {
                Id = "MainMenu_File",
                Context = MenuContext,
                Priority = 1000
            });

            MenuItems.Add(new ContextMenuItem
            {
                Id = "MainMenu_Services",
                Context = MenuContext,
                Priority = 2000
            });

            MenuItems.Add(new ContextMenuItem
            {
                Id = "MainMenu_Wizards",
                Context = MenuContext,
                Priority = 3000
            });

            MenuItems.Add(new ContextMenuItem
            {
                Id = "MainMenu_Settings",
                Context = MenuContext,
                Priority = 4000
            });

            MenuItems.Add(new ContextMenuItem
            {
                Id = "MainMenu_Help",
                Context = MenuContext,
                Priority = 5000
            });

            // These calls append items in this order, but each item carries its own Priority and
            // ParentId, so reordering the calls does not move items between menus.
            SetupFileMenu(MenuContext, MenuItems);
            SetupServicesMenu(MenuContext, MenuItems);
            SetupWizardMenu(MenuContext, MenuItems);
            SetupApplicationSettingsMenu(MenuContext, MenuItems);
            SetupHelpMenu(MenuContext, MenuItems);
        }
        #endregion

        #region Callbacks
        /// <summary>
        /// Ends the configuration write while the wizard runs and always begins it again
        /// afterwards, even if the wizard throws.
        /// </summary>
        private void ShowWizardClick(object Sender, EventArgs args)
        {
            // The as-cast yields null for any other sender type, and then nothing runs and the
            // write state is untouched.
            ContextMenuItem menuItem = Sender as ContextMenuItem;

            if (menuItem != null)
            {
                // EndWrite is called only after the sender check, so it is always paired with the
                // BeginWrite in the finally block.
                FrameworkManagers.ConfigurationManager.EndWrite();
                // An exception from looking up or running the wizard still passes through the
                // finally block and then propagates to the caller.
                try
                {
                    // Runs with no owner control; the menu context is passed through to the
                    // wizard.
                    FrameworkManagers.WizardManager.GetWizardType(menuItem.Id).RunWizard(null, menuItem.Context);
                }
                finally
                {
                    FrameworkManagers.ConfigurationManager.BeginWrite();
                }
            }
        }

        private void SaveConfigurationClick(object Sender, EventArgs args)
        {
            // Saves only; running services keep their current state until they are restarted.
            FrameworkManagers.ConfigurationManager.Save();
        }
        /// <summary>
        /// Saves before restarting so services restart with the saved configuration.
        /// </summary>
        private void SaveConfigurationAndRestartClick(object Sender, EventArgs args)
        {
            FrameworkManagers.ConfigurationManager.Save();
            // Restarts every service, including ones hidden from the Services menu.
            FrameworkManagers.RestartAllServices();
        }

        private void LoadRestorePointClick(object Sender, EventArgs args)
        {
            // The item's Context is passed to the RestorePoints property dialog.
            ContextMenuItem menuItem = Sender as ContextMenuItem;
            // Sender is used without a null check, so this handler relies on being raised by a
            // ContextMenuItem.
            FrameworkManagers.PropertyDialogManager.ShowPropertyDialog("RestorePoints", menuItem.Context);
        }

        private void ImportConfigurationClick(object Sender, EventArgs args)
        {
            // The using block disposes the dialog once the import attempt ends, whether it
            // succeeds or throws.
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                // The title is fetched once and reused as the caption of both error dialogs below.
                string title = FrameworkManagers.LocalizedStrings.GetString(@"ImportFileDialogHeader", FrameworkManagers.Culture);

                openFileDialog.DefaultExt = ".xml";
                openFileDialog.Filter = FrameworkManagers.LocalizedStrings.GetString(@"FileDialogFilter", FrameworkManagers.Culture);
                openFileDialog.Title = title;
                // Any result other than OK, such as Cancel, skips the import entirely.
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // Only the two exception types below are caught, and each maps to its own
                        // message key; any other exception from ImportConfiguration propagates.
                        FrameworkManagers.ConfigurationManager.ImportConfiguration(openFileDialog.FileName);
                    }
                    catch (ImportConfigurationInvalidFileException)
                    {
                        // Shown for a file that ImportConfiguration rejects as invalid.
                        FrameworkManagers.QuestionDialogManager.ShowQuestionDialog(@"Error",
                            FrameworkManagers.LocalizedStrings.GetString(@"ImportFileInvalid", FrameworkManagers.Culture),
                            title);
                    }
                    catch (XmlException)
                    {
                        // Shown when the file is not well-formed XML.
                        FrameworkManagers.QuestionDialogManager.ShowQuestionDialog(@"Error",
                            FrameworkManagers.LocalizedStrings.GetString(@"ImportFileError", FrameworkManagers.Culture),
                            title);
                    }
                }
            }
        }

        /// <summary>
        /// Uses ExportConfiguration, while the backup handler below uses BackupConfiguration; the
        /// dialogs differ only in their title key.
        /// </summary>
        private void ExportCloneConfigurationClick(object Sender, EventArgs args)
        {
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                string title = FrameworkManagers.LocalizedStrings.GetString(@"ExportCloneFileDialogHeader", FrameworkManagers.Culture);
                // AddExtension with DefaultExt appends .xml when the user types a name without an
                // extension.
                saveFileDialog.AddExtension = true;
                saveFileDialog.DefaultExt = ".xml";
                saveFileDialog.Filter = FrameworkManagers.LocalizedStrings.GetString(@"FileDialogFilter", FrameworkManagers.Culture);
                saveFileDialog.Title = title;
                // CheckPathExists makes the dialog itself refuse a folder that does not exist,
                // before any export is tried.
                saveFileDialog.CheckPathExists = true;
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // Only XmlException is reported to the user; other exceptions, such as
                        // file access failures, propagate.
                        FrameworkManagers.ConfigurationManager.ExportConfiguration(saveFileDialog.FileName);
                    }
                    catch (XmlException)
                    {
                        FrameworkManagers.QuestionDialogManager.ShowQuestionDialog(@"Error",
                            FrameworkManagers.LocalizedStrings.GetString(@"ExportFileError", FrameworkManagers.Culture),
                            title);
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as the clone export, but writes a backup instead of a clone export.
        /// </summary>
        private void ExportBackupConfigurationClick(object Sender, EventArgs args)
        {
            // The setup of this dialog matches the clone export exactly except for the title key.
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                string title = FrameworkManagers.LocalizedStrings.GetString(@"ExportBackupFileDialogHeader", FrameworkManagers.Culture);
                saveFileDialog.AddExtension = true;
                saveFileDialog.DefaultExt = ".xml";
                saveFileDialog.Filter = FrameworkManagers.LocalizedStrings.GetString(@"FileDialogFilter", FrameworkManagers.Culture);
                saveFileDialog.Title = title;
                saveFileDialog.CheckPathExists = true;
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // Both export handlers share the "ExportFileError" message on failure.
                        FrameworkManagers.ConfigurationManager.BackupConfiguration(saveFileDialog.FileName);
                    }
                    catch (XmlException)
                    {
                        FrameworkManagers.QuestionDialogManager.ShowQuestionDialog(@"Error",
                            FrameworkManagers.LocalizedStrings.GetString(@"ExportFileError", FrameworkManagers.Culture),
                            title);
                    }
                }
            }
        }

        /// <summary>
        /// Differs from ExitSaveRestartClick only in the second Shutdown argument.
        /// </summary>
        private void ExitSaveClick(object Sender, EventArgs args)
        {
            // Same first argument as ExitSaveRestartClick, which handles the save-and-exit menu
            // item.
            FrameworkManagers.Shutdown(true, false);
        }
        private void ExitSaveRestartClick(object Sender, EventArgs args)
        {
            // Both arguments true, the only exit item that passes true for the second.
            FrameworkManagers.Shutdown(true, true);
        }
        /// <summary>
        /// Discards changes before shutting down without saving.
        /// </summary>
        private void ExitNoSaveClick(object Sender, EventArgs args)
        {
            // Discarding happens before Shutdown, so shutdown starts with no pending changes.
            FrameworkManagers.ConfigurationManager.DiscardChanges();
            FrameworkManagers.Shutdown(false, false);
        }

        private void RestartServiceClick(object Sender, EventArgs args)
        {
            // As in LoadRestorePointClick, there is no null check; menuItem.Id is read below for
            // both the statistics call and the service lookup.
            ContextMenuItem menuItem = Sender as ContextMenuItem;

            // Usage statistics are optional; restarting goes ahead when no statistics plugin is
            // registered.
            IApplicationStatistics10 stats = FrameworkManagers.PluginManager.QueryInterface("IApplicationStatistics10") as IApplicationStatistics10;
            if (stats != null)
            {
                // The service id is recorded as the feature detail, so each service's restarts are
                // counted separately.
                stats.CountFeatureUsage("Services_restart", menuItem.Id);
            }

            // The menu item id equals the service id set in SetupServicesMenu.
            FrameworkManagers.ServiceManager[menuItem.Id].RestartService();
        }
        private void RestartAllServicesClick(object Sender, EventArgs args)
        {
            // Same optional statistics pattern as RestartServiceClick, with "All" in place of a
            // service id.
            IApplicationStatistics10 stats = FrameworkManagers.PluginManager.QueryInterface("IApplicationStatistics10") as IApplicationStatistics10;
            if (stats != null)
            {
                stats.CountFeatureUsage("Services_restart", "All");
            }

            // Restarts every service, including those in group "Hidden" that have no menu item.
            foreach (IService10 service in FrameworkManagers.ServiceManager.Services)
                service.RestartService();
        }

        /// <summary>
        /// Needs nothing from the sender and delegates the layout reset to FrameworkManagers.
        /// </summary>
        private void ResetApplicationLayoutClick(object Sender, EventArgs args)
        {
            FrameworkManagers.FireResetApplicationLayout();
        }
        private void ApplicationBehaviorClick(object Sender, EventArgs args)
        {
            // Unlike LoadRestorePointClick, a sender of any other type is ignored here.
            ContextMenuItem menuItem = Sender as ContextMenuItem;
            if (menuItem != null)
            {
                // The item's Context is handed to the ApplicationBehavior property dialog, just as
                // restore points pass theirs.
                FrameworkManagers.PropertyDialogManager.ShowPropertyDialog("ApplicationBehavior", menuItem.Context);
            }
        }

        /// <summary>
        /// Does not read the static AboutBox_ field; each click creates a new modal box.
        /// </summary>
        private void ShowAboutClick(object Sender, EventArgs args)
        {
            // The using block disposes the box once its modal ShowDialog call returns.
            using (AboutBox box = new AboutBox())
            {
                box.ShowDialog();
            }
        }

        /// <summary>
        /// The generic Help item opens the framework root topic; content and search items open a
        /// topic path built from their parent and own ids.
        /// </summary>
        private void ShowHelpClick(object Sender, EventArgs args)
        {
            // A sender of any other type shows no help.
            ContextMenuItem menuItem = Sender as ContextMenuItem;

            if (menuItem != null)
            {
                // This exact, case-sensitive comparison is the only way the generic Help item is
                // told apart from content and search.
                if (menuItem.Id == @"HelpMenu_Help")
                {
                    // The generic topic is shown against the status pane control with an empty
                    // topic path.
                    FrameworkManagers.HelpManager.ShowHelp(FrameworkManagers.StatusPaneManager.GetStatusPaneControl(),
                        @"Framework/",
                        @"", VideoOS.Administrator.PluginInterfaces.CallerType.Menu);
                }
                else
                {
                    // E.g. "MainMenu_Help/HelpMenu_Search/".
                    string nodePath = string.Format("{0}/{1}/", menuItem.ParentId, menuItem.Id);
                    // Topic-specific help is shown against the context menu control rather than
                    // the status pane.
                    FrameworkManagers.HelpManager.ShowHelp(FrameworkManagers.ContextMenuManager.GetContextMenu(),
                        @"Framework/",
                        nodePath, VideoOS.Administrator.PluginInterfaces.CallerType.Menu);
                }
            }
        }
        #endregion
        #endregion
    }
}
