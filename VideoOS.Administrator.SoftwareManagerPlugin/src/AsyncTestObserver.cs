/*
 * Shows the progress and outcome of a test task for one host in the Status column of the servers
 * status pane. AsyncTestObserver is notified by the task it observes. On each notification it maps
 * the task's status to a localized label, formats that label through the localized Test format
 * string, and writes the text with the task's result into the host's grid row. When the task
 * completes, the task is first handed to the pane, and then the text is chosen by the task's
 * result.
 */
using System;
using VideoOS.SoftwareManager.Core;
using VideoOS.SoftwareManager.Core.Host;
using VideoOS.SoftwareManager.Core.Observer;
using VideoOS.SoftwareManager.Core.Task;

using VideoOS.Administrator.SoftwareManagerPlugin.OEM.Localized;

namespace VideoOS.Administrator.SoftwareManagerPlugin
{
    /// <summary>
    /// One instance serves one host and one pane, and each update rewrites only that host's Status
    /// cell.
    /// </summary>
    class AsyncTestObserver : Observer
    {
        Host _host = null;
        bool _parallel = false;
        SoftwareManagerPlugin.StatusPanes.ServersStatusPane _pane;
        /// <summary>
        /// The grid column index is taken from the Status member's position in ServerGridColumn,
        /// which is 7, so the grid's columns must follow the enum's order.
        /// </summary>
        int statusCol = (int) ServerGridColumn.Status;

        public AsyncTestObserver(SoftwareManagerPlugin.StatusPanes.ServersStatusPane pane, Host host, bool parallel)
        {
            _host = host;
            _parallel = parallel;
            _pane = pane;
        }

        /// <summary>
        /// Each branch sends the same column and host ID; only the label inside the formatted Test
        /// string changes, and the raw task.Result is always passed along.
        /// </summary>
        public override void Update(Observable subject)
        {
            // The subject is cast with "as", so this observer is meant to be attached only to Task
            // subjects.
            Task task = subject as Task;
            switch (task.Status)
            {
                case TaskStatus.NotStarted:
                    _pane.UpdateGridCell(statusCol, _host.ID, String.Format(OEM.Localized.LocalizedStrings.Test, OEM.Localized.LocalizedStrings.TaskStatusNotStarted), task.Result);
                    break;
                case TaskStatus.Started:
                    _pane.UpdateGridCell(statusCol, _host.ID, String.Format(OEM.Localized.LocalizedStrings.Test, OEM.Localized.LocalizedStrings.TaskStatusStarted), task.Result);
                    break;
                case TaskStatus.Running:
                    _pane.UpdateGridCell(statusCol, _host.ID, String.Format(OEM.Localized.LocalizedStrings.Test, OEM.Localized.LocalizedStrings.TaskStatusRunning), task.Result);
                    break;
                case TaskStatus.Paused:
                    _pane.UpdateGridCell(statusCol, _host.ID, String.Format(OEM.Localized.LocalizedStrings.Test, OEM.Localized.LocalizedStrings.TaskStatusPaused), task.Result);
                    break;
                case TaskStatus.Termination:
                    _pane.UpdateGridCell(statusCol, _host.ID, String.Format(OEM.Localized.LocalizedStrings.Test, OEM.Localized.LocalizedStrings.TaskStatusStopping), task.Result);
                    break;
                case TaskStatus.Completed:
                    // The pane receives the finished task before the cell text is set, whatever
                    // the result turns out to be.
                    _pane.AddCompletedTestTask(_host.ID, task);
                    // Only a Completed task carries a meaningful result, so the result picks the text
                    // here while earlier states show progress.
                    switch (task.Result)
                    {
                        case TaskResult.Success:
                            _pane.UpdateGridCell(statusCol, _host.ID, String.Format(OEM.Localized.LocalizedStrings.Test, OEM.Localized.LocalizedStrings.TaskResultSuccess), task.Result);
                            break;
                        case TaskResult.Warning:
                            _pane.UpdateGridCell(statusCol, _host.ID, String.Format(OEM.Localized.LocalizedStrings.Test, OEM.Localized.LocalizedStrings.TaskResultWarning), task.Result);
                            break;
                        case TaskResult.Error:
                            _pane.UpdateGridCell(statusCol, _host.ID, String.Format(OEM.Localized.LocalizedStrings.Test, OEM.Localized.LocalizedStrings.TaskResultError), task.Result);
                            break;
                        case TaskResult.TerminatedByUser:
                            _pane.UpdateGridCell(statusCol, _host.ID, String.Format(OEM.Localized.LocalizedStrings.Test, OEM.Localized.LocalizedStrings.TaskResultTerminatedByUser), task.Result);
                            break;
                        case TaskResult.Unknown:
                            _pane.UpdateGridCell(statusCol, _host.ID, String.Format(OEM.Localized.LocalizedStrings.Test, OEM.Localized.LocalizedStrings.TaskResultUnknown), task.Result);
                            break;
                        // Any result value without its own case shows the same Unknown text as
                        // TaskResult.Unknown.
                        default:
                            _pane.UpdateGridCell(statusCol, _host.ID, String.Format(OEM.Localized.LocalizedStrings.Test, OEM.Localized.LocalizedStrings.TaskResultUnknown), task.Result);
                            break;
                    }
                    break;
                // Any status not listed above also falls back to the Unknown result text.
                default:
                    _pane.UpdateGridCell(statusCol, _host.ID, String.Format(OEM.Localized.LocalizedStrings.Test, OEM.Localized.LocalizedStrings.TaskResultUnknown), task.Result);
                    break;
            }
        }
    }
}
