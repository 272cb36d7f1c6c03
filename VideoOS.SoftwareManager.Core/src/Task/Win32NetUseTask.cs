using System;
using System.Diagnostics;

namespace VideoOS.SoftwareManager.Core.Task
{
    using VideoOS.SoftwareManager.Core.Host;

    /// <summary>
    /// Connects to (or, with delete, disconnects from) the admin share of a host's local repository
    /// drive with net.exe use, with the host's account when one is given.
    /// </summary>
    public class Win32NetUseTask : Task
    {
        private readonly Host _host;
        private readonly bool _delete;
        private string _share;
        private string _commandLine;
        private string _stdOut;
        private string _stdErr;

        /// <summary>
        /// Initializes a new instance of the <see cref="Win32NetUseTask"/> class.
        /// </summary>
        /// <param name="host">The host.</param>
        /// <param name="delete">True to disconnect, false to connect.</param>
        public Win32NetUseTask(Host host, bool delete)
        {
            _host = host;
            _delete = delete;
        }

        /// <summary>
        /// Gets a value indicating whether the task disconnects.
        /// </summary>
        public bool Delete
        {
            get { return _delete; }
        }

        /// <summary>
        /// Gets the host whose admin share is used.
        /// </summary>
        public Host Host
        {
            get { return _host; }
        }

        /// <summary>
        /// Gets the admin share connected or disconnected, once the task has run.
        /// </summary>
        public string Share
        {
            get { return _share; }
        }

        /// <summary>
        /// Gets the command line run, with the password hidden.
        /// </summary>
        public string CommandLine
        {
            get { return _commandLine; }
        }

        /// <summary>
        /// Gets what net.exe wrote to its standard output.
        /// </summary>
        public string StdOut
        {
            get { return _stdOut; }
        }

        /// <summary>
        /// Gets what net.exe wrote to its standard error.
        /// </summary>
        public string StdErr
        {
            get { return _stdErr; }
        }

        /// <summary>
        /// Runs net.exe use and waits for it.
        /// </summary>
        protected override TaskResult Execute()
        {
            string share = ServersFolder.AdminShare(_host, _host.LocalRepository);
            share = share.Substring(0, share.IndexOf('$') + 1);
            _share = share;
            string arguments = "use \"" + share + "\"" + (_delete ? " /delete /y" : "");
            _commandLine = "net.exe " + arguments;
            if (!_delete && _host.Info.HasCredentials)
            {
                string user = " /user:\"" + _host.Info.QualifiedUser + "\"";
                _commandLine += " ****" + user;
                arguments += " \"" + _host.Info.Password + "\"" + user;
            }

            ProcessStartInfo startInfo = new ProcessStartInfo("net.exe", arguments);
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = true;
            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardError = true;
            if (ServersFolder.Folder != null)
                startInfo.EnvironmentVariables[ServersFolder.SettingName] = ServersFolder.Folder;
            using (Process process = Process.Start(startInfo))
            {
                var stdErr = process.StandardError.ReadToEndAsync();
                _stdOut = process.StandardOutput.ReadToEnd();
                _stdErr = stdErr.Result;
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new Exception(string.Format("net use ended with exit code {0}: {1}", process.ExitCode, _stdErr.Trim()));
            }
            return TaskResult.Success;
        }
    }
}
