using System.IO;

namespace VideoOS.SoftwareManager.Core.Task
{
    /// <summary>
    /// Creates a folder, with the folders above it; an existing folder is left as it is.
    /// </summary>
    public class Win32MakeDirTask : Task
    {
        private readonly string _path;

        /// <summary>
        /// Initializes a new instance of the <see cref="Win32MakeDirTask"/> class.
        /// </summary>
        /// <param name="path">The folder, local or UNC.</param>
        public Win32MakeDirTask(string path)
        {
            _path = path;
        }

        /// <summary>
        /// Gets the folder.
        /// </summary>
        public string Path
        {
            get { return _path; }
        }

        /// <summary>
        /// Creates the folder.
        /// </summary>
        protected override TaskResult Execute()
        {
            Directory.CreateDirectory(ServersFolder.Local(_path));
            return TaskResult.Success;
        }
    }
}
