/*
 * Supplies the toolbar's items for the "ToolBar" context and wires each one to a framework manager
 * action. SetupContextMenuEvent appends buttons and "-" separators, each tagged with the caller's
 * context and a priority spaced by 1000. The click handlers then save, restart, open dialogs or
 * show help through the static FrameworkManagers.
 */
using System;
using System.Collections.Generic;
using System.Text;

using VideoOS.Administrator.PluginInterfaces;
using VideoOS.Administrator.Framework.QuestionDialogs;

namespace VideoOS.Administrator.Framework.ContextMenus
{
	public class ToolBarContextMenu:IContextMenuItemProvider10
	{
		#region IContextMenuItemProvider Members

		public string Id
		{
			get { return "ToolBar"; }
		}

		/// <summary>
		/// Appends to the list it is given rather than replacing it. Separators carry DisplayText
		/// "-" and no OnClick; buttons carry an image but no display text.
		/// </summary>
		void IContextMenuItemProvider10.SetupContextMenuEvent(IContextIdentifier MenuContext, IList<IContextMenuItem10> MenuItems)
		{
			MenuItems.Add(new ContextMenuItem() {Id = "ToolBar_CollapseTree", Image = FrameworkManagers.BitmapResources.CollapseIcon, Context = MenuContext, Priority = 1000, OnClick = CollapseTreeClick});
			MenuItems.Add(new ContextMenuItem() { Id = "Split1", DisplayText = "-", Context = MenuContext, Priority = 2000 });
			MenuItems.Add(new ContextMenuItem() { Id = "ToolBar_Save", Image = FrameworkManagers.BitmapResources.SaveIcon, Context = MenuContext, Priority = 3000, OnClick = SaveConfigurationClick });
			MenuItems.Add(new ContextMenuItem() { Id = "ToolBar_SaveAndRestart", Image = FrameworkManagers.BitmapResources.SaveAndRestartIcon, Context = MenuContext, Priority = 4000, OnClick = SaveConfigurationAndRestartClick });
			MenuItems.Add(new ContextMenuItem() { Id = "Split2", DisplayText = "-", Context = MenuContext, Priority = 5000 });

			MenuItems.Add(new ContextMenuItem() { Id = "ToolBar_LoadRestorePoint", Image = FrameworkManagers.BitmapResources.RestorePointIcon, Context = MenuContext, Priority = 8000, OnClick = LoadRestorePointClick });
			MenuItems.Add(new ContextMenuItem() { Id = "ToolBar_ImportConfiguration", Image = FrameworkManagers.BitmapResources.ImportConfigIcon, Context = MenuContext, Priority = 9000, OnClick = ImportConfigurationClick });
			MenuItems.Add(new ContextMenuItem() { Id = "ToolBar_ExportBackup", Image = FrameworkManagers.BitmapResources.ExportConfigIcon, Context = MenuContext, Priority = 10000, OnClick = ExportBackupConfigurationClick });
			MenuItems.Add(new ContextMenuItem() { Id = "Split4", DisplayText = "-", Context = MenuContext, Priority = 11000 });
			MenuItems.Add(new ContextMenuItem() { Id = "ToolBar_Help", Image = FrameworkManagers.BitmapResources.HelpIcon, Context = MenuContext, Priority = 12000, OnClick = HelpClick });
		}

		private void CClick(object Sender, EventArgs args)
		{
		}

		private void CollapseTreeClick(object Sender, EventArgs args)
		{
			FrameworkManagers.TreeManager.CollapseTree();
		}

		private void SaveConfigurationClick(object Sender, EventArgs args)
		{
			FrameworkManagers.ConfigurationManager.Save();
		}

		/// <summary>
		/// Save runs first, so services restart only after it returns; if Save throws, no restart
		/// happens.
		/// </summary>
		private void SaveConfigurationAndRestartClick(object Sender, EventArgs args)
		{
			FrameworkManagers.ConfigurationManager.Save();
			FrameworkManagers.RestartAllServices();
		}

		/// <summary>
		/// Relies on the sender being one of the items built above, whose Context is the
		/// MenuContext passed in when the toolbar was set up.
		/// </summary>
		private void LoadRestorePointClick(object Sender, EventArgs args)
		{
			ContextMenuItem menuitem = Sender as ContextMenuItem;

			FrameworkManagers.PropertyDialogManager.ShowPropertyDialog("RestorePoints", menuitem.Context);
		}

		/// <summary>
		/// Cancelling the dialog does nothing. Only an invalid-file error and an XML error become
		/// an error dialog, with the localized message and the dialog header as its two strings;
		/// any other exception from the import propagates.
		/// </summary>
		private void ImportConfigurationClick(object Sender, EventArgs args)
		{
			using (System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog())
			{
				// Used both as the dialog title and in the error dialog.
				string header = FrameworkManagers.LocalizedStrings.GetString("ImportFileDialogHeader", FrameworkManagers.Culture);
			
				dialog.DefaultExt = ".xml";
				dialog.Filter = FrameworkManagers.LocalizedStrings.GetString("FileDialogFilter", FrameworkManagers.Culture);
				dialog.Title = header;

				if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					try
					{
						FrameworkManagers.ConfigurationManager.ImportConfiguration(dialog.FileName);
					}
					catch (ImportConfigurationInvalidFileException)
					{
                        FrameworkManagers.QuestionDialogManager.ShowQuestionDialog("Error", new string[] { FrameworkManagers.LocalizedStrings.GetString("ImportFileInvalid", FrameworkManagers.Culture), header });
					}
					catch (System.Xml.XmlException)
					{
						FrameworkManagers.QuestionDialogManager.ShowQuestionDialog("Error", new string[] { FrameworkManagers.LocalizedStrings.GetString("ImportFileError", FrameworkManagers.Culture), header });
					}
				}
			}
		}

		/// <summary>
		/// AddExtension with DefaultExt appends ".xml" when the typed name has no extension, and
		/// CheckPathExists makes the dialog refuse a folder that does not exist. Only XML errors
		/// from the backup are caught and shown.
		/// </summary>
		private void ExportBackupConfigurationClick(object Sender, EventArgs args)
		{
			using (System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog())
			{
				string header = FrameworkManagers.LocalizedStrings.GetString("ExportBackupFileDialogHeader", FrameworkManagers.Culture);

				dialog.AddExtension = true;
				dialog.DefaultExt = ".xml";
				dialog.Filter = FrameworkManagers.LocalizedStrings.GetString("FileDialogFilter", FrameworkManagers.Culture);
                
				dialog.Title = header;
                dialog.CheckPathExists = true;

				if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					try
					{
						FrameworkManagers.ConfigurationManager.BackupConfiguration(dialog.FileName);
					}
					catch (System.Xml.XmlException)
					{
                        FrameworkManagers.QuestionDialogManager.ShowQuestionDialog("Error", new string[] { FrameworkManagers.LocalizedStrings.GetString("ExportFileError", FrameworkManagers.Culture), header });
					}
				}



			}
		}

		/// <summary>
		/// Help is shown only when the sender is a ContextMenuItem; it is anchored on the status
		/// pane control and pointed at the "Framework/" topic.
		/// </summary>
		private void HelpClick(object Sender, EventArgs args)
		{
			ContextMenuItem menuitem = Sender as ContextMenuItem;

			if (menuitem != null)
			{
				FrameworkManagers.HelpManager.ShowHelp(FrameworkManagers.StatusPaneManager.GetStatusPaneControl(), "Framework/", "", CallerType.Button); 
			}
		}

		#endregion

	}
}
