using System;
using System.IO;
using System.Text;

namespace VideoOS.SoftwareManager.Core.Task
{
    /// <summary>
    /// Writes a text file, replacing it. The text is made when the task runs, so that it can hold
    /// what earlier steps found.
    /// </summary>
    public class Win32FileWriteTask : Task
    {
        private readonly string _path;
        private readonly Func<string> _text;

        /// <summary>
        /// Initializes a new instance of the <see cref="Win32FileWriteTask"/> class.
        /// </summary>
        /// <param name="path">The file, local or UNC.</param>
        /// <param name="text">Makes the text to write.</param>
        internal Win32FileWriteTask(string path, Func<string> text)
        {
            _path = path;
            _text = text;
        }

        /// <summary>
        /// Writes the file.
        /// </summary>
        protected override TaskResult Execute()
        {
            File.WriteAllText(ServersFolder.Local(_path), _text(), Encoding.UTF8);
            return TaskResult.Success;
        }
    }
}
