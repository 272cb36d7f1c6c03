// Stand-in for VideoOS.Log.XPSM_en_US.XPSMLog (the maker's application log): writes one line per entry to a file.

using System;
using System.IO;

namespace VideoOS.Log.XPSM_en_US
{
    /// <summary>
    /// An application log: each entry is one tab-separated line appended to the log file.
    /// </summary>
    public class XPSMLog
    {
        private readonly string _fileName;

        /// <summary>
        /// Initializes a new instance of the <see cref="XPSMLog"/> class.
        /// </summary>
        /// <param name="fileName">The log file; created on the first entry.</param>
        public XPSMLog(string fileName)
        {
            _fileName = fileName;
        }

        /// <summary>
        /// Logs that an application started.
        /// </summary>
        public void ApplicationStart(string token, string user, string application, string version, string details, DateTime time)
        {
            Write("ApplicationStart", token, user, application, version, details, time);
        }

        /// <summary>
        /// Logs that an application closed.
        /// </summary>
        public void ApplicationClose(string token, string user, string application, string version, string details, DateTime time)
        {
            Write("ApplicationClose", token, user, application, version, details, time);
        }

        private void Write(string entry, string token, string user, string application, string version, string details, DateTime time)
        {
            lock (this)
            {
                File.AppendAllText(_fileName, string.Join("\t", time.ToString("yyyy-MM-dd HH:mm:ss"), entry, token, user, application, version, details) + Environment.NewLine);
            }
        }
    }
}
