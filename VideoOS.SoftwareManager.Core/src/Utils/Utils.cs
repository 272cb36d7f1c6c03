using System;
using System.IO;
using VideoOS.Log.XPSM_en_US;

namespace VideoOS.SoftwareManager.Core.Utils
{
    /// <summary>
    /// Shared services of the software manager.
    /// </summary>
    public static class Utils
    {
        private static readonly object _lock = new object();
        private static XPSMLog _appLog;

        /// <summary>
        /// Gets the application log, SoftwareManager.log in the product's folder under the common
        /// application data folder; created on first use.
        /// </summary>
        public static XPSMLog AppLog
        {
            get
            {
                lock (_lock)
                {
                    if (_appLog == null)
                    {
                        string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Path.Combine(OEMUtils.CompanyName, OEMUtils.ProductName));
                        Directory.CreateDirectory(folder);
                        _appLog = new XPSMLog(Path.Combine(folder, "SoftwareManager.log"));
                    }
                    return _appLog;
                }
            }
        }
    }
}
