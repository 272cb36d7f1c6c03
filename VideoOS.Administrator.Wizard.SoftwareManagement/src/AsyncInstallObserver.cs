/*
 * Turns each status notice from a package installation task into a row update on the upload page
 * for one host. Every update carries the package's display name, the translated current step and a
 * localized status text. The numeric argument is 0 while the task is started, running or
 * terminating, and 100 once it has completed. On completion, an error result first stops the
 * host's remaining tasks. After any completed result, the task is added to the page's completed
 * list. The final flag is true for terminating, user-stopped and error states and false for the
 * rest.
 */
using VideoOS.Administrator.Wizard.SoftwareManagement.OEM.Localized;
using VideoOS.SoftwareManager.Core.Host;
using VideoOS.SoftwareManager.Core.Observer;
using VideoOS.SoftwareManager.Core.Task;

namespace VideoOS.Administrator.Wizard.SoftwareManagement
{

    internal class AsyncInstallObserver : Observer
    {

        private UploadPage _uploadPage;
        /// <summary>
        /// Its ID keys every row update and the stop request, so all output from this observer
        /// lands on the same host's row.
        /// </summary>
        private Host _host;

        public AsyncInstallObserver(UploadPage uploadPage, Host host)
        {
            _uploadPage = uploadPage;
            _host = host;
        }

        override public void Update(Observable subject)
        {
            PackageInstallerTask task = subject as PackageInstallerTask;

            // A status matching none of these branches produces no update.
            if(task.Status == TaskStatus.Started) // Just initialized
            {
                _uploadPage.UpdateGridCell(_host.ID, 0, string.Format(LocalizedStrings.TaskInstall, task.Package.DisplayName), ObserverHelper.TranslateTask(task.CurrentTask), LocalizedStrings.TaskStatusStarted, ObserverType.Install, false);
            }
            else if(task.Status == TaskStatus.Running) // Task is running
            {
                _uploadPage.UpdateGridCell(_host.ID, 0, string.Format(LocalizedStrings.TaskInstall, task.Package.DisplayName), ObserverHelper.TranslateTask(task.CurrentTask), LocalizedStrings.TaskStatusRunning, ObserverType.Install, false);
            }
            else if(task.Status == TaskStatus.Termination) // Task is terminating
            {
                // Termination still sends 0 but sets the flag to true, as the stopped and error
                // outcomes do.
                _uploadPage.UpdateGridCell(_host.ID, 0, string.Format(LocalizedStrings.TaskInstall, task.Package.DisplayName), ObserverHelper.TranslateTask(task.CurrentTask), LocalizedStrings.TaskStatusTermination, ObserverType.Install, true);
            }
            else if(task.Status == TaskStatus.Completed) // Task have completed
            {
                if(task.Result == TaskResult.Success) // The task completed successfully
                {
                    _uploadPage.UpdateGridCell(_host.ID, 100, string.Format(LocalizedStrings.TaskInstall, task.Package.DisplayName), ObserverHelper.TranslateTask(task.CurrentTask), LocalizedStrings.TaskResultSuccess, ObserverType.Install, false);
                }
                else if(task.Result == TaskResult.TerminatedByUser) // The task was response for terminating it self, and have been terminated
                {
                    _uploadPage.UpdateGridCell(_host.ID, 100, string.Format(LocalizedStrings.TaskInstall, task.Package.DisplayName), ObserverHelper.TranslateTask(task.CurrentTask), LocalizedStrings.Stopped, ObserverType.Install, true);
                }
                else if(task.Result == TaskResult.Error) // There was an error with the task, which brought the task to stop
                {
                    // The host's queued work is told to stop before the error row is written.
                    _uploadPage.StopRemainingTasks(_host.ID);
                    _uploadPage.UpdateGridCell(_host.ID, 100, string.Format(LocalizedStrings.TaskInstall, task.Package.DisplayName), ObserverHelper.TranslateTask(task.CurrentTask), LocalizedStrings.TaskResultError, ObserverType.Install, true);
                }
                else if(task.Result == TaskResult.Warning) // The task was completed, but there was a problem, which did not causese it to stop.
                {
                    _uploadPage.UpdateGridCell(_host.ID, 100, string.Format(LocalizedStrings.TaskInstall, task.Package.DisplayName), ObserverHelper.TranslateTask(task.CurrentTask), LocalizedStrings.TaskResultWarning, ObserverType.Install, false);
                }
                else // Unknown status, but should never occor
                {
                    _uploadPage.UpdateGridCell(_host.ID, 100, string.Format(LocalizedStrings.TaskInstall, task.Package.DisplayName), ObserverHelper.TranslateTask(task.CurrentTask), LocalizedStrings.TaskResultUnknown, ObserverType.Install, false);
                }

                // Sits outside the result branches, so it runs once for each completed notice,
                // whatever the result.
                _uploadPage.AddCompletedTask(_host.ID, task); // Add task to overall list
            }
        }

    }
}
