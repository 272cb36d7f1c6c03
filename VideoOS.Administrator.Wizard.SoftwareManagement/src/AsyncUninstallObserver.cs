/*
 * Shows the progress of one package uninstallation on one host in the UploadPage grid. It uses the
 * same status and result mapping as the delete-package observer, but tags rows with
 * ObserverType.Uninstall. Each row title formats LocalizedStrings.TaskUninstall with the package's
 * DisplayName, so the task's Package must be non-null at every notification. On completion the
 * task goes to AddCompletedTask, and an error result first stops the host's remaining tasks.
 */
using VideoOS.Administrator.Wizard.SoftwareManagement.OEM.Localized;
using VideoOS.SoftwareManager.Core.Host;
using VideoOS.SoftwareManager.Core.Observer;
using VideoOS.SoftwareManager.Core.Task;

namespace VideoOS.Administrator.Wizard.SoftwareManagement
{
    /// <summary>
    /// Observer dealing with package uninstallation from the Software Manager
    /// </summary>
    /// <seealso cref="VideoOS.SoftwareManager.Core.Observer.Observer" />
    internal class AsyncUninstallObserver : Observer
    {
        #region Private fields

        /// <summary>
        /// reference to the page that will update the UI
        /// </summary>
        private UploadPage _uploadPage;

        /// <summary>
        /// the host that the uninstallation will be called on
        /// </summary>
        private Host _host;

        #endregion
        /// <summary>
        /// The page and host are stored unchecked for every later Update, and a null one fails only
        /// when Update runs.
        /// </summary>
        public AsyncUninstallObserver(UploadPage uploadPage, Host host)
        {
            _uploadPage = uploadPage;
            _host = host;
        }

        /// <summary>
        /// This method is called when the information that observer is interested about changes.
        /// </summary>
        /// <param name="subject">The changed subject.</param>
        public override void Update(Observable subject)
        {
            // The subject is treated as a PackageUnInstallerTask, for the package name and the
            // current step; a subject of another type yields null and the status check throws.
            PackageUnInstallerTask task = subject as PackageUnInstallerTask;
            // Started, Running and Termination write 0 as the second argument. Any status outside
            // the four handled here is ignored.
            if (task.Status == TaskStatus.Started)
            {
                // string.Format puts DisplayName in place of the format's {0} placeholder. If the
                // localized format has no placeholder, the name is simply left out. The title is
                // rebuilt on every notification.
                _uploadPage.UpdateGridCell(_host.ID, 0, string.Format(LocalizedStrings.TaskUninstall, 
                    task.Package.DisplayName), ObserverHelper
                    .TranslateTask(task.CurrentTask), LocalizedStrings.TaskStatusStarted, 
                    ObserverType.Uninstall, false);
            }
            else if (task.Status == TaskStatus.Running)
            {
                _uploadPage.UpdateGridCell(_host.ID, 0, string.Format(LocalizedStrings.TaskUninstall, 
                    task.Package.DisplayName), ObserverHelper.TranslateTask
                    (task.CurrentTask), LocalizedStrings.TaskStatusRunning, 
                    ObserverType.Uninstall, false);
            }
            else if (task.Status == TaskStatus.Termination)
            {
                // Termination is the only non-final status that passes true as the last argument.
                _uploadPage.UpdateGridCell(_host.ID, 0, string.Format(LocalizedStrings.TaskUninstall, 
                    task.Package.DisplayName), ObserverHelper.TranslateTask(task.CurrentTask),
                    LocalizedStrings.TaskStatusTermination, ObserverType.Uninstall, true);
            }
            else if (task.Status == TaskStatus.Completed)
            {
                // Completed writes 100 whatever the result. The last argument is true only for
                // TerminatedByUser and Error; for example, Success writes TaskResultSuccess with
                // false.
                if (task.Result == TaskResult.Success)
                {
                    _uploadPage.UpdateGridCell(_host.ID, 100, string.Format(LocalizedStrings.TaskUninstall, 
                        task.Package.DisplayName), ObserverHelper.TranslateTask
                        (task.CurrentTask), LocalizedStrings.TaskResultSuccess, 
                        ObserverType.Uninstall, false);
                }
                else if (task.Result == TaskResult.TerminatedByUser)
                {
                    _uploadPage.UpdateGridCell(_host.ID, 100, string.Format(LocalizedStrings.TaskUninstall, 
                        task.Package.DisplayName), ObserverHelper.TranslateTask(task.CurrentTask),
                        LocalizedStrings.Stopped, ObserverType.Uninstall, true);
                }
                else if (task.Result == TaskResult.Error)
                {
                    // On Error the host's remaining tasks are stopped before the row shows
                    // TaskResultError.
                    _uploadPage.StopRemainingTasks(_host.ID);
                    _uploadPage.UpdateGridCell(_host.ID, 100, string.Format(LocalizedStrings.TaskUninstall, 
                        task.Package.DisplayName), ObserverHelper.TranslateTask(task.CurrentTask),
                        LocalizedStrings.TaskResultError, ObserverType.Uninstall, true);
                }
                else if (task.Result == TaskResult.Warning)
                {
                    _uploadPage.UpdateGridCell(_host.ID, 100, string.Format(LocalizedStrings.TaskUninstall, 
                        task.Package.DisplayName), ObserverHelper.TranslateTask(task.CurrentTask),
                        LocalizedStrings.TaskResultWarning, ObserverType.Uninstall, false);
                }
                else
                {
                    // Results other than the four named above fall back to TaskResultUnknown, with
                    // false.
                    _uploadPage.UpdateGridCell(_host.ID, 100, string.Format(LocalizedStrings.TaskUninstall, 
                        task.Package.DisplayName), ObserverHelper.TranslateTask(task.CurrentTask),
                        LocalizedStrings.TaskResultUnknown, ObserverType.Uninstall, false);
                }

                // Every Completed notification, whatever its result, hands the task to the page
                // after the row has been updated.
                _uploadPage.AddCompletedTask(_host.ID, task);
            }
        }
    }
}
