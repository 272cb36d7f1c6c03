using System;
using System.IO;

namespace VideoOS.SoftwareManager.Core.Task
{
    /// <summary>
    /// Walks a folder and adds the steps that copy it: a Win32MakeDirTask for the destination and
    /// each subfolder, then a Win32FileCopyTask for each file.
    /// </summary>
    public class Win32FileCopyDiscoveryTask : Task
    {
        private readonly string _sourceFolder;
        private readonly string _destFolder;
        private readonly Action<Task> _addStep;

        /// <summary>
        /// Initializes a new instance of the <see cref="Win32FileCopyDiscoveryTask"/> class.
        /// </summary>
        /// <param name="sourceFolder">The folder to copy, local or UNC.</param>
        /// <param name="destFolder">The copy, local or UNC.</param>
        /// <param name="addStep">Adds a step to the suite that runs this task.</param>
        internal Win32FileCopyDiscoveryTask(string sourceFolder, string destFolder, Action<Task> addStep)
        {
            _sourceFolder = sourceFolder;
            _destFolder = destFolder;
            _addStep = addStep;
        }

        /// <summary>
        /// Walks the folder.
        /// </summary>
        protected override TaskResult Execute()
        {
            string source = ServersFolder.Local(_sourceFolder);
            if (!Directory.Exists(source))
                throw new DirectoryNotFoundException(string.Format("{0} does not exist.", _sourceFolder));
            _addStep(new Win32MakeDirTask(_destFolder));
            foreach (string folder in Directory.GetDirectories(source, "*", SearchOption.AllDirectories))
                _addStep(new Win32MakeDirTask(Destination(source, folder)));
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
                _addStep(new Win32FileCopyTask(file, Destination(source, file)));
            return TaskResult.Success;
        }

        /// <summary>
        /// Returns the destination of a file or folder under the source folder.
        /// </summary>
        private string Destination(string source, string path)
        {
            return _destFolder + "\\" + path.Substring(source.Length).TrimStart(System.IO.Path.DirectorySeparatorChar).Replace(System.IO.Path.DirectorySeparatorChar, '\\');
        }
    }
}
