using System.IO;
using System.Threading;

namespace VideoOS.SoftwareManager.Core.Task
{
    /// <summary>
    /// Copies a file, replacing the destination. Observers are notified after each block copied,
    /// while Status stays Running.
    /// </summary>
    public class Win32FileCopyTask : Task
    {
        private const int BlockSize = 64 * 1024;
        private readonly string _sourceFileName;
        private readonly string _destFileName;
        private long _totalFileSize;
        private long _totalBytesTransferred;

        /// <summary>
        /// Initializes a new instance of the <see cref="Win32FileCopyTask"/> class.
        /// </summary>
        /// <param name="sourceFileName">The file to copy, local or UNC.</param>
        /// <param name="destFileName">The copy, local or UNC.</param>
        public Win32FileCopyTask(string sourceFileName, string destFileName)
        {
            _sourceFileName = sourceFileName;
            _destFileName = destFileName;
        }

        /// <summary>
        /// Gets the file copied.
        /// </summary>
        public string SourceFileName
        {
            get { return _sourceFileName; }
        }

        /// <summary>
        /// Gets the copy.
        /// </summary>
        public string DestFileName
        {
            get { return _destFileName; }
        }

        /// <summary>
        /// Gets the size of the file in bytes; 0 until the copy has started.
        /// </summary>
        public long TotalFileSize
        {
            get { return Interlocked.Read(ref _totalFileSize); }
        }

        /// <summary>
        /// Gets the number of bytes copied so far.
        /// </summary>
        public long TotalBytesTransferred
        {
            get { return Interlocked.Read(ref _totalBytesTransferred); }
        }

        /// <summary>
        /// Copies the file block by block.
        /// </summary>
        protected override TaskResult Execute()
        {
            byte[] buffer = new byte[BlockSize];
            using (FileStream source = new FileStream(ServersFolder.Local(_sourceFileName), FileMode.Open, FileAccess.Read))
            using (FileStream dest = new FileStream(ServersFolder.Local(_destFileName), FileMode.Create, FileAccess.Write))
            {
                Interlocked.Exchange(ref _totalFileSize, source.Length);
                int read;
                while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
                {
                    CheckStop();
                    dest.Write(buffer, 0, read);
                    Interlocked.Add(ref _totalBytesTransferred, read);
                    Notify();
                }
            }
            return TaskResult.Success;
        }
    }
}
