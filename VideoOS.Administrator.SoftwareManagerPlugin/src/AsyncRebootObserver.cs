/*
 * Shows the progress of a reboot task for one host in the status column of the servers status
 * pane. Each call to Update treats the notifying subject as a Task and chooses a localized status
 * or result text. It fills the Reboot format string with that text. It then writes the text, along
 * with the task result, to the grid cell for the stored host ID. A completed task is also handed
 * to the pane before its final result text is written.
 */
using VideoOS.SoftwareManager.Core.Task;
using TaskStatus = VideoOS.SoftwareManager.Core.Task.TaskStatus;

namespace VideoOS.Administrator.SoftwareManagerPlugin
{
    internal class AsyncRebootObserver : SoftwareManager.Core.Observer.Observer
    {
        #region Private Members

        private SoftwareManager.Core.Host.Host _host;
        private VideoOS.Administrator.SoftwareManagerPlugin.StatusPanes.ServersStatusPane _pane;
        /// <summary>
        /// The column index is taken from the ServerGridColumn.Status value and is fixed for the
        /// instance, so every update writes to the same column of the host's row.
        /// </summary>
        private int statusCol = (int)ServerGridColumn.Status;

        #endregion // Private Members

        #region Constructor

        /// <summary>
        /// The pane and host are stored as given, and each later Update uses both.
        /// </summary>
        public AsyncRebootObserver(StatusPanes.ServersStatusPane pane, SoftwareManager.Core.Host.Host host)
        {
            _host = host;
            _pane = pane;
        }

        #endregion // Constructor

        #region Public Methods

        /// <summary>
        /// Update by Status Pane to update the taskobserver
        /// </summary>
        public override void Update(SoftwareManager.Core.Observer.Observable subject)
        {
            // The subject must be a Task. The as cast gives null for any other type, and reading
            // Status on the next line would then throw a NullReferenceException.
            Task task = subject as Task;
            // Each status below Completed maps to one localized status text. Termination shows the
            // stopping text.
            switch (task.Status)
            {
                case TaskStatus.NotStarted:
                    _pane.UpdateGridCell(statusCol, _host.ID, string.Format(OEM.Localized.LocalizedStrings.Reboot, OEM.Localized.LocalizedStrings.TaskStatusNotStarted), task.Result);
                    break;
                case TaskStatus.Started:
                    _pane.UpdateGridCell(statusCol, _host.ID, string.Format(OEM.Localized.LocalizedStrings.Reboot, OEM.Localized.LocalizedStrings.TaskStatusStarted), task.Result);
                    break;
                case TaskStatus.Running:
                    _pane.UpdateGridCell(statusCol, _host.ID, string.Format(OEM.Localized.LocalizedStrings.Reboot, OEM.Localized.LocalizedStrings.TaskStatusRunning), task.Result);
                    break;
                case TaskStatus.Paused:
                    _pane.UpdateGridCell(statusCol, _host.ID, string.Format(OEM.Localized.LocalizedStrings.Reboot, OEM.Localized.LocalizedStrings.TaskStatusPaused), task.Result);
                    break;
                case TaskStatus.Termination:
                    _pane.UpdateGridCell(statusCol, _host.ID, string.Format(OEM.Localized.LocalizedStrings.Reboot, OEM.Localized.LocalizedStrings.TaskStatusStopping), task.Result);
                    break;
                case TaskStatus.Completed:
                    // The task is passed to the pane before the cell shows its final result. Only
                    // this branch calls AddCompletedTestTask.
                    _pane.AddCompletedTestTask(_host.ID, task);
                    // Once the task has completed, the text comes from its result rather than its
                    // status. Unknown and any unlisted result both show the TaskResultUnknown
                    // text.
                    switch (task.Result)
                    {
                        case TaskResult.Success:
                            _pane.UpdateGridCell(statusCol, _host.ID, string.Format(OEM.Localized.LocalizedStrings.Reboot, OEM.Localized.LocalizedStrings.TaskResultSuccess), task.Result);
                            break;
                        case TaskResult.Warning:
                            _pane.UpdateGridCell(statusCol, _host.ID, string.Format(OEM.Localized.LocalizedStrings.Reboot, OEM.Localized.LocalizedStrings.TaskResultWarning), task.Result);
                            break;
                        case TaskResult.Error:
                            _pane.UpdateGridCell(statusCol, _host.ID, string.Format(OEM.Localized.LocalizedStrings.Reboot, OEM.Localized.LocalizedStrings.TaskResultError), task.Result);
                            break;
                        case TaskResult.TerminatedByUser:
                            _pane.UpdateGridCell(statusCol, _host.ID, string.Format(OEM.Localized.LocalizedStrings.Reboot, OEM.Localized.LocalizedStrings.TaskResultTerminatedByUser), task.Result);
                            break;
                        case TaskResult.Unknown:
                            _pane.UpdateGridCell(statusCol, _host.ID, string.Format(OEM.Localized.LocalizedStrings.Reboot, OEM.Localized.LocalizedStrings.TaskResultUnknown), task.Result);
                            break;
                        default:
                            _pane.UpdateGridCell(statusCol, _host.ID, string.Format(OEM.Localized.LocalizedStrings.Reboot, OEM.Localized.LocalizedStrings.TaskResultUnknown), task.Result);
                            break;
                    }
                    break;
                // A status not listed above shows the unknown result text instead of a status
                // text.
                default:
                    _pane.UpdateGridCell(statusCol, _host.ID, string.Format(OEM.Localized.LocalizedStrings.Reboot, OEM.Localized.LocalizedStrings.TaskResultUnknown), task.Result);
                    break;
            }
        }

        #endregion // Public Methods
    }
}
