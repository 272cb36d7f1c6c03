using System.IO;

namespace VideoOS.SoftwareManager.Core.Task
{
    /// <summary>
    /// Deletes a file, or a folder with all it holds; nothing to delete is no error.
    /// </summary>
    public class Win32FileDeleteTask : Task
    {
        private readonly string _path;

        /// <summary>
        /// Initializes a new instance of the <see cref="Win32FileDeleteTask"/> class.
        /// </summary>
        /// <param name="path">The file or folder, local or UNC.</param>
        public Win32FileDeleteTask(string path)
        {
            _path = path;
        }

        /// <summary>
        /// Gets the file or folder.
        /// </summary>
        public string Path
        {
            get { return _path; }
        }

        /// <summary>
        /// Deletes the file or folder.
        /// </summary>
        protected override TaskResult Execute()
        {
            string path = ServersFolder.Local(_path);
            if (Directory.Exists(path))
                Directory.Delete(path, true);
            else if (File.Exists(path))
                File.Delete(path);
            return TaskResult.Success;
        }
    }
}
