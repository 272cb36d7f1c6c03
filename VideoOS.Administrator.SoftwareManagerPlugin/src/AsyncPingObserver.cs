/*
 * Turns each status change of an asynchronous ping task into text shown in one grid cell of a
 * servers status pane. The observer is bound to one pane and one host when it is built, and that
 * state never changes afterwards. Each Update call reads the task's Status, and also its Result
 * once the status is Completed. It picks a localized word, puts it into the PingTask template and
 * passes that text to the pane's UpdatePingGridCell. The call also carries the fixed column, the
 * host ID and the raw result.
 */
using VideoOS.Administrator.SoftwareManagerPlugin.OEM.Localized;
using VideoOS.Administrator.SoftwareManagerPlugin.StatusPanes;

namespace VideoOS.Administrator.SoftwareManagerPlugin
{
    class AsyncPingObserver : VideoOS.SoftwareManager.Core.Observer.Observer
    {
        /*Keep a reference to the host we are pinging.*/
        private VideoOS.SoftwareManager.Core.Host.Host _host = null;

        /*Reference to the form displaying the feedback from the ping*/
        private ServersStatusPane _pane = null;
        /// <summary>
        /// Every cell write from this observer goes to this one column, in the row identified by
        /// the host ID.
        /// </summary>
        private readonly int statusCol = 2;

        /// <summary>
        /// Both references are stored unchecked, so a null pane or host only fails later, when
        /// Update dereferences it.
        /// </summary>
        public AsyncPingObserver(VideoOS.Administrator.SoftwareManagerPlugin.StatusPanes.ServersStatusPane pane, VideoOS.SoftwareManager.Core.Host.Host host)
        {
            _host = host;
            _pane = pane;
        }

        /*Receive the update from the async task*/
        public override void Update(VideoOS.SoftwareManager.Core.Observer.Observable subject)
        {
            // The subject must be a Task: any other observable makes the as-cast yield null, and
            // reading Status then throws.
            VideoOS.SoftwareManager.Core.Task.Task task = subject as VideoOS.SoftwareManager.Core.Task.Task;
            switch (task.Status)
            { 
                case VideoOS.SoftwareManager.Core.Task.TaskStatus.NotStarted:
                // The raw task.Result is forwarded even before completion, so the pane receives a
                // result value alongside every status text.
                _pane.UpdatePingGridCell(statusCol,_host.ID, string.Format(LocalizedStrings.PingTask, LocalizedStrings.TaskStatusNotStarted), task.Result);
                    break;
                case VideoOS.SoftwareManager.Core.Task.TaskStatus.Started:
                _pane.UpdatePingGridCell(statusCol, _host.ID, string.Format(LocalizedStrings.PingTask, LocalizedStrings.TaskStatusStarted), task.Result);
                    break;
                case VideoOS.SoftwareManager.Core.Task.TaskStatus.Running:
                _pane.UpdatePingGridCell(statusCol, _host.ID, string.Format(LocalizedStrings.PingTask, LocalizedStrings.TaskStatusRunning), task.Result);
                    break;
                case VideoOS.SoftwareManager.Core.Task.TaskStatus.Paused:
                _pane.UpdatePingGridCell(statusCol, _host.ID, string.Format(LocalizedStrings.PingTask, LocalizedStrings.TaskStatusPaused), task.Result);
                    break;
                case VideoOS.SoftwareManager.Core.Task.TaskStatus.Termination:
                _pane.UpdatePingGridCell(statusCol, _host.ID, string.Format(LocalizedStrings.PingTask, LocalizedStrings.TaskStatusStopping), task.Result);
                    break;
                case VideoOS.SoftwareManager.Core.Task.TaskStatus.Completed:
                    // Only a finished task is described by its result rather than its status. For
                    // example, Completed with Success writes the PingTask text filled with
                    // TaskResultSuccess into the host's row.
                    switch (task.Result)
                    { 
                        case VideoOS.SoftwareManager.Core.Task.TaskResult.Success:
                    _pane.UpdatePingGridCell(statusCol, _host.ID, string.Format(LocalizedStrings.PingTask, LocalizedStrings.TaskResultSuccess), task.Result);
                            break;
                        case VideoOS.SoftwareManager.Core.Task.TaskResult.Warning:
                    _pane.UpdatePingGridCell(statusCol, _host.ID, string.Format(LocalizedStrings.PingTask, LocalizedStrings.TaskResultWarning), task.Result);
                            break;
                        case VideoOS.SoftwareManager.Core.Task.TaskResult.Error:
                    _pane.UpdatePingGridCell(statusCol, _host.ID, string.Format(LocalizedStrings.PingTask, LocalizedStrings.TaskResultError), task.Result);
                            break;
                        case VideoOS.SoftwareManager.Core.Task.TaskResult.TerminatedByUser:
                    _pane.UpdatePingGridCell(statusCol, _host.ID, string.Format(LocalizedStrings.PingTask, LocalizedStrings.TaskResultTerminatedByUser), task.Result);
                            break;
                        case VideoOS.SoftwareManager.Core.Task.TaskResult.Unknown:
                    _pane.UpdatePingGridCell(statusCol, _host.ID, string.Format(LocalizedStrings.PingTask, LocalizedStrings.TaskResultUnknown), task.Result);
                            break;
                        // A result value not listed here shows the same text as Unknown.
                        default:
                    _pane.UpdatePingGridCell(statusCol, _host.ID, string.Format(LocalizedStrings.PingTask, LocalizedStrings.TaskResultUnknown), task.Result);
                            break;
                    }
                    break;
                // A status not listed here falls back to the unknown-result text instead of
                // leaving the cell unchanged.
                default:
                    _pane.UpdatePingGridCell(statusCol, _host.ID, string.Format(LocalizedStrings.PingTask, LocalizedStrings.TaskResultUnknown), task.Result);
                    break;
            }
        }
    }
}
