/*
 * Runs one command line as a child process and returns its exit code, optionally also waiting
 * until a set of named processes has ended. Execute reads the commandline parameter and splits it
 * into program and arguments. If watchedProcess parameters exist, it starts a watcher thread that
 * listens for WMI process-stop events and removes matching names from a shared list. Execute waits
 * until the watcher is ready or has failed, starts the process, and then either polls the WMI
 * process list or waits for the process to exit. A volatile flag and a thread join end the
 * watcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using SoftwareManagerDeploymentService.Log;
using System.Diagnostics;
using System.Management;
using System.Text.RegularExpressions;

namespace SoftwareManagerDeploymentService.Commands
{
    /// <summary>
    /// The execute command class.
    /// </summary>
    public class ExecuteCommand : CommandBase
    {
        /// <summary>
        /// Volatile so the watcher thread sees the value written in Execute's finally block rather
        /// than a cached one.
        /// </summary>
        private volatile bool _processEnded;
        /// <summary>
        /// Set by the watcher thread once its event watcher is built, or after it fails; Execute
        /// starts the child process only after this.
        /// </summary>
        private ManualResetEvent _watcherThreadStartedEvent;
        /// <summary>
        /// Upper-cased names still awaited. The watcher removes names and Execute reads them, both
        /// under _processLock.
        /// </summary>
        private List<string> _watchedProcesses;
        private object _processLock = new Object();

        /// <summary>
        /// Initializes a new instance of the <see cref="ExecuteCommand"/> class.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <param name="logger">The logger.</param>
        public ExecuteCommand(Parameter[] parameters, Logger logger)
            : base(parameters, logger)
        {
            // Starts empty, so without watchedProcess parameters the count is 0 and Execute simply
            // waits for the process to exit.
            _watchedProcesses = new List<string>();
            _watcherThreadStartedEvent = new ManualResetEvent(false);
        }

        /// <summary>
        /// Splits the command line.
        /// </summary>
        /// <param name="commandLine">The command line.</param>
        /// <param name="executable">Output - it will include the command line until the first space or it will be within quotations.
        /// Example: "C:\Program Files\Example\Setup.exe" -r</param>
        /// <param name="arguments">Arguments of the executable. Example: -r.</param>
        private bool SplitArguments(string commandLine, out string executable, out string arguments)
        {
            executable = null;
            arguments = "";

            // cmd takes a leading quoted string with its quotes, or else the first run of
            // non-space characters; prm takes everything after the following spaces. "\"C:\Program
            // Files\Example\Setup.exe\" -r" gives cmd with the quotes and prm "-r".
            Regex spaceOutsideQuotationsSplit = new Regex(@"(?<cmd>^""[^""]*""|\S*) *(?<prm>.*)?");
            MatchCollection matches = spaceOutsideQuotationsSplit.Matches(commandLine);

            // Matches also returns an empty match at the end of the string; its groups have length
            // 0 and are skipped, so the first match's values stay.
            foreach (Match match in matches)
            {
                GroupCollection groups = match.Groups;
                if (groups["cmd"].Success && groups["cmd"].Length > 0)
                    executable = groups["cmd"].Value;
                if (groups["prm"].Success && groups["prm"].Length > 0)
                    arguments = groups["prm"].Value;
            }

            // arguments is never null, so only executable decides the result. An empty line, or
            // one starting with a space, leaves cmd empty and returns false.
            if (executable != null && arguments != null)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Executes this instance.
        /// </summary>
        /// <returns>The exit code of the started process.</returns>
        public override int Execute()
        {
            string executable;
            string arguments;

            Parameter commandLineParameter = Parameter("commandline");
            if (commandLineParameter == null)
            {
                throw new Exception("Missing parameter: commandline");
            }
            if (!SplitArguments(commandLineParameter.Value, out executable, out arguments))
            {
                throw new Exception(string.Format("Invalid command line: {0}", commandLineParameter.Value ));
            }
            Logger.Log(string.Format("Executable: {0}", executable));
            Logger.Log(string.Format("Arguments: {0}", arguments));
            Thread watcherThread = null;

            // Repeated parameters with the same key are all returned, in the order given.
            Parameter[] watchedProcesses = AllParameters("watchedProcess");

            if (watchedProcesses != null)
            {
                foreach (Parameter process in watchedProcesses)
                {
                    Logger.Log(string.Format("Watched process: {0}", process.Value));
                }
                _watchedProcesses = new List<Parameter>(watchedProcesses).ConvertAll(
                        x => x.Value.ToUpperInvariant());
                watcherThread = new Thread(new ThreadStart(ProcessTerminationWatcher));
                watcherThread.Start();
                // Blocks until the watcher signals; both the watcher's success path and its
                // failure path set the event.
                _watcherThreadStartedEvent.WaitOne();
            }

            Process startedProcess = null;
            try
            {
                // The program is started without the quotes that SplitArguments keeps around it.
                ProcessStartInfo processStartInfo = new ProcessStartInfo(executable.Trim('"'), arguments);
                // Starts the file directly instead of through the shell, with no console window.
                processStartInfo.UseShellExecute = false;
                processStartInfo.CreateNoWindow = true;

                startedProcess = new Process();
                startedProcess.StartInfo = processStartInfo;

                startedProcess.Start();

                if (startedProcess.HasExited)
                {
                    Logger.Log("New process started but finished before retriving id and name");
                }
                else
                {
                    try
                    {
                        Logger.Log(string.Format("New process started: {0} {1}", startedProcess.Id, startedProcess.ProcessName));
                    }
                    catch (InvalidOperationException)
                    {
                        // It may also end between the check and the read.
                        Logger.Log("New process started but finished before retriving id and name");
                    }
                }

                // The count is 0 if no names were given or if the watcher failed and cleared the
                // list; both cases fall back to WaitForExit.
                if (_watchedProcesses.Count > 0)
                {
                    ConnectionOptions options = new ConnectionOptions();

                    ManagementScope scope = new ManagementScope(@"\\localhost\root\cimv2", options);
                    ObjectQuery query = new ObjectQuery("SELECT * FROM Win32_Process");
                    ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query);

                    do
                    {
                        // Takes a fresh snapshot of all running processes every half second.
                        Thread.Sleep(500);
                        ManagementObjectCollection collection = searcher.Get();
                        bool watchedProcessFound = false;

                        foreach (ManagementObject process in collection)
                        {
                            string processName = (string)process["Name"];
                            // The lock keeps the list from changing under this loop while the
                            // watcher removes entries.
                            lock (_processLock)
                            {
                                foreach (string watchedProcess in _watchedProcesses)
                                {
                                    if (processName.ToUpperInvariant().Equals(watchedProcess))
                                    {
                                        watchedProcessFound = true;
                                        break;
                                    }
                                }
                            }
                            if (watchedProcessFound)
                                break;
                        }

                        // Stops only when the child has exited and no still-listed name is
                        // running. Names the watcher has already removed no longer count, even if
                        // a process of that name runs again.
                        if (startedProcess.HasExited && !watchedProcessFound)
                            break;
                    }
                    while (true);
                }
                else
                {
                    startedProcess.WaitForExit();
                }
                
                // Only the child's exit code is returned; the exit codes of watched processes are
                // not read.
                int exitCode = startedProcess.ExitCode;
                Logger.Log(string.Format("Process ended with exitcode: {0}", exitCode));
                
                // return exit code
                return exitCode;
            }

            finally
            {
                // Setting this before Join lets the watcher loop end at its next event or timeout,
                // within about five seconds.
                _processEnded = true;

                if (watcherThread != null)
                    watcherThread.Join();
                if (startedProcess != null)
                    startedProcess.Dispose();
            }
        }

        private void ProcessTerminationWatcher()
        {
            ConnectionOptions options;
            ManagementScope scope;
            WqlEventQuery query;
            EventWatcherOptions eventOptions;
            ManagementEventWatcher watcher;

            try
            {
                options = new ConnectionOptions();
                scope = new ManagementScope(@"\\localhost\root\cimv2", options);
                query = new WqlEventQuery("SELECT * FROM Win32_ProcessStopTrace");
                eventOptions = new EventWatcherOptions();
                // A five-second timeout makes WaitForNextEvent throw a ManagementException
                // regularly, so the loop re-checks _processEnded.
                eventOptions.Timeout = new TimeSpan(0, 0, 5);

                watcher = new ManagementEventWatcher(scope, query, eventOptions);
                try
                {
                    _watcherThreadStartedEvent.Set();

                    while (!_processEnded)
                    {
                        try
                        {
                            ManagementBaseObject stoppedProcess = watcher.WaitForNextEvent();
                            string processName = (string)stoppedProcess["ProcessName"];
                            lock (_processLock)
                            {
                                foreach (string watchedProcess in _watchedProcesses)
                                {
                                    if (processName.ToUpperInvariant().Equals(watchedProcess))
                                    {
                                        // Removing an entry and breaking at once means the foreach
                                        // never continues over a changed list. For example, with
                                        // [SETUP.EXE, HELPER.EXE], a stop of "setup.exe" leaves
                                        // only HELPER.EXE.
                                        _watchedProcesses.Remove(watchedProcess);
                                        break;
                                    }
                                }
                                // Once every name has been seen stopping, the thread leaves the
                                // loop without waiting for _processEnded.
                                if (_watchedProcesses.Count == 0)
                                    break;
                            }
                        }
                        catch (ManagementException)
                        {
                            // timeout of WaitForNextEvent call--do nothing
                        }
                    }
                }
                finally
                {
                    // Runs on every exit from the loop, including the ones caused by exceptions.
                    watcher.Stop();
                    watcher.Dispose();
                }

            }
            catch (Exception ex)
            {
                // On failure, clearing the list makes Execute either fall back to WaitForExit or
                // end its polling loop once the child exits. Setting the event keeps Execute from
                // waiting forever.
                Logger.Log(string.Format("Failed to start ProcessTerminationWatcher thread loop: {0}", ex.Message));
                lock (_processLock)
                {
                    _watchedProcesses.Clear();
                }
                _watcherThreadStartedEvent.Set();
            }
        }
    }
}
