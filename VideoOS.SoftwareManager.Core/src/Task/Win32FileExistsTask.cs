using System.IO;

namespace VideoOS.SoftwareManager.Core.Task
{
    /// <summary>
    /// Checks that a file or folder exists; a missing one is a warning.
    /// </summary>
    public class Win32FileExistsTask : Task
    {
        private readonly string _fileName;

        /// <summary>
        /// Initializes a new instance of the <see cref="Win32FileExistsTask"/> class.
        /// </summary>
        /// <param name="fileName">The path, local or UNC.</param>
        public Win32FileExistsTask(string fileName)
        {
            _fileName = fileName;
        }

        /// <summary>
        /// Gets the path checked.
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
        }

        /// <summary>
        /// Looks for the file or folder.
        /// </summary>
        protected override TaskResult Execute()
        {
            string path = ServersFolder.Local(_fileName);
            if (File.Exists(path) || Directory.Exists(path))
                return TaskResult.Success;
            Warn(string.Format("{0} does not exist.", _fileName));
            return TaskResult.Warning;
        }
    }
}
