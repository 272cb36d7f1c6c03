/*
 * Translates status notifications from a package upload task into grid updates on the upload page,
 * all for the one host this observer was created for. Update is called with the task as subject.
 * It branches on the task's Status and, once the task is completed, on its Result, to pick a
 * progress value, a localized status text and a final flag. It then returns each completed task to
 * the page.
 */
using System;
using VideoOS.SoftwareManager.Core.Observer;
using VideoOS.SoftwareManager.Core.Task;
using VideoOS.SoftwareManager.Core.Host;
using VideoOS.Administrator.Wizard.SoftwareManagement.OEM.Localized;

namespace VideoOS.Administrator.Wizard.SoftwareManagement
{
    /// <summary>
    /// Each instance is bound to a single host, so every grid update it makes targets that host's
    /// ID.
    /// </summary>
    class AsyncUploadObserver : Observer
    {
        UploadPage _uploadPage;
        Host _host;

        public AsyncUploadObserver(UploadPage uploadPage, Host host)
        {
            _uploadPage = uploadPage;
            _host = host;
        }

        public override void Update(Observable subject)
        {
            // Update relies on the subject being a PackageUploaderTask, since every branch reads
            // its Status, Package and CurrentTask.
            PackageUploaderTask task = subject as PackageUploaderTask;
            if (task.Status == TaskStatus.Started)
            {
                // A started task reports 0% progress.
                _uploadPage.UpdateGridCell(_host.ID, 0, string.Format(LocalizedStrings.TaskUpload, task.Package.DisplayName), ObserverHelper.TranslateTask(task.CurrentTask), LocalizedStrings.TaskStatusStarted, ObserverType.Upload, false);
            }
            else if (task.Status == TaskStatus.Running)
            {
                // Progress stays 0 unless the current subtask is a running file copy with a
                // positive total size.
                int progress = 0;
                if (task.CurrentTask is Win32FileCopyTask)
                {
                    Win32FileCopyTask copyFileTask = task.CurrentTask as Win32FileCopyTask;
                    if (copyFileTask.Status == TaskStatus.Running && copyFileTask.TotalFileSize > 0) // avoid divide by zero
                    {
                        // The percentage of bytes copied is rounded by Convert.ToInt32: 512 of
                        // 2048 bytes gives 25, and 1 of 3 gives 33.
                        progress = System.Convert.ToInt32(copyFileTask.TotalBytesTransferred * 100d / copyFileTask.TotalFileSize);
                    }
                }

                _uploadPage.UpdateGridCell(_host.ID, progress, string.Format(LocalizedStrings.TaskUpload, task.Package.DisplayName), ObserverHelper.TranslateTask(task.CurrentTask), LocalizedStrings.TaskStatusRunning, ObserverType.Upload, false);
                
            }
            else if (task.Status == TaskStatus.Termination)
            {
                // Termination, a user stop and an error are the only cases that pass true as the
                // final argument.
                _uploadPage.UpdateGridCell(_host.ID, 0, string.Format(LocalizedStrings.TaskUpload, task.Package.DisplayName), ObserverHelper.TranslateTask(task.CurrentTask), LocalizedStrings.TaskStatusTermination, ObserverType.Upload, true);
            }
            else if (task.Status == TaskStatus.Completed)
            {
                // Every completed outcome reports 100% progress, whatever the result.
                if (task.Result == TaskResult.Success)
                {
                    _uploadPage.UpdateGridCell(_host.ID, 100, string.Format(LocalizedStrings.TaskUpload, task.Package.DisplayName), ObserverHelper.TranslateTask(task.CurrentTask), LocalizedStrings.TaskResultSuccess, ObserverType.Upload, false);
                }
                else if (task.Result == TaskResult.TerminatedByUser)
                {
                    _uploadPage.UpdateGridCell(_host.ID, 100, string.Format(LocalizedStrings.TaskUpload, task.Package.DisplayName), ObserverHelper.TranslateTask(task.CurrentTask), LocalizedStrings.Stopped, ObserverType.Upload, true);
                }
                else if (task.Result == TaskResult.Error)
                {
                    // On error, the host's remaining tasks are stopped before its row shows the
                    // error text.
                    _uploadPage.StopRemainingTasks(_host.ID);
                    _uploadPage.UpdateGridCell(_host.ID, 100, string.Format(LocalizedStrings.TaskUpload, task.Package.DisplayName), ObserverHelper.TranslateTask(task.CurrentTask), LocalizedStrings.TaskResultError, ObserverType.Upload, true);
                }
                else if (task.Result == TaskResult.Warning)
                {
                    _uploadPage.UpdateGridCell(_host.ID, 100, string.Format(LocalizedStrings.TaskUpload, task.Package.DisplayName), ObserverHelper.TranslateTask(task.CurrentTask), LocalizedStrings.TaskResultWarning, ObserverType.Upload, false);
                }
                else
                {
                    // Any result not matched above is shown as unknown.
                    _uploadPage.UpdateGridCell(_host.ID, 100, string.Format(LocalizedStrings.TaskUpload, task.Package.DisplayName), ObserverHelper.TranslateTask(task.CurrentTask), LocalizedStrings.TaskResultUnknown, ObserverType.Upload, false);
                }

                // This runs for every completed result, so the page receives the task once it
                // reaches Completed, whatever its outcome.
                _uploadPage.AddCompletedTask(_host.ID, task);
            }
        }
    }
}
