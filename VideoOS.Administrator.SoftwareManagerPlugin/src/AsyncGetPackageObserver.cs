/*
 * Reacts to a finished FileShareGetPackagesTask by filling a LibraryStatusPane. On success each
 * returned package is added to the grid, the grid is sorted and the cursor is reset. On error the
 * cursor is reset and an error dialog is shown.
 */
using System;
using System.Linq;

using VideoOS.SoftwareManager.Core.Observer;
using VideoOS.SoftwareManager.Core.Package;
using VideoOS.SoftwareManager.Core.Task;

using VideoOS.Administrator.SoftwareManagerPlugin.StatusPanes;
using VideoOS.Administrator.PluginInterfaces;

namespace VideoOS.Administrator.SoftwareManagerPlugin
{
	class AsyncGetPackageObserver : Observer
	{
		string	_jobDesc;
		VideoOS.Administrator.SoftwareManagerPlugin.StatusPanes.LibraryStatusPane _control;
		public AsyncGetPackageObserver(VideoOS.Administrator.SoftwareManagerPlugin.StatusPanes.LibraryStatusPane Control, string jobDesc)
		{
			_jobDesc = jobDesc;
			_control = Control;
		}

		/// <summary>
		/// Acts only once the task reports Completed. A result other than Success or Error changes
		/// nothing, and the cursor is left as it is.
		/// </summary>
		public override void Update(VideoOS.SoftwareManager.Core.Observer.Observable subject)
		{
			FileShareGetPackagesTask task = subject as FileShareGetPackagesTask;
			if (task.Status == TaskStatus.Completed)
			{
				if (task.Result == TaskResult.Success)
				{
					System.Collections.Generic.List<Package> packages = task.Packages;
					for (int i = 0; i < packages.Count(); i++)
					{
						_control.UpdateGrid(task.Packages[i]);
					}
					// Sorting and restoring the cursor run once, after all rows are added, not
					// once per package.
					_control.SortGrid();
					_control.ResetCursor();
				}
				else if (task.Result == TaskResult.Error)
				{
					// The cursor is reset before the dialog opens, so it is already restored while
					// the dialog is shown.
					_control.ResetCursor();
					Plugin.QuestionDialogServer.ShowQuestionDialog("Error", new string[] { OEM.Localized.LocalizedStrings.MsgBoxErrorGetPackages, OEM.Localized.LocalizedStrings.MsgBoxErrorCaption });
				}
			}
		}
	}
}
