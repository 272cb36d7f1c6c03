using System;
using System.IO;

namespace VideoOS.SoftwareManager.Core.Task
{
    /// <summary>
    /// Reads the exit code of an installer from the file it was written to: 0 is success, 3010 is
    /// success with a reboot required, any other is an error.
    /// </summary>
    public class Win32FileReadExitCodeTask : Task
    {
        private const int RebootRequiredExitCode = 3010;
        private readonly string _path;
        private int _exitCode;

        /// <summary>
        /// Initializes a new instance of the <see cref="Win32FileReadExitCodeTask"/> class.
        /// </summary>
        /// <param name="path">The exit code file, local or UNC.</param>
        public Win32FileReadExitCodeTask(string path)
        {
            _path = path;
        }

        /// <summary>
        /// Gets the exit code read.
        /// </summary>
        public int ExitCode
        {
            get { return _exitCode; }
        }

        /// <summary>
        /// Gets a value indicating whether the exit code asks for a reboot.
        /// </summary>
        public bool RebootRequired
        {
            get { return _exitCode == RebootRequiredExitCode; }
        }

        /// <summary>
        /// Reads the exit code.
        /// </summary>
        protected override TaskResult Execute()
        {
            string path = ServersFolder.Local(_path);
            if (!File.Exists(path))
                throw new FileNotFoundException(string.Format("The installer wrote no exit code to {0}.", _path));
            _exitCode = int.Parse(File.ReadAllText(path).Trim());
            if (_exitCode != 0 && !RebootRequired)
                throw new Exception(string.Format("The installer ended with exit code {0}.", _exitCode));
            return TaskResult.Success;
        }
    }
}
