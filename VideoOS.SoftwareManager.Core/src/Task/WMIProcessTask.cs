using System;
using System.Management;

namespace VideoOS.SoftwareManager.Core.Task
{
    using VideoOS.SoftwareManager.Core.Host;

    /// <summary>
    /// Runs a command line on a host (Win32_Process.Create) and waits until the process has ended,
    /// by its Win32_ProcessStopTrace event, which gives its exit status.
    /// </summary>
    public class WMIProcessTask : Task
    {
        private readonly Host _host;
        private readonly string _commandLine;
        private uint _exitStatus;

        /// <summary>
        /// Initializes a new instance of the <see cref="WMIProcessTask"/> class.
        /// </summary>
        /// <param name="host">The host.</param>
        /// <param name="commandLine">The command line as the host sees it.</param>
        public WMIProcessTask(Host host, string commandLine)
        {
            _host = host;
            _commandLine = commandLine;
        }

        /// <summary>
        /// Gets the command line.
        /// </summary>
        public string CommandLine
        {
            get { return _commandLine; }
        }

        /// <summary>
        /// Gets the exit status of the process.
        /// </summary>
        public uint ExitStatus
        {
            get { return _exitStatus; }
        }

        /// <summary>
        /// Starts the process and waits for its end; the watcher subscribes first so that no end is missed.
        /// </summary>
        protected override TaskResult Execute()
        {
            ManagementScope scope = Wmi.Connect(_host);
            EventWatcherOptions options = new EventWatcherOptions();
            options.Timeout = TimeSpan.FromSeconds(1);
            using (ManagementEventWatcher watcher = new ManagementEventWatcher(scope, new WqlEventQuery("SELECT * FROM Win32_ProcessStopTrace"), options))
            {
                try
                {
                    // The first wait subscribes to the events; those of processes that end from now on are kept.
                    watcher.WaitForNextEvent();
                }
                catch (ManagementException)
                {
                }
                ManagementBaseObject result = Wmi.Invoke(scope, "Win32_Process", "Create", "CommandLine", _commandLine);
                Wmi.Check(result["ReturnValue"], "Create process");
                uint processId = Convert.ToUInt32(result["ProcessId"]);
                while (true)
                {
                    CheckStop();
                    ManagementBaseObject stopped;
                    try
                    {
                        stopped = watcher.WaitForNextEvent();
                    }
                    catch (ManagementException)
                    {
                        continue;
                    }
                    if (Convert.ToUInt32(stopped["ProcessID"]) == processId)
                    {
                        _exitStatus = Convert.ToUInt32(stopped["ExitStatus"]);
                        break;
                    }
                }
            }
            return TaskResult.Success;
        }
    }
}
