using System.IO;

namespace SoftwareManagerDeploymentService.Log
{
    /// <summary>
    /// Logging class
    /// </summary>
    public class Logger
    {
        string _fileName;

        /// <summary>
        /// Initializes a new instance of the <see cref="Logger"/> class.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public Logger(string fileName)
        {
            _fileName = fileName;
        }

        /// <summary>
        /// Logs the specified text to the file
        /// </summary>
        /// <param name="text">The text.</param>
        public void Log(string text)
        {
            try
            {
                // Any failure to write is swallowed, so logging never throws into the caller; a
                // lost log line is the cost.
                File.AppendAllText(_fileName, string.Format("{0}\r\n", text));
            }
            catch { }
        }
    }
}
